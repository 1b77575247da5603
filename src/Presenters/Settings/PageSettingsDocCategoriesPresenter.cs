/*
 * A settings page that sends the user on from a menu of six document categories, or back, by
 * passing a navigation command to MoveNext. View events and the digit keys '1' to '7' call the
 * same private handlers, so both input paths lead to the same commands. Activate and Deactivate do
 * nothing, and the page reports the left-navigation view state.
 */
using System.Windows.Forms;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
    public class PageSettingsDocCategoriesPresenter : Presenter
    {
        private readonly IPageSettingsDocCategoriesView _currentView;

        public PageSettingsDocCategoriesPresenter(IPageSettingsDocCategoriesView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            // The handlers are attached once, here, and never removed. The lambdas ignore the
            // sender and the event arguments.
            BindViewEvents();
        }


        public override void Activate(ViewState viewState)
        {
        }

        private void BindViewEvents()
        {
            _currentView.InventarizationEvent += (s, e) => OnSettingsInventarization();
            _currentView.IncomeEvent += (s, e) => OnSettingsIncome();
            _currentView.PriceTicketEvent += (s, e) => OnSettingsPriceTicket();
            _currentView.OutgoEvent += (s, e) => OnSettingsOutgo();
            _currentView.PayCheckEvent += (s, e) => OnSettingsPayCheck();
            _currentView.OrderEvent += (s, e) => OnSettingsOrder();

            _currentView.BackEvent += (s, e) => OnBack();
        }

        public override string PageTitle
        {
            get { return "Категории док."; }
        }

        public override void Deactivate(ViewState viewState)
        {
        }

        private void OnBack()
        {
            MoveNext(Command.Back);
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            // A key that an earlier handler has already marked as handled is skipped, so one key
            // press cannot start two navigations.
            if (e.Handled)
                return;

            // The digits follow the view's event order: '1' inventarization, '2' income, '3' price
            // ticket, '4' outgo, '5' pay check, '6' order, '7' back. Any other key is left
            // unhandled.
            switch (e.KeyChar)
            {
                case '1':
                    OnSettingsInventarization();
                    e.Handled = true;
                    break;
                case '2':
                    OnSettingsIncome();
                    e.Handled = true;
                    break;
                case '3':
                    OnSettingsPriceTicket();
                    e.Handled = true;
                    break;
                case '4':
                    OnSettingsOutgo();
                    e.Handled = true;
                    break;
                case '5':
                    OnSettingsPayCheck();
                    e.Handled = true;
                    break;
                case '6':
                    OnSettingsOrder();
                    e.Handled = true;
                    break;
                case '7':
                    OnBack();
                    e.Handled = true;
                    break;
            }

            // The base class sees every key, including digits that were just handled here; for
            // those it receives e with Handled already set to true.
            base.OnKeyPress(e);
        }

        private void OnSettingsIncome()
        {
            MoveNext(Command.Income);
        }

        private void OnSettingsInventarization()
        {
            MoveNext(Command.Inventarization);
        }

        private void OnSettingsOrder()
        {
            MoveNext(Command.Order);
        }

        private void OnSettingsOutgo()
        {
            MoveNext(Command.Outgo);
        }

        private void OnSettingsPayCheck()
        {
            MoveNext(Command.PayCheck);
        }

        private void OnSettingsPriceTicket()
        {
            MoveNext(Command.PriceTicket);
        }

        public override ViewState ViewState
        {
            // This value is fixed and does not depend on any activation state.
            get {return ViewState.LeftNavigation;}
        }
    }
}
