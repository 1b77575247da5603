/*
 * Defines the page listing BadMobilePrice entries. The view raises back, next, delete, clear,
 * select and print events, and the presenter fills the list, moves the selection and shows a
 * report name.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.CheckPrice
{
    /// <summary>
    /// Страница списка пополнения.
    /// </summary>
    public interface IPageCheckMobilePricesListView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> NextEvent;
        event EventHandler<EventArgs> DeleteEvent;
        event EventHandler<EventArgs> ClearEvent;
        event EventHandler<EventArgs> SelectEvent;
        event EventHandler<EventArgs> PrintEvent;

        /// <summary>
        /// Read-only here; the presenter changes the selection only through
        /// SetSelectedBadMobilePrice.
        /// </summary>
        BadMobilePrice SelectedBadMobilePrice { get; }

        void SetPrices(IEnumerable<BadMobilePrice> prices);

        void SetSelectedBadMobilePrice(BadMobilePrice badPrice);

        void SetReportName(string name);
    }
}
