/*
 * Contract for entering outgoing invoice items where each entry is kept at once. Unlike
 * IPageOutgoItemView, it has no save event and no mode setters. It raises Replace and Substruct
 * events instead, and its quantity setters accept null. SetPositionQtyVisible and
 * SetPositionQtyInvisible show or hide the position figure, and the warning pair switches a
 * quantity warning on and off.
 */
using System;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница ввода товаров расходной накладной (каждый ввод сразу сохраняется).
    /// </summary>
    public interface IPagePersistentOutgoItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<EventArgs> Replace;
        event EventHandler<EventArgs> Substruct;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        decimal? Qty { get; }
        decimal? Multiplier { get; }
        string Barcode { get; set; }

        void ClearSearchField();
        void FocusOnSearchField();
        void FocusOnQty();
        void SetItem(OutgoItem outgoItem);
        void SetMultiplier(decimal multiplier);
        void SetQty(decimal? qty);
        void SetSummQty(decimal? qty);
        void SetPositionQty(decimal? qty);
        void SetTotalQty(decimal? qty);
        void SetPositionQtyVisible();
        void SetPositionQtyInvisible();
        void SetQtyWarningOn();
        void SetQtyWarningOff();
    }
}
