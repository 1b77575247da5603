namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Штрих-код товара, известный только в описи (пришёл с сервера вместе с описью).
    /// </summary>
    public class InventoryBarcode
    {
        public string Barcode { get; set; }

        public long AssortmentId { get; set; }

        public decimal Multiplier { get; set; }
    }
}
