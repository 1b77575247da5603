namespace ObmeMex.DatabaseCreation.SQLite.Abstract
{
    public interface IExecutionContextFactory
    {
        /// <summary>Opens the SQLite file (creating an empty one when it is absent).</summary>
        IExecutionContext Create(string fullFileName);
    }
}
