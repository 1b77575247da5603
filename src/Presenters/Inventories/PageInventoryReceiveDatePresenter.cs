/*
 * Presenter for the screen that downloads all inventory lists for a chosen date. Activate builds a
 * division context from the shared state and restores the last chosen date. Deactivate clears the
 * view and stores the date back, so it survives leaving the page. The receive command fetches the
 * data into a temporary file, swaps it in for the division's inventory database file, and then
 * moves on to the inventory list.
 */
using System;
using JetBrains.Annotations;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.WcfClient;

namespace ObmeMex.Presenters.Inventories
{
    public class PageInventoryReceiveDatePresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryReceiveDatePresenter));

        private readonly IPageInventoryReceiveDateView _currentView;
        private DivisionContext _context;


        /// <summary>
        /// Resolved on every access for the current context's division, so it is valid only after
        /// Activate has set _context.
        /// </summary>
        private IInventoryDataSource InventoryDataSource
        {
            get { return Container.ResolveInventoryDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Получение инв. описей"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.Inventory_Receive_Date; }
        }

        public PageInventoryReceiveDatePresenter(IPageInventoryReceiveDateView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If the state lacks what the context needs, the error is shown and the page goes
                // back rather than staying open without a context.
                _context = DivisionContext.Create(State);
            }
            catch (Exception exc)
            {
                Log.Error(exc.Message, exc);
                DialogPresenter.ShowErrorMessage(exc.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Falls back to the current time on the first visit, when no date has been saved yet.
            _currentView.Date = State.GetOrDefault("InventoryReceiveDate", TimeProvider.Current.Now);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.ReceiveAllEvent += (s, e) => ReceiveAll();
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            // Activate reads this key back on the next visit.
            State.AddOrReplaceState("InventoryReceiveDate", _currentView.Date);
        }

        private void MoveBack()
        {
            MoveNext(Command.GoBack);
        }

        private void ReceiveAll()
        {
            try
            {
                var inventoryDbAll = false;
                var fullFileName = InventoryDataSource.FullFileName;
                var externalDataSource = Container.ResolveExternalDataSource();

                // Keeps only the calendar day: a chosen value at 14:35 becomes midnight of that
                // same day before it is sent.
                var year = _currentView.Date.Year;
                var month = _currentView.Date.Month;
                var day = _currentView.Date.Day;
                var dateTime = new DateTime(year, month, day);

                DialogPresenter.ShowTransmit("Получаю инв. описи.", externalDataSource, () =>
                {
                    // Downloads into a temporary file first, so a failed download leaves the
                    // existing database file untouched.
                    using (var temp = new TempFile())
                    {
                        inventoryDbAll = externalDataSource.GetInventoryDbAll(temp.FullFileName, dateTime);
                        if (inventoryDbAll)
                        {
                            // File.Move throws when the destination already exists, so the old
                            // file is deleted before the move.
                            if (System.IO.File.Exists(fullFileName))
                            {
                                System.IO.File.Delete(fullFileName);
                            }
                            System.IO.File.Move(temp.FullFileName, fullFileName);
                        }
                    }
                });

                // The flag is set inside the callback handed to ShowTransmit and is read after
                // that call returns.
                if (inventoryDbAll)
                {
                    DialogPresenter.ShowInfoMessage("Инв. описи получены.",
                        "Сообщение.");
                }
            }
            catch (MobileCommException mobileCommException)
            {
                Log.Error("Ошибка получения данных по инвентаризационным описям.", mobileCommException);
                DialogPresenter.ShowErrorMessage(
                    string.Format("Ошибка получения данных по инвентаризационным описям: {0}.", mobileCommException.Message),
                    mobileCommException);
                return;
            }
            catch (Exception exc)
            {
                Log.Error("Ошибка получения данных по инвентаризационным описям.", exc);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных по инвентаризационным описям.", exc);
                return;
            }

            // Reached whenever no exception was thrown, whether or not the download reported
            // success. Both catch blocks return, which keeps the user on this page.
            MoveNext(Command.Inventory_InventoryList);
        }
    }
}
