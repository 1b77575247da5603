/*
 * Contract for choosing approved outgoing invoices to send to the server. Its members match
 * IPageOutgoReceiveSelectView one for one. Here the headers returned by GetSelectedHeaders are the
 * ones the user picked for sending, and an IOutgoHeaderService again comes in with the headers and
 * with the show mode.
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
    /// Страница выбора утверждённых расходных накладных для передачи на сервер.
    /// </summary>
    public interface IPageOutgoTransmitView : IView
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
