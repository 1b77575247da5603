namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>
    /// Объект сортировки списков накладных. Сортируется только сам список накладных (их заголовки),
    /// поэтому все имена, под которыми его называют страницы, означают одно значение.
    /// </summary>
    public enum IncomeSortOrderObject : byte
    {
        Income = 0,
        IncomeSequence = Income,
        Header = Income,
        ListHeader = Income,
        SortHeader = Income,
    }

    /// <summary>
    /// Параметр сортировки списков накладных: без сортировки, по номеру, по дате, по поставщику.
    /// </summary>
    public enum IncomeSortOrderParam : byte
    {
        None = 0,
        Without = None,
        WithoutSort = None,
        NotSorted = None,

        Number = 1,
        IncomeNumber = Number,
        InvNum = Number,
        DocNum = Number,
        ByNumDoc = Number,
        NumAsc = Number,

        Date = 2,
        IncomeDate = Date,
        DocDate = Date,
        ByDate = Date,
        DateAsc = Date,

        Contractor = 3,
        IncomeContractor = Contractor,
        Supplier = Contractor,
        ContrName = Contractor,
        ByContrName = Contractor,
        ContrNameAsc = Contractor,
    }

    /// <summary>
    /// Объект сортировки строк накладной (только строки накладной).
    /// </summary>
    public enum IncomeItemSortOrderObject : byte
    {
        IncomeItem = 0,
        OrderById = IncomeItem,
        Assortment = IncomeItem,
        Income = IncomeItem,
        Document = IncomeItem,
        Unknown = IncomeItem,
    }

    /// <summary>
    /// Параметр сортировки строк накладной. Без сортировки - строки в порядке документа.
    /// </summary>
    public enum IncomeItemSortOrderParam : byte
    {
        Location = 0,
        NoSorting = Location,
        Without = Location,
        WithoutSort = Location,
        Unknown = Location,

        AssortmentExtCode = 1,
        ExternalCode = AssortmentExtCode,

        QtyNeed = 2,
        QtyFact = 3,

        AssortmentName = 4,
        Name = AssortmentName,

        PriceFact = 5,
        Price = PriceFact,

        PriceFactTotal = 6,
        PriceTotal = PriceFactTotal,
    }
}
