/*
 * Edits three pay-check settings: manual barcode input, manual external-code input, and whether a
 * pay-check barcode is asked for. Activate copies the stored values into the view. The Save
 * handler writes the view's flags through the settings repository, rebuilds the view state machine
 * and navigates Back. The Back handler navigates with Cancel, asking first when
 * HaveSettingsChanged finds the view differs from the base Presenter's Settings.
 */
namespace ObmeMex.Presenters.Settings
{
    using System;
    using ObmeMex.Domain.Settings;
    using log4net;

    using ObmeMex.Ui.Logic.ViewStates;
    
    using ObmeMex.Domain;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Views.Settings;
    
    public class PageSettingsPayCheckPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageSettingsPayCheckPresenter));

        private readonly IPageSettingsPayCheckView _currentView;

        public PageSettingsPayCheckPresenter(IPageSettingsPayCheckView currentView)
            : base(currentView)
        {
            _currentView = currentView;

            // Handlers are bound once in the constructor, so each presenter instance subscribes to
            // the view's Save and Back events a single time.
            BindViewEvents();
        }

        /// <summary>
        /// True when any of the three view flags differs from Settings; for example, a view barcode
        /// flag of true against a stored false gives true, so Back asks before leaving.
        /// </summary>
        private bool HaveSettingsChanged
        {
            get { return !(_currentView.AllowManualInputBarcode == this.Settings.AllowPayCheckManualInputBarcode && _currentView.AllowManualInputExtCode == this.Settings.AllowPayCheckManualInputExtCode && _currentView.AskPayCheckBarcode == this.Settings.AskPayCheckBarcode); }
        }

        #region Overrides of Presenter

        public override string PageTitle
        {
            get { return "Настройки пред. чеков"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageSettingsPayCheck; }
        }

        /// <summary>
        /// Runs each time the page becomes active and overwrites the view with the stored flags, so
        /// edits left unsaved on an earlier visit are discarded.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            _currentView.AllowManualInputBarcode = this.Settings.AllowPayCheckManualInputBarcode;
            _currentView.AllowManualInputExtCode = this.Settings.AllowPayCheckManualInputExtCode;
            _currentView.AskPayCheckBarcode = this.Settings.AskPayCheckBarcode;
        }

        private void BindViewEvents()
        {
            _currentView.SaveEvent += (s, e) =>
            {
                ISettingsRepository settingsRepository = Container.ResolveSettingsRepository();

                if (!ValidateView())
                {
                    return;
                }

                try
                {

                    // Each bool is stored as its text, True or False; the culture argument does
                    // not change that text.
                    settingsRepository.SetSetting(SettingName.AllowPayCheckManualInputBarcode, _currentView.AllowManualInputBarcode.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    settingsRepository.SetSetting(SettingName.AllowPayCheckManualInputExtCode, _currentView.AllowManualInputExtCode.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    
                    settingsRepository.SetSetting(SettingName.AskPayCheckBarcode, _currentView.AskPayCheckBarcode.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                catch (Exception ex)
                {
                    DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                    Log.Error("Ошибка сохранения настроек.", ex);
                }

                // This runs whether or not the writes succeeded, so after a failure the user sees
                // the error and still leaves the page, and a write that failed midway can leave
                // the earlier settings saved.
                Container.ResolveViewStateMachine().Rebuild();

                MoveNext(Ui.Logic.ViewStates.Command.Back);
            };

            _currentView.BackEvent += (s, e) =>
            {
                // With no changes the page closes without a prompt; with changes, answering no
                // keeps the user on the page.
                if (HaveSettingsChanged && !DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                {
                    return;
                }

                MoveNext(Ui.Logic.ViewStates.Command.Cancel);
            };
        }

        public override void Deactivate(ViewState viewState)
        {
        }

        #endregion
        
        private bool ValidateView()
        {
            return true;
        }
    }
}
