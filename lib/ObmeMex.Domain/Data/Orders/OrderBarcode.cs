namespace ObmeMex.Domain.Data.Orders
{
    /// <summary>
    /// Штрих-код товара, известный только в заказе (пришёл с сервера вместе с заказом).
    /// </summary>
    public class OrderBarcode
    {
        public string Barcode { get; set; }

        public long AssortmentId { get; set; }

        public decimal Multiplier { get; set; }
    }
}
