using System;

using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
	/// <summary>
	/// Вспомогательный класс обработки штрих-кодов расходных накладных
	/// </summary>
	public class OutgoBarcodeHelper : BarcodeHelper
	{
		public OutgoBarcodeHelper(Division division) : base(division)
		{
		}

		/// <summary>
		/// Определяет данные штрих-кода. Поиск выполняется в следующем порядке:
		/// штрих-код справочника, штрих-код накладной, штрих-код поставщика, весовой штрих-код поставщика по шаблону,
		/// весовой штрих-код; иначе строка считается локальным кодом.
		/// </summary>
		public BarcodeData FindBarcode(string barcodeText, Func<string, OutgoBarcode> atOutgoBarcodeFindFunc)
		{
			// Both arguments are checked before any lookup, so no search ever runs with a null
			// input.
			if (barcodeText == null)
			{
				throw new ArgumentNullException("barcodeText");
			}
			if (atOutgoBarcodeFindFunc == null)
			{
				throw new ArgumentNullException("atOutgoBarcodeFindFunc");
			}
			// Order matters because the first source that matches wins. A code found in the
			// directory is therefore never looked up as an outgo or supplier code.
			SpravBarcodeData spravBarcode = FindSpravBarcode(barcodeText);
			if (spravBarcode != null)
			{
				return spravBarcode;
			}
			var outgoBarcode = atOutgoBarcodeFindFunc(barcodeText);
			if (outgoBarcode != null)
			{
				// An outgo match is returned as directory barcode data carrying that outgo row's
				// multiplier and assortment.
				return new SpravBarcodeData(barcodeText, outgoBarcode.Multiplier, outgoBarcode.AssortmentId);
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
			// This method never returns null: unmatched text becomes a local code with multiplier
			// 1.
			return new ExtCodeBarcodeData(barcodeText, 1, barcodeText);
		}
	}
}
