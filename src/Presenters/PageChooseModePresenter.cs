/*
 * Handles the mode-selection page, where each button or digit key 1 to 9 leads to one work mode. A
 * handler first checks the mode's license; when it is missing, a message warns that document
 * transfer will be limited, but navigation still happens. Trusted acceptance is the exception:
 * without its license it does nothing. The income, inventory, outgo and order handlers remove
 * their document from State, and the Qbuster handler puts in a fresh PayCheck, so the next page
 * does not inherit an earlier document.
 */
using ObmeMex.Ui.Logic.ViewStates;
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.QBuster;

namespace ObmeMex.Presenters
{
	/// <summary>
	/// Класс для работы с представлением ObmeMex.Ui.Logic.Views.PageViewTypeActionChooseView
	/// </summary>
	public class PageChooseModePresenter : Presenter
	{
		/// <summary>
		/// Представление с которым работает объект
		/// </summary>
		private readonly IPageChooseModeView _currentView;

		// абстрактные property (методы) класса Presenter

		/// <summary>
		/// Переопределение наименования страницы
		/// </summary>
		public override string PageTitle
		{
			get { return "Выберите режим"; }
		}

		// абстрактные property (методы) класса Presenter

		/// <summary>
		/// Переопределение состояния текущего представления
		/// </summary>
		public override ViewState ViewState
		{
			get { return ViewState.PageChooseMode; }
		}

		public PageChooseModePresenter(IPageChooseModeView currentView) : base(currentView)
		{
			_currentView = currentView;

			BindViewEvents();
		}

		// абстрактные методы класса Presenter

		/// <summary>
		/// Активизация презентера
		/// </summary>
		public override void Activate(ViewState viewState)
		{
            // The trusted acceptance entry is hidden when its license is missing. The same check
            // makes that handler do nothing, so key 8 cannot reach the hidden mode either.
            if (NoLicense(LicensedFunctions.PrihodSElektronnoiTTN))
                _currentView.HideTrustedAcceptance();
		}

		/// <summary>
		/// Связывание событий представления
		/// </summary>
		private void BindViewEvents()
		{
			_currentView.InventoryEvent += (s, e) => OnInventory();
			_currentView.IncomeEvent += (s, e) => OnIncome();
			_currentView.CheckPricesEvent += (s, e) => OnCheckPrices();
			_currentView.OutgoEvent += (s, e) => OnOutgo();
			_currentView.QbusterEvent += (s, e) => OnQbuster();
            _currentView.OrderEvent += (s, e) => OnOrder();
			_currentView.BackEvent += (s, e) => OnBack();
            _currentView.CheckMobilePricesEvent += (s, e) => OnCheckMobilePrices();
            _currentView.TrustedAcceptanceEvent += (s, e) => OnTrustedAcceptance();
		}

		/// <summary>
		/// Деактивация презентера
		/// </summary>
		public override void Deactivate(ViewState viewState)
		{}

        private void OnBack()
		{
			MoveNext(Command.NavBack);
		}

        private void OnCheckMobilePrices()
        {
            if (NoLicense(LicensedFunctions.FormirovaniePerenosaTsennikov))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена двумя ценниками с суммой цен не более 100 рублей.",
                   "Нет лицензии");
            MoveNext(Command.Nav_PageCheckMobilePrices);
        }

        private void OnCheckPrices()
		{
            if (NoLicense(LicensedFunctions.FormirovaniePerenosaTsennikov))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена двумя ценниками с суммой цен не более 100 рублей.",
                   "Нет лицензии");
			MoveNext(Command.Nav_PageCheckPrices);
		}

		private void OnIncome()
		{
            if (NoLicense(LicensedFunctions.PrihodSElektronnoiTTN))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена суммой в 100р или количеством в 10 единиц.",
                   "Нет лицензии");
			// Only "Income" is removed; "IncomeCreateDate" stays, so the create page reopens with
			// the last date used.
			State.Remove("Income");

			MoveNext(Command.Nav_PageIncomeCreate);
		}

		private void OnInventory()
		{
            // Here the unlicensed notice is shown as a warning; the other modes show it as
            // information.
            if (NoLicense(LicensedFunctions.Inventory))
                DialogPresenter.ShowWarnMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена суммой в 100р или количеством в 10 единиц.",
                   "Нет лицензии");

			// All three inventory entries are cleared, so no sheet, inventory or item from an
			// earlier session is carried into the create page.
			State.Remove("Inventory");
			State.Remove("InventoryItem");
			State.Remove("InventorySheet");

			MoveNext(Command.Nav_PageInventoryCreate);
		}

		public override void OnKeyPress(KeyPressEventArgs e)
		{
			if (e.Handled)
				return;

			// Digits map to modes: 1 inventory, 2 income, 3 price check, 4 outgo, 5 Qbuster, 6
			// order, 7 mobile price check, 8 trusted acceptance, 9 back.
			switch (e.KeyChar)
			{
				case '1':
				{
					OnInventory();
					e.Handled = true;
					break;
				}
				case '2':
				{
					OnIncome();
					e.Handled = true;
					break;
				}
				case '3':
				{
					OnCheckPrices();
					e.Handled = true;
					break;
				}
				case '4':
				{
					OnOutgo();
					e.Handled = true;
					break;
				}
				case '5':
				{
					OnQbuster();
					e.Handled = true;
					break;
				}
				case '6':
				{
					OnOrder();
					e.Handled = true;
					break;
				}
				case '7':
					{
						OnCheckMobilePrices();
						e.Handled = true;
						break;
					}
				case '8':
					{
						OnTrustedAcceptance();
						e.Handled = true;
						break;
					}
				case '9':
				{
					OnBack();
					e.Handled = true;
					break;
				}
			}

			// The base presenter receives every key, including those handled above, which arrive
			// with Handled already true.
			base.OnKeyPress(e);
		}

		private void OnOrder()
		{
            if (NoLicense(LicensedFunctions.Orders))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена суммой в 100р или количеством в 10 единиц.",
                   "Нет лицензии");
            State.Remove("Order");
            MoveNext(Command.Nav_PageOrderCreate);
		}

		private void OnOutgo()
		{
            if (NoLicense(LicensedFunctions.SchetNaOplatuCHekiPokupatelam))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена суммой в 100р или количеством в 10 единиц.",
                   "Нет лицензии");
			State.Remove("Outgo");

			MoveNext(Command.Nav_PageOutgoCreate);
		}

		private void OnQbuster()
		{
            if (NoLicense(LicensedFunctions.PeredachaKassovyhOperacijiStand_Alone_i_CheRu))
                DialogPresenter.ShowInfoMessage("Данная функция не лицензирована и по-этому передача документов будет ограничена суммой в 100р или количеством в 10 единиц.",
                   "Нет лицензии");
            // The PayCheck entry is replaced with a fresh one rather than removed.
            State.AddOrReplaceState("PayCheck", new PayCheck());

			MoveNext(Command.Nav_PageQBusterActions);
		}

        void OnTrustedAcceptance()
        {
            // Without the license this returns silently, with no message.
            if (NoLicense(LicensedFunctions.PrihodSElektronnoiTTN))
                return;
            MoveNext(Command.Nav_TrustedAcceptance);
        }

	}
}
