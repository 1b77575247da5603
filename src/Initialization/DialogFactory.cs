/*
 * Creates the application's dialog forms behind IDialogFactory, filling each form's properties
 * from the arguments before returning it. Most forms are new on every call and are disposed when
 * handed to Release. The text edit and validations forms are cached in fields instead: they are
 * reused across calls and recreated only once disposed. Selection dialogs apply the initial
 * selection through SetSelectedItem after the initializer has assigned their items.
 */
#region

using System;
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Views.MessageForms;

#endregion

namespace ObmeMex.Initialization
{
    public class DialogFactory : IDialogFactory
    {
        /// <summary>
        /// Cached text edit form. CreateDialogTextEdit reuses it, and Release exempts it from
        /// disposal.
        /// </summary>
        private FormTextEdit _formTextEdit;
        /// <summary>
        /// Cached validations form, kept and reused in the same way as the text edit form.
        /// </summary>
        private FormValidations _formValidations;

        #region IDialogFactory Members

        /// <summary>
        /// Builds the product selection dialog with a fixed title. Only extCode and name are
        /// checked; measureName, listItems, validator and selectedItem pass through as given.
        /// </summary>
        public IDialogIncomeTableSelectView<T> CreateDialogIncomeTableSelect<T>(string extCode, string name,
                                                                                string measureName,
                                                                                IEnumerable
                                                                                    <IIncomeTableListItem<T>>
                                                                                    listItems,
                                                                                Func<IIncomeTableListItem<T>, string>
                                                                                    validator,
                                                                                IIncomeTableListItem<T> selectedItem)
            where T : class
        {
            if (extCode == null)
            {
                throw new ArgumentNullException("extCode");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            var form =
                new FormSelectIncomeTableList<T>
                    {
                        Title = @"Выберите товар",
                        ExtCode = extCode,
                        AssortmentName = name,
                        MeasureName = measureName,
                        ListItems = listItems,
                        InputValidator = validator
                    };
            // Runs after the initializer, so ListItems is already set when the selection is
            // applied.
            form.SetSelectedItem(selectedItem);
            return form;
        }

        /// <summary>
        /// No argument checks are made; every value, null included, goes to the form as is, and
        /// beginningValue becomes the initial input text.
        /// </summary>
        public IDialogInputView CreateDialogInputView(string message, string title, bool isPassword, string beginningValue, Func<string, string> inputValidator)
        {
            return new FormInput
                           {
                               Message = message,
                               Title = title,
                               IsPassword = isPassword,
                               Input = beginningValue,
                               InputValidator = inputValidator
                           };
        }

        /// <summary>
        /// Like the input dialog, the message and question dialogs take their arguments without any
        /// checks.
        /// </summary>
        public IDialogMessageView CreateDialogMessageView(string message, string title, Exception exception)
        {
            return new FormInfo { Message = message, Title = title, Exception = exception };
        }

        public IDialogQuestionView CreateDialogQuestionView(string message, string title, bool defaultYes)
        {
            return new FormQuestion { Message = message, Title = title, DefaultYes = defaultYes };
        }


        /// <summary>
        /// Both arguments must be non-null. The data source is attached through
        /// SetExternalDataSource after construction rather than in the initializer.
        /// </summary>
        public IDialogReceiveView CreateDialogReceiveView(string title, IExternalDataSource externalDataSource)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (externalDataSource == null)
            {
                throw new ArgumentNullException("externalDataSource");
            }

            var form = new FormReceive { Title = title };
            form.SetExternalDataSource(externalDataSource);
            return form;
        }

        /// <summary>
        /// Only the title and tree items are required. The validator and selectedItem may be null
        /// and are passed on as they are.
        /// </summary>
        public IDialogSelectTreeView<T> CreateDialogSelectTreeView<T>(string title, IEnumerable<ITreeItem<T>> treeItems,
                                                                      Func<ITreeItem<T>, string> validator, ITreeItem<T> selectedItem)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            if (treeItems == null)
            {
                throw new ArgumentNullException("treeItems");
            }
            var form =
                new FormSelectTree<T>
                    {
                        Title = title,
                        TreeItems = treeItems,                        
                        InputValidator = validator
                    };
            form.SetSelectedItem(selectedItem);
            return form;
        }

        /// <summary>
        /// Shows a fixed list. The next overload adds a filter predicate, and the third loads its
        /// items on demand from the filter strings.
        /// </summary>
        public IDialogSelectView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems,
                                                              Func<IListItem<T>, string> validator, IListItem<T> selectedItem)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            if (listItems == null)
            {
                throw new ArgumentNullException("listItems");
            }
            var form =
                new FormSelect<T>
                    {
                        Title = title,
                        ListItems = listItems,
                        InputValidator = validator
                    };
            form.SetSelectedItem(selectedItem);
            return form;
        }

        /// <summary>
        /// Makes the same checks as the plain overload. filterFunc receives an item and a filter
        /// string and decides whether the item matches; it is not null-checked.
        /// </summary>
        public IDialogSelectFilterView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems, Func<IListItem<T>, string> validator, IListItem<T> selectedItem,
            Func<IListItem<T>, string, bool> filterFunc)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            if (listItems == null)
            {
                throw new ArgumentNullException("listItems");
            }
            var form =
                new FormSelectFilter<T>
                {
                    Title = title,
                    ListItems = listItems,
                    InputValidator = validator,
                    FilterFunc = filterFunc
                };
            form.SetSelectedItem(selectedItem);
            return form;
        }

        /// <summary>
        /// The form gets listItemsSelector, which turns the two filter strings into matching items,
        /// instead of a fixed list. The initial selection is a predicate rather than an item, so
        /// SetSelectedItem is not called here.
        /// </summary>
        public IDialogSelectViewExt<T> CreateDialogSelectView<T>(string title, string filter1Name, string filter2Name, bool filter2IsBarcode, Func<string, string, IEnumerable<IListItem<T>>> listItemsSelector, Func<IListItem<T>, string> validator, Func<IListItem<T>, bool> selectedItemSelector)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            if (listItemsSelector == null)
            {
                throw new ArgumentNullException("listItemsSelector");
            }
            return
                new FormSelectExt<T>
                    {
                        Title = title,
                        ListItemsSelector = listItemsSelector,
                        InputValidator = validator,
                        SelectedItemsSelector = selectedItemSelector,
                        Filter2IsBarcode = filter2IsBarcode,
                        Filter1Name = filter1Name,
                        Filter2Name = filter2Name
                    };
        }

        /// <summary>
        /// Reuses the cached form unless it is missing or disposed. Scanner permission, title and
        /// text are then overwritten, so nothing set by an earlier caller carries over.
        /// </summary>
        public IDialogTextEditView CreateDialogTextEdit(string message, string title, bool allowScanner)
        {
            if (_formTextEdit == null || _formTextEdit.IsDisposed)
            {
                _formTextEdit = new FormTextEdit();
            }

            _formTextEdit.AllowScanner = allowScanner;
            _formTextEdit.Title = title;
            _formTextEdit.EditText = message;
            return _formTextEdit;
        }

        /// <summary>
        /// Follows the same reuse rule as the text edit form. SetValidations loads the given
        /// validations into the reused instance.
        /// </summary>
        public IDialogValidationsView CreateDialogValidations(string title, IEnumerable<Validation> validations)
        {
            if (_formValidations == null || _formValidations.IsDisposed)
            {
                _formValidations = new FormValidations();
            }

            _formValidations.Title = title;
            _formValidations.SetValidations(validations);
            return _formValidations;
        }

        /// <summary>
        /// Keeps the two cached forms alive for reuse and returns early for them. Any other object
        /// is disposed if it is IDisposable and otherwise left alone.
        /// </summary>
        public void Release(object obj)
        {
            if (ReferenceEquals(obj, _formValidations))
            {
                return;
            }
            if (ReferenceEquals(obj, _formTextEdit))
            {
                return;
            }
            var disposable = obj as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            // Forces a full garbage collection after every release of a non-cached object,
            // including objects that are not disposable.
            GC.Collect();
        }
        #endregion
    }
}
