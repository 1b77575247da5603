using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeMex.DatabaseCreation.SQLite
{
    /// <summary>
    /// One table of a file's schema: its name and its column definitions, e.g. "id INTEGER PRIMARY KEY",
    /// "name TEXT", "price REAL", "isApproved INTEGER NOT NULL DEFAULT 0". Use only INTEGER, REAL and TEXT
    /// (dates are TEXT). A column added in a later version must be addable by ALTER TABLE (no PRIMARY KEY/UNIQUE,
    /// NOT NULL only with a DEFAULT).
    /// </summary>
    public class DbTable
    {
        public DbTable(string name, params string[] columns)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (columns == null || columns.Length == 0) throw new ArgumentException("A table needs columns.", "columns");
            Name = name;
            Columns = columns;
        }

        public string Name { get; private set; }

        public IList<string> Columns { get; private set; }

        public IEnumerable<string> ColumnNames
        {
            get { return Columns.Select(GetColumnName); }
        }

        public string CreateSql
        {
            get { return string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", Name, string.Join(", ", Columns.ToArray())); }
        }

        public static string GetColumnName(string columnDefinition)
        {
            return columnDefinition.Trim().Split(' ', '\t')[0];
        }
    }
}
