/*
 * Declares how presenters get their dialog views: one factory method per dialog kind, and Release
 * to give a view back. Several methods take a validator over the chosen item or input, and the
 * select dialogs take the item to show as selected at the start. IDialogPresenter builds its modal
 * dialogs over this interface.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>Creates the dialog views; every view created is given back through Release.</summary>
    public interface IDialogFactory
    {
        /// <summary>
        /// Limited to reference types, so the value carried by each table line can be null.
        /// </summary>
        IDialogIncomeTableSelectView<T> CreateDialogIncomeTableSelect<T>(string extCode, string name, string measureName,
                                                                         IEnumerable<IIncomeTableListItem<T>> listItems,
                                                                         Func<IIncomeTableListItem<T>, string> validator,
                                                                         IIncomeTableListItem<T> selectedItem)
            where T : class;

        /// <summary>
        /// isPassword and beginningValue set how the input box starts. inputValidator gets the
        /// typed text.
        /// </summary>
        IDialogInputView CreateDialogInputView(string message, string title, bool isPassword, string beginningValue,
                                               Func<string, string> inputValidator);

        IDialogMessageView CreateDialogMessageView(string message, string title, Exception exception);

        IDialogQuestionView CreateDialogQuestionView(string message, string title, bool defaultYes);

        IDialogReceiveView CreateDialogReceiveView(string title, IExternalDataSource externalDataSource);

        /// <summary>
        /// Receives the root items only. Children of an ITreeItem may be empty until they are
        /// filled.
        /// </summary>
        IDialogSelectTreeView<T> CreateDialogSelectTreeView<T>(string title, IEnumerable<ITreeItem<T>> treeItems,
                                                               Func<ITreeItem<T>, string> validator, ITreeItem<T> selectedItem);

        /// <summary>
        /// Returns the plain list dialog; the overloads below add filtering.
        /// </summary>
        IDialogSelectView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems,
                                                       Func<IListItem<T>, string> validator, IListItem<T> selectedItem);

        /// <summary>
        /// Adds filterFunc, which gets an item and the filter text and returns whether that item
        /// stays shown.
        /// </summary>
        IDialogSelectFilterView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems,
                                                             Func<IListItem<T>, string> validator, IListItem<T> selectedItem,
                                                             Func<IListItem<T>, string, bool> filterFunc);

        /// <summary>
        /// The list is not given up front. listItemsSelector builds it from the two filter strings.
        /// The start selection is a predicate rather than one item.
        /// </summary>
        IDialogSelectViewExt<T> CreateDialogSelectView<T>(string title, string filter1Name, string filter2Name,
                                                          bool filter2IsBarcode,
                                                          Func<string, string, IEnumerable<IListItem<T>>> listItemsSelector,
                                                          Func<IListItem<T>, string> validator,
                                                          Func<IListItem<T>, bool> selectedItemSelector);

        IDialogTextEditView CreateDialogTextEdit(string message, string title, bool allowScanner);

        IDialogValidationsView CreateDialogValidations(string title, IEnumerable<Validation> validations);

        /// <summary>
        /// Takes object, so any of the views above goes back through this one method.
        /// </summary>
        void Release(object obj);
    }
}
