namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Файл базы данных подразделения.
    /// </summary>
    public class DbFile
    {
        /// <summary>
        /// The file name, which is all that identifies a division database file here.
        /// </summary>
        public string Name { get; set; }
    }
}
