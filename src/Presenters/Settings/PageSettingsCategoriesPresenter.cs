/*
 * Shows the settings menu and turns each choice into a navigation command passed to MoveNext. The
 * five categories and Back can be picked through the view's events or with the digit keys 1 to 6,
 * and both paths give the same command. The page keeps no state of its own, so activating and
 * deactivating it do nothing.
 */
using System.Windows.Forms;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
    /// <summary>The settings menu: common settings, barcode templates, work modes, restrictions, scanners.</summary>
    public class PageSettingsCategoriesPresenter : Presenter
    {
        private readonly IPageSettingsCategoriesView _currentView;

        public PageSettingsCategoriesPresenter(IPageSettingsCategoriesView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            // Handlers are attached once, here, for the presenter's lifetime, and each lambda only
            // forwards a fixed command.
            BindViewEvents();
        }

        public override string PageTitle
        {
            get { return "Настройки"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageSettingsCategories; }
        }

        public override void Activate(ViewState viewState)
        {
        }

        public override void Deactivate(ViewState viewState)
        {
        }

        private void BindViewEvents()
        {
            _currentView.SettingsCommonEvent += (s, e) => MoveNext(Command.SettingsCommon);
            _currentView.SettingsTemplatesEvent += (s, e) => MoveNext(Command.SettingsTemplates);
            _currentView.SettingsWorkEvent += (s, e) => MoveNext(Command.SettingsWork);
            _currentView.SettingsRestrictionsEvent += (s, e) => MoveNext(Command.SettingsRestrictions);
            _currentView.SettingsScannersEvent += (s, e) => MoveNext(Command.SettingsScanners);
            _currentView.BackEvent += (s, e) => MoveNext(Command.Back);
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            // A key that something else already consumed is ignored, so one press never triggers
            // two moves.
            if (e.Handled)
                return;

            // The digits follow the menu order: '1' opens common settings, '5' opens scanners and
            // '6' goes back, while any other key is left unhandled.
            switch (e.KeyChar)
            {
                case '1':
                    MoveNext(Command.SettingsCommon);
                    e.Handled = true;
                    break;
                case '2':
                    MoveNext(Command.SettingsTemplates);
                    e.Handled = true;
                    break;
                case '3':
                    MoveNext(Command.SettingsWork);
                    e.Handled = true;
                    break;
                case '4':
                    MoveNext(Command.SettingsRestrictions);
                    e.Handled = true;
                    break;
                case '5':
                    MoveNext(Command.SettingsScanners);
                    e.Handled = true;
                    break;
                case '6':
                    MoveNext(Command.Back);
                    e.Handled = true;
                    break;
            }

            // Reached for every key that was not already handled on entry, including the digits
            // just marked as handled above.
            base.OnKeyPress(e);
        }
    }
}
