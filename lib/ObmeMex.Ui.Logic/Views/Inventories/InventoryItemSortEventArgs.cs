/*
 * Immutable event arguments for sorting inventory lines. They hold what to sort, by which
 * parameter and in which order, set once in the constructor.
 */
using System;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Выбор сортировки строк описи.
    /// </summary>
    public class InventoryItemSortEventArgs : EventArgs
    {
        public InventoryItemSortEventArgs(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public InventoryItemSortOrderObject SortObject { get; private set; }

        public InventoryItemSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }
}
