using System;
using System.IO;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.DAL
{
    /// <summary>
    /// Writes documents to a stream for sending (through DataSerializer). Each area adds its own Serialize*
    /// methods in its own part, Serializer.&lt;Area&gt;.cs, on <see cref="WriteFile"/> and <see cref="DataWriter"/>.
    /// </summary>
    public static partial class Serializer
    {
        /// <summary>Opens the SQLite file and lets <paramref name="write"/> put its tables into one document of that kind.</summary>
        public static void WriteFile(IExecutionContextFactory contextFactory, string dbFullFileName, Stream stream, string kind,
            IWriterFilter filter, Action<DataWriter, IExecutionContext> write)
        {
            if (contextFactory == null) throw new ArgumentNullException("contextFactory");
            if (dbFullFileName == null) throw new ArgumentNullException("dbFullFileName");
            if (write == null) throw new ArgumentNullException("write");
            if (!File.Exists(dbFullFileName))
                throw new FileNotFoundException("Файл БД не найден.", dbFullFileName);

            using (var context = contextFactory.Create(dbFullFileName))
            using (var writer = new DataWriter(stream, kind, filter))
            {
                write(writer, context);
            }
        }
    }
}
