/*
 * Resolves scanned barcode text for price checking by trying lookups in a fixed order and
 * returning the first non-null result: ticket barcode, Sprav barcode, supplier barcode, supplier
 * templated weight barcode, then weight barcode.
 */
using System;

using ObmeMex.Domain;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
	public class CheckPriceBarcodeHelper : BarcodeHelper
	{
		public CheckPriceBarcodeHelper(Division division) : base(division)
		{
		}

		public BarcodeData FindBarcode(string barcodeText)
		{
			if (barcodeText == null)
			{
				throw new ArgumentNullException("barcodeText");
			}
			BarcodeData ticketBarcode = FindTicketBarcode(barcodeText);
			if (ticketBarcode != null)
			{
				return ticketBarcode;
			}
			SpravBarcodeData spravBarcode = FindSpravBarcode(barcodeText);
			if (spravBarcode != null)
			{
				return spravBarcode;
			}
			BarcodeData supplierBarcode = FindSupplierBarcode(barcodeText);
			if (supplierBarcode != null)
			{
				return supplierBarcode;
			}
			BarcodeData supplierTemplatedWeightBarcode = FindSupplierTemplatedWeightBarcode(barcodeText);
			if (supplierTemplatedWeightBarcode != null)
			{
				return supplierTemplatedWeightBarcode;
			}
			BarcodeData weightBarcodeData = FindWeightBarcode(barcodeText);
			if (weightBarcodeData != null)
			{
				return weightBarcodeData;
			}
			// When every lookup misses, the text itself becomes an external-code result with
			// multiplier 1, so this method never returns null; for example "ABC" yields
			// ExtCodeBarcodeData("ABC", 1, "ABC").
			return new ExtCodeBarcodeData(barcodeText, 1, barcodeText);
		}
	}
}
