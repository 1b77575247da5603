/*
 * Order header page; the presenter passes the Order and sets the approve caption, and the view
 * raises back, confirm, to-input, to-list and text edit events.
 */
using System;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница заголовка заказа.
    /// </summary>
    public interface IPageOrderInfoView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ConfirmEvent;
        event EventHandler ToInputEvent;
        event EventHandler ToListEvent;
        event EventHandler<TextEditEventArgs> TextEditEvent;

        void SetOrder(Order order);
        void SetApproveButtonCaption(string caption);
    }
}
