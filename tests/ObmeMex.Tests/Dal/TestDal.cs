/*
 * Gives each test its own temporary directory path and an IDbCreator built from the SQLite
 * command, key and context types, so data-access code can create and open database files there.
 * The directory is not created here; callers create it, and Dispose deletes it with everything
 * inside if it exists.
 */
using System;
using System.IO;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.Tests.Dal
{
    /// <summary>Temporary SQLite files and the DAL wired as RunMobileContainer wires it.</summary>
    public sealed class TestDal : IDisposable
    {
        public TestDal()
        {
            // The GUID in "N" form keeps concurrent instances from sharing one directory.
            Directory = Path.Combine(Path.GetTempPath(), "obmemex-dal-" + Guid.NewGuid().ToString("N"));
            DbCreator = CreateDbCreator();
        }

        public string Directory { get; private set; }

        public IDbCreator DbCreator { get; private set; }

        public string File(string name)
        {
            return Path.Combine(Directory, name);
        }

        public static IDbCreator CreateDbCreator()
        {
            return new SqLiteDbCreator(new SqLiteDbCommands(new DefaultCrud()), new KeyProvider(), new ContextFactory());
        }

        public void Dispose()
        {
            if (System.IO.Directory.Exists(Directory))
                System.IO.Directory.Delete(Directory, true);
        }

        private class ContextFactory : IExecutionContextFactory
        {
            public IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
