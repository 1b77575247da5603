namespace ObmeMex.Domain
{
    /// <summary>
    /// Данные отсканированного (введённого) штрих-кода.
    /// </summary>
    public abstract class BarcodeData
    {
        protected BarcodeData(string barcode, decimal multiplier)
        {
            Barcode = barcode;
            Multiplier = multiplier;
        }

        public string Barcode { get; private set; }

        /// <summary>Множитель количества (например, штук в упаковке).</summary>
        public decimal Multiplier { get; private set; }
    }

    /// <summary>
    /// Штрих-код, найденный в справочнике или в документе: известен товар.
    /// </summary>
    public class SpravBarcodeData : BarcodeData
    {
        public SpravBarcodeData(string barcode, decimal multiplier, long assortmentId)
            : base(barcode, multiplier)
        {
            AssortmentId = assortmentId;
        }

        public long AssortmentId { get; private set; }
    }

    /// <summary>
    /// Штрих-код, понятый как внешний код товара.
    /// </summary>
    public class ExtCodeBarcodeData : BarcodeData
    {
        public ExtCodeBarcodeData(string barcode, decimal multiplier, string extCode)
            : base(barcode, multiplier)
        {
            ExtCode = extCode;
        }

        public string ExtCode { get; private set; }
    }

    /// <summary>
    /// Весовой штрих-код по шаблону настроек: внешний код товара и вес.
    /// </summary>
    public class WeightBarcodeData : ExtCodeBarcodeData
    {
        public WeightBarcodeData(string barcode, decimal multiplier, string extCode, decimal weight)
            : base(barcode, multiplier, extCode)
        {
            Weight = weight;
        }

        public decimal Weight { get; private set; }
    }

    /// <summary>
    /// Штрих-код поставщика по шаблону справочника: товар и количество (вес или штуки).
    /// </summary>
    public class SupplierBarcodeData : SpravBarcodeData
    {
        public SupplierBarcodeData(string barcode, decimal multiplier, long assortmentId, decimal weight)
            : base(barcode, multiplier, assortmentId)
        {
            Weight = weight;
        }

        /// <summary>Количество из штрих-кода (вес в кг или штуки).</summary>
        public decimal Weight { get; private set; }
    }
}
