/*
 * Resolves barcode text while working with orders, trying sources in order and returning the first
 * hit: Sprav barcodes first, then a caller-supplied order barcode lookup, then supplier, supplier
 * templated weight and weight barcodes. Text that matches nothing falls back to an external-code
 * result with multiplier 1, so the result is never null.
 */
using System;

using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
	public class OrderBarcodeHelper : BarcodeHelper
	{
		public OrderBarcodeHelper(Division division) : base(division)
		{
		}

		public BarcodeData FindBarcode(string barcodeText, Func<string, OrderBarcode> atOrderBarcodeFindFunc)
		{
			if (barcodeText == null)
			{
				throw new ArgumentNullException("barcodeText");
			}
			if (atOrderBarcodeFindFunc == null)
			{
				throw new ArgumentNullException("atOutgoBarcodeFindFunc");
			}
			SpravBarcodeData spravBarcode = FindSpravBarcode(barcodeText);
			if (spravBarcode != null)
			{
				return spravBarcode;
			}
			// The caller's lookup runs only after the Sprav lookup misses. A non-null OrderBarcode
			// is wrapped as SpravBarcodeData with the order barcode's own multiplier and
			// assortment id, so it comes back as the same type as a Sprav hit.
			var orderBarcode = atOrderBarcodeFindFunc(barcodeText);
			if (orderBarcode != null)
			{
				return new SpravBarcodeData(barcodeText, orderBarcode.Multiplier, orderBarcode.AssortmentId);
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
			return new ExtCodeBarcodeData(barcodeText, 1, barcodeText);
		}
	}
}
