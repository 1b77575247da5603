/*
 * Contract for choosing approved orders to transmit. Headers go in through SetHeaders, and the
 * marked ones come back from GetSelectedHeaders. Besides NextEvent, the page offers
 * SendAndAcceptEvent as a second way to go on, and sorting works as on the receive-select page.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница выбора утверждённых заказов для передачи на сервер.
    /// </summary>
    public interface IPageOrderTransmitView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler SendAndAcceptEvent;
        event EventHandler<OrderSortEventArgs> SortEvent;

        IEnumerable<Order> GetSelectedHeaders();
        void SetHeaders(IEnumerable<Order> orders);
        void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder);
    }
}
