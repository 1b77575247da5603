/*
 * Contract for the division's order list page. The page raises one parameterless event per button
 * and a SortEvent that carries the chosen sort. It receives its rows through SetOrders and shows
 * the current sort through SetSortView.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница списка заказов подразделения.
    /// </summary>
    public interface IPageOrderListView : IView
    {
        event EventHandler NextEvent;
        event EventHandler BackEvent;
        event EventHandler ReceiveEvent;
        event EventHandler DeleteEvent;
        event EventHandler TransmitEvent;
        event EventHandler<OrderSortEventArgs> SortEvent;

        Order SelectedOrder { get; set; }

        void SetOrders(IEnumerable<Order> orders);
        void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder);
    }
}
