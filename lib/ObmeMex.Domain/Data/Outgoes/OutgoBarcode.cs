namespace ObmeMex.Domain.Data.Outgoes
{
    /// <summary>
    /// Штрих-код, пришедший вместе с расходной накладной.
    /// </summary>
    public class OutgoBarcode
    {
        public string Barcode { get; set; }

        public long AssortmentId { get; set; }

        public decimal Multiplier { get; set; }
    }
}
