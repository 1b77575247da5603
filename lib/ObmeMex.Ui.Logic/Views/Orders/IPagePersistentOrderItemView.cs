/*
 * Contract for the page that records actual quantities of order items. It reports barcodes
 * entered, quantity edits, the Substruct and Replace buttons and clicks on the two quantity fields
 * as events. Qty and Multiplier are read back as nullable decimals. The caller shows the item and
 * its figures through the Set methods, which all take nullable values, and it moves focus or
 * clears the search field as input goes on.
 */
using System;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница ввода фактического количества товаров заказа.
    /// </summary>
    public interface IPagePersistentOrderItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> Substruct;
        event EventHandler<EventArgs> Replace;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<EventArgs> RealQtyClicked;
        event EventHandler<EventArgs> NeedQtyClicked;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }
        decimal? Qty { get; }
        decimal? Multiplier { get; }

        void SetItem(OrderItem orderItem);
        void FocusOnSearchField();
        void FocusOnQty();
        void ClearSearchField();
        void SetMultiplier(decimal? multiplier);
        void SetQty(decimal? qty);
        void SetRealQty(decimal? realQty);
        void SetSummQty(decimal? qty);
        void SetPositionQty(decimal? qty);
        void SetTotalQty(decimal? qty);
        void SetQtyWarningOn();
        void SetQtyWarningOff();
    }
}
