/*
 * Defines the inventory entry page with a search field. The view raises barcode, quantity,
 * subtract, replace, input mode and plus-one or plus-zero mode events. The presenter reads
 * quantity and multiplier, then writes the item, values, price visibility, mode text and input
 * visibility.
 */
using System;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница ввода товаров в опись.
    /// </summary>
    public interface IPagePersistentInventoryItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> Substruct;
        event EventHandler<EventArgs> Replace;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<EventArgs> InputModeChanged;
        event EventHandler<EventArgs> PlusOneMode;
        event EventHandler<EventArgs> PlusZeroMode;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }

        decimal? Qty { get; }

        decimal? Multiplier { get; }

        void SetItem(InventoryItem inventoryItem);

        void FocusOnSearchField();

        void FocusOnQty();

        void ClearSearchField();

        void SetQty(decimal qty);

        void SetMultiplier(decimal multiplier);

        void SetSummQty(decimal summQty);

        void SetPriceVisible();

        void SetPriceNotVisible();

        /// <summary>
        /// View-side counterparts of the PlusOneMode and PlusZeroMode events.
        /// </summary>
        void SetPlusOne();

        void SetPlusZero();

        /// <summary>
        /// The mode is shown as text supplied by the presenter, and the input area can be hidden
        /// separately.
        /// </summary>
        void SetInputModeText(string text);

        void SetInputVisible();

        void SetInputNotVisible();
    }
}
