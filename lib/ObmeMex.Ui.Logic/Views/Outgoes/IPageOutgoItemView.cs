/*
 * Contract for entering one outgoing invoice item with an explicit save. The page reports
 * barcodes, quantity edits and Save as events, and the caller shows the item and its quantity
 * figures through the Set methods, which take non-nullable values. The quantity mode has two
 * events, a plain one and a Long one. The five Set...Mode methods let the caller show which mode
 * is in force.
 */
using System;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница ввода товара расходной накладной с режимом работы с количеством и явным сохранением.
    /// </summary>
    public interface IPageOutgoItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> SaveEvent;
        event EventHandler<EventArgs> ChangeQuantityModeEvent;
        event EventHandler<EventArgs> ChangeQuantityModeLongEvent;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        decimal? Qty { get; }
        decimal? Multiplier { get; }
        string Barcode { get; set; }

        void FocusOnBarcode();
        void FocusOnQty();
        void SetItem(OutgoItem outgoItem);
        void SetQty(decimal qty);
        void SetMultiplier(decimal multiplier);
        void SetSummQty(decimal qty);
        void SetTotalQty(decimal qty);
        void SetReplaceMode();
        void SetAdditionMode();
        void SetSubstructionMode();
        void SetContinuousSubstructionMode();
        void SetFastAdditionMode();
    }
}
