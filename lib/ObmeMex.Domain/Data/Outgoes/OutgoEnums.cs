namespace ObmeMex.Domain.Data.Outgoes
{
    /// <summary>Что сортируется в списках расходных накладных. Файлы называют одно значение по-разному.</summary>
    public enum OutgoSortOrderObject : byte
    {
        None = 0,
        DefaultOrder = None,
        Headers = None,
        Header = None,
        OutgoHeader = None,
        Outgoes = None
    }

    /// <summary>Поле сортировки заголовков расходных накладных (одно значение на пункт меню, под разными именами).</summary>
    public enum OutgoSortOrderParam : byte
    {
        None = 0,
        NoSort = None,
        WithoutSort = None,
        Without = None,

        Number = 1,
        ByNumber = Number,
        OutgoCode = Number,
        InvNum = Number,
        InvNumAsc = Number,

        Date = 2,
        ByDate = Date,
        OutgoDate = Date,
        DateAsc = Date,

        ContractorName = 3,
        ByContractorName = ContractorName,
        ContrName = ContractorName,
        SupplierName = ContractorName,

        DivisionInName = 4,
        ByDivisionInName = DivisionInName,
        DivInName = DivisionInName,
        InCarryingOut = DivisionInName,

        ContractorBuyerName = 5,
        ByContractorBuyerName = ContractorBuyerName,
        ContrBuyerName = ContractorBuyerName,
        BuyerName = ContractorBuyerName
    }

    /// <summary>Что сортируется в списке товаров расходной накладной.</summary>
    public enum OutgoItemSortOrderObject : byte
    {
        Assortment = 0,
        Items = Assortment,
        Common = Assortment
    }

    /// <summary>Поле сортировки товаров расходной накладной.</summary>
    public enum OutgoItemSortOrderParam : byte
    {
        /// <summary>Как в документе.</summary>
        Default = 0,
        DocSortOrder = Default,
        Ascending = Default,
        ExtCode = 1,
        QtyNeed = 2,
        QtyFact = 3,
        Name = 4
    }

    /// <summary>Режим отображения заголовков расходных накладных: одной строкой или столбцами.</summary>
    public enum OutgoesShowMode : byte
    {
        /// <summary>Список (заголовок одной строкой).</summary>
        Select = 0,
        ListView = Select,
        Group = Select,
        OneString = Select,
        Brief = Select,

        /// <summary>Список со столбцами.</summary>
        SelectTable = 1
    }

    /// <summary>Поля заголовка расходной накладной, выводимые в списках.</summary>
    public enum OutgoHeaderFields
    {
        Num,
        Date,
        Supply,
        Status,
        Address,
        ContragentCode
    }
}
