using System.Collections.Generic;

namespace ObmeMex.Domain.Data.Inventories
{
    /// <summary>
    /// Инвентаризационная ведомость: получается с сервера и объединяет описи.
    /// </summary>
    public class InventorySheet
    {
        public InventorySheet()
        {
            Inventories = new List<Inventory>();
        }

        public Key Key { get; set; }

        /// <summary>Наименование ведомости.</summary>
        public string Name { get; set; }

        /// <summary>Описи ведомости.</summary>
        public IList<Inventory> Inventories { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
