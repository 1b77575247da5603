/*
 * Every public method builds its dialog through one private Show. Show moves the call onto the
 * presenter's UI thread and pauses the presenter's scanner when it is in use. It then creates the
 * view, runs the method's own showing step, and always releases the view and restores the scanner
 * afterwards. The showing steps differ only in what they read back: nothing, a yes/no answer, text
 * or a selection. With a null presenter there is no thread switch and no scanner pause, and
 * ShowTransmit adds a worker thread whose exception is thrown again on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Presenters
{
    /// <summary>
    /// Shows the modal dialogs of one presenter (or of none) through the dialog factory. A dialog is shown on the
    /// presenter's UI thread; while it is open, the presenter's page gets no scans (its scanner is handed over and
    /// taken back after), so that a dialog that reads the scanner itself can have it.
    /// </summary>
    public class DialogPresenter : IDialogPresenter
    {
        /// <summary>
        /// These are the default titles used by the overloads that take no title.
        /// </summary>
        private const string ErrorTitle = "Ошибка";
        private const string InfoTitle = "Информация";
        private const string WarnTitle = "Предупреждение";
        private const string QuestionTitle = "Вопрос";

        private readonly IDialogFactory _dialogFactory;
        /// <summary>
        /// This may be null; Show then neither switches threads nor pauses a scanner.
        /// </summary>
        private readonly Presenter _presenter;

        public DialogPresenter(IDialogFactory dialogFactory, Presenter presenter)
        {
            if (dialogFactory == null)
                throw new ArgumentNullException("dialogFactory");
            _dialogFactory = dialogFactory;
            _presenter = presenter;
        }

        #region Messages

        public void ShowErrorMessage(string message)
        {
            ShowErrorMessage(message, ErrorTitle);
        }

        public void ShowErrorMessage(string message, string title)
        {
            ShowMessage(message, title, null, v => v.SetError());
        }

        public void ShowErrorMessage(string message, Exception exception)
        {
            // With message "Save failed" and an exception whose Message is "Disk full", the dialog
            // text is the two joined by a line break. The exception itself also goes to the view.
            var text = exception == null ? message : message + Environment.NewLine + exception.Message;
            ShowMessage(text, ErrorTitle, exception, v => v.SetError());
        }

        public void ShowInfoMessage(string message)
        {
            ShowInfoMessage(message, InfoTitle);
        }

        public void ShowInfoMessage(string message, string title)
        {
            ShowMessage(message, title, null, v => v.SetInfo());
        }

        public void ShowWarnMessage(string message)
        {
            ShowWarnMessage(message, WarnTitle);
        }

        public void ShowWarnMessage(string message, string title)
        {
            ShowMessage(message, title, null, v => v.SetWarn());
        }

        public bool ShowWarnIfSchemaVersionDidntMatch(Version schemaVersion, Version crudVersion)
        {
            return SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(this, schemaVersion, crudVersion);
        }

        /// <summary>
        /// The level is set before ShowView, so the dialog opens already marked. The true result is
        /// returned only to fit Show's generic result.
        /// </summary>
        private void ShowMessage(string message, string title, Exception exception, Action<IDialogMessageView> setLevel)
        {
            Show(() => _dialogFactory.CreateDialogMessageView(message, title, exception), view =>
                {
                    setLevel(view);
                    view.ShowView();
                    return true;
                });
        }

        #endregion

        #region Questions and input

        public bool ShowQuestion(string message)
        {
            return ShowQuestion(message, QuestionTitle);
        }

        public bool ShowQuestion(string message, string title)
        {
            return ShowQuestion(message, title, true);
        }

        /// <summary>
        /// The answer is the view's InputResult after it closes; defaultYes is only passed to the
        /// factory.
        /// </summary>
        public bool ShowQuestion(string message, string title, bool defaultYes)
        {
            return Show(() => _dialogFactory.CreateDialogQuestionView(message, title, defaultYes), view =>
                {
                    view.ShowView();
                    return view.InputResult;
                });
        }

        public string ShowInput(string message, string title, bool isPassword, string beginningValue,
                                Func<string, string> inputValidator)
        {
            return Show(() => _dialogFactory.CreateDialogInputView(message, title, isPassword, beginningValue, inputValidator), view =>
                {
                    view.ShowView();
                    // Null means the dialog was cancelled, which lets the caller tell a cancel
                    // apart from an empty entry.
                    return view.InputResult ? view.Input : null;
                });
        }

        public bool ShowTextEdit(string editText, string title, bool allowScanner, Action<string> resultAction)
        {
            var result = Show(() => _dialogFactory.CreateDialogTextEdit(editText, title, allowScanner), view =>
                {
                    view.ShowView();
                    return view.InputResult ? view.EditText : null;
                });
            // On cancel, resultAction is not called and the method returns false. On confirm, the
            // edited text is handed to resultAction, if one is given, after the view has already
            // been released.
            if (result == null)
                return false;
            if (resultAction != null)
                resultAction(result);
            return true;
        }

        #endregion

        #region Selections

        /// <summary>
        /// The result carries both the confirm flag and the selected item, so the caller has to
        /// check the flag before using the item.
        /// </summary>
        public SelectResult<T> ShowSelect<T>(string title, IEnumerable<IListItem<T>> listItems,
                                             Func<IListItem<T>, string> validator, IListItem<T> selectedListItem)
        {
            return Show(() => _dialogFactory.CreateDialogSelectView(title, listItems, validator, selectedListItem), view =>
                {
                    view.ShowView();
                    return new SelectResult<T>(view.InputResult, view.SelectedItem);
                });
        }

        public SelectResult<T> ShowSelect<T>(string title, string filter1Name, string filter2Name, bool filter2IsBarcode,
                                             Func<string, string, IEnumerable<IListItem<T>>> listItemsSelector,
                                             Func<IListItem<T>, string> validator,
                                             Func<IListItem<T>, bool> selectedItemSelector = null)
        {
            // Here the view gets a function of two strings that yields the items, rather than a
            // fixed list. selectedItemSelector may be left null.
            return Show(() => _dialogFactory.CreateDialogSelectView(title, filter1Name, filter2Name, filter2IsBarcode,
                                                                    listItemsSelector, validator, selectedItemSelector), view =>
                {
                    view.ShowView();
                    return new SelectResult<T>(view.InputResult, view.SelectedItem);
                });
        }

        public SelectResult<T> ShowSelectTree<T>(string title, IEnumerable<ITreeItem<T>> treeItems,
                                                 Func<ITreeItem<T>, string> validator, ITreeItem<T> selectedItem)
        {
            return Show(() => _dialogFactory.CreateDialogSelectTreeView(title, treeItems, validator, selectedItem), view =>
                {
                    view.ShowView();
                    return new SelectResult<T>(view.InputResult, view.SelectedItem);
                });
        }

        public IIncomeTableListItem<T> ShowIncomeTableSelect<T>(string extCode, string name, string measureName,
                                                                IEnumerable<IIncomeTableListItem<T>> listItems,
                                                                Func<IIncomeTableListItem<T>, string> validator,
                                                                IIncomeTableListItem<T> selectedItem) where T : class
        {
            return Show(() => _dialogFactory.CreateDialogIncomeTableSelect(extCode, name, measureName, listItems, validator, selectedItem), view =>
                {
                    view.ShowView();
                    // Unlike the other selections, this returns the item itself, or null when
                    // cancelled.
                    return view.InputResult ? view.SelectedItem : null;
                });
        }

        public void ShowValidations(string title, IEnumerable<Validation> validations)
        {
            // This only shows the list; nothing is read back.
            Show(() => _dialogFactory.CreateDialogValidations(title, validations), view =>
                {
                    view.ShowView();
                    return true;
                });
        }

        #endregion

        #region Exchange

        /// <summary>
        /// Runs the action on a worker thread while the exchange dialog shows the data source's messages and progress
        /// (its Cancel cancels the data source); the dialog closes when the action ends, and an exception of the
        /// action is thrown again here.
        /// </summary>
        public void ShowTransmit(string title, IExternalDataSource externalDataSource, Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // The worker writes this and it is read only after Show returns. worker.Join inside
            // the dialog step makes sure the write has happened by then.
            Exception error = null;
            Show(() => _dialogFactory.CreateDialogReceiveView(title, externalDataSource), view =>
                {
                    // The worker is a background thread, so it does not keep the process alive on
                    // exit.
                    var worker = new Thread(() =>
                        {
                            try
                            {
                                action();
                            }
                            catch (Exception ex)
                            {
                                error = ex;
                            }
                            finally
                            {
                                // Closing the view in finally ends ShowView on success and on
                                // failure alike, so the dialog does not stay open after the
                                // action.
                                view.CloseView();
                            }
                        }) { IsBackground = true, Name = "Transmit" };

                    // Start the work from inside the dialog's message loop, so that it can't end before the dialog
                    // is shown.
                    var context = SynchronizationContext.Current;
                    // Without a context there is nothing to post to, so the worker starts at once.
                    if (context != null)
                        context.Post(s => worker.Start(), null);
                    else
                        worker.Start();
                    view.ShowView();
                    // Waiting here keeps Show's finally block, which releases the view and
                    // restores the scanner, from running while the action is still going.
                    worker.Join();
                    return true;
                });

            // ExceptionDispatchInfo throws the worker's exception again on the calling thread with
            // its original stack trace.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        #endregion

        /// <summary>Creates a dialog view, shows it through show, and gives it back to the factory.</summary>
        private TResult Show<TView, TResult>(Func<TView> create, Func<TView, TResult> show)
        {
            // Off the UI thread, the whole call, scanner pause included, is rerun through the
            // view's Invoke, and its boxed result is cast back to TResult.
            if (_presenter != null && _presenter.InvokeRequared)
                return (TResult)_presenter.View.Invoke(new Func<TResult>(() => Show(create, show)));

            // The decision is kept in a local so the finally block restores exactly what was
            // paused. A scanner that is not ready is left alone.
            var pauseScanner = _presenter != null && _presenter.UsesScanner() && ScannerHelper.IsReady;
            if (pauseScanner)
            {
                ScannerHelper.Deactivate(null);
                // The presenter's scan handler is removed so that scans made during the dialog
                // don't reach the page underneath.
                ScannerHelper.RemoveHandler(_presenter.OnScanEvent);
            }
            var view = create();
            try
            {
                return show(view);
            }
            finally
            {
                // This runs even when show throws, so every created view is given back to the
                // factory.
                _dialogFactory.Release(view);
                if (pauseScanner)
                {
                    // The scanner is handed back to the page: it is activated again and its scan
                    // handler is re-added.
                    ScannerHelper.Activate(this);
                    ScannerHelper.AddHandler(_presenter.OnScanEvent);
                }
            }
        }
    }
}
