namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Отчёт (вид ценника) для печати ценников.
    /// </summary>
    public class BadPricesReport
    {
        public int Id { get; set; }

        public string NameLong { get; set; }
    }
}
