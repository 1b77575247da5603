namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>
    /// Ставка НДС.
    /// </summary>
    public class Vat
    {
        public decimal VatRate { get; set; }
    }
}
