/*
 * Defines the page listing BadPrice entries. The view raises back, next, delete, clear, transmit
 * and print events, and the presenter fills the list, moves the selection and shows a read
 * counter.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.CheckPrice
{
    /// <summary>
    /// Страница списка 'плохих' ценников.
    /// </summary>
    public interface IPageCheckPricesListView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> NextEvent;
        event EventHandler<EventArgs> DeleteEvent;
        event EventHandler<EventArgs> ClearEvent;
        event EventHandler<EventArgs> TransmitEvent;
        event EventHandler<EventArgs> PrintEvent;

        /// <summary>
        /// Read-only here; the selection is set only through SetSelectedBadPrice.
        /// </summary>
        BadPrice SelectedBadPrice { get; }

        void SetPrices(IEnumerable<BadPrice> prices);

        void SetSelectedBadPrice(BadPrice badPrice);

        void SetTotalPricesRead(int val);
    }
}
