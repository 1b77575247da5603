/*
 * Contract for order settings. One drop-down is filled through SetOrderItemsShowMode and read back
 * as a DropDownListElement. The quantity limit is a raw string, and the remaining options are
 * booleans.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsOrderView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        string MaximumQuantityForOrder { get; set; }

        DropDownListElement OrderItemsShowMode { get; set; }

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }

        bool RoundToMpp { get; set; }

        void SetOrderItemsShowMode(IEnumerable<DropDownListElement> elements);
    }
}
