/*
 * Reads and deletes the divisions listed in divisions.sqlite, a single table of id, name and ext
 * code. Both calls do nothing when the file is absent: reading then gives an empty list, and
 * deleting returns without touching anything.
 */
using System.Collections.Generic;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>divisions.sqlite: the list of divisions the terminal downloads.</summary>
    public class DivisionDataSourceSqlite : SqliteDataSource, IDivisionDataSource
    {
        public static readonly DbSchema Schema = new DbSchema("divisions.sqlite",
            new DbTable("division",
                "id INTEGER PRIMARY KEY",
                "name TEXT",
                "extCode TEXT"));

        public DivisionDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public IList<Division> GetDivisions()
        {
            if (!IsExists())
                return new List<Division>();

            // An existing file may still have an older schema, so it is upgraded before the query.
            Upgrade();
            using (var context = Open())
            {
                // Sorted by name, with id breaking ties between equal names.
                return context.Query("SELECT id, name, extCode FROM division ORDER BY name, id",
                    r => new Division { Id = r.GetLong("id"), Name = r.GetText("name"), ExtCode = r.GetText("extCode") });
            }
        }

        public void DeleteDivision(long divisionId)
        {
            if (!IsExists())
                return;

            using (var context = Open())
            {
                context.Execute("DELETE FROM division WHERE id = @p0", divisionId);
            }
        }
    }
}
