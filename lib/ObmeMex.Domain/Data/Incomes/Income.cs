/*
 * Holds one incoming delivery note: a header whose settable properties raise PropertyChanged, plus
 * a list of item rows that a loader fills after construction. CalcSumms folds the rows into the
 * actual totals, and it has to be called again after rows or their actual values change, because
 * the totals are stored rather than computed on read. FindItem and FindItems match a scanned
 * barcode to rows, either by assortment id or by an external code. GetSortedItems returns a sorted
 * copy of the rows for display. Dispose empties the row list and drops every event subscriber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;

namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>
    /// Приходная накладная: заголовок и строки. Всякое изменение заголовка извещается через PropertyChanged.
    /// </summary>
    public class Income : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing fields for the notifying header properties; they are written only through Set,
        /// so a change is announced exactly once and assigning the same value stays silent.
        /// </summary>
        private string _number;
        private DateTime _date;
        private long _contractorId;
        private string _contractorName;
        private string _contractorExtCode;
        private string _extCode;
        private string _comment;
        private bool _canAddAssortments;
        private bool _isApproved;

        public Income()
        {
            // The list starts empty, so CalcSumms, FindItems and GetSortedItems already work, and
            // return zeros or empty results, before any rows are loaded.
            IncomeItems = new List<IncomeItem>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Ключ накладной; null - накладная ещё не сохранена.</summary>
        public Key Key { get; set; }

        public string Number
        {
            get { return _number; }
            set { Set(ref _number, value, "Number"); }
        }

        public DateTime Date
        {
            get { return _date; }
            set { Set(ref _date, value, "Date"); }
        }

        public long ContractorId
        {
            get { return _contractorId; }
            set { Set(ref _contractorId, value, "ContractorId"); }
        }

        public string ContractorName
        {
            get { return _contractorName; }
            set { Set(ref _contractorName, value, "ContractorName"); }
        }

        public string ContractorExtCode
        {
            get { return _contractorExtCode; }
            set { Set(ref _contractorExtCode, value, "ContractorExtCode"); }
        }

        /// <summary>Внешний код накладной (код сервера; выдаётся сервером и при передаче).</summary>
        public string ExtCode
        {
            get { return _extCode; }
            set { Set(ref _extCode, value, "ExtCode"); }
        }

        public string Comment
        {
            get { return _comment; }
            set { Set(ref _comment, value, "Comment"); }
        }

        /// <summary>В накладную можно добавлять товары, которых нет в документе поставщика.</summary>
        public bool CanAddAssortments
        {
            get { return _canAddAssortments; }
            set { Set(ref _canAddAssortments, value, "CanAddAssortments"); }
        }

        /// <summary>Накладная утверждена (готова к передаче, изменять нельзя).</summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set { Set(ref _isApproved, value, "IsApproved"); }
        }

        /// <summary>Штрих-код накладной (документа поставщика).</summary>
        public string Barcode { get; set; }

        /// <summary>Накладная создана на ТСД (документа поставщика нет).</summary>
        public bool IsLocallyCreated { get; set; }

        /// <summary>Ожидаемое число строк по документу поставщика.</summary>
        public uint? ExpectedRowCount { get; set; }

        /// <summary>Первое и последнее сохранение данных накладной на ТСД.</summary>
        public DateTime? Fds { get; set; }

        public DateTime? Lds { get; set; }

        public string Description
        {
            // Computed on every read from Number, Date and ContractorName; Set only raises the
            // name of the property it changed, so no event ever carries "Description".
            get { return string.Format("№{0} от {1:dd.MM.yyyy} {2}", Number, Date, ContractorName); }
        }

        /// <summary>Строки накладной (заполняются загрузкой накладной).</summary>
        public IList<IncomeItem> IncomeItems { get; private set; }

        /// <summary>Фактические итоги (заполняются CalcSumms).</summary>
        public decimal TotalCnt { get; private set; }

        public decimal CountableCnt { get; private set; }

        public decimal NotCountableCnt { get; private set; }

        public decimal TotalSum { get; private set; }

        public decimal VatSum { get; private set; }

        public decimal WoVatSum { get; private set; }

        /// <summary>Считает фактические итоги по строкам.</summary>
        public void CalcSumms()
        {
            // Sums build up in locals and are assigned together after the loop, so the public
            // totals never show a half-finished pass.
            decimal total = 0, countable = 0, notCountable = 0, sum = 0, vat = 0, woVat = 0;
            foreach (var item in IncomeItems)
            {
                // A row with no actual quantity counts as 0 in the quantity totals; the money
                // helpers below get the raw nullable price and quantity instead.
                var qty = item.QtyFact ?? 0;
                total += qty;
                // Splits quantity by row kind. Example: rows with QtyFact 2 (countable), 1.5
                // (weighed) and null give TotalCnt 3.5, CountableCnt 2 and NotCountableCnt 1.5.
                if (item.IsCountable) countable += qty;
                else notCountable += qty;
                // Money totals are the sum of the per-row results from the BuhHelper functions,
                // using actual price, quantity and VAT.
                sum += BuhHelper.GetSumm(item.PriceFact, item.QtyFact);
                vat += BuhHelper.GetSummVat(item.PriceFact, item.QtyFact, item.VatFact);
                woVat += BuhHelper.GetSummWoVat(item.PriceFact, item.QtyFact, item.VatFact);
            }
            TotalCnt = total;
            CountableCnt = countable;
            NotCountableCnt = notCountable;
            TotalSum = sum;
            VatSum = vat;
            WoVatSum = woVat;
        }

        /// <summary>Новая (ещё не сохранённая и не добавленная в накладную) строка с товаром.</summary>
        public IncomeItem CreateIncomeItem(Assortment assortment, decimal? price)
        {
            // IncomeId is 0 while this income has no Key, which is the unsaved case. The caller
            // must add the returned row to IncomeItems itself.
            if (assortment == null) throw new ArgumentNullException("assortment");
            return new IncomeItem
                       {
                           IncomeId = Key != null ? Key.GetLongValue() : 0,
                           AssortmentId = assortment.Key.GetLongValue(),
                           AssortmentExtCode = assortment.ExtCode,
                           AssortmentName = assortment.Name,
                           AssortmentName2 = assortment.Name2,
                           AssortmentName3 = assortment.Name3,
                           IsCountable = assortment.IsCountable,
                           PriceFact = price,
                       };
        }

        /// <summary>
        /// Находит строку накладной по найденному штрих-коду: по товару справочника (или накладной); по коду
        /// весового товара; по введённому вручную коду товара - только если это разрешено.
        /// </summary>
        public IncomeItem FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            // Returns the first matching row in list order, or null when FindItems returns
            // nothing.
            return FindItems(barcode, allowManualInputExtCode).FirstOrDefault();
        }

        /// <summary>Все строки накладной с товаром штрих-кода (один товар может стоять в нескольких строках).</summary>
        public List<IncomeItem> FindItems(BarcodeData barcode, bool allowManualInputExtCode)
        {
            return FindItems(IncomeItems, barcode, allowManualInputExtCode);
        }

        /// <summary>
        /// Static and internal so that the same matching rules can run over any sequence of rows,
        /// not only this income's list. The result is always a new list and never null.
        /// </summary>
        internal static List<IncomeItem> FindItems(IEnumerable<IncomeItem> items, BarcodeData barcode, bool allowManualInputExtCode)
        {
            if (barcode == null) return new List<IncomeItem>();

            // Matching by assortment id is tried first; when it applies, the external-code rules
            // below are not reached.
            var spravBarcode = barcode as SpravBarcodeData;
            if (spravBarcode != null)
                return items.Where(obj => obj.AssortmentId == spravBarcode.AssortmentId).ToList();

            var extCodeBarcode = barcode as ExtCodeBarcodeData;
            // An external code is used only when the barcode is also a WeightBarcodeData, or when
            // manual code input is allowed. The code is compared ordinally and ignores case, so
            // "ab12" matches "AB12".
            if (extCodeBarcode != null && (barcode is WeightBarcodeData || allowManualInputExtCode))
                return items.Where(obj => string.Equals(obj.AssortmentExtCode, extCodeBarcode.ExtCode,
                                                        StringComparison.OrdinalIgnoreCase)).ToList();

            // Any other barcode, or a manual code while manual input is off, matches nothing.
            return new List<IncomeItem>();
        }

        /// <summary>Строки накладной, упорядоченные по параметру сортировки.</summary>
        public IList<IncomeItem> GetSortedItems(IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            switch (sortParam)
            {
                // Each case sorts a copy of the rows on one column. External codes use
                // NaturalComparer, names use the current culture ignoring case, and the nullable
                // numbers use the default comparer, which puts null first when ascending.
                case IncomeItemSortOrderParam.AssortmentExtCode:
                    return Sort(obj => obj.AssortmentExtCode, new NaturalComparer(), sortOrder);
                case IncomeItemSortOrderParam.QtyNeed:
                    return Sort(obj => obj.QtyNeed, Comparer<decimal?>.Default, sortOrder);
                case IncomeItemSortOrderParam.QtyFact:
                    return Sort(obj => obj.QtyFact, Comparer<decimal?>.Default, sortOrder);
                case IncomeItemSortOrderParam.AssortmentName:
                    return Sort(obj => obj.AssortmentName, StringComparer.CurrentCultureIgnoreCase, sortOrder);
                case IncomeItemSortOrderParam.PriceFact:
                    return Sort(obj => obj.PriceFact, Comparer<decimal?>.Default, sortOrder);
                case IncomeItemSortOrderParam.PriceFactTotal:
                    return Sort(obj => obj.PriceFactTotal, Comparer<decimal?>.Default, sortOrder);
                default:
                    // No sort parameter, or an unlisted one, gives a copy of the rows in their
                    // stored order.
                    return IncomeItems.ToList();
            }
        }

        public void Dispose()
        {
            // Dispose clears the shared row list itself, not a copy, so any caller still holding
            // IncomeItems sees it empty.
            IncomeItems.Clear();
            PropertyChanged = null;
        }

        private IList<IncomeItem> Sort<T>(Func<IncomeItem, T> key, IComparer<T> comparer, SortOrder sortOrder)
        {
            // Only Ascending sorts upward; every other SortOrder value sorts downward. OrderBy is
            // stable, so rows with equal keys keep their stored order.
            return sortOrder == SortOrder.Ascending
                       ? IncomeItems.OrderBy(key, comparer).ToList()
                       : IncomeItems.OrderByDescending(key, comparer).ToList();
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Compares with the type's default equality and returns early, so assigning the
            // current value raises no event.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
