namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Отчёт (вид ценника) для пополнения.
    /// </summary>
    public class BadMobilePricesReport
    {
        public int Id { get; set; }

        public string NameLong { get; set; }
    }
}
