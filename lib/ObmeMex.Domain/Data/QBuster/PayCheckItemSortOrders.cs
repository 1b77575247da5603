namespace ObmeMex.Domain.Data.QBuster
{
    /// <summary>
    /// Объект сортировки в чеке: сортируются только строки чека.
    /// </summary>
    public enum PayCheckItemSortOrderObject : byte
    {
        Article = 0,
    }

    /// <summary>
    /// Параметр сортировки строк чека; StateOfItems - в порядке ввода.
    /// </summary>
    public enum PayCheckItemSortOrderParam : byte
    {
        StateOfItems = 0,
        ExtCode = 1,
        AssortmentName = 2,
        Qty = 3,
        Price = 4,
        Sum = 5,
    }
}
