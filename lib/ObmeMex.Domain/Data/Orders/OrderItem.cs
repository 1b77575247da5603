namespace ObmeMex.Domain.Data.Orders
{
    /// <summary>
    /// Строка заказа поставщику: товар, заказанное (QtyNeed) и фактическое (QtyFact) количество.
    /// </summary>
    public class OrderItem
    {
        /// <summary>Ключ строки; null - строка ещё не сохранена.</summary>
        public Key Key { get; set; }

        /// <summary>Ид заказа, которому принадлежит строка.</summary>
        public long OrderId { get; set; }

        public long AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        public string AssortmentName2 { get; set; }

        public string AssortmentName3 { get; set; }

        /// <summary>Количество по заказу ("Надо").</summary>
        public decimal? QtyNeed { get; set; }

        /// <summary>Фактическое количество ("Факт").</summary>
        public decimal? QtyFact { get; set; }

        /// <summary>Минимальная партия поставки (кратность).</summary>
        public decimal? Mpp { get; set; }

        public decimal? Price { get; set; }

        public decimal? PriceTotal { get; set; }

        /// <summary>Штучный (true) или весовой (false) товар.</summary>
        public bool IsCountable { get; set; }

        /// <summary>Внешний код строки (выдаётся сервером при передаче).</summary>
        public string ExtCode { get; set; }

        /// <summary>Средняя скорость продаж.</summary>
        public decimal? SaleSpeed { get; set; }

        public string MeasureName { get; set; }

        /// <summary>Остаток товара.</summary>
        public decimal? Reminder { get; set; }
    }
}
