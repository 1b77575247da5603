/*
 * Presenter for editing the header of an income document: supplier, date, number, comment and
 * approval flags. On activation it reads the income from the shared state and copies its header
 * fields into a separate Income that the view edits. The context income stays untouched until Save
 * succeeds. Save writes the copy through the income data source, copies the fields back to the
 * context and moves on, while Back leaves without saving. The supplier is chosen in a search
 * dialog backed by FindContractors, and the approve button caption follows IsApproved through
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using Assortment = ObmeMex.Domain.Data.Sprav.Assortment;
using log4net;
using ObmeMex.Domain.Data;
using System.ComponentModel;


namespace ObmeMex.Presenters.Incomes
{
    public class PageIncomeInfoEditPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeInfoEditPresenter));
        private readonly IPageIncomeInfoView _currentView;
        private IncomeContext _context;
        private IncomeBarcodeHelper _barcodeHelper;
        private Income _incomeEdit;
        /// <summary>
        /// Resolved anew on each access from the current division, so it only works between
        /// Activate and Deactivate, while _context is set.
        /// </summary>
        private IIncomeDataSource IncomeDataSource { get { return Container.ResolveIncomeDataSource(_context.Division); } }
        public override string PageTitle
        {
            get { return @"Накладная"; }
        }
        /// <summary>
        /// Resolved on every access in the same way as IncomeDataSource.
        /// </summary>
        private ISpravDataSource SpravDataSource { get { return Container.ResolveSpravDataSource(_context.Division); } }
        public override ViewState ViewState { get { return ViewState.IncomeInfoEdit; } }

        /// <summary>
        /// View events are bound once here. Activate and Deactivate only swap the edited copy and
        /// the context.
        /// </summary>
        public PageIncomeInfoEditPresenter(IPageIncomeInfoView currentView): base(currentView)
        {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {

            try
            {
                // If the state lacks the needed entries, creation throws and the catch goes back
                // to the previous page before the copy is built.
                _context = IncomeContext.Create(State);
                _barcodeHelper = new IncomeBarcodeHelper(_context.Division);

            }
            catch (Exception exc)
            {
                Log.Error(exc.Message, exc);
                DialogPresenter.ShowErrorMessage(exc.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Copies the header field by field. The key is rebuilt as a new Key from its long
            // value, so the copy shares no key instance with the original; a null key stays null.
            // Income items are not copied.
            _incomeEdit = new Income
                              {
                                  Key =
                                      _context.Income.Key != null ? new Key(_context.Income.Key.GetLongValue()) : null,
                                  ContractorId = _context.Income.ContractorId,
                                  ContractorName = _context.Income.ContractorName,
                                  ContractorExtCode = _context.Income.ContractorExtCode,
                                  Date = _context.Income.Date,
                                  ExtCode = _context.Income.ExtCode,
                                  Number = _context.Income.Number,
                                  Comment = _context.Income.Comment,
                                  CanAddAssortments = _context.Income.CanAddAssortments,
                                  IsApproved = _context.Income.IsApproved,
                              };

            // Subscribed here and removed again in Deactivate.
            _incomeEdit.PropertyChanged += IncomePropertyChanged;

            // Sets the caption for the starting state, because PropertyChanged only reports later
            // changes.
            SetApprovedCaption();

            _currentView.SetIncome(_incomeEdit);
            _currentView.SetAllowEdit();
            _currentView.SetBackButtonCaption(@"Отмена");
            _currentView.SetToInputButtonCaption(@"Сохранить");
        }

        private void BindViewEvents()
        {
            // Back does not call Save, so the edits held in _incomeEdit are discarded.
            _currentView.BackEvent += (s, e) => MoveNext(Command.Back);
            _currentView.ToInputEvent += delegate { Save(); };
            // The edited text goes back through e.ResultAction, which the view supplies; the
            // presenter does not touch the value.
            _currentView.TextEditEvent += delegate(object sender, TextEditEventArgs e)
                                              {
                                                  DialogPresenter.ShowTextEdit(e.EditText, e.Title, false,
                                                      e.ResultAction);
                                              };
            _currentView.ChooseContractorEvent += (s, e) => ChangeContractor();
        }

        private void ChangeContractor()
        {
            // The validator returns a message for an empty choice and null to accept a supplier.
            // Both filter strings go straight to FindContractors.
            SelectResult<Contractor> findResult =
                DialogPresenter.ShowSelect(
                    "Выберите поставщика",
                    "Назв/ИНН:",
                    "ШК/ЛК:",
                    true,
                    delegate(string filter1, string filter2) { return FindContractors(filter1, filter2); },
                    item =>
                    {
                        if (item == null)
                        {
                            return "Вы не выбрали поставщика.";
                        }
                        return null;
                    });
            // A cancelled search leaves the supplier unchanged.
            if (!findResult.Result)
            {
                return;
            }

            // Only the edited copy changes here; the context income receives these values in Save.
            _incomeEdit.ContractorId = findResult.Value.Key.GetLongValue();
            _incomeEdit.ContractorName = findResult.Value.Name;
            _incomeEdit.ContractorExtCode = findResult.Value.ExtCode;

        }

        /// <summary>
        /// Detaches the handler before dropping the copy and clears its item list. After this, the
        /// data source properties cannot be used until the next Activate.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            _incomeEdit.PropertyChanged -= IncomePropertyChanged;
            _incomeEdit.IncomeItems.Clear();
            _incomeEdit = null;
            _context = null;
        }

        /// <summary>
        /// A non-empty filter2 is first tried as a barcode. The helper gets a delegate that calls
        /// IncomeDataSource.GetBarcode with the current income's key. If the result is
        /// SpravBarcodeData, suppliers are searched by filter1 and that barcode's assortment.
        /// Otherwise, including when no barcode is found, filter2 is used as a plain text filter.
        /// </summary>
        private IEnumerable<IListItem<Contractor>> FindContractors(string filter1, string filter2)
        {
            IEnumerable<IListItem<Contractor>> contractors;
            try
            {
                IEnumerable<Contractor> contractors_short = null;
                if (!string.IsNullOrEmpty(filter2))
                {
                    var barcodeData =
                        _barcodeHelper.FindBarcode(filter2,
                            str =>
                            IncomeDataSource.GetBarcode(_context.Income.Key.GetLongValue(), str)) as SpravBarcodeData;


                    if (barcodeData != null)
                    {
                        contractors_short = SpravDataSource.GetContractors(filter1, barcodeData.AssortmentId);
                    }
                }

                if (contractors_short == null)
                {
                    contractors_short = SpravDataSource.GetContractors(filter1, filter2);
                }

                // Hides suppliers flagged DenyManualCreate_Type_1. The Where and Select are
                // deferred and run when the dialog enumerates the result.
                contractors =
                    contractors_short.Where(obj => !obj.DenyManualCreate_Type_1).Select(
                        obj => new ListItem<Contractor>(obj.Name, obj)).Cast<IListItem<Contractor>>();

            }
            catch (Exception exc)
            {
                // On any error the user sees the message and the dialog gets an empty list instead
                // of an exception.
                Log.Error(@"Ошибка формирования списка поставщиков.", exc);
                DialogPresenter.ShowErrorMessage(@"Ошибка формирования списка поставщиков.", exc);
                contractors = new List<IListItem<Contractor>>();
            }

            return contractors;
        }

        private void IncomePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsApproved")
            {
                SetApprovedCaption();
            }
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// The data source is written first, and the context fields are copied only after
        /// UpdateIncome returns. A failed save therefore leaves the context unchanged and keeps the
        /// page open for another try.
        /// </summary>
        private void Save()
        {
            try
            {
                using (new WaitCursor())
                {
                    IncomeDataSource.UpdateIncome(_incomeEdit);
                }

                _context.Income.ExtCode = _incomeEdit.ExtCode;
                _context.Income.Date = _incomeEdit.Date;
                _context.Income.Number = _incomeEdit.Number;
                _context.Income.Comment = _incomeEdit.Comment;
                _context.Income.CanAddAssortments = _incomeEdit.CanAddAssortments;
                _context.Income.IsApproved = _incomeEdit.IsApproved;
                _context.Income.ContractorId = _incomeEdit.ContractorId;
                _context.Income.ContractorName = _incomeEdit.ContractorName;
                _context.Income.ContractorExtCode = _incomeEdit.ContractorExtCode;
            }
            catch (Exception exc)
            {
                Log.Error(@"Ошибка сохранения приходной накладной.", exc);
                DialogPresenter.ShowErrorMessage(@"Ошибка сохранения приходной накладной.", exc);
                return;
            }

            MoveNext(Command.ToInput);
        }
        private void SetApprovedCaption()
        {
            // An approved income shows the un-approve caption; any other income shows the approve
            // caption.
            SetApprovedCaption(_incomeEdit.IsApproved ? "Разутвердить" : "Утвердить");
        }

        private void SetApprovedCaption(string text)
        {
            _currentView.SetApproveButtonCaption(text);
        }
    }
}
