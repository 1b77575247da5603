/*
 * Page listing server income headers to receive; the presenter fills and sorts them, the view
 * reports sort and next, and GetSelectedHeaders can return several marked headers.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница выбора накладных сервера (заголовков) для получения.
    /// </summary>
    public interface IPageIncomeReceiveSelectView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler<IncomeSortEventArgs> SortEvent;

        IEnumerable<Income> GetSelectedHeaders();
        void SetHeaders(IEnumerable<Income> incomes);
        void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder);
    }
}
