/*
 * Contract for changing the quantity of one check line. SetItem and SetQty fill the page, and Qty
 * is read back as a nullable decimal. SaveEvent asks for the value to be kept.
 */
using System;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.QBuster
{
    /// <summary>
    /// Страница изменения количества строки чека.
    /// </summary>
    public interface IPayCheckItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> SaveEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        decimal? Qty { get; }

        void SetItem(PayCheckItem payCheckItem);

        void SetQty(decimal qty);

        void FocusOnQty();
    }
}
