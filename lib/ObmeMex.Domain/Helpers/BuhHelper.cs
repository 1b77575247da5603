namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Бухгалтерские расчёты строк документов. НДС входит в цену; пустая цена или пустое количество дают ноль.
    /// </summary>
    public static class BuhHelper
    {
        public static decimal GetSumm(decimal? price, decimal? qty)
        {
            if (price == null || qty == null) return 0;
            return price.Value * qty.Value;
        }

        /// <summary>НДС, входящий в сумму: сумма * ставка / (100 + ставка).</summary>
        public static decimal GetSummVat(decimal? price, decimal? qty, decimal vat)
        {
            if (vat == -100) return 0;
            return GetSumm(price, qty) * vat / (100 + vat);
        }

        public static decimal GetSummWoVat(decimal? price, decimal? qty, decimal vat)
        {
            return GetSumm(price, qty) - GetSummVat(price, qty, vat);
        }

        /// <summary>Частное; null, если чего-то нет или делитель ноль.</summary>
        public static decimal? GetDiv(decimal? dividend, decimal? divisor)
        {
            if (dividend == null || divisor == null || divisor.Value == 0) return null;
            return dividend.Value / divisor.Value;
        }
    }
}
