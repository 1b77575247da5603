using System;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>What every data source over one SQLite file offers (implemented by SqliteDataSource).</summary>
    public interface IDbFileDataSource
    {
        string FullFileName { get; }

        bool IsExists();

        Version GetSchemaVersion();

        void CreateIfNotExists();

        void Upgrade();
    }
}
