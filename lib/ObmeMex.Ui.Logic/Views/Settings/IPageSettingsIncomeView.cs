/*
 * Contract for the income settings page. Each drop-down is filled through its Set...Elements
 * method, and its choice is read back through a property. The two price display modes come back as
 * an int, and the other lists come back as the chosen DropDownListElement.
 * MaximumQuantityForIncoming is a raw string, so it must be parsed by whoever needs a number. The
 * remaining options are plain booleans.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsIncomeView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        string MaximumQuantityForIncoming { get; set; }

        int PriceDisplayModeIncomeWithNoAddSelected { get; set; }

        int PriceDisplayModeIncomeWithAddSelected { get; set; }

        DropDownListElement IncomeItemsShowMode { get; set; }

        DropDownListElement DefaultQtyMode { get; set; }

        DropDownListElement NewItemQty { get; set; }

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }

        bool AllowManualIncomeCreate { get; set; }

        bool HighlightIncomePrice { get; set; }

        bool HighlightIncomeCountTotal { get; set; }

        void SetPriceDisplayModeIncomeWithNoAddElements(IEnumerable<DropDownListElement> elements);

        void SetPriceDisplayModeIncomeWithAddElements(IEnumerable<DropDownListElement> elements);

        void SetInvoiceItemsShowMode(IEnumerable<DropDownListElement> elements);

        void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements);

        void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements);
    }
}
