/*
 * Defines the page where goods are entered by barcode with a decimal quantity to print. The view
 * raises back, add and barcode-entered events, and the presenter pushes back the found item, an
 * optional ticket date and a read counter.
 */
using System;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.CheckPrice
{
    /// <summary>
    /// Страница ввода товаров в список пополнения: ШК и количество.
    /// </summary>
    public interface IPageCheckMobilePricesInputView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> AddEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }

        /// <summary>
        /// Nullable, so null means no quantity was given, which differs from zero.
        /// </summary>
        decimal? QtyToPrint { get; set; }

        void SetItem(Assortment assortment, DateTime? ticketDate);

        void SetTotalPricesRead(int val);

        void FocusOnBarcode();

        void FocusOnQuantity();
    }
}
