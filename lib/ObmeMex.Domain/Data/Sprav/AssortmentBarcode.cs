namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Штрих-код товара из справочника.
    /// </summary>
    public class AssortmentBarcode
    {
        public string Barcode { get; set; }

        public long AssortmentId { get; set; }

        public decimal Multiplier { get; set; }
    }
}
