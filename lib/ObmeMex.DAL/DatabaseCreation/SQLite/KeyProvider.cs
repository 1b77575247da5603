/*
 * Hands out row keys for a table. Each key is one above the larger of the table's highest id and
 * the last key recorded in db_info under "lastKey:<table>", and the new key is recorded in turn.
 */
using System;
using System.Globalization;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DatabaseCreation.SQLite
{
    public class KeyProvider : IKeyProvider
    {
        public long NewKey(IExecutionContext context, string table)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (table == null) throw new ArgumentNullException("table");

            var infoName = "lastKey:" + table;
            var last = Convert.ToInt64(context.Scalar(string.Format("SELECT IFNULL(MAX(id), 0) FROM {0}", table)), CultureInfo.InvariantCulture);
            var stored = context.Scalar("SELECT value FROM " + DbSchema.InfoTable + " WHERE name = @p0", infoName);
            if (stored != null && stored != DBNull.Value)
                last = Math.Max(last, long.Parse(Convert.ToString(stored, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));

            // For example, MAX(id) 5 and a stored 7 give 8, which is stored back as "8"; an empty
            // table with nothing stored gives 1.
            var key = last + 1;
            context.Execute("INSERT OR REPLACE INTO " + DbSchema.InfoTable + " (name, value) VALUES (@p0, @p1)", infoName,
                key.ToString(CultureInfo.InvariantCulture));
            return key;
        }
    }
}
