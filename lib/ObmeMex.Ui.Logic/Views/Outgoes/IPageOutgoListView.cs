/*
 * Contract for the division's outgoing invoice list. SetOutgoes fills the list and receives an
 * IOutgoHeaderService with it; SetOutgoesShowMode takes that service too when it switches the
 * display mode. SelectedOutgo reads and sets the current row. The events cover the page's buttons
 * and sorting, and SetSortView shows the sort in force.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница списка расходных накладных подразделения.
    /// </summary>
    public interface IPageOutgoListView : IView
    {
        event EventHandler NextEvent;
        event EventHandler BackEvent;
        event EventHandler CreateEvent;
        event EventHandler ReceiveEvent;
        event EventHandler DeleteEvent;
        event EventHandler TransmitEvent;
        event EventHandler<OutgoSortEventArgs> SortEvent;

        Outgo SelectedOutgo { get; set; }

        void SetOutgoes(IEnumerable<Outgo> outgoes, IOutgoHeaderService outgoHeaderService);
        void SetOutgoesShowMode(IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode);
        void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder);
    }
}
