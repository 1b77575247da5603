namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>
    /// Штрих-код товара, известный только в накладной (пришёл с сервера вместе с накладной).
    /// </summary>
    public class IncomeBarcode
    {
        public string Barcode { get; set; }

        public long AssortmentId { get; set; }

        public decimal Multiplier { get; set; }
    }
}
