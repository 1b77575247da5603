/*
 * Defines a division's income list page. The presenter passes the incomes and mirrors the current
 * sort. The view raises next, back, create, receive, delete, transmit and sort events, plus a
 * barcode event for scanned input.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница списка приходных накладных подразделения.
    /// </summary>
    public interface IPageIncomeListView : IView
    {
        event EventHandler NextEvent;
        event EventHandler BackEvent;
        event EventHandler CreateEvent;
        event EventHandler ReceiveEvent;
        event EventHandler DeleteEvent;
        event EventHandler TransmitEvent;
        event EventHandler<IncomeSortEventArgs> SortEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        /// <summary>
        /// Read and written by the presenter; writing it moves the view's selection.
        /// </summary>
        Income SelectedIncome { get; set; }

        void SetIncomes(IList<Income> incomes);
        void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder);
    }
}
