namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Объект сортировки в описи. Сортируются только строки описи, поэтому все имена, под которыми его
    /// называют страницы, означают одно значение.
    /// </summary>
    public enum InventoryItemSortOrderObject : byte
    {
        InventoryItems = 0,
        NotSorted = InventoryItems,
        Item = InventoryItems,
        AssortmentItem = InventoryItems,
        InventoryItem = InventoryItems,
    }

    /// <summary>
    /// Параметр сортировки строк описи.
    /// </summary>
    public enum InventoryItemSortOrderParam : byte
    {
        NotSorted = 0,
        WithOutSort = NotSorted,
        WithoutSort = NotSorted,
        None = NotSorted,

        ExtCode = 1,
        Ext = ExtCode,
        AssortmentExtCode = ExtCode,

        QtyNeed = 2,
        QtyFact = 3,

        AssortmentName = 4,
        Name = AssortmentName,

        Price = 5,
    }
}
