/*
 * Shows the pre-check fixed on the server, read from application state into a context on Activate.
 * The view is cleared on Deactivate. "New" replaces the stored check with an empty one and moves
 * on to create it, while Back simply leaves.
 */
using System;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Presenters.QBuster
{
    /// <summary>
    /// Зафиксированный на сервере предварительный чек: номер, сумма и строки; "Новый" начинает новый чек.
    /// </summary>
    public class PagePayCheckPrintPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PagePayCheckPrintPresenter));
        private readonly IPayCheckPrintView _currentView;

        private PayCheckContext _context;

        public override string PageTitle
        {
            get { return "Предварительный чек"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PagePayCheckPrint; }
        }

        public PagePayCheckPrintPresenter(IPayCheckPrintView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // A missing check in state throws here; the error is shown and the page returns at
                // once.
                _context = PayCheckContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveNext(Command.Back);
                return;
            }

            _currentView.SetPayCheck(_context.PayCheck);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += delegate { MoveNext(Command.Back); };
            _currentView.NewEvent += delegate { NewPayCheck(); };
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            _context = null;
        }

        /// <summary>
        /// Disposes the current check before replacing it, then drops its selected line so no stale
        /// item refers to the old check. Stores a fresh empty PayCheck under the same key and
        /// issues the Create command.
        /// </summary>
        private void NewPayCheck()
        {
            var payCheck = State.GetOrDefault<PayCheck>("PayCheck");
            if (payCheck != null)
                payCheck.Dispose();
            State.Remove("PayCheckItem");
            State.AddOrReplaceState("PayCheck", new PayCheck());
            MoveNext(Command.Create);
        }
    }
}
