/*
 * Turns a text scanned from a receipt into barcode data. It uses the inventory helper's order
 * without the inventory step: reference data, then the supplier count template, the supplier
 * weight template and the settings weight template.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Разбор штрих-кодов чека QBuster: справочник, штрих-код поставщика, весовой по шаблону поставщика, весовой;
    /// иначе строка считается внешним кодом товара.
    /// </summary>
    public class QBusterBarcodeHelper : BarcodeHelper
    {
        public QBusterBarcodeHelper(Division division)
            : base(division)
        {
        }

        /// <summary>
        /// The lookups run in order and the first non-null result wins.
        /// </summary>
        public BarcodeData FindBarcode(string barcodeText)
        {
            if (barcodeText == null)
                throw new ArgumentNullException("barcodeText");

            var spravBarcode = FindSpravBarcode(barcodeText);
            if (spravBarcode != null)
                return spravBarcode;

            var supplierBarcode = FindSupplierBarcode(barcodeText);
            if (supplierBarcode != null)
                return supplierBarcode;

            var templatedBarcode = FindSupplierTemplatedWeightBarcode(barcodeText);
            if (templatedBarcode != null)
                return templatedBarcode;

            var weightBarcode = FindWeightBarcode(barcodeText);
            if (weightBarcode != null)
                return weightBarcode;

            // Nothing matched, so the text itself becomes the external code with multiplier 1. The
            // method therefore never returns null.
            return new ExtCodeBarcodeData(barcodeText, 1, barcodeText);
        }
    }
}
