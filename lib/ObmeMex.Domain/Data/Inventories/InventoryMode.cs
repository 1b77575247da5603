namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Режим описи. Новая опись создаётся в первом режиме (по штрих-кодам), поэтому New - то же значение:
    /// режимы индексируют список из трёх элементов.
    /// </summary>
    public enum InventoryMode
    {
        BarCode = 0,
        Quantity = 1,
        Price = 2,
        New = BarCode,
    }

    public static class InventoryModeExtension
    {
        /// <summary>Название режима описи для показа.</summary>
        public static string AsString(this InventoryMode mode)
        {
            switch (mode)
            {
                case InventoryMode.BarCode:
                    return "Штрих-код";
                case InventoryMode.Quantity:
                    return "Количество";
                case InventoryMode.Price:
                    return "Цена";
                default:
                    return mode.ToString();
            }
        }
    }
}
