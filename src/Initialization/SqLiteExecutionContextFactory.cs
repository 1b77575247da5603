/*
 * Builds a SQLite execution context for the given database file path and hands it out through the
 * execution context factory interface.
 */
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.Initialization
{
    public class SqLiteExecutionContextFactory : IExecutionContextFactory
    {
        public SqLiteExecutionContextFactory()
        {
        }

        public IExecutionContext Create(string fullFileName)
        {
            return new SqLiteExecutionContext(fullFileName);
        }
    }
}
