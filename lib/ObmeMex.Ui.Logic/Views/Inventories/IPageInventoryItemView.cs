/*
 * Defines the inventory goods entry page. The view raises barcode, quantity change, next and
 * quantity-mode events. The presenter reads quantity and multiplier, then writes the item, values
 * and price visibility. The presenter sets one of four quantity modes: replace, add, subtract or
 * continuous subtract.
 */
using System;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница ввода товара в опись с режимами количества (замена, сложение, вычитание).
    /// </summary>
    public interface IPageInventoryItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> NextEvent;
        event EventHandler<EventArgs> ChangeQuantityModeEvent;
        event EventHandler<EventArgs> ChangeQuantityModeLongEvent;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }

        /// <summary>
        /// The readers are nullable while SetQty and SetMultiplier take plain decimals, so the
        /// presenter can read an empty field as null but always writes a number.
        /// </summary>
        decimal? Qty { get; }

        decimal? Multiplier { get; }

        void SetItem(InventoryItem inventoryItem);

        void FocusOnBarcode();

        void FocusOnQty();

        void SetQty(decimal qty);

        void SetMultiplier(decimal multiplier);

        void SetSummQty(decimal summQty);

        void SetPriceVisible();

        void SetPriceNotVisible();

        void SetReplaceMode();

        void SetAdditionMode();

        void SetSubstructionMode();

        void SetContinuousSubstructionMode();
    }
}
