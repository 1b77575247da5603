/*
 * Holds one purchase order: its header fields, and order rows that a loader fills after
 * construction. Only Comment, IsApproved and ExtCode raise PropertyChanged; the other header
 * fields are plain properties and change silently. FindItem matches a scanned barcode to a row.
 * GetSortedItems returns sorted copies of the rows for display. Dispose empties the row list and
 * drops every subscriber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ObmeMex.Domain.Helpers;

namespace ObmeMex.Domain.Data.Orders
{
    /// <summary>
    /// Заказ (заявка) поставщику.
    /// </summary>
    public class Order : INotifyPropertyChanged, IDisposable
    {
        private string _comment;
        private bool _isApproved;
        private string _extCode;

        public Order()
        {
            // The list starts empty, so FindItem returns null and GetSortedItems returns an empty
            // list before any rows are loaded.
            OrderItems = new List<OrderItem>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Key Key { get; set; }

        /// <summary>Номер (код) заявки.</summary>
        public string Number { get; set; }

        /// <summary>Дата заявки.</summary>
        public DateTime DateOrder { get; set; }

        /// <summary>Дата поставки.</summary>
        public DateTime? DateDelivery { get; set; }

        /// <summary>Час поставки.</summary>
        public int? HourDelivery { get; set; }

        /// <summary>Поставщик.</summary>
        public string ContractorName { get; set; }

        /// <summary>Подразделение.</summary>
        public string DivisionName { get; set; }

        /// <summary>Номер договора.</summary>
        public string AgreementName { get; set; }

        /// <summary>Примечание.</summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Each notifying setter returns early when the value is unchanged, so only real
                // changes raise an event.
                if (_comment == value)
                {
                    return;
                }
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }

        /// <summary>Заказ утверждён (готов к передаче).</summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                if (_isApproved == value)
                {
                    return;
                }
                _isApproved = value;
                OnPropertyChanged("IsApproved");
            }
        }

        /// <summary>Внешний код заказа (выдаётся сервером при передаче).</summary>
        public string ExtCode
        {
            get { return _extCode; }
            set
            {
                if (_extCode == value)
                {
                    return;
                }
                _extCode = value;
                OnPropertyChanged("ExtCode");
            }
        }

        /// <summary>Текст заказа в списках.</summary>
        public string Description
        {
            // Computed on every read; changing Number, DateOrder or ContractorName raises no event
            // under this name.
            get { return string.Format("№{0} от {1:dd.MM.yyyy} {2}", Number, DateOrder, ContractorName); }
        }

        /// <summary>Строки заказа (заполняются загрузкой заказа).</summary>
        public IList<OrderItem> OrderItems { get; private set; }

        /// <summary>
        /// Находит строку заказа по найденному штрих-коду: по товару справочника; по коду весового
        /// товара; по введённому вручную коду товара - только если это разрешено.
        /// </summary>
        public OrderItem FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            // Unlike Income.FindItems, this returns null rather than an empty list when nothing
            // matches.
            if (barcode == null)
            {
                return null;
            }

            var spravBarcode = barcode as SpravBarcodeData;
            if (spravBarcode != null)
            {
                // Matching by assortment id is tried first, and the first row in list order wins,
                // even when several rows share the assortment.
                return OrderItems.FirstOrDefault(obj => obj.AssortmentId == spravBarcode.AssortmentId);
            }

            var extCodeBarcode = barcode as ExtCodeBarcodeData;
            if (extCodeBarcode == null)
            {
                return null;
            }

            // An external code is used only for a weight barcode, or when manual code input is
            // allowed.
            if (barcode is WeightBarcodeData || allowManualInputExtCode)
            {
                // Compares with exact, case-sensitive string equality, so "ab12" does not match
                // "AB12".
                return OrderItems.FirstOrDefault(obj => obj.AssortmentExtCode == extCodeBarcode.ExtCode);
            }

            return null;
        }

        /// <summary>
        /// Строки заказа, упорядоченные по параметру сортировки.
        /// </summary>
        public IList<OrderItem> GetSortedItems(OrderItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            switch (sortParam)
            {
                case OrderItemSortOrderParam.AssortmentExtCode:
                    // Each case sorts a copy of the rows on one column. Codes use NaturalComparer,
                    // names use the current culture ignoring case, and the nullable numbers use
                    // the default comparer, which puts null first when ascending.
                    return Sort(obj => obj.AssortmentExtCode, new NaturalComparer(), sortOrder);
                case OrderItemSortOrderParam.QtyNeed:
                    return Sort(obj => obj.QtyNeed, Comparer<decimal?>.Default, sortOrder);
                case OrderItemSortOrderParam.QtyFact:
                    return Sort(obj => obj.QtyFact, Comparer<decimal?>.Default, sortOrder);
                case OrderItemSortOrderParam.AssortmentName:
                    return Sort(obj => obj.AssortmentName, StringComparer.CurrentCultureIgnoreCase, sortOrder);
                case OrderItemSortOrderParam.Price:
                    return Sort(obj => obj.Price, Comparer<decimal?>.Default, sortOrder);
                case OrderItemSortOrderParam.PriceTotal:
                    return Sort(obj => obj.PriceTotal, Comparer<decimal?>.Default, sortOrder);
                default:
                    // No sort parameter, or an unlisted one, gives a copy of the rows in their
                    // stored order.
                    return OrderItems.ToList();
            }
        }

        public void Dispose()
        {
            // Clears the live row list, so earlier references to OrderItems see it empty.
            OrderItems.Clear();
            PropertyChanged = null;
        }

        private IList<OrderItem> Sort<T>(Func<OrderItem, T> key, IComparer<T> comparer, SortOrder sortOrder)
        {
            // Only Descending sorts downward; any other value sorts upward. The sort is stable, so
            // rows with equal keys keep their stored order.
            return sortOrder == SortOrder.Descending
                       ? OrderItems.OrderByDescending(key, comparer).ToList()
                       : OrderItems.OrderBy(key, comparer).ToList();
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
