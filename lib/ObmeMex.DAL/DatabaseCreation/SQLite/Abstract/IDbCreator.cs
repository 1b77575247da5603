using System;
using ObmeMex.DatabaseCreation.SQLite;

namespace ObmeMex.DatabaseCreation.SQLite.Abstract
{
    /// <summary>Creates, opens, upgrades and merges the SQLite files, each by its <see cref="DbSchema"/>.</summary>
    public interface IDbCreator
    {
        IDbCommands DbCommands { get; }

        IKeyProvider KeyProvider { get; }

        /// <summary>Opens the file (through the execution context factory).</summary>
        IExecutionContext Open(string fullFileName);

        /// <summary>Creates the file with the schema and the current schema version when it does not exist.</summary>
        void CreateIfNotExists(string fullFileName, DbSchema schema);

        /// <summary>
        /// Brings an existing file to the schema: adds missing tables, columns and indexes, and raises its stored
        /// schema version to the current one (never lowers it). Does nothing when the file does not exist.
        /// </summary>
        void Upgrade(string fullFileName, DbSchema schema);

        /// <summary>The schema version stored in the file; 0.0 when it holds none.</summary>
        Version GetSchemaVersion(string fullFileName);

        /// <summary>
        /// Copies every row of the schema's tables (or of the tables named) from the source file into the target file,
        /// replacing rows with the same primary key. Both files are upgraded to the schema first.
        /// </summary>
        void Merge(string targetFullFileName, string sourceFullFileName, DbSchema schema, params string[] tables);

        /// <summary>A value of the file's db_info table, or null.</summary>
        string GetInfo(IExecutionContext context, string name);

        /// <summary>Stores a value in the file's db_info table.</summary>
        void SetInfo(IExecutionContext context, string name, string value);
    }
}
