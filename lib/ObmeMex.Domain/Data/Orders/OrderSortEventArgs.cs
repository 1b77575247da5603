/*
 * Packages a sort request as event data, for either the order list or the lines of one order: what
 * to sort, by which field and in which direction. Each class takes all three values in its
 * constructor and exposes them read-only, so a handler receives a request it cannot alter. The
 * object enums give every alias the value 0, so the object part can hold no other choice.
 */
using System;

namespace ObmeMex.Domain.Data.Orders
{
    /// <summary>
    /// Аргументы события сортировки списка заказов.
    /// </summary>
    public class OrderSortEventArgs : EventArgs
    {
        public OrderSortEventArgs(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public OrderSortOrderObject SortObject { get; private set; }

        public OrderSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }

    /// <summary>
    /// Аргументы события сортировки строк заказа.
    /// </summary>
    public class OrderItemSortEventArgs : EventArgs
    {
        public OrderItemSortEventArgs(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public OrderItemSortOrderObject SortObject { get; private set; }

        public OrderItemSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }
}
