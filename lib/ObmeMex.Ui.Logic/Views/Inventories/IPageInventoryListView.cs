using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница выбора описи: ведомости с их описями.
    /// </summary>
    public interface IPageInventoryListView : IView
    {
        event EventHandler NextEvent;
        event EventHandler BackEvent;
        event EventHandler CreateEvent;
        event EventHandler ReceiveEvent;
        event EventHandler DeleteEvent;
        event EventHandler TransmitEvent;

        /// <summary>Выбранная опись; null, если выбрана ведомость или ничего.</summary>
        Inventory InventorySelected { get; set; }

        /// <summary>Выбранная ведомость; null, если выбрана опись или ничего.</summary>
        InventorySheet InventorySheetSelected { get; set; }

        void SetInventories(IList<InventorySheet> inventorySheets);
    }
}
