/*
 * Order lines page; the presenter passes the order with its lines, sets and reads the selection
 * and mirrors the sort, and the view raises back, goto and sort events.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница списка строк заказа.
    /// </summary>
    public interface IPageOrderItemListView : IView
    {
        event EventHandler BackEvent;
        event EventHandler GotoEvent;
        event EventHandler<OrderItemSortEventArgs> SortEvent;

        OrderItem GetSelectedOrderItem();
        void SetOrder(Order order, IList<OrderItem> orderItems);
        void SetSelectedOrderItem(OrderItem orderItem);
        void SetSortView(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam, SortOrder sortOrder);
    }
}
