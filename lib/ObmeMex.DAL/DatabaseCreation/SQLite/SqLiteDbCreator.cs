/*
 * Creates, upgrades, reads and merges SQLite files by a DbSchema, opening each file through the
 * injected factory. ApplySchema adds db_info, missing tables, missing columns and indexes, and
 * raises the stored schemaVersion, all in one transaction. CreateIfNotExists runs it on a new file
 * and Upgrade on an existing one. A static lock serializes these and Merge's copy across all
 * instances in the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DatabaseCreation.SQLite
{
    public class SqLiteDbCreator : IDbCreator
    {
        private const string SchemaVersionName = "schemaVersion";
        /// <summary>
        /// Static, so it holds across instances; GetSchemaVersion, GetInfo and SetInfo do not take
        /// it.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private readonly IExecutionContextFactory _executionContextFactory;

        public SqLiteDbCreator(IDbCommands dbCommands, IKeyProvider keyProvider, IExecutionContextFactory executionContextFactory)
        {
            if (dbCommands == null) throw new ArgumentNullException("dbCommands");
            if (keyProvider == null) throw new ArgumentNullException("keyProvider");
            if (executionContextFactory == null) throw new ArgumentNullException("executionContextFactory");
            DbCommands = dbCommands;
            KeyProvider = keyProvider;
            _executionContextFactory = executionContextFactory;
        }

        public IDbCommands DbCommands { get; private set; }

        public IKeyProvider KeyProvider { get; private set; }

        public IExecutionContext Open(string fullFileName)
        {
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            return _executionContextFactory.Create(fullFileName);
        }

        public void CreateIfNotExists(string fullFileName, DbSchema schema)
        {
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            if (schema == null) throw new ArgumentNullException("schema");

            lock (SyncRoot)
            {
                // An existing file is left as it is, not upgraded; Upgrade does that.
                if (File.Exists(fullFileName))
                    return;

                var directory = Path.GetDirectoryName(fullFileName);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                // Built beside the target and moved in, so a half-made file is never taken for a made one.
                var tempFileName = fullFileName + ".new";
                // A temporary file left by an earlier call is removed, so the schema is applied to
                // an empty file.
                if (File.Exists(tempFileName))
                    File.Delete(tempFileName);
                using (var context = Open(tempFileName))
                {
                    // The context is disposed before the move, so the file is closed when it is
                    // renamed.
                    context.InTransaction(() => ApplySchema(context, schema));
                }
                File.Move(tempFileName, fullFileName);
            }
        }

        public void Upgrade(string fullFileName, DbSchema schema)
        {
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            if (schema == null) throw new ArgumentNullException("schema");

            lock (SyncRoot)
            {
                if (!File.Exists(fullFileName))
                    return;

                using (var context = Open(fullFileName))
                {
                    context.InTransaction(() => ApplySchema(context, schema));
                }
            }
        }

        public Version GetSchemaVersion(string fullFileName)
        {
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            // Checked first because opening through the factory would create an empty file.
            if (!File.Exists(fullFileName))
                throw new FileNotFoundException("Файл БД не найден.", fullFileName);

            using (var context = Open(fullFileName))
            {
                return ReadSchemaVersion(context);
            }
        }

        public void Merge(string targetFullFileName, string sourceFullFileName, DbSchema schema, params string[] tables)
        {
            if (targetFullFileName == null) throw new ArgumentNullException("targetFullFileName");
            if (sourceFullFileName == null) throw new ArgumentNullException("sourceFullFileName");
            if (schema == null) throw new ArgumentNullException("schema");
            if (!File.Exists(sourceFullFileName))
                throw new FileNotFoundException("Файл БД не найден.", sourceFullFileName);

            // Both files get every schema column before the copy, so the column list below names
            // columns present on each side.
            CreateIfNotExists(targetFullFileName, schema);
            Upgrade(targetFullFileName, schema);
            Upgrade(sourceFullFileName, schema);

            // No table names means every table of the schema, in its declared order.
            var tableNames = tables != null && tables.Length > 0 ? tables : schema.Tables.Select(t => t.Name).ToArray();
            lock (SyncRoot)
            {
                using (var context = Open(targetFullFileName))
                {
                    // The source is attached to the target's connection with its path bound as a
                    // parameter, so one statement can copy across files.
                    context.Execute("ATTACH DATABASE @p0 AS src", sourceFullFileName);
                    try
                    {
                        // All tables are copied in one transaction, so a failure on any table
                        // leaves the target unchanged.
                        context.InTransaction(() =>
                        {
                            foreach (var name in tableNames)
                            {
                                // Only schema columns are copied; GetTable throws for a name the
                                // schema lacks, which rolls back the copy.
                                var columns = string.Join(", ", schema.GetTable(name).ColumnNames.ToArray());
                                context.Execute(string.Format("INSERT OR REPLACE INTO main.{0} ({1}) SELECT {1} FROM src.{0}", name, columns));
                            }
                        });
                    }
                    finally
                    {
                        // Detach runs even after a failed copy, once the transaction has ended.
                        context.Execute("DETACH DATABASE src");
                    }
                }
            }
        }

        public string GetInfo(IExecutionContext context, string name)
        {
            if (context == null) throw new ArgumentNullException("context");
            // A file without db_info gives null rather than an SQL error, so ReadSchemaVersion
            // reports 0.0 for it.
            if (!HasTable(context, DbSchema.InfoTable))
                return null;
            var value = context.Scalar("SELECT value FROM " + DbSchema.InfoTable + " WHERE name = @p0", name);
            return value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void SetInfo(IExecutionContext context, string name, string value)
        {
            if (context == null) throw new ArgumentNullException("context");
            context.Execute("INSERT OR REPLACE INTO " + DbSchema.InfoTable + " (name, value) VALUES (@p0, @p1)", name, value);
        }

        private void ApplySchema(IExecutionContext context, DbSchema schema)
        {
            // db_info is created first because the version is stored in it at the end.
            context.Execute("CREATE TABLE IF NOT EXISTS " + DbSchema.InfoTable + " (name TEXT PRIMARY KEY, value TEXT)");

            foreach (var table in schema.Tables)
            {
                if (!HasTable(context, table.Name))
                {
                    // A new table is built whole from its definitions and needs no column check.
                    context.Execute(table.CreateSql);
                    continue;
                }

                var existing = new HashSet<string>(
                    context.Query(string.Format("PRAGMA table_info({0})", table.Name), r => Convert.ToString(r["name"], CultureInfo.InvariantCulture)),
                    StringComparer.OrdinalIgnoreCase);
                // A definition's first word is its name, so "price REAL" gives "price"; only
                // absent columns are added.
                foreach (var column in table.Columns.Where(c => !existing.Contains(DbTable.GetColumnName(c))))
                {
                    context.Execute(string.Format("ALTER TABLE {0} ADD COLUMN {1}", table.Name, column));
                }
            }

            // Indexes come after tables and columns so they can refer to new columns, and they run
            // on every pass.
            foreach (var index in schema.Indexes)
                context.Execute(index);

            var current = DbCommands.Version;
            if (ReadSchemaVersion(context) < current)
                SetInfo(context, SchemaVersionName, current.ToString());
        }

        private Version ReadSchemaVersion(IExecutionContext context)
        {
            var text = GetInfo(context, SchemaVersionName);
            Version version;
            // No value, or one that does not parse, gives 0.0, which is below the current version.
            return text != null && TryParseVersion(text, out version) ? version : new Version(0, 0);
        }

        private static bool TryParseVersion(string text, out Version version)
        {
            try
            {
                // The Version constructor rejects text such as "1" or "abc", which then counts as
                // no version.
                version = new Version(text);
                return true;
            }
            catch (Exception)
            {
                version = null;
                return false;
            }
        }

        private static bool HasTable(IExecutionContext context, string table)
        {
            return Convert.ToInt64(context.Scalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", table), CultureInfo.InvariantCulture) > 0;
        }
    }
}
