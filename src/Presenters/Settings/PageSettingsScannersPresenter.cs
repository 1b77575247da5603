/*
 * Drives the scanner settings page: it offers six fixed timeouts and a list of scanner definitions
 * found by loading driver assemblies from the application directory. Each time the page is
 * activated it shows these lists together with the stored settings. On save it writes the view's
 * choices back to the settings repository and rebuilds the view state machine before navigating
 * away. The scanner list is built by the first activation that succeeds and is reused afterwards.
 * Back asks for confirmation only when the view differs from the stored settings.
 */
namespace ObmeMex.Presenters.Settings
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using log4net;

    using ObmeMex.Domain.Abstract;
    using ObmeMex.Domain.Data;
    using ObmeMex.Domain.Settings;
    using ObmeMex.Ui.Logic.ViewStates;
    using ObmeMex.Ui.Logic.Views.Settings;

    /// <summary>
    ///     Класс для работы со страницей настройки сканера.
    /// </summary>
    public class PageSettingsScannersPresenter : Presenter
    {
        /// <summary>
        /// Shared logger, written to only by Activate's error path.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageSettingsScannersPresenter));

        /// <summary>
        ///     Текущее представление.
        /// </summary>
        private readonly IPageSettingsScannersView _currentView;

        /// <summary>
        ///     Определения таймаутов.
        /// </summary>
        private readonly List<TimeoutDefinition> _timeoutDefinitions;

        /// <summary>
        /// Cached result of driver discovery. It stays null until Activate first builds it
        /// successfully, and if discovery throws it stays null, so the next Activate scans again.
        /// </summary>
        private List<ScannerDefinition> _scannerDefinitions;

        /// <summary>
        ///     Инициализирует новый экземпляр класса.
        /// </summary>
        /// <param name="currentView">Текущее представление.</param>
        /// <exception cref="ArgumentNullException">Если <paramref name="currentView"/> равен <c>null</c>.</exception>
        public PageSettingsScannersPresenter(IPageSettingsScannersView currentView)
            : base(currentView)
        {
            if (currentView == null) 
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;

            // Fixed choices offered in the timeout selector: 1, 3, 5, 10, 15 and 30 seconds. A
            // stored timeout outside this set is still handed to the view by Activate.
            var timeoutDefinitions = new[]
                {
                    new TimeoutDefinition(TimeSpan.FromSeconds(1)),
                    new TimeoutDefinition(TimeSpan.FromSeconds(3)),
                    new TimeoutDefinition(TimeSpan.FromSeconds(5)),
                    new TimeoutDefinition(TimeSpan.FromSeconds(10)),
                    new TimeoutDefinition(TimeSpan.FromSeconds(15)),
                    new TimeoutDefinition(TimeSpan.FromSeconds(30))                 
                };
            this._timeoutDefinitions = new List<TimeoutDefinition>(timeoutDefinitions);
            
            // Handlers are attached here, once per presenter, and not on each activation, so
            // repeated Activate calls never stack duplicate handlers.
            this.BindViewEvents();
        }

        /// <summary>
        ///     Заголовок страницы.
        /// </summary>
        public override string PageTitle
        {
            get
            {
                return "Настройки сканера";
            }
        }

        /// <summary>
        ///     Состояние представления.
        /// </summary>
        public override ViewState ViewState
        {
            get
            {
                return ViewState.Settings;
            }
        }

        /// <summary>
        ///     Активирует состояние.
        /// </summary>
        /// <param name="viewState">Состояние представления.</param>
        public override void Activate(ViewState viewState)
        {
            try
            {
                // Driver assemblies are probed only while no cached list exists.
                if (this._scannerDefinitions == null)
                {
                    this._scannerDefinitions = this.CreateScannerDefinitions();
                }

                this._currentView.UseScanner = this.Settings.UseScanner;
                this._currentView.SetScanners(this._scannerDefinitions);
                this._currentView.SetTimeouts(this._timeoutDefinitions);
                
                // With no stored scanner, the view's current selection is left as it is rather
                // than cleared.
                if (this.Settings.ScannerDefinition != null)
                {
                    this._currentView.CurrentScannerDefinition = this.Settings.ScannerDefinition;
                }

                // The stored timeout is wrapped in a new TimeoutDefinition instead of being taken
                // from _timeoutDefinitions, so the view receives an object that is not one of the
                // list entries it was given.
                this._currentView.CurrentTimeoutDefinition = new TimeoutDefinition(this.Settings.ScannerTimeout);
            }
            catch (Exception e)
            {
                // Any failure here is logged, shown to the user and followed by a return to the
                // previous page. That includes a driver assembly that fails to load and a
                // descriptor type that Activator cannot construct.
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                this.MoveBack();
            }
        }

        /// <summary>
        ///     Обрабатывает события представления.
        /// </summary>
        private void BindViewEvents()
        {
            this._currentView.BackEvent +=
                (s, e) =>
                    {
                        // Confirmation is asked only when HasChanges reports a difference, and
                        // declining the question keeps the user on the page.
                        if (this.HasChanges() && !this.DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                        {
                            return;
                        }

                        this.MoveBack();
                    };

            this._currentView.SaveEvent +=
                (s, e) =>
                    {
                        // Saving is refused when no scanner is selected, so past this point a
                        // serialized scanner definition is always written.
                        if (this._currentView.CurrentScannerDefinition == null)
                        {
                            this.DialogPresenter.ShowErrorMessage("Не выбран сканер.");
                            return;
                        }

                        var settingsRepository = this.Container.ResolveSettingsRepository();
                        // The flag is stored as the text of the bool, "True" or "False".
                        settingsRepository.SetSetting(SettingName.UseScanner, Convert.ToString(this._currentView.UseScanner));
                        settingsRepository.SetSetting(
                            SettingName.ScannerDefinition, 
                            this._currentView.CurrentScannerDefinition != null ?
                            ScannerDefinition.Save(this._currentView.CurrentScannerDefinition) : null);
                        // If the view has no timeout selected, the stored timeout is written back
                        // unchanged; for example, a stored 5 seconds is written again as 00:00:05.
                        settingsRepository.SetSetting(
                            SettingName.ScannerTimeout,
                            Convert.ToString(this._currentView.CurrentTimeoutDefinition != null ?
                            this._currentView.CurrentTimeoutDefinition.TimeSpan : this.Settings.ScannerTimeout));

                        // Rebuild runs after all three writes, so anything it reads from the
                        // repository already sees the new values.
                        this.Container.ResolveViewStateMachine().Rebuild();

                        // Saving leaves with Command.GoBack, whereas the Back button and the error
                        // path use Command.MoveBack through MoveBack.
                        this.MoveNext(Command.GoBack);
                    };            
        }

        /// <summary>
        ///     Создает объекты определений сканеров.
        /// </summary>
        private List<ScannerDefinition> CreateScannerDefinitions()
        {
            var scannerDefinitions = new List<ScannerDefinition>();

            var type = typeof(IScannerDescriptor);
            // Only files matching ScanDriver*.dll in the container's current directory are probed.
            // A directory with none yields an empty list, which Activate still passes to the view.
            var dlls = Directory.GetFiles(this.Container.CurrentDir, "ScanDriver*.dll");
            foreach (var pathToDriver in dlls)
            {
                Type[] types = Assembly.LoadFrom(pathToDriver).GetTypes();

                // Abstract classes and interfaces, both of which report IsAbstract, are skipped.
                // Any other type implementing IScannerDescriptor counts, so one driver file can
                // contribute several definitions.
                var scannerTypes = types.Where(t => type.IsAssignableFrom(t) && !t.IsAbstract);
                foreach (var scannerType in scannerTypes)
                {
                    // Each descriptor is instantiated only to read its Name, Note and TypeName.
                    // The definition keeps the DLL path and type name, not the instance.
                    var scanner = (IScannerDescriptor)Activator.CreateInstance(scannerType);
                    scannerDefinitions.Add(new ScannerDefinition(
                        scanner.Name, scanner.Note, pathToDriver, scanner.TypeName));
                }
            }

            return scannerDefinitions;
        }

        /// <summary>
        ///     Деактивирует состояние.
        /// </summary>
        /// <param name="viewState">Состояние представления.</param>
        public override void Deactivate(ViewState viewState)
        {
        }

        /// <summary>
        ///     Возвращает признак существования изменений для настроек.
        /// </summary>
        private bool HasChanges()
        {
            // The scanner counts as unchanged when both definitions are null, or both are present
            // and Equals holds. One null and one set is a change.
            var allEquals = (this.Settings.ScannerDefinition == null &&
                             this._currentView.CurrentScannerDefinition == null) ||
                            (this.Settings.ScannerDefinition != null &&
                             this._currentView.CurrentScannerDefinition != null &&
                             this.Settings.ScannerDefinition.Equals(this._currentView.CurrentScannerDefinition));
            if (!allEquals)
            {
                return true;
            }

            // A missing timeout selection is always treated as a change.
            if (this._currentView.CurrentTimeoutDefinition == null)
            {
                return true;
            }

            if (!this.Settings.ScannerTimeout.Equals(this._currentView.CurrentTimeoutDefinition.TimeSpan))
            {
                return true;
            }

            // Once scanner and timeout match, the result depends only on the UseScanner flag.
            return this.Settings.UseScanner != this._currentView.UseScanner;
        }

        /// <summary>
        ///     Перейти назад.
        /// </summary>
        private void MoveBack()
        {
            this.MoveNext(Command.MoveBack);
        }
    }
}
