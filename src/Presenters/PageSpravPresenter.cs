/*
 * Runs the reference-data page for one division. Activation builds the division context from
 * shared state, shows the last fetch time and warns when the stored schema differs from the
 * expected one. The get command downloads a new database into a temporary file and moves it into
 * the division's folder. The next command checks that the data exists and is fresh, loads supplier
 * barcode templates and navigates on. Every data-source access goes through the context set in
 * Activate, so Activate has to run before any view event.
 */
using System;
using System.Linq;
using Microsoft.WindowsCE.Forms;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.WcfClient;
using System.IO;

namespace ObmeMex.Presenters
{
    public class PageSpravPresenter : Presenter
    {
        /// <summary>
        /// Day.month.year with 24-hour hours and minutes, shared by the current-time and last-fetch
        /// labels.
        /// </summary>
        private const string SpravDateFormat = "dd.MM.yyyy HH:mm";

        private static readonly log4net.ILog Log =
            log4net.LogManager.GetLogger(typeof (PageSpravPresenter));

        /// <summary>
        /// Data fetched more than one day before now counts as stale; see IsSpravOld.
        /// </summary>
        private static readonly TimeSpan SpravOldInterval = TimeSpan.FromDays(1);
        private readonly IPageSpravView _currentView;
        /// <summary>
        /// Null until Activate succeeds, and the SpravDataSource property dereferences it.
        /// </summary>
        private DivisionContext _context;

        public override string PageTitle
        {
            get { return "Справочники"; }
        }

        /// <summary>
        /// Resolved from the container on every access for the current division, not cached.
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageSprav; }
        }


        /// <summary>
        /// View events are bound once here and stay bound for the presenter's lifetime, while the
        /// context waits for Activate.
        /// </summary>
        public PageSpravPresenter(IPageSpravView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _context = null;

            BindViewEvents();
        }


        /// <summary>
        /// If the context cannot be built, the error is logged and shown and the page moves back at
        /// once, so nothing below runs without a context.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = DivisionContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            _currentView.DivisionName = _context.Division.Name;
            ShowInfo();

// Проверка версии схемы БД.
            if (SpravDataSource.IsExists())
            {
                // Runs only when the database file exists. A mismatch between its schema version
                // and the one from the database commands is shown as a warning and does not stop
                // the page.
                var spravSchemaVersion = SpravDataSource.GetSchemaVersion();
                var currentSchemaVersion = Container.ResolveDbCommands().Version;
                DialogPresenter.ShowWarnIfSchemaVersionDidntMatch(spravSchemaVersion, currentSchemaVersion);
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.NextEvent += (s, e) => MoveNext();

            _currentView.GetEvent += (s, e) => GetSprav();
        }

        public override void Deactivate(ViewState viewState)
        {
        }


        /// <summary>
        /// Clears the settings list, then adds each template that TryCreate accepts, in source
        /// order. Rejected ones are skipped without notice, and an empty source leaves the list
        /// empty.
        /// </summary>
        private void FillSupplierBarcodeTemplates()
        {
            Settings.SupplierBarcodeTemplates.Clear();

            SupplierBarcodeTemplate template;
            foreach (var barcodeTemplate in SpravDataSource.GetAssortmentBarcodeTemplates())
            {
                if (SupplierBarcodeTemplate.TryCreate(barcodeTemplate, out template))
                {
                    Settings.SupplierBarcodeTemplates.Add(template);
                }
            }
        }

        /// <summary>
        /// spravDb is a captured local: the download action sets it inside ShowTransmit, and the
        /// method reads it afterwards to decide whether to report success.
        /// </summary>
        private void GetSprav()
        {
            bool spravDb = false;
            try
            {
                DateTime? spravDateTime = null;
                using (new WaitCursor())
                {
                    // An existing database is upgraded before its timestamp is read. If the read
                    // fails, the timestamp stays null and is still passed to the download.
                    if (SpravDataSource.IsExists())
                    {
                        SpravDataSource.Upgrade();
                        try
                        {
                            spravDateTime = SpravDataSource.GetSpravDateTime();
                        }
                        catch (Exception)
                        {
                            spravDateTime = null;
                        }
                        
                    }
                }
                
                var fullFileName = SpravDataSource.FullFileName;
                var externalDataSource = Container.ResolveExternalDataSource();

                // Метод, выполняющийся в рамках DialogPresenter.ShowTransmit.
                Action action = () =>
                                    {
                                        // The download lands in a temporary file, so the current
                                        // database is deleted only after GetSpravDb reports
                                        // success.
                                        using (var tempFile = new TempFile())
                                        {
                                            spravDb = externalDataSource.GetSpravDb(tempFile.FullFileName, spravDateTime);
                                            if (spravDb)
                                            {
                                                // Удаляем существующий файл.
                                                if (File.Exists(fullFileName))
                                                {
                                                    // File.Move throws when the destination exists,
                                                    // hence the delete first.
                                                    File.Delete(fullFileName);
                                                }

                                                // Проверяем папку в которую будем копировать.
                                                var dbpPath = _context.Division.GetDbDirectory(Settings.DatabaseDirectoryPath);
                                                // File.Move does not create missing folders, so the
                                                // division's database folder is created here.
                                                if (!Directory.Exists(dbpPath))
                                                {
                                                    Directory.CreateDirectory(dbpPath);
                                                }

                                                // Копируем полученный файл.
                                                File.Move(tempFile.FullFileName, fullFileName);
                                            }
                                        }
                                    };

                // The success message follows only if the action set spravDb during the transmit
                // dialog.
                DialogPresenter.ShowTransmit("Получаю справочники.", externalDataSource, action);

                if(spravDb)
                {
                    DialogPresenter.ShowInfoMessage("Справочники успешно получены.");
                }
            }
            catch (MobileCommException ex)
            {
                // Communication failures put the exception text in the message. The clauses below
                // handle cancellation, I/O and all other errors, ordered from specific to general.
                Log.Error("Ошибка получения данных по справочникам.", ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по справочникам: {0}.", ex.Message), ex);
            }
            catch (ObmeMex.Domain.Helpers.OperationCanceledException)
            {
                DialogPresenter.ShowInfoMessage("Справочники не получены, т.к. операция отменена.", "Операция отменена.");
            }
            catch (IOException ex)
            {
                Log.Error("Ошибка ввода-вывода при получении данных по справочникам.", ex);
                // I/O failures are reported with a hint that the device may lack free space for
                // the file.
                DialogPresenter.ShowInfoMessage("Справочники не получены, т.к. произошла ошибка ввода-вывода. Возможно на ТСД не достаточно свободного места, чтобы принять файл со справочниками. Освободите место и повторите попытку.", "Справочники не получены.");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка получения данных по справочникам.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных по справочникам.", ex);
            }
            // Runs after success or after any handled failure, so the labels and the schema
            // warning reflect what is now on disk.
            using(new WaitCursor())
            {
                ShowInfo();
            }

// Проверка версии схемы БД.
            if (SpravDataSource.IsExists())
            {
                var spravSchemaVersion = SpravDataSource.GetSchemaVersion();
                var currentSchemaVersion = Container.ResolveDbCommands().Version;
                DialogPresenter.ShowWarnIfSchemaVersionDidntMatch(spravSchemaVersion, currentSchemaVersion);
            }
        }

        /// <summary>
        /// A current time earlier than the fetch time counts as fresh. Otherwise the data is stale
        /// only when the gap strictly exceeds one day: exactly 24 hours is fresh, 24 hours and 1
        /// minute is stale.
        /// </summary>
        private bool IsSpravOld(DateTime lastGetTime, DateTime currentTime)
        {
            if (currentTime < lastGetTime)
            {
                return false;
            }

            return currentTime - lastGetTime > SpravOldInterval;
        }

        private void MoveBack()
        {
            // Back navigation skips the existence and freshness checks that MoveNext() applies.
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Decides whether the user may move forward. Data-source errors are logged and shown, and
        /// leave the user on this page.
        /// </summary>
        private void MoveNext()
        {
            try
            {
                if (SpravDataSource.IsExists())
                {
                    DateTime? dateTime;
                    using(new WaitCursor())
                    {
                       dateTime = SpravDataSource.GetSpravDateTime();
                    }
                    
                    // A missing timestamp blocks navigation. A stale one asks the user, and
                    // nothing happens if they decline. Otherwise templates are loaded and
                    // navigation goes to Command.First.
                    if (dateTime == null)
                    {
                        DialogPresenter.ShowInfoMessage("Справочники не получены. Получите справочники перед началом работы.", "Сообщение.");
                    }
                    else if (IsSpravOld(dateTime.Value, TimeProvider.Current.Now) && !DialogPresenter.ShowQuestion("Справочники устарели. Всё равно продолжить?"))
                    {
                    }
                    else
                    {
                        // Templates are refreshed from the current database each time the user
                        // moves forward, before navigation.
                        FillSupplierBarcodeTemplates();

                        MoveNext(Command.First);
                    }
                }
                else
                {
                    DialogPresenter.ShowInfoMessage("Справочники не получены. Получите справочники перед началом работы.", "Сообщение.");
                }
            }
            catch (MobileCommException ex)
            {
                Log.Error(string.Format("Ошибка получения данных из справочников: {0}.", ex.Message), ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных из справочников: {0}.", ex.Message), ex);
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка получения данных из справочников.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных из справочников.", ex);
            }
        }

        /// <summary>
        /// Refreshes both time labels and the staleness flag, upgrading the database before its
        /// timestamp is read.
        /// </summary>
        private void ShowInfo()
        {
            try
            {
                var currentTime = TimeProvider.Current.Now;
                _currentView.CurrentDateTime = currentTime.ToString(SpravDateFormat);

                DateTime? lastTime = null;
                if (SpravDataSource.IsExists())
                {
                    SpravDataSource.Upgrade();
                    lastTime = SpravDataSource.GetSpravDateTime();
                }

                // Null and DateTime.MinValue both mean nothing was fetched, and the data is marked
                // stale.
                if (lastTime == null || lastTime == DateTime.MinValue)
                {
                    _currentView.LastGetDateTime = "СПРАВОЧНИКИ НЕ ПОЛУЧЕНЫ";
                    _currentView.IsOld = true;
                }
                else
                {
                    _currentView.LastGetDateTime = lastTime.Value.ToString(SpravDateFormat);
                    _currentView.IsOld = IsSpravOld(lastTime.Value, currentTime);
                }
            }
            catch (Exception ex)
            {
                // Any read failure shows the same not-fetched state as missing data, plus an error
                // dialog.
                Log.Error("Ошибка чтения данных по справочникам.", ex);
                _currentView.LastGetDateTime = "СПРАВОЧНИКИ НЕ ПОЛУЧЕНЫ";
                _currentView.IsOld = true;

                DialogPresenter.ShowErrorMessage("Ошибка чтения данных по справочникам.", "Внутренняя ошибка.");
            }
        }
    }
}
