/*
 * Contract for the item list of one outgoing invoice. SetOutgo shows the header together with the
 * items in the order the caller passes them. The selected row is read and set through the item
 * methods, and DeleteOutgoItem takes a given row off the list. SortEvent and SetSortView carry the
 * item sort.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница списка товаров расходной накладной.
    /// </summary>
    public interface IPageOutgoItemListView : IView
    {
        event EventHandler BackEvent;
        event EventHandler DeleteEvent;
        event EventHandler GotoEvent;
        event EventHandler<OutgoItemSortEventArgs> SortEvent;

        void SetOutgo(Outgo outgo, IList<OutgoItem> outgoItems);
        OutgoItem GetSelectedOutgoItem();
        void SetSelectedOutgoItem(OutgoItem outgoItem);
        void DeleteOutgoItem(OutgoItem outgoItem);
        void SetSortView(OutgoItemSortOrderObject sortObject, OutgoItemSortOrderParam sortParam, SortOrder sortOrder);
    }
}
