/*
 * Event arguments for sorting the income list and the income lines. Each carries what to sort, by
 * which parameter and in which order, all fixed at construction.
 */
using System;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Аргументы события сортировки списка накладных.
    /// </summary>
    public class IncomeSortEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the values as given, with no checks; private setters keep them unchanged
        /// afterwards.
        /// </summary>
        public IncomeSortEventArgs(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public IncomeSortOrderObject SortObject { get; private set; }

        public IncomeSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }

    /// <summary>
    /// Аргументы события сортировки строк накладной.
    /// </summary>
    public class IncomeItemSortEventArgs : EventArgs
    {
        /// <summary>
        /// Has the same shape as IncomeSortEventArgs but is typed with the item enums, so a header
        /// sort value cannot be passed for a line sort.
        /// </summary>
        public IncomeItemSortEventArgs(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public IncomeItemSortOrderObject SortObject { get; private set; }

        public IncomeItemSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }
}
