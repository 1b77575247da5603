using System;
using System.Globalization;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Шаблон весового штрих-кода EAN-13: префикс из 2 цифр, код товара (5 или 6 цифр), вес в граммах
    /// (остальные цифры до 12-й), контрольная цифра.
    /// </summary>
    public class BarcodeTemplate
    {
        public const int BarcodeLength = 13;
        private const int PrefixLength = 2;

        public BarcodeTemplate(int codeLength, string prefix)
        {
            if (codeLength != 5 && codeLength != 6)
                throw new ArgumentOutOfRangeException("codeLength", codeLength, "Длина кода товара - 5 или 6 цифр.");
            int value;
            if (prefix == null || prefix.Trim().Length != PrefixLength
                || !int.TryParse(prefix.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out value))
                throw new FormatException(string.Format("Префикс штрих-кода '{0}' - не число из двух цифр.", prefix));
            CodeLength = codeLength;
            Prefix = value;
        }

        /// <summary>Префикс (10-99).</summary>
        public int Prefix { get; private set; }

        /// <summary>Число цифр кода товара.</summary>
        public int CodeLength { get; private set; }

        /// <summary>Вид шаблона: префикс, C - цифры кода, W - цифры веса, K - контрольная.</summary>
        public string TemplateStr
        {
            get
            {
                return Prefix.ToString("00", CultureInfo.InvariantCulture) + new string('C', CodeLength)
                       + new string('W', BarcodeLength - 1 - PrefixLength - CodeLength) + "K";
            }
        }

        /// <summary>
        /// Разбирает штрих-код по шаблону: код товара и вес в килограммах. Ложь, если штрих-код не по шаблону.
        /// </summary>
        public bool TryMatch(string barcode, out string code, out decimal weight)
        {
            code = null;
            weight = 0;
            if (barcode == null || barcode.Length != BarcodeLength) return false;
            foreach (var c in barcode)
                if (c < '0' || c > '9') return false;
            if (barcode.Substring(0, PrefixLength) != Prefix.ToString("00", CultureInfo.InvariantCulture)) return false;
            code = barcode.Substring(PrefixLength, CodeLength);
            var grams = barcode.Substring(PrefixLength + CodeLength, BarcodeLength - 1 - PrefixLength - CodeLength);
            weight = int.Parse(grams, CultureInfo.InvariantCulture) / 1000m;
            return true;
        }
    }
}
