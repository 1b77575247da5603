namespace ObmeMex.Dtos.Abstract
{
    /// <summary>Tells a data writer which keys (column names) to leave out of what it writes.</summary>
    public interface IWriterFilter
    {
        bool IsFiltered(string key);
    }
}
