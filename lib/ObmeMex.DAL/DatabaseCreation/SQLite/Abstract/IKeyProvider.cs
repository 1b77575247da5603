namespace ObmeMex.DatabaseCreation.SQLite.Abstract
{
    public interface IKeyProvider
    {
        /// <summary>
        /// A new key for a row of the table (key column "id"): above every key the table holds or has handed out
        /// in this file, so a deleted row's key is not given again.
        /// </summary>
        long NewKey(IExecutionContext context, string table);
    }
}
