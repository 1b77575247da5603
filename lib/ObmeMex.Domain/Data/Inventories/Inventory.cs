/*
 * Holds one stock-count sheet and its counted rows, along with an optional private list of
 * assortment groups that limits the count. The parent InventorySheet is set in the constructor and
 * cannot change afterwards. Header setters go through Set, which can raise several property names
 * for one change, so that derived display properties such as Name and ModeString refresh along
 * with their source. GetSortedItems returns sorted copies of the rows, using a numeric-aware
 * comparison for codes. Dispose empties both lists and drops every subscriber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Инвентаризационная опись. Конструктор не добавляет опись в ведомость: копия для правки шапки
    /// строится тем же конструктором.
    /// </summary>
    public class Inventory : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Kept private and exposed only through GetAssortmentGroups, AddAssortmentGroup and
        /// RemoveAssortmentGroup, so callers cannot change the list directly.
        /// </summary>
        private readonly List<AssortmentGroup> _assortmentGroups = new List<AssortmentGroup>();
        private string _extCode;
        private string _number;
        private InventoryMode _mode;
        private bool _hasAssortmentGroups;
        private bool _canAddAssortments;
        private string _fio;
        private string _comment;
        private bool _isApproved;

        public Inventory(InventorySheet inventorySheet)
        {
            InventorySheet = inventorySheet;
            // The row list starts empty. The constructor does not add this inventory to
            // InventorySheet.Inventories.
            InventoryItems = new List<InventoryItem>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Ключ описи; null, пока опись не сохранена.</summary>
        public Key Key { get; set; }

        /// <summary>Ведомость описи.</summary>
        public InventorySheet InventorySheet { get; private set; }

        /// <summary>Внешний код описи (выдаётся сервером).</summary>
        public string ExtCode
        {
            get { return _extCode; }
            set { Set(ref _extCode, value, "ExtCode"); }
        }

        public string Number
        {
            get { return _number; }
            // Name is derived from Number, so a Number change also raises "Name".
            set { Set(ref _number, value, "Number", "Name"); }
        }

        public InventoryMode Mode
        {
            get { return _mode; }
            // ModeString is derived from Mode, so a Mode change also raises "ModeString".
            set { Set(ref _mode, value, "Mode", "ModeString"); }
        }

        public string ModeString
        {
            get { return Mode.AsString(); }
        }

        /// <summary>Опись ограничена группами товаров.</summary>
        public bool HasAssortmentGroups
        {
            get { return _hasAssortmentGroups; }
            set { Set(ref _hasAssortmentGroups, value, "HasAssortmentGroups"); }
        }

        /// <summary>В опись можно добавлять незапланированные товары.</summary>
        public bool CanAddAssortments
        {
            get { return _canAddAssortments; }
            set { Set(ref _canAddAssortments, value, "CanAddAssortments"); }
        }

        public string Fio
        {
            get { return _fio; }
            set { Set(ref _fio, value, "Fio"); }
        }

        public string Comment
        {
            get { return _comment; }
            set { Set(ref _comment, value, "Comment"); }
        }

        /// <summary>Опись утверждена (готова к передаче).</summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set { Set(ref _isApproved, value, "IsApproved"); }
        }

        /// <summary>Название описи в сообщениях и списках.</summary>
        public string Name
        {
            // Falls back to ExtCode when Number is null or empty. Example: Number "" with ExtCode
            // "77" gives "77".
            get { return string.IsNullOrEmpty(Number) ? ExtCode : Number; }
        }

        public IList<InventoryItem> InventoryItems { get; private set; }

        public int ItemsCount
        {
            get { return InventoryItems.Count; }
        }

        public IEnumerable<AssortmentGroup> GetAssortmentGroups()
        {
            // Returns a snapshot copy, so a caller that enumerates it while groups are added or
            // removed does not hit a modified-collection error.
            return _assortmentGroups.ToList();
        }

        public void AddAssortmentGroup(AssortmentGroup assortmentGroup)
        {
            if (assortmentGroup == null)
            {
                // Null groups are rejected, but duplicates are not checked for.
                throw new ArgumentNullException("assortmentGroup");
            }
            _assortmentGroups.Add(assortmentGroup);
        }

        public void RemoveAssortmentGroup(Key key)
        {
            if (key == null)
            {
                // A null key removes nothing.
                return;
            }
            var id = key.GetLongValue();
            // Matches on the long value of the key, removes every group with that id, and never
            // removes groups whose Key is null.
            _assortmentGroups.RemoveAll(obj => obj.Key != null && obj.Key.GetLongValue() == id);
        }

        /// <summary>
        /// Строки описи, упорядоченные по параметру сортировки; без параметра - в порядке описи.
        /// </summary>
        public IList<InventoryItem> GetSortedItems(InventoryItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            switch (sortParam)
            {
                case InventoryItemSortOrderParam.ExtCode:
                    // Codes go through CompareCodes, so numeric codes sort by value rather than
                    // character by character.
                    return Sort(obj => obj.AssortmentExtCode, Comparer<string>.Create(CompareCodes), sortOrder);
                case InventoryItemSortOrderParam.QtyNeed:
                    return Sort(obj => obj.QtyNeed, Comparer<decimal?>.Default, sortOrder);
                case InventoryItemSortOrderParam.QtyFact:
                    return Sort(obj => obj.QtyFact, Comparer<decimal?>.Default, sortOrder);
                case InventoryItemSortOrderParam.AssortmentName:
                    return Sort(obj => obj.AssortmentName, StringComparer.CurrentCultureIgnoreCase, sortOrder);
                case InventoryItemSortOrderParam.Price:
                    return Sort(obj => obj.Price, Comparer<decimal?>.Default, sortOrder);
                default:
                    // No sort parameter, or an unlisted one, gives a copy of the rows in their
                    // stored order.
                    return InventoryItems.ToList();
            }
        }

        public void Dispose()
        {
            // Clears the live lists rather than copies, so earlier references to InventoryItems
            // see them empty.
            InventoryItems.Clear();
            _assortmentGroups.Clear();
            PropertyChanged = null;
        }

        /// <summary>Коды из цифр сравниваются как числа, остальные - как строки.</summary>
        private static int CompareCodes(string x, string y)
        {
            long a, b;
            // Example: "12" and "9" both parse, so 9 sorts before 12. "A1" and "9" fall through to
            // the culture-aware, case-insensitive string comparison below, and a null code never
            // parses.
            if (long.TryParse(x, out a) && long.TryParse(y, out b))
            {
                return a.CompareTo(b);
            }
            return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
        }

        private IList<InventoryItem> Sort<T>(Func<InventoryItem, T> key, IComparer<T> comparer, SortOrder sortOrder)
        {
            // Only Descending sorts downward; any other value sorts upward. This is the reverse of
            // the test Income uses, with the same outcome for the two named values.
            return sortOrder == SortOrder.Descending
                       ? InventoryItems.OrderByDescending(key, comparer).ToList()
                       : InventoryItems.OrderBy(key, comparer).ToList();
        }

        private void Set<T>(ref T field, T value, params string[] propertyNames)
        {
            // No event is raised when the value is unchanged, and none of the extra names are
            // raised either.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            // Names are raised in the order the setter lists them, so the source property comes
            // before the properties derived from it.
            foreach (var name in propertyNames)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
