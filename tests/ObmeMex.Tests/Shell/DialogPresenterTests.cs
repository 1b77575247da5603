/*
 * Checks DialogPresenter against a fake dialog factory that records each view it creates and each
 * view handed back to Release. The OnInput and OnTextEdit callbacks stand in for the user: a
 * view's ShowView runs them to fill in the text and the confirm flag, which the presenter then
 * reads. The receive fake waits in ShowView until CloseView is called. The transmit tests then
 * check that the dialog was closed and released, including when the action throws.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using Xunit;

namespace ObmeMex.Tests.Shell
{
    public class DialogPresenterTests
    {
        [Fact]
        public void ShowInputGivesTheTextWhenConfirmedAndNullWhenCancelled()
        {
            var factory = new FakeDialogFactory();
            var presenter = new DialogPresenter(factory, null);

            // This callback runs inside ShowView, standing in for a user who types "1234" and
            // confirms.
            factory.OnInput = v => { v.Input = "1234"; v.InputResult = true; };
            Assert.Equal("1234", presenter.ShowInput("Введите пароль:", "Пароль", true, string.Empty, t => null));

            // Here the same text is typed but the dialog is cancelled, so the presenter returns
            // null instead of the typed text.
            factory.OnInput = v => { v.Input = "1234"; v.InputResult = false; };
            Assert.Null(presenter.ShowInput("Введите пароль:", "Пароль", true, string.Empty, t => null));
            // Each ShowInput call releases its input view to the factory, whether confirmed or
            // cancelled, so the two calls above leave two released views.
            Assert.Equal(2, factory.Released.Count);
        }

        [Fact]
        public void ShowTextEditPutsTheTextBackOnlyWhenConfirmed()
        {
            var factory = new FakeDialogFactory();
            var presenter = new DialogPresenter(factory, null);
            string result = null;

            // On a cancelled edit ShowTextEdit returns false and never calls the setter, so result
            // stays null even though the view holds "new".
            factory.OnTextEdit = v => { v.EditText = "new"; v.InputResult = false; };
            Assert.False(presenter.ShowTextEdit("old", "Текст", false, t => result = t));
            Assert.Null(result);

            // On a confirmed edit the setter receives the edited text, not the "old" text the view
            // was created with.
            factory.OnTextEdit = v => { v.EditText = "new"; v.InputResult = true; };
            Assert.True(presenter.ShowTextEdit("old", "Текст", false, t => result = t));
            Assert.Equal("new", result);
        }

        [Fact]
        public void ShowTransmitRunsTheActionWhileTheDialogIsOpenAndClosesIt()
        {
            var factory = new FakeDialogFactory();
            var presenter = new DialogPresenter(factory, null);
            var ran = false;

            // The external data source is passed as null, and the fake factory ignores it.
            presenter.ShowTransmit("Получаю справочники.", null, () => ran = true);

            Assert.True(ran);
            // The action ran, and the dialog was then both closed and handed back to Release.
            Assert.True(factory.Receive.Closed);
            Assert.Contains(factory.Receive, factory.Released);
        }

        [Fact]
        public void ShowTransmitThrowsTheActionsExceptionToTheCaller()
        {
            var factory = new FakeDialogFactory();
            var presenter = new DialogPresenter(factory, null);

            // The action's exception reaches the caller as the same type with the same message,
            // not wrapped in another exception.
            var ex = Assert.Throws<InvalidOperationException>(
                () => presenter.ShowTransmit("Получаю список подразделений.", null, () => { throw new InvalidOperationException("нет связи"); }));

            Assert.Equal("нет связи", ex.Message);
            // Even when the action fails, the dialog is still closed and released.
            Assert.True(factory.Receive.Closed);
            Assert.Contains(factory.Receive, factory.Released);
        }

        [Fact]
        public void ShowErrorMessageWithAnExceptionShowsItsMessageAsAnError()
        {
            var factory = new FakeDialogFactory();
            var presenter = new DialogPresenter(factory, null);

            // The exception's message must appear in the view's text next to the caller's message,
            // and the view must be marked as an error through SetError.
            presenter.ShowErrorMessage("Ошибка перехода.", new InvalidOperationException("Недопустимый переход"));

            var view = factory.Message;
            Assert.Equal("error", view.Level);
            Assert.Contains("Ошибка перехода.", view.Message);
            Assert.Contains("Недопустимый переход", view.Message);
            Assert.True(view.Shown);
            Assert.Contains(view, factory.Released);
        }

        /// <summary>
        /// The fake records released objects in order and keeps the last receive and message views,
        /// so tests can inspect them after the presenter is done with them.
        /// </summary>
        private class FakeDialogFactory : IDialogFactory
        {
            public readonly List<object> Released = new List<object>();
            /// <summary>
            /// A test sets these before calling the presenter. Each view copies the current value
            /// when it is created, so a later change affects only views created after it.
            /// </summary>
            public Action<FakeInput> OnInput;
            public Action<FakeTextEdit> OnTextEdit;
            public FakeReceive Receive;
            public FakeMessage Message;

            public IDialogInputView CreateDialogInputView(string message, string title, bool isPassword, string beginningValue, Func<string, string> inputValidator)
            {
                // The view's Input starts as beginningValue. The OnInput callback may overwrite it
                // before the presenter reads it.
                return new FakeInput { Message = message, Title = title, IsPassword = isPassword, Input = beginningValue, InputValidator = inputValidator, OnShow = OnInput };
            }

            public IDialogMessageView CreateDialogMessageView(string message, string title, Exception exception)
            {
                return Message = new FakeMessage { Message = message, Title = title, Exception = exception };
            }

            public IDialogReceiveView CreateDialogReceiveView(string title, IExternalDataSource externalDataSource)
            {
                return Receive = new FakeReceive { Title = title };
            }

            public IDialogTextEditView CreateDialogTextEdit(string message, string title, bool allowScanner)
            {
                return new FakeTextEdit { EditText = message, Title = title, AllowScanner = allowScanner, OnShow = OnTextEdit };
            }

            public void Release(object obj)
            {
                Released.Add(obj);
            }

            /// <summary>
            /// The dialogs these tests don't use throw NotSupportedException, so a presenter call
            /// that reaches one fails its test.
            /// </summary>
            public IDialogIncomeTableSelectView<T> CreateDialogIncomeTableSelect<T>(string extCode, string name, string measureName, IEnumerable<IIncomeTableListItem<T>> listItems, Func<IIncomeTableListItem<T>, string> validator, IIncomeTableListItem<T> selectedItem) where T : class { throw new NotSupportedException(); }
            public IDialogQuestionView CreateDialogQuestionView(string message, string title, bool defaultYes) { throw new NotSupportedException(); }
            public IDialogSelectTreeView<T> CreateDialogSelectTreeView<T>(string title, IEnumerable<ITreeItem<T>> treeItems, Func<ITreeItem<T>, string> validator, ITreeItem<T> selectedItem) { throw new NotSupportedException(); }
            public IDialogSelectView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems, Func<IListItem<T>, string> validator, IListItem<T> selectedItem) { throw new NotSupportedException(); }
            public IDialogSelectFilterView<T> CreateDialogSelectView<T>(string title, IEnumerable<IListItem<T>> listItems, Func<IListItem<T>, string> validator, IListItem<T> selectedItem, Func<IListItem<T>, string, bool> filterFunc) { throw new NotSupportedException(); }
            public IDialogSelectViewExt<T> CreateDialogSelectView<T>(string title, string filter1Name, string filter2Name, bool filter2IsBarcode, Func<string, string, IEnumerable<IListItem<T>>> listItemsSelector, Func<IListItem<T>, string> validator, Func<IListItem<T>, bool> selectedItemSelector) { throw new NotSupportedException(); }
            public IDialogValidationsView CreateDialogValidations(string title, IEnumerable<Validation> validations) { throw new NotSupportedException(); }
        }

        private class FakeInput : IDialogInputView
        {
            public Action<FakeInput> OnShow;
            public string Title { get; set; }
            public string Message { get; set; }
            public bool IsPassword { get; set; }
            public string Input { get; set; }
            public Func<string, string> InputValidator { get; set; }
            public bool InputResult { get; set; }
            /// <summary>
            /// ShowView only runs the callback. With no callback set it throws
            /// NullReferenceException.
            /// </summary>
            public void ShowView() { OnShow(this); }
        }

        private class FakeTextEdit : IDialogTextEditView
        {
            public Action<FakeTextEdit> OnShow;
            public string Title { get; set; }
            public string EditText { get; set; }
            public bool AllowScanner { get; set; }
            public bool InputResult { get; set; }
            public void ShowView() { OnShow(this); }
        }

        private class FakeMessage : IDialogMessageView
        {
            /// <summary>
            /// Holds the string of whichever of SetError, SetInfo or SetWarn was called last, for
            /// tests to compare.
            /// </summary>
            public string Level;
            public bool Shown;
            public string Title { get; set; }
            public string Message { get; set; }
            public Exception Exception { get; set; }
            public void SetError() { Level = "error"; }
            public void SetInfo() { Level = "info"; }
            public void SetWarn() { Level = "warn"; }
            public void ShowView() { Shown = true; }
        }

        /// <summary>Stays "open" until CloseView, as the modal form does.</summary>
        private class FakeReceive : IDialogReceiveView
        {
            /// <summary>
            /// The event starts unset and stays set once CloseView sets it, so ShowView returns at
            /// once if the close came first.
            /// </summary>
            private readonly System.Threading.ManualResetEvent _closed = new System.Threading.ManualResetEvent(false);
            public bool Closed;
            public string Title { get; set; }
            public string Message { get; set; }
            public void SetExternalDataSource(IExternalDataSource externalDataSource) { }
            public void CloseView() { Closed = true; _closed.Set(); }
            /// <summary>
            /// Waits up to ten seconds for CloseView. On timeout the assert fails with a message
            /// naming the unclosed dialog.
            /// </summary>
            public void ShowView() { Assert.True(_closed.WaitOne(10000), "the dialog was never closed"); }
        }
    }
}
