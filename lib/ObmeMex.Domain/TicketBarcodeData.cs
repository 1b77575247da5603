using System;
using System.Globalization;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Штрих-код ценника: префикс ценника (2 цифры, настройка PriceTicketPrefix), код товара (6 цифр),
    /// дата печати ГГММДД (6 цифр) и цена в копейках (остальные цифры, от 1 до 9).
    /// </summary>
    public class TicketBarcodeData : BarcodeData
    {
        private const int PrefixLength = 2;
        private const int CodeLength = 6;
        private const int DateLength = 6;
        private const int MaxPriceLength = 9;

        public TicketBarcodeData(string barcode, int code, DateTime printDate, decimal price)
            : base(barcode, 1m)
        {
            Code = code;
            PrintDate = printDate;
            Price = price;
        }

        /// <summary>Код товара (внешний код).</summary>
        public int Code { get; private set; }

        /// <summary>Дата печати ценника.</summary>
        public DateTime PrintDate { get; private set; }

        /// <summary>Цена на ценнике.</summary>
        public decimal Price { get; private set; }

        /// <summary>Формат (отчёт) ценника, если штрих-код его несёт; 0 - не несёт.</summary>
        public int ReportId { get; set; }

        /// <summary>Разбирает штрих-код ценника с данным префиксом; ложь, если это не штрих-код ценника.</summary>
        public static bool TryParse(string barcode, int prefix, out TicketBarcodeData data)
        {
            data = null;
            const int fixedLength = PrefixLength + CodeLength + DateLength;
            if (barcode == null || barcode.Length <= fixedLength || barcode.Length > fixedLength + MaxPriceLength) return false;
            foreach (var c in barcode)
                if (c < '0' || c > '9') return false;
            if (barcode.Substring(0, PrefixLength) != prefix.ToString("00", CultureInfo.InvariantCulture)) return false;
            DateTime printDate;
            if (!DateTime.TryParseExact(barcode.Substring(PrefixLength + CodeLength, DateLength), "yyMMdd",
                                        CultureInfo.InvariantCulture, DateTimeStyles.None, out printDate))
                return false;
            var code = int.Parse(barcode.Substring(PrefixLength, CodeLength), CultureInfo.InvariantCulture);
            var kopecks = long.Parse(barcode.Substring(fixedLength), CultureInfo.InvariantCulture);
            data = new TicketBarcodeData(barcode, code, printDate, kopecks / 100m);
            return true;
        }
    }
}
