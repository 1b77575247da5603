namespace ObmeMex.Domain.Data.Orders
{
    /// <summary>
    /// Объект сортировки списка заказов. Сортируется только сам заказ (его заголовок),
    /// поэтому все имена, под которыми его называют страницы, означают одно значение.
    /// </summary>
    public enum OrderSortOrderObject : byte
    {
        Order = 0,
        Document = Order,
        HeaderOrder = Order,
        None = Order,
    }

    /// <summary>
    /// Параметр сортировки списка заказов: без сортировки, по номеру, по дате, по поставщику.
    /// </summary>
    public enum OrderSortOrderParam : byte
    {
        None = 0,
        WithoutSort = None,
        WithoutSortParam = None,

        Number = 1,
        OrderNumber = Number,
        DocNum = Number,
        InvoiceNum = Number,
        InvNum = Number,
        InvNumAsc = Number,

        Date = 2,
        OrderDate = Date,
        DateOrder = Date,
        DocDate = Date,
        HDate = Date,
        DateAsc = Date,

        ContractorName = 3,
        CompanyName = ContractorName,
        Customer = ContractorName,
        Client = ContractorName,
        ContrName = ContractorName,
        ContragentNameAsc = ContractorName,
    }

    /// <summary>
    /// Объект сортировки строк заказа (только строки заказа).
    /// </summary>
    public enum OrderItemSortOrderObject : byte
    {
        Orders = 0,
        OrderSort = Orders,
        None = Orders,
    }

    /// <summary>
    /// Параметр сортировки строк заказа.
    /// </summary>
    public enum OrderItemSortOrderParam : byte
    {
        None = 0,
        WithoutSort = None,
        Undefined = None,

        AssortmentExtCode = 1,
        ExtCode = AssortmentExtCode,

        QtyNeed = 2,
        QtyFact = 3,
        AssortmentName = 4,
        Price = 5,
        PriceTotal = 6,
    }
}
