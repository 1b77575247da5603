/*
 * Drives the page where a new incoming invoice is created. Activate builds the context from the
 * shared State and fills the view's date; the user then picks a supplier through a search dialog;
 * the create command saves the invoice, stores it in State and moves to the invoice actions page.
 * The data-source properties and the supplier search depend on the division and barcode helper set
 * in Activate, so they work only after it succeeded. The chosen date round-trips through State
 * under "IncomeCreateDate", so the next visit offers the last date instead of the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Presenters.Incomes
{
	/// <summary>
	/// Класс для работы с представлением ObmeMex.Ui.Logic.Views.PageIncomeCreateView
	/// </summary>
	public class PageIncomeCreatePresenter : Presenter
	{
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeCreatePresenter));

		/// <summary>
		/// Представление с которым работает объект
		/// </summary>
		private readonly IPageIncomeCreateView _currentView;

        /// <summary>
        /// Контекст создания накладной
        /// </summary>
        private IncomeCreateDateContext _context;

        /// <summary>
        /// Хелпер работы со штриход приходной накладной
        /// </summary>
        private IncomeBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Выбранный поставщик
        /// </summary>
        private Contractor _contractor;

        /// <summary>
        /// Resolved anew on every access from the container for the context's division; _context
        /// must already have been set by Activate.
        /// </summary>
        private IIncomeDataSource IncomeDataSource
        {
            get { return ((IDalContainer)Container).ResolveIncomeDataSource(_context.Division); }
        }

        // абстрактные property (методы) класса Presenter

		/// <summary>
		/// Переопределение наименования страницы
		/// </summary>
		public override string PageTitle
		{
			get { return "Создание накладной"; }
		}

        private ISpravDataSource SpravDataSource
        {
            get { return ((IDalContainer)Container).ResolveSpravDataSource(_context.Division); }
        }

		// абстрактные property (методы) класса Presenter

		/// <summary>
		/// Переопределение состояния текущего представления
		/// </summary>
		public override ViewState ViewState
		{
			get { return ViewState.PageIncomeCreate; }
		}

		/// <summary>
		/// Handlers are attached once here rather than in Activate, so repeated activations add no
		/// duplicate subscriptions.
		/// </summary>
		public PageIncomeCreatePresenter(IPageIncomeCreateView currentView) : base(currentView)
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
            try
            {
                // Create reads the division from State, plus the stored creation date or the
                // current time when none is stored.
                _context = IncomeCreateDateContext.Create(State);
                _barcodeHelper = new IncomeBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                // On any failure the page is left at once, and the return skips the date
                // assignment, which needs a context.
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                // выходим из представления
                MoveBack();
                return;
            }

            _currentView.DateTime = _context.DateTime;
		}

		/// <summary>
		/// Связывание событий представления
		/// </summary>
		private void BindViewEvents()
		{
			_currentView.BackEvent += (s, e) => MoveBack();
            _currentView.CreateEvent += (s, e) => CreateIncome(Command.Nav_PageIncomeActions);
            _currentView.ChooseContractorEvent += (s, e) => ChangeContractor();
            // Text editing is passed straight to the dialog presenter with the event's text, title
            // and result callback.
            _currentView.TextEditEvent += (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);
		}

        private void ChangeContractor()
        {
            // Both dialog filters, name/INN and barcode, are fed to FindContractors. The validator
            // returns a message to block confirming with no item selected, and null to accept.
            var selectContractorResult = DialogPresenter.ShowSelect<Contractor>("Выберите поставщика", "Назв/ИНН:", "ШК/ЛК:", true,
                (filter1, filter2) => FindContractors(filter1,filter2),
                item => item == null ? "Вы не выбрали поставщика." : null);
            // If the dialog is cancelled, any previously chosen supplier stays in place.
            if (!selectContractorResult.Result) return;
            _contractor = selectContractorResult.Value;
            _currentView.SetContractor(_contractor);
        }

        private void CreateIncome(Command nextCommand)
        {
            // No invoice is created without a supplier; the user is told and stays on the page.
            if (_contractor == null)
            {
                DialogPresenter.ShowInfoMessage("Выберите поставщика.", "Сообщение.");
                return;
            }

            try
            {
                // new Income
                var newIncome = new Income
                {
                    Key = null,
                    ContractorId = _contractor.Key.GetLongValue(),
                    ContractorName = _contractor.Name,
                    ContractorExtCode = _contractor.ExtCode,
                    CanAddAssortments = true,
                    Comment = null,
                    Date = _currentView.DateTime,
                    ExtCode = null,
                    IsApproved = false,
                    Number = _currentView.Number
                };

                // The invoice goes to the division's data source first. It and its date enter
                // State only after that call succeeds, so a failure there leaves State untouched.
                IncomeDataSource.CreateIncome(newIncome);

                // добавляем в состояние приходную накладную 
                State.AddOrReplaceState("Income", newIncome);
                // добавляем в состояние время создания накладной 
                State.AddOrReplaceState("IncomeCreateDate", _currentView.DateTime);
            }
            catch (Exception ex)
            {
                // log ex
                Log.Error("Ошибка создания новой накладной.", ex);
                // On failure the page stays open with the entered data and no navigation happens.
                DialogPresenter.ShowErrorMessage("Ошибка создания новой накладной.", ex);
                return;
            }

            // переход в страницу организации позиций приходной накладной
            MoveNext(nextCommand);
        }

		/// <summary>
		/// Деактивация презентера
		/// </summary>
		public override void Deactivate(ViewState viewState)
		{
            // The view's date is saved even when no invoice was created, so backing out also keeps
            // the last date for the next visit. The chosen supplier is dropped.
            _currentView.ClearView();
            State.AddOrReplaceState("IncomeCreateDate", _currentView.DateTime);
            _contractor = null;
		}

        private IEnumerable<IListItem<Contractor>> FindContractors(string filter1, string filter2)
        {
            try
            {
                IEnumerable<Contractor> res = null;
                //! скорее всего ШК
                if (!string.IsNullOrEmpty(filter2))
                {
                    // The second filter is first tried as a barcode, with a fallback delegate that
                    // returns null. Only a result of type SpravBarcodeData narrows the search to
                    // suppliers of that barcode's assortment.
                    var incomeBarcode = _barcodeHelper.FindBarcode(filter2, s => null) as SpravBarcodeData;
                    if (incomeBarcode != null)
                    {
                        res = SpravDataSource.GetContractors(filter1, incomeBarcode.AssortmentId);
                    }
                }
                // Without a barcode match, the second filter is passed to the data source as plain
                // text.
                if (res == null)
                {
                    res = SpravDataSource.GetContractors(filter1, filter2);
                }
                // Suppliers flagged DenyManualCreate_Type_1 are left out, and each remaining one
                // is listed under its Name.
                return res.Where(obj => obj.DenyManualCreate_Type_1 == false).Select(obj => new ListItem<Contractor>(obj.Name, obj)).Cast<IListItem<Contractor>>();
            }
            catch (Exception ex)
            {
                // log ex
                Log.Error("Ошибка формирования списка поставщиков.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка формирования списка поставщиков.", ex);
                // Errors are reported and an empty list is returned, so the dialog shows no items.
                return new List<IListItem<Contractor>>();
            }
        }

        /// <summary>
        /// Обработка перемещения назад
        /// </summary>
        private void MoveBack()
        {
            MoveNext(Command.NavBack);
        }
	}
}
