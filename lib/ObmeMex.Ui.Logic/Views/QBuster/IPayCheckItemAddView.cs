/*
 * Contract for adding an assortment item to a check. The page reports barcodes, quantity edits,
 * Add and a mode change as events, and the caller shows the item and its figures through the Set
 * methods. SetAutoQtyMode and SetManualQtyMode show the quantity mode. The allow and disallow pair
 * locks or unlocks the quantity field, and the Focus methods move input between barcode, quantity
 * and the add button.
 */
using System;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.QBuster
{
    /// <summary>
    /// Страница добавления товара в чек.
    /// </summary>
    public interface IPayCheckItemAddView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> AddEvent;
        event EventHandler<EventArgs> ChangeQuantityModeEvent;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }

        decimal? Qty { get; }

        decimal? Multiplier { get; }

        void SetAutoQtyMode();

        void SetManualQtyMode();

        void SetItem(Assortment assortment);

        void SetQty(decimal qty);

        void SetTotalQty(decimal? qty);

        void SetMultiplier(decimal multiplier);

        void SetSummQty(decimal qty);

        void SetAllowQtyEdit();

        void SetDisallowQtyEdit();

        void FocusOnBarcode();

        void FocusOnQty();

        void FocusOnAdd();
    }
}
