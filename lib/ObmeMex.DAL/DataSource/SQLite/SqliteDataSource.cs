using System;
using System.IO;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// Base of a data source over one SQLite file: the file's name, existence, schema version, creation, upgrade
    /// and replacement, and opening it for SQL. Opens the file per call, so the file may be replaced between calls.
    /// </summary>
    public abstract class SqliteDataSource
    {
        protected SqliteDataSource(IDbCreator dbCreator, string fullFileName, DbSchema schema)
        {
            if (dbCreator == null) throw new ArgumentNullException("dbCreator");
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            if (schema == null) throw new ArgumentNullException("schema");
            DbCreator = dbCreator;
            FullFileName = fullFileName;
            FileSchema = schema;
        }

        public string FullFileName { get; private set; }

        protected IDbCreator DbCreator { get; private set; }

        protected DbSchema FileSchema { get; private set; }

        protected IKeyProvider KeyProvider
        {
            get { return DbCreator.KeyProvider; }
        }

        public bool IsExists()
        {
            return File.Exists(FullFileName);
        }

        public Version GetSchemaVersion()
        {
            return DbCreator.GetSchemaVersion(FullFileName);
        }

        public void CreateIfNotExists()
        {
            DbCreator.CreateIfNotExists(FullFileName, FileSchema);
        }

        public void Upgrade()
        {
            DbCreator.Upgrade(FullFileName, FileSchema);
        }

        /// <summary>Copies the rows of a received file into this one (same keys replaced).</summary>
        public void Merge(string receivedFullFileName)
        {
            DbCreator.Merge(FullFileName, receivedFullFileName, FileSchema);
        }

        /// <summary>Puts a received file in place of this one (moved, not copied) and brings it to the schema.</summary>
        public void Replace(string receivedFullFileName)
        {
            if (receivedFullFileName == null) throw new ArgumentNullException("receivedFullFileName");
            var directory = Path.GetDirectoryName(FullFileName);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            if (File.Exists(FullFileName))
                File.Delete(FullFileName);
            File.Move(receivedFullFileName, FullFileName);
            Upgrade();
        }

        /// <summary>Opens the file for SQL, creating it with the schema when it is absent. Dispose the result.</summary>
        protected IExecutionContext Open()
        {
            CreateIfNotExists();
            return DbCreator.Open(FullFileName);
        }

        protected long NewKey(IExecutionContext context, string table)
        {
            return KeyProvider.NewKey(context, table);
        }

        protected string GetInfo(string name)
        {
            if (!IsExists())
                return null;
            using (var context = DbCreator.Open(FullFileName))
                return DbCreator.GetInfo(context, name);
        }

        protected void SetInfo(string name, string value)
        {
            using (var context = Open())
                DbCreator.SetInfo(context, name, value);
        }
    }
}
