/*
 * Turns scanned barcode text into BarcodeData by trying lookups in a fixed order and returning the
 * first hit. The division goes to the base class, which supplies the catalogue, supplier and
 * weight lookups. The invoice-level lookup comes from the caller as a delegate, so this helper
 * holds no invoice data source of its own.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Вспомогательный класс обработки штрих-кодов приходных накладных
    /// </summary>
    public class IncomeBarcodeHelper : BarcodeHelper
    {
        public IncomeBarcodeHelper(Division division)
            : base(division)
        {
        }
        /// <summary>
        /// Определяет данные штрих-кода.
        /// Поиск выполняется в следующем порядке:
        /// 1. Штрих-код в справочнике.
        /// 2. Штрих-код накладной.
        /// 3. Штрих-код поставщика.
        /// 4. Весовой штрих-код поставщика по шаблону.
        /// 5. Весовой штрих-код.
        /// Если ничего не найдено, штрих-код считается внешним кодом товара с количеством 1.
        /// </summary>
        public BarcodeData FindBarcode(string barcodeText, Func<string, IncomeBarcode> atIncomeBarcodeFindFunc)
        {
            // Both arguments are checked up front; otherwise a null delegate would fail only after
            // the catalogue lookup had already missed.
            if (barcodeText == null)
            {
                throw new ArgumentNullException("barcodeText");
            }
            if (atIncomeBarcodeFindFunc == null)
            {
                throw new ArgumentNullException("atIncomeBarcodeFindFunc");
            }

            SpravBarcodeData spravBarcodeData = FindSpravBarcode(barcodeText);
            if (spravBarcodeData != null)
            {
                return spravBarcodeData;
            }

            IncomeBarcode incomeBarcode = atIncomeBarcodeFindFunc(barcodeText);
            if (incomeBarcode != null)
            {
                // An invoice barcode is returned as SpravBarcodeData with its multiplier and
                // assortment id, so callers can handle it the same way as a catalogue hit.
                return new SpravBarcodeData(barcodeText, incomeBarcode.Multiplier, incomeBarcode.AssortmentId);
            }

            BarcodeData supplierBarcodeData = FindSupplierBarcode(barcodeText);
            if (supplierBarcodeData != null)
            {
                return supplierBarcodeData;
            }

            BarcodeData supplierTemplatedWeightBarcodeData = FindSupplierTemplatedWeightBarcode(barcodeText);
            if (supplierTemplatedWeightBarcodeData != null)
            {
                return supplierTemplatedWeightBarcodeData;
            }

            BarcodeData weightBarcode = FindWeightBarcode(barcodeText);
            if (weightBarcode != null)
            {
                return weightBarcode;
            }

            // The scanned text serves both as the barcode and as the external code, so FindBarcode
            // never returns null for non-null text.
            return new ExtCodeBarcodeData(barcodeText, 1m, barcodeText);
        }
    }
}
