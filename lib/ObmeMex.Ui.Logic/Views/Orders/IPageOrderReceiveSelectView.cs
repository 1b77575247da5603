/*
 * Contract for choosing server orders to receive. SetHeaders fills the list and GetSelectedHeaders
 * returns the ones the user marked. The sort choice goes out through SortEvent, and SetSortView
 * shows it.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница выбора заказов для получения с сервера.
    /// </summary>
    public interface IPageOrderReceiveSelectView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler<OrderSortEventArgs> SortEvent;

        IEnumerable<Order> GetSelectedHeaders();
        void SetHeaders(IEnumerable<Order> orders);
        void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder);
    }
}
