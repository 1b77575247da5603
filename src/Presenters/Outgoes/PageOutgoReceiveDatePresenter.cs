/*
 * Lets the user pick a date and download all outgo data for that date from an external source into
 * the division's outgo data file, or go on to choose outgoes from a list. Activate builds a
 * division context from shared State and restores the last chosen date. Deactivate clears the view
 * and writes the date back under "OutgoReceiveDate", so the date survives navigation away and
 * back. ReceiveAll downloads into a temporary file and replaces the existing data file only when
 * the download reports success.
 */
using System;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.WcfClient;
using System.IO;

namespace ObmeMex.Presenters.Outgoes
{
    public class PageOutgoReceiveDatePresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOutgoReceiveDatePresenter));
        private readonly IPageOutgoReceiveDateView _currentView;

        /// <summary>
        /// Resolved from _context.Division on every access, so it is usable only after Activate has
        /// set _context.
        /// </summary>
        private IOutgoDataSource OutgoDataSource 
        {
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Получение накладных"; }
        }

        private DivisionContext _context;

        public PageOutgoReceiveDatePresenter(IPageOutgoReceiveDateView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            // Устанавливаем дату загрузки расхода.
            try
            {
                // If the context cannot be built from State, the error is logged and shown, and
                // the page moves back without setting the date.
                _context = DivisionContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Restores the date saved by Deactivate; on a first visit, with nothing stored yet, it
            // falls back to the current time from TimeProvider.
            _currentView.Date = State.GetOrDefault("OutgoReceiveDate", TimeProvider.Current.Now);
        } 

        public override ViewState ViewState
        {
            get { return ViewState.PageOutgoReceiveDate; }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.ChooseFromListEvent += (s, e) => ChoooseFromList();
            _currentView.ReceiveAllEvent += (s, e) => ReceiveAll();
        }

        private void ChoooseFromList()
        {
            MoveNext(Command.OutgoReceiveSelect);
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            // Saved here so that the next Activate of this page shows the same date again.
            State.AddOrReplaceState("OutgoReceiveDate", _currentView.Date);
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        private void ReceiveAll()
        {
            try
            {
                var outgoDbAll = false;
                var fullFileName = OutgoDataSource.FullFileName;
                var externalDataSource = Container.ResolveExternalDataSource();
                // Drops the time of day, so a view date of 15 March 14:30 is sent as 15 March
                // 00:00.
                var dateTime = new DateTime(_currentView.Date.Year, _currentView.Date.Month, _currentView.Date.Day);
                // outgoDbAll is written inside the callback and read after ShowTransmit returns;
                // it stays false if the callback did not run or the download failed.
                DialogPresenter.ShowTransmit("Получаю расходные накладные.", externalDataSource, () =>
                    {
                        using (var tempfile = new TempFile())
                        {
                            outgoDbAll = externalDataSource.GetOutgoDbAll(tempfile.FullFileName, dateTime);
                            // On failure the existing data file is left untouched and the
                            // temporary file is disposed.
                            if (!outgoDbAll)
                                return;
                            // The old file is deleted first because File.Move throws when the
                            // destination already exists.
                            if (File.Exists(fullFileName))
                                File.Delete(fullFileName);
                            File.Move(tempfile.FullFileName, fullFileName);
                        }
                    });
                if (outgoDbAll)
                {
                    DialogPresenter.ShowInfoMessage("Расходные накладные получены.", "Сообщение.");
                }
            }
            catch (MobileCommException ex)
            {
                Log.Error("Ошибка получения данных по расходным накладным.", ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по расходным накладным: {0}.", ex.Message), ex);
                return;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка получения данных по расходным накладным.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных по расходным накладным.", ex);
                return;
            }

            // Also reached when no exception was thrown but the download returned false; only the
            // two catch branches keep the user on this page.
            MoveNext(Command.OutgoReceive);
        }
    }
}
