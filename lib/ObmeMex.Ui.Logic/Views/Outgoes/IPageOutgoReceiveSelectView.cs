/*
 * Contract for choosing server outgoing invoices to receive. SetHeaders fills the list and
 * GetSelectedHeaders returns the marked ones. As on the outgo list page, an IOutgoHeaderService
 * comes in with the headers and with the show mode. The sort goes out through SortEvent and is
 * shown through SetSortView.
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
    /// Страница выбора расходных накладных сервера для получения.
    /// </summary>
    public interface IPageOutgoReceiveSelectView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler<OutgoSortEventArgs> SortEvent;

        IEnumerable<Outgo> GetSelectedHeaders();
        void SetHeaders(IEnumerable<Outgo> outgoes, IOutgoHeaderService outgoHeaderService);
        void SetOutgoesShowMode(IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode);
        void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder);
    }
}
