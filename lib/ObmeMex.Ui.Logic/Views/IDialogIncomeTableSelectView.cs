using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    /// <summary>Selection of one of several income lines of the same goods, shown as a table.</summary>
    public interface IDialogIncomeTableSelectView<T> : IDialog
    {
        string ExtCode { get; set; }

        string AssortmentName { get; set; }

        string MeasureName { get; set; }

        IEnumerable<IIncomeTableListItem<T>> ListItems { get; set; }

        Func<IIncomeTableListItem<T>, string> InputValidator { get; set; }

        void SetSelectedItem(IIncomeTableListItem<T> selectedItem);

        /// <summary>The line chosen; null when cancelled.</summary>
        IIncomeTableListItem<T> SelectedItem { get; }

        bool InputResult { get; }
    }
}
