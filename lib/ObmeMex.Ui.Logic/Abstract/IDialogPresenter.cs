using System;
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>The modal dialogs a presenter shows (over IDialogFactory).</summary>
    public interface IDialogPresenter
    {
        void ShowErrorMessage(string message);

        void ShowErrorMessage(string message, string title);

        void ShowErrorMessage(string message, Exception exception);

        void ShowInfoMessage(string message);

        void ShowInfoMessage(string message, string title);

        void ShowWarnMessage(string message);

        void ShowWarnMessage(string message, string title);

        bool ShowQuestion(string message);

        bool ShowQuestion(string message, string title);

        bool ShowQuestion(string message, string title, bool defaultYes);

        /// <summary>Asks for a text; null when cancelled.</summary>
        string ShowInput(string message, string title, bool isPassword, string beginningValue,
                         Func<string, string> inputValidator);

        SelectResult<T> ShowSelect<T>(string title, IEnumerable<IListItem<T>> listItems,
                                      Func<IListItem<T>, string> validator, IListItem<T> selectedListItem);

        SelectResult<T> ShowSelect<T>(string title, string filter1Name, string filter2Name, bool filter2IsBarcode,
                                      Func<string, string, IEnumerable<IListItem<T>>> listItemsSelector,
                                      Func<IListItem<T>, string> validator,
                                      Func<IListItem<T>, bool> selectedItemSelector = null);

        SelectResult<T> ShowSelectTree<T>(string title, IEnumerable<ITreeItem<T>> treeItems,
                                          Func<ITreeItem<T>, string> validator, ITreeItem<T> selectedItem);

        /// <summary>The line chosen, or null when cancelled.</summary>
        IIncomeTableListItem<T> ShowIncomeTableSelect<T>(string extCode, string name, string measureName,
                                                         IEnumerable<IIncomeTableListItem<T>> listItems,
                                                         Func<IIncomeTableListItem<T>, string> validator,
                                                         IIncomeTableListItem<T> selectedItem) where T : class;

        /// <summary>Runs action while the exchange dialog shows the data source's messages and progress;
        /// the action's exceptions reach the caller.</summary>
        void ShowTransmit(string title, IExternalDataSource externalDataSource, Action action);

        /// <summary>Edits a text; true (and resultAction called with the text) when confirmed.</summary>
        bool ShowTextEdit(string editText, string title, bool allowScanner, Action<string> resultAction);

        void ShowValidations(string title, IEnumerable<Validation> validations);

        /// <summary>Warns when the schema versions differ; true if they differ.</summary>
        bool ShowWarnIfSchemaVersionDidntMatch(Version schemaVersion, Version crudVersion);
    }
}
