using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeMex.DatabaseCreation.SQLite
{
    /// <summary>
    /// The schema of one SQLite file, declared once (as a static field of its data source) and used both by the
    /// terminal and by whatever writes the files the terminal downloads. Every file also gets the table
    /// db_info(name, value) holding "schemaVersion" and any other single values of the file.
    /// </summary>
    public class DbSchema
    {
        public const string InfoTable = "db_info";

        private readonly List<string> _indexes = new List<string>();

        public DbSchema(string fileName, params DbTable[] tables)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (tables == null) throw new ArgumentNullException("tables");
            FileName = fileName;
            Tables = tables;
        }

        /// <summary>The file's usual name, e.g. "sprav.sqlite".</summary>
        public string FileName { get; private set; }

        public IList<DbTable> Tables { get; private set; }

        /// <summary>"CREATE INDEX IF NOT EXISTS ..." statements.</summary>
        public IList<string> Indexes
        {
            get { return _indexes; }
        }

        /// <summary>Adds an index statement ("CREATE INDEX IF NOT EXISTS ix ON table (col)"); returns this schema.</summary>
        public DbSchema Index(string createIndexSql)
        {
            _indexes.Add(createIndexSql);
            return this;
        }

        public DbTable GetTable(string name)
        {
            var table = Tables.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (table == null) throw new ArgumentException(string.Format("Таблицы {0} нет в схеме {1}.", name, FileName), "name");
            return table;
        }
    }
}
