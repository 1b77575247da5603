/*
 * Turns a text scanned during an inventory into barcode data. It tries lookups in a fixed order
 * and takes the first one that finds something, so a text that several lookups could read is
 * always resolved the same way. The inventory's own barcodes come from the caller's function and
 * are checked between the division's reference data and the supplier templates. The method never
 * returns null.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Вспомогательный класс обработки штрих-кодов описей
    /// </summary>
    public class InventoryBarcodeHelper : BarcodeHelper
    {
        public InventoryBarcodeHelper(Division division)
            : base(division)
        {
        }

        /// <summary>
        /// Определяет данные штрих-кода.
        /// Поиск выполняется в следующем порядке:
        /// 1. Штрих-код в справочнике.
        /// 2. Штрих-код описи.
        /// 3. Штрих-код поставщика.
        /// 4. Весовой штрих-код поставщика по шаблону.
        /// 5. Весовой штрих-код.
        /// Если ничего не найдено, штрих-код считается внешним кодом товара с количеством 1.
        /// </summary>
        public BarcodeData FindBarcode(string barcodeText, Func<string, InventoryBarcode> atInventoryBarcodeFindFunc)
        {
            // Both arguments are checked before any lookup runs.
            if (barcodeText == null)
            {
                throw new ArgumentNullException("barcodeText");
            }
            if (atInventoryBarcodeFindFunc == null)
            {
                throw new ArgumentNullException("atInventoryBarcodeFindFunc");
            }

            SpravBarcodeData spravBarcodeData = FindSpravBarcode(barcodeText);
            if (spravBarcodeData != null)
            {
                return spravBarcodeData;
            }

            // The caller decides how inventory barcodes are looked up. A hit is wrapped as
            // SpravBarcodeData with that barcode's multiplier and assortment id, the same type a
            // reference-data hit gives.
            InventoryBarcode inventoryBarcode = atInventoryBarcodeFindFunc(barcodeText);
            if (inventoryBarcode != null)
            {
                return new SpravBarcodeData(barcodeText, inventoryBarcode.Multiplier, inventoryBarcode.AssortmentId);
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

            // This is the fallback. For a text "12345" found nowhere, the result is an external
            // code "12345" with multiplier 1.
            return new ExtCodeBarcodeData(barcodeText, 1m, barcodeText);
        }
    }
}
