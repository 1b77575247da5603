/*
 * Keeps the lines of an unconfirmed QBuster check in memory, in the order they were entered.
 * AddPayCheck merges a repeated item into an existing line only when its barcode string is also
 * the same. FindItems and GetPayCheckItems let the scanning code locate lines by catalog item or
 * by ext code. TotalSum and the line sums are computed on each read, so they always match the
 * current quantities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Domain.Data.QBuster
{
    /// <summary>
    /// Предварительный чек QBuster: строки товаров в памяти, пока чек не зафиксирован на сервере.
    /// Товар, добавленный снова тем же штрих-кодом, увеличивает количество своей строки; другим штрих-кодом
    /// (весовой ценник, упаковка) - даёт новую строку.
    /// </summary>
    public class PayCheck : IDisposable
    {
        /// <summary>
        /// Insertion order is what StateOfItems sorting and the default case of GetSortedItems
        /// return.
        /// </summary>
        private readonly List<PayCheckItem> _items = new List<PayCheckItem>();

        /// <summary>Номер, присвоенный чеку сервером.</summary>
        public string Number { get; set; }

        public int ItemsCount
        {
            get { return _items.Count; }
        }

        public decimal TotalSum
        {
            // Sums the rounded line sums rather than rounding the total. Example: two lines of
            // price 0.10 and qty 0.125 each give 0.0125, rounded to 0.01, for a total of 0.02,
            // whereas 0.025 rounded away from zero would be 0.03.
            get { return _items.Sum(i => i.Sum); }
        }

        public void AddPayCheck(Assortment assortment, decimal qty, string barcode)
        {
            if (assortment == null) throw new ArgumentNullException("assortment");
            // Example: adding the item with barcode "A" qty 1 and then again with "A" qty 2 leaves
            // one line with qty 3; the same item with barcode "B" becomes a second line.
            var item = _items.FirstOrDefault(i => IsSameAssortment(i.Assortment, assortment) && i.Barcode == barcode);
            if (item != null)
                item.Qty += qty;
            else
                _items.Add(new PayCheckItem(assortment, qty, barcode));
        }

        public void DeletePayCheckItem(PayCheckItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // Removes by reference, since PayCheckItem does not override Equals; a line that is
            // not in this check is ignored.
            _items.Remove(item);
        }

        /// <summary>
        /// Строки чека, подходящие к штрих-коду: по товару справочника; по внешнему коду весового штрих-кода
        /// (строку с тем же штрих-кодом выбирает вызывающий); по введённому внешнему коду, только если это разрешено.
        /// </summary>
        public IEnumerable<PayCheckItem> FindItems(BarcodeData barcode, bool allowManualInputExtCode)
        {
            var sprav = barcode as SpravBarcodeData;
            if (sprav != null)
                return _items.Where(i => i.Assortment.Key != null && i.Assortment.Key.GetLongValue() == sprav.AssortmentId).ToList();

            var extCode = barcode as ExtCodeBarcodeData;
            // Weight barcodes are always searched by ext code; any other code-based barcode only
            // when manual input is allowed. A null or unmatched barcode gives an empty array.
            if (extCode != null && (extCode is WeightBarcodeData || allowManualInputExtCode))
                return GetPayCheckItems(extCode.ExtCode).ToList();

            return new PayCheckItem[0];
        }

        public IList<PayCheckItem> GetSortedItems(PayCheckItemSortOrderParam param, SortOrder order)
        {
            IEnumerable<PayCheckItem> sorted;
            switch (param)
            {
                case PayCheckItemSortOrderParam.ExtCode:
                    // Codes compare ordinally, while names use culture-aware order that ignores
                    // case.
                    sorted = _items.OrderBy(i => i.Assortment.ExtCode, StringComparer.Ordinal);
                    break;
                case PayCheckItemSortOrderParam.AssortmentName:
                    sorted = _items.OrderBy(i => i.Assortment.Name, StringComparer.CurrentCultureIgnoreCase);
                    break;
                case PayCheckItemSortOrderParam.Qty:
                    sorted = _items.OrderBy(i => i.Qty);
                    break;
                case PayCheckItemSortOrderParam.Price:
                    sorted = _items.OrderBy(i => i.Assortment.Price);
                    break;
                case PayCheckItemSortOrderParam.Sum:
                    sorted = _items.OrderBy(i => i.Sum);
                    break;
                default:
                    sorted = _items;
                    break;
            }
            // Descending reverses the ascending result, which also reverses the order of ties;
            // with the default field it lists the newest lines first.
            var result = sorted.ToList();
            if (order == SortOrder.Descending)
                result.Reverse();
            return result;
        }

        // ReSharper disable once InconsistentNaming: "С" is Cyrillic, as the callers write it.
        public bool IsPayСheckItemExists(string extCode)
        {
            return GetPayCheckItems(extCode).Any();
        }

        public IEnumerable<PayCheckItem> GetPayCheckItems(string extCode)
        {
            // Returns a lazy query over the live list: it reflects later changes, and enumerating
            // it while the check is being modified throws.
            return _items.Where(i => i.Assortment.ExtCode == extCode);
        }

        public IEnumerable<PayCheckItem> GetPayCheckItems()
        {
            // A snapshot copy, safe to iterate while lines are added or removed.
            return _items.ToList();
        }

        public void Dispose()
        {
            _items.Clear();
        }

        private static bool IsSameAssortment(Assortment a, Assortment b)
        {
            if (ReferenceEquals(a, b)) return true;
            // Different instances match only when the first has a Key and the keys compare equal
            // with ==; an item without a Key matches only itself.
            return a.Key != null && a.Key == b.Key;
        }
    }
}
