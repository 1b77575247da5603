/*
 * Defines the page of income lines. The presenter passes the Income with its item list, shows or
 * hides prices and mirrors the selection. The view raises back, delete, goto, discrepancy and sort
 * events.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница строк накладной.
    /// </summary>
    public interface IPageIncomeItemListView : IView
    {
        event EventHandler BackEvent;
        event EventHandler DeleteEvent;
        event EventHandler GotoEvent;
        event EventHandler DiscrepancyEvent;
        event EventHandler<IncomeItemSortEventArgs> SortEvent;

        /// <summary>
        /// Shows the sort in effect using the same three values that SortEvent carries in
        /// IncomeItemSortEventArgs.
        /// </summary>
        void SetSortView(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder);
        void SetIncome(Income income, IList<IncomeItem> incomeItems);
        void SetPriceVisible();
        void SetPriceInvisible();
        void SetSelectedIncomeItem(IncomeItem incomeItem);
        IncomeItem GetSelectedIncomeItem();
        /// <summary>
        /// Removes a single given line, alongside SetIncome, which takes the whole list.
        /// </summary>
        void DeleteIncomeItem(IncomeItem incomeItem);
    }
}
