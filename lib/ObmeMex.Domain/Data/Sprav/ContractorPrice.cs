namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Цена товара у контрагента.
    /// </summary>
    public class ContractorPrice
    {
        public long AssortmentId { get; set; }

        public long ContractorId { get; set; }

        public decimal? Price { get; set; }
    }
}
