namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Направление сортировки. Файлы называют сортировку по возрастанию по-разному; это одно значение.
    /// </summary>
    public enum SortOrder : byte
    {
        Ascending = 0,
        Asc = Ascending,
        Default = Ascending,
        None = Ascending,
        NotSorted = Ascending,
        Notset = Ascending,
        Undefined = Ascending,
        Unknown = Ascending,
        Unspecified = Ascending,
        Descending = 1
    }
}
