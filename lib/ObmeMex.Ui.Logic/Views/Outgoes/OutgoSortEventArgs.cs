/*
 * Two event-args types carry a sort choice, made of object, parameter and direction, from a page's
 * SortEvent to its handler. OutgoSortEventArgs serves invoice lists and OutgoItemSortEventArgs
 * serves the rows of one invoice. Each sets all three values once in its constructor, and nothing
 * in either class writes them again, so a handler reads exactly what the page raised.
 */
using System;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Аргументы события сортировки списка расходных накладных.
    /// </summary>
    public class OutgoSortEventArgs : EventArgs
    {
        public OutgoSortEventArgs(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public OutgoSortOrderObject SortObject { get; private set; }

        public OutgoSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }

    /// <summary>
    /// Аргументы события сортировки строк расходной накладной.
    /// </summary>
    public class OutgoItemSortEventArgs : EventArgs
    {
        /// <summary>
        /// Paired with SortEvent of IPageOutgoItemListView, whose SetSortView takes the same three
        /// values back.
        /// </summary>
        public OutgoItemSortEventArgs(OutgoItemSortOrderObject sortObject, OutgoItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public OutgoItemSortOrderObject SortObject { get; private set; }

        public OutgoItemSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }
}
