using System;

namespace ObmeMex.DatabaseCreation.SQLite.Abstract
{
    public interface IDbCommands
    {
        /// <summary>The schema version this build writes and reads (stored in every file it creates or upgrades).</summary>
        Version Version { get; }
    }
}
