/*
 * Turns scanned barcode text into barcode data for a division. It tries four base-class lookups in
 * a fixed order and returns the first non-null result; if all four return null, it wraps the raw
 * text.
 */
namespace ObmeMex.Helpers
{
    using System;
    using Domain;
    using Domain.Data;
    using Domain.Data.Outgoes;
    using Domain.Data.Sprav;

    public class BrineViaBarcodeHelper : BarcodeHelper
    {
        public BrineViaBarcodeHelper(Division division)
            : base(division)
        {
        }

        public BarcodeData FindBarcode(string barcodeText)
        {
            if (barcodeText == null)
                throw new ArgumentNullException("barcodeText");

            // Order matters: a text that several lookups could match always resolves through the
            // earliest one.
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

            // Fallback when nothing matched: the raw text is passed as both the first and the
            // third constructor argument.
            return new ExtCodeBarcodeData(barcodeText, 1, barcodeText);
        }
    }
}
