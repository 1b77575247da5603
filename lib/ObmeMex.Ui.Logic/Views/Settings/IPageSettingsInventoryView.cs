/*
 * Contract for the inventory settings page. The three drop-downs are filled through their Set
 * methods. The price display choice comes back as an int, and the other two come back as
 * DropDownListElement. The maximum quantity is a raw string, and the manual-input options are
 * booleans.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsInventoryView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        int PriceDisplayModeInventorySelected { get; set; }

        string MaximumQuantityForInventory { get; set; }

        DropDownListElement InventoryItemsShowMode { get; set; }

        DropDownListElement DefaultQtyMode { get; set; }

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }

        void SetPriceDisplayModeInventoryElements(IEnumerable<DropDownListElement> elements);

        void SetInventoryItemsShowMode(IEnumerable<DropDownListElement> elements);

        void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements);
    }
}
