/*
 * Defines the page of inventory lines. The presenter passes the sheet, the inventory and the line
 * list, shows or hides prices and manages the selection. The view raises back, next, delete and
 * sort events.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница списка строк описи.
    /// </summary>
    public interface IPageInventoryItemListView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler DeleteEvent;
        event EventHandler<InventoryItemSortEventArgs> SortEvent;

        /// <summary>
        /// Shows the sort in effect using the same three values that InventoryItemSortEventArgs
        /// carries.
        /// </summary>
        void SetSortView(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder);

        void SetInventory(InventorySheet inventorySheet, Inventory inventory, IList<InventoryItem> inventoryItems);

        void SetPriceVisible();

        void SetPriceNotVisible();

        InventoryItem GetSelectedInventoryItem();

        void SetSelectedInventoryItem(InventoryItem inventoryItem);

        /// <summary>
        /// Removes one given line, alongside SetInventory, which takes the whole list.
        /// </summary>
        void DeleteInventoryItem(InventoryItem inventoryItem);
    }
}
