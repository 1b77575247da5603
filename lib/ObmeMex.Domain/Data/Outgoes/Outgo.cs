/*
 * Holds one outgoing invoice: header fields that raise PropertyChanged when their value actually
 * changes, and a list of its lines. Barcode lookup in FindItem tries matches in a fixed order:
 * catalog item, then weight-barcode code, then a manually typed code when that is permitted.
 * CreateOutgoItem builds a line already bound to this invoice and the item, but the caller must
 * add it to OutgoItems. GetSortedItems returns a new list, so sorting for display never reorders
 * the stored lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;

namespace ObmeMex.Domain.Data.Outgoes
{
    /// <summary>
    /// Расходная накладная (заголовок и товарная часть).
    /// </summary>
    public class Outgo : INotifyPropertyChanged, IDisposable
    {
        private Key _key;
        private string _number;
        private DateTime _date;
        private long _contractorId;
        private string _contractorName;
        private string _contractorExtCode;
        private string _divisionInName;
        private string _contractorBuyerName;
        private bool _canAddAssortments;
        private string _comment;
        private string _extCode;
        private bool _isApproved;
        private DateTime? _fds;
        private DateTime? _lds;
        /// <summary>
        /// Readonly so the same list instance is exposed for the object's whole life; only its
        /// contents change.
        /// </summary>
        private readonly List<OutgoItem> _outgoItems = new List<OutgoItem>();

        public event PropertyChangedEventHandler PropertyChanged;

        public Key Key { get { return _key; } set { Set(ref _key, value, "Key"); } }

        public string Number { get { return _number; } set { Set(ref _number, value, "Number"); } }

        public DateTime Date { get { return _date; } set { Set(ref _date, value, "Date"); } }

        public long ContractorId { get { return _contractorId; } set { Set(ref _contractorId, value, "ContractorId"); } }

        public string ContractorName { get { return _contractorName; } set { Set(ref _contractorName, value, "ContractorName"); } }

        public string ContractorExtCode { get { return _contractorExtCode; } set { Set(ref _contractorExtCode, value, "ContractorExtCode"); } }

        /// <summary>Подразделение-получатель.</summary>
        public string DivisionInName { get { return _divisionInName; } set { Set(ref _divisionInName, value, "DivisionInName"); } }

        /// <summary>Юридическое лицо получателя.</summary>
        public string ContractorBuyerName { get { return _contractorBuyerName; } set { Set(ref _contractorBuyerName, value, "ContractorBuyerName"); } }

        /// <summary>Можно ли добавлять в накладную товары, которых в ней нет.</summary>
        public bool CanAddAssortments { get { return _canAddAssortments; } set { Set(ref _canAddAssortments, value, "CanAddAssortments"); } }

        public string Comment { get { return _comment; } set { Set(ref _comment, value, "Comment"); } }

        /// <summary>Код документа на сервере.</summary>
        public string ExtCode { get { return _extCode; } set { Set(ref _extCode, value, "ExtCode"); } }

        public bool IsApproved { get { return _isApproved; } set { Set(ref _isApproved, value, "IsApproved"); } }

        /// <summary>Время первого сохранения данных.</summary>
        public DateTime? Fds { get { return _fds; } set { Set(ref _fds, value, "Fds"); } }

        /// <summary>Время последнего сохранения данных.</summary>
        public DateTime? Lds { get { return _lds; } set { Set(ref _lds, value, "Lds"); } }

        /// <summary>
        /// Returns the live list, not a copy; adding or removing lines through it raises no
        /// PropertyChanged.
        /// </summary>
        public IList<OutgoItem> OutgoItems { get { return _outgoItems; } }

        /// <summary>
        /// Ищет строку накладной по данным штрих-кода: по товару справочника, по коду весового товара,
        /// по локальному коду (только если разрешён его ручной ввод).
        /// </summary>
        public OutgoItem FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            if (barcode == null)
                return null;

            // A catalog barcode that matches no line does not end the search; control falls
            // through to the later checks.
            var spravBarcode = barcode as SpravBarcodeData;
            if (spravBarcode != null)
            {
                var item = _outgoItems.FirstOrDefault(obj => obj.AssortmentId == spravBarcode.AssortmentId);
                if (item != null)
                    return item;
            }

            var weightBarcode = barcode as WeightBarcodeData;
            if (weightBarcode != null)
            {
                var item = FindItemByExtCode(weightBarcode.ExtCode);
                if (item != null)
                    return item;
            }

            // When manual input is off, the search stops here, so a code typed by hand never
            // matches a line.
            if (!allowManualInputExtCode)
                return null;

            var extCodeBarcode = barcode as ExtCodeBarcodeData;
            return extCodeBarcode == null ? null : FindItemByExtCode(extCodeBarcode.ExtCode);
        }

        private OutgoItem FindItemByExtCode(string extCode)
        {
            // First line whose code is equal by plain string comparison (case-sensitive); a null
            // code matches a line whose code is also null.
            return _outgoItems.FirstOrDefault(obj => obj.AssortmentExtCode == extCode);
        }

        /// <summary>
        /// Создаёт новую строку этой накладной для товара (в список строк её не добавляет).
        /// </summary>
        public OutgoItem CreateOutgoItem(Assortment assortment)
        {
            if (assortment == null)
                throw new ArgumentNullException("assortment");

            // OutgoId is 0 while the invoice has no Key yet (not saved); both quantities start as
            // null, meaning not yet entered rather than zero.
            return new OutgoItem
                       {
                           OutgoId = Key == null ? 0 : Key.GetLongValue(),
                           AssortmentId = assortment.Key.GetLongValue(),
                           AssortmentExtCode = assortment.ExtCode,
                           AssortmentName = assortment.Name,
                           AssortmentName2 = assortment.Name2,
                           AssortmentName3 = assortment.Name3,
                           IsCountable = assortment.IsCountable,
                           QtyFact = null,
                           QtyNeed = null
                       };
        }

        /// <summary>
        /// Строки накладной в заданном порядке (новый список).
        /// </summary>
        public IList<OutgoItem> GetSortedItems(OutgoItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            // Every value other than Descending, including all the SortOrder aliases of 0, counts
            // as ascending.
            var ascending = sortOrder == SortOrder.Ascending;
            switch (sortParam)
            {
                case OutgoItemSortOrderParam.ExtCode:
                    // Codes are ordered with NaturalComparer instead of the default string order.
                    var comparer = new NaturalComparer();
                    return (ascending
                                ? _outgoItems.OrderBy(obj => obj.AssortmentExtCode, comparer)
                                : _outgoItems.OrderByDescending(obj => obj.AssortmentExtCode, comparer)).ToList();
                case OutgoItemSortOrderParam.QtyNeed:
                    // Nullable decimals sort with null below any number, so lines with no quantity
                    // come first when ascending and last when descending.
                    return (ascending
                                ? _outgoItems.OrderBy(obj => obj.QtyNeed)
                                : _outgoItems.OrderByDescending(obj => obj.QtyNeed)).ToList();
                case OutgoItemSortOrderParam.QtyFact:
                    return (ascending
                                ? _outgoItems.OrderBy(obj => obj.QtyFact)
                                : _outgoItems.OrderByDescending(obj => obj.QtyFact)).ToList();
                case OutgoItemSortOrderParam.Name:
                    return (ascending
                                ? _outgoItems.OrderBy(obj => obj.AssortmentName)
                                : _outgoItems.OrderByDescending(obj => obj.AssortmentName)).ToList();
                // Default and any unknown field give a copy in stored order and ignore the
                // direction. OrderBy is stable, so equal keys keep stored order in the other cases
                // too.
                default:
                    return _outgoItems.ToList();
            }
        }

        public void Dispose()
        {
            _outgoItems.Clear();
            // Detaches all subscribers so they stop receiving notifications from this object.
            PropertyChanged = null;
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Skips equal values so bindings are not notified of assignments that change nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;

            // Copying the handler to a local keeps the null check and the call working on the same
            // delegate even if subscribers change in between.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
