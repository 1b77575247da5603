using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DatabaseCreation.SQLite
{
    /// <summary>
    /// The schema version of this build and the plain row statements shared by the data sources
    /// (column values given as name/value pairs).
    /// </summary>
    public class DefaultCrud
    {
        private static readonly Version CurrentVersion = new Version(1, 0, 0, 0);

        public Version Version
        {
            get { return CurrentVersion; }
        }

        /// <summary>INSERT OR REPLACE of one row.</summary>
        public void Insert(IExecutionContext context, string table, IDictionary<string, object> values)
        {
            var names = values.Keys.ToArray();
            var sql = string.Format("INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})", table, string.Join(", ", names),
                string.Join(", ", names.Select((n, i) => "@p" + i).ToArray()));
            context.Execute(sql, names.Select(n => values[n]).ToArray());
        }

        /// <summary>UPDATE of the row with that key (column "id"); returns the number of rows changed.</summary>
        public int Update(IExecutionContext context, string table, long id, IDictionary<string, object> values)
        {
            var names = values.Keys.ToArray();
            var sql = string.Format("UPDATE {0} SET {1} WHERE id = @p{2}", table,
                string.Join(", ", names.Select((n, i) => n + " = @p" + i).ToArray()), names.Length);
            return context.Execute(sql, names.Select(n => values[n]).Concat(new object[] { id }).ToArray());
        }

        /// <summary>DELETE of the row with that key (column "id").</summary>
        public int Delete(IExecutionContext context, string table, long id)
        {
            return context.Execute(string.Format("DELETE FROM {0} WHERE id = @p0", table), id);
        }
    }
}
