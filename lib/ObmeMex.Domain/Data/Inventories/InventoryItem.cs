/*
 * Holds one counted row of an inventory. The owning Inventory is required at construction and
 * cannot change afterwards. Only the actual quantity raises PropertyChanged, so subscribers are
 * not told about changes to the other fields.
 */
using System;
using System.ComponentModel;

namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Строка (товарная позиция) описи.
    /// </summary>
    public class InventoryItem : INotifyPropertyChanged
    {
        private decimal? _qtyFact;

        public InventoryItem(Inventory inventory)
        {
            // A row must always point to an inventory. The constructor does not add the row to
            // that inventory's InventoryItems.
            if (inventory == null)
            {
                throw new ArgumentNullException("inventory");
            }
            Inventory = inventory;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Ключ строки; null, пока строка не сохранена.</summary>
        public Key Key { get; set; }

        /// <summary>Опись, которой принадлежит строка.</summary>
        public Inventory Inventory { get; private set; }

        public long AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        public string AssortmentName2 { get; set; }

        public string AssortmentName3 { get; set; }

        public decimal? Price { get; set; }

        /// <summary>Количество по учёту (плановое).</summary>
        public decimal? QtyNeed { get; set; }

        /// <summary>Количество фактическое (подсчитанное).</summary>
        public decimal? QtyFact
        {
            get { return _qtyFact; }
            set
            {
                // Nullable decimal equality: assigning null over null, or 5.0 over 5, raises no
                // event, because 5 == 5.0 for decimal.
                if (_qtyFact == value)
                {
                    return;
                }
                _qtyFact = value;
                OnPropertyChanged("QtyFact");
            }
        }

        public decimal? PriceTotal { get; set; }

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
