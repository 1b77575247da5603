namespace ObmeMex.Domain.Extensions
{
    public static class BarcodeDataExtension
    {
        /// <summary>
        /// Строка не найдена ни как штрих-код, ни по шаблону: она понята только как внешний (локальный) код товара.
        /// </summary>
        public static bool IsOnlyExtCodeData(this BarcodeData barcode)
        {
            return barcode is ExtCodeBarcodeData && !(barcode is WeightBarcodeData);
        }
    }
}
