/*
 * Runs the page that creates a new outgo document. The user picks a contractor, sets date and
 * number in the view, and Create saves a new, unapproved Outgo and moves on to assortment input.
 * Activate builds an OutgoCreateDateContext from State and a barcode helper for the same division.
 * Deactivate writes the view's date back to State and forgets the contractor. Contractor search
 * takes two text filters, and the second is first tried as a barcode whose assortment id then
 * narrows the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Outgoes
{
    public class PageOutgoCreatePresenter : Presenter
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOutgoCreatePresenter));
        private readonly IPageOutgoCreateView _currentView;
        private OutgoCreateDateContext _context;
        /// <summary>
        /// Recreated on each Activate for the context's division, and used only by FindContractors.
        /// </summary>
        private OutgoBarcodeHelper _barcodeHelper;
        /// <summary>
        /// Null until the user picks a contractor. CreateOutgo refuses to run while it is null, and
        /// Deactivate clears it.
        /// </summary>
        private Contractor _contractor;

        #endregion

        /// <summary>
        /// Both data-source properties resolve per access for the current division.
        /// </summary>
        private IOutgoDataSource OutgoDataSource
        {
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }


        public override string PageTitle
        {
            get { return "Создание накладной"; }
        }

        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.OutgoCreate; }
        }

        public PageOutgoCreatePresenter(IPageOutgoCreateView currentView) : base(currentView)
        {
            _currentView = currentView;

            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = OutgoCreateDateContext.Create(State);

                _barcodeHelper = new OutgoBarcodeHelper(_context.Division);
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message, exception);

                DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");

                MoveBack();

                return;
            }

            // The view's date starts from the context, which is built from State.
            _currentView.DateTime = _context.DateTime;
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();

            _currentView.CreateEvent +=
                (s,e) => CreateOutgo(Command.NAVIGATE_TO_OUTGO_ASSORTMENT_INPUT);

            _currentView.ChooseContractorEvent += (s, e) => ChangeContractor();

            _currentView.TextEditEvent +=
                (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);
        }

        /// <summary>
        /// Opens a search-and-select dialog that uses FindContractors as its search callback and
        /// rejects an empty choice. A cancelled dialog leaves the current contractor unchanged.
        /// </summary>
        private void ChangeContractor()
        {
            var result = DialogPresenter.ShowSelect(
                "Выберите поставщика",
                "Назв/ИНН:",
                "ШК/ЛК:",
                true,
                FindContractors,
                item =>
                {
                    if (item == null)
                        return "Вы не выбрали поставщика.";

                    return null;
                },
                null);

            if (!result.Result) return;

            _contractor = result.Value;

            _currentView.SetContractor(_contractor);
        }

        /// <summary>
        /// Builds an Outgo from the chosen contractor's key, name and ext code plus the view's date
        /// and number, with no Key or ext code, open for adding assortments and not approved. It
        /// saves the Outgo and hands it on through State. On failure nothing is stored and the page
        /// stays.
        /// </summary>
        private void CreateOutgo(Command nextCommand)
        {
            if (_contractor == null)
            {
                DialogPresenter.ShowInfoMessage("Выберите поставщика.", "Сообщение.");

                return;
            }

            try
            {
                var outgo = new Outgo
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

                OutgoDataSource.CreateOutgo(outgo);

                // Stored only after CreateOutgo returns, so the next page never receives an outgo
                // whose save threw.
                State.AddOrReplaceState("Outgo", outgo);

                State.AddOrReplaceState("OutgoCreateDate", _currentView.DateTime);
            }
            catch (Exception exception)
            {
                Log.Error("Ошибка создания новой накладной.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка создания новой накладной.", exception);

                return;
            }

            MoveNext(nextCommand);
        }

        /// <summary>
        /// Writes the view's DateTime to State under OutgoCreateDate, the key CreateOutgo also
        /// uses, and drops the contractor so the next visit starts without one.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();

            State.AddOrReplaceState("OutgoCreateDate", _currentView.DateTime);

            _contractor = null;
        }

        /// <summary>
        /// Search callback for the contractor dialog. Only a SpravBarcodeData result switches to
        /// the id-based GetContractors overload, since "as" yields null for any other type. For
        /// example, a filter2 of "123" that the helper matches searches by that article's
        /// AssortmentId, while an unmatched or empty filter2 is passed as text to
        /// GetContractors(filter1, filter2). Errors give an empty list after being logged and
        /// shown.
        /// </summary>
        private IEnumerable<IListItem<Contractor>> FindContractors(string filter1, string filter2)
        {
            IEnumerable<IListItem<Contractor>> result;
            try
            {
                IEnumerable<Contractor> contractors = null;

                // Если заполнили фильтр 2, то возможно отсканили ШК артикула
                if (!String.IsNullOrEmpty(filter2))
                {
                    var barcodeData = _barcodeHelper.FindBarcode(filter2, s => null) as SpravBarcodeData;

                    // Если отсканили ШК артикула, то при поиске поставщика используется найденный ид.
                    if (barcodeData != null)
                    {
                        contractors = SpravDataSource.GetContractors(filter1, barcodeData.AssortmentId);
                    }
                }

                // Если не отсканили ШК выполняется обычный поиск поставщиков
                if (contractors == null)
                {
                    contractors = SpravDataSource.GetContractors(filter1, filter2);
                }

                // Each contractor becomes a ListItem titled by its Name. This wrapping is deferred
                // until the dialog enumerates the result.
                result = contractors.Select(obj => new ListItem<Contractor>(obj.Name, obj)).Cast<IListItem<Contractor>>();
            }
            catch (Exception exception)
            {
                Log.Error("Ошибка формирования списка поставщиков.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка формирования списка поставщиков.", exception);

                result = new List<IListItem<Contractor>>();
            }

            return result;
        }

        /// <summary>
        /// Always plain BACK, because this page has no entry-dependent back target.
        /// </summary>
        private void MoveBack()
        {
            MoveNext(Command.BACK);
        }
    }
}
