using System;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Шаблон штрих-кода поставщика для товара справочника. Знаки шаблона: цифра - именно эта цифра,
    /// W - цифра веса в граммах, Q - цифра количества штук, любой другой знак - любая цифра.
    /// </summary>
    public class SupplierBarcodeTemplate
    {
        private readonly string _template;

        private SupplierBarcodeTemplate(long assortmentId, string template)
        {
            AssortmentId = assortmentId;
            _template = template;
            IsWeight = template.IndexOf('W') >= 0;
        }

        public long AssortmentId { get; private set; }

        /// <summary>Весовой шаблон (количество - вес), иначе количество - штуки.</summary>
        public bool IsWeight { get; private set; }

        /// <summary>
        /// Создаёт шаблон из записи справочника. Ложь для пустого шаблона или шаблона без веса и количества.
        /// </summary>
        public static bool TryCreate(AssortmentBarcodeTemplate barcodeTemplate, out SupplierBarcodeTemplate template)
        {
            template = null;
            if (barcodeTemplate == null || string.IsNullOrEmpty(barcodeTemplate.Template)) return false;
            var text = barcodeTemplate.Template.Trim().ToUpperInvariant();
            var hasWeight = text.IndexOf('W') >= 0;
            var hasQty = text.IndexOf('Q') >= 0;
            if (hasWeight == hasQty) return false;
            template = new SupplierBarcodeTemplate(barcodeTemplate.AssortmentId, text);
            return true;
        }

        /// <summary>
        /// Разбирает штрих-код по шаблону: количество (вес в кг или штуки). Ложь, если штрих-код не по шаблону.
        /// </summary>
        public bool TryMatch(string barcode, out decimal qty)
        {
            qty = 0;
            if (barcode == null || barcode.Length != _template.Length) return false;
            long number = 0;
            for (var i = 0; i < barcode.Length; i++)
            {
                var c = barcode[i];
                if (c < '0' || c > '9') return false;
                var t = _template[i];
                if (t >= '0' && t <= '9')
                {
                    if (t != c) return false;
                }
                else if (t == 'W' || t == 'Q')
                {
                    number = number * 10 + (c - '0');
                }
            }
            qty = IsWeight ? number / 1000m : number;
            return true;
        }
    }
}
