/*
 * Backs the page that edits the header of an outgo document ("Накладная"). Activate builds an
 * OutgoContext from the shared State and copies the header fields of the context's Outgo into a
 * separate working object, which is what the view edits. The constructor subscribes to the view's
 * events once: Back, Save, text editing and contractor choice. Every edit goes only to the working
 * copy. Save stores the copy through the data source, copies the fields back into the context's
 * Outgo only if that call succeeds, and then moves to the root. Back discards the copy. Deactivate
 * drops the copy and the context, so the handlers that use them work only between Activate and
 * Deactivate.
 */
namespace ObmeMex.Presenters.Outgoes {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ObmeMex.Contexts;
    using ObmeMex.DAL.Abstract;
    using ObmeMex.Domain;
    using ObmeMex.Domain.Data.Outgoes;
    using ObmeMex.Domain.Data.Sprav;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic;
    using ObmeMex.Ui.Logic.ViewStates;
    using ObmeMex.Ui.Logic.Views;
    using ObmeMex.Ui.Logic.Views.Outgoes;
    using log4net;

    using ObmeMex.Ui.Logic.Abstract;

    public class PageOutgoInfoEditPresenter : Presenter {
        private static readonly ILog Log = LogManager
            .GetLogger(typeof(PageOutgoInfoEditPresenter));

        private readonly IPageOutgoInfoView _currentView;
        /// <summary>
        /// Set by Activate and cleared by Deactivate; both data-source properties dereference it,
        /// so they can only be used while the page is active.
        /// </summary>
        private OutgoContext _context;
        private OutgoBarcodeHelper _barcodeHelper;
        /// <summary>
        /// Working copy shown in the view; changes reach _context.Outgo only through Save.
        /// </summary>
        private Outgo _outgoEdit;
        /// <summary>
        /// Resolved again on every access, for the division of the current context.
        /// </summary>
        private IOutgoDataSource OutgoDataSource { get { return Container.ResolveOutgoDataSource(_context.Division); } }

        public override string PageTitle { get { return "Накладная"; } }
        private ISpravDataSource SpravDataSource { get { return Container.ResolveSpravDataSource(_context.Division); } }

        public override ViewState ViewState { get { return ViewState.PageOutgoEdit; } }

        public PageOutgoInfoEditPresenter(IPageOutgoInfoView currentView)
            : base(currentView) {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;

            // Bound once per presenter instance rather than per activation, so repeated Activate
            // calls do not stack duplicate handlers.
            BindViewEvents();
        }

        public override void Activate(ViewState viewState) {
            try
            {
                // If the context or barcode helper cannot be created, the error is logged and
                // shown, the page moves back, and the working copy is never built.
                _context = OutgoContext.Create(State);
                _barcodeHelper = new OutgoBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // The Key is rebuilt from its long value, so the copy does not hold the context's Key
            // instance; a null key stays null. OutgoItems are not copied.
            _outgoEdit = new Outgo
                         {
                             Key = _context.Outgo.Key == null ? null : new Key(_context.Outgo.Key.GetLongValue()),
                             ContractorId = _context.Outgo.ContractorId,
                             ContractorName = _context.Outgo.ContractorName,
                             ContractorExtCode = _context.Outgo.ContractorExtCode,
                             Date = _context.Outgo.Date,
                             ExtCode = _context.Outgo.ExtCode,
                             Number = _context.Outgo.Number,
                             Comment = _context.Outgo.Comment,
                             CanAddAssortments = _context.Outgo.CanAddAssortments,
                             IsApproved = _context.Outgo.IsApproved
                         };

            // The subscription keeps the approve button caption in step with IsApproved; the next
            // call sets its initial text.
            _outgoEdit.PropertyChanged += OutgoPropertyChanged;
            SetApprovedCaption();

            _currentView.SetOutgo(_outgoEdit);
            _currentView.SetAllowEdit();
            _currentView.SetBackButtonCaption("Отмена");
            _currentView.SetToInputButtonCaption("Сохранить");
        }

        private void BindViewEvents() {
            // Only navigates, so edits made in the working copy are dropped.
            _currentView.BackEvent += (s, e) => MoveNext(Command.MoveBack);

            _currentView.ToInputEvent += (s, e) => Save();

            _currentView.TextEditEvent += (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);

            _currentView.ChooseContractorEvent += (s, e) => ChangeContractor();
        }

        private void ChangeContractor()
        {
            // The dialog takes a name/INN filter and a barcode filter and searches through
            // FindContractors. Its validator returns an error text when nothing is chosen and null
            // to accept the choice.
            var dialogResult = DialogPresenter.ShowSelect<Contractor>("Выберите поставщика", "Назв/ИНН:", "ШК/ЛК:", true,
                (filter1, filter2) => FindContractors(filter1, filter2),
                item =>
                {
                    if (item == null)
                    {
                        return "Вы не выбрали поставщика.";
                    }

                    return null;
                });

            // A cancelled dialog leaves the current contractor unchanged.
            if (!dialogResult.Result)
            {
                return;
            }

            // All three contractor fields are replaced together, and the whole copy is pushed to
            // the view again so that it shows them.
            _outgoEdit.ContractorId = dialogResult.Value.Key.GetLongValue();
            _outgoEdit.ContractorName = dialogResult.Value.Name;
            _outgoEdit.ContractorExtCode = dialogResult.Value.ExtCode;
            _currentView.SetOutgo(_outgoEdit);
        }

        public override void Deactivate(ViewState viewState) {
            _currentView.ClearView();
            // Unsubscribing before the reference is dropped keeps the working copy from holding
            // this presenter through the event.
            _outgoEdit.PropertyChanged -= OutgoPropertyChanged;
            _outgoEdit.OutgoItems.Clear();

            _outgoEdit = null;
            _context = null;
        }

        /// <summary>
        /// When filter2 is not empty, it is first resolved as a barcode against the current outgo's
        /// key. If that yields a SpravBarcodeData, contractors are searched by filter1 and the
        /// barcode's assortment id. In every other case the search uses filter1 and filter2 as
        /// plain text. For example, a scanned code that matches an assortment lists the contractors
        /// of that assortment, while unmatched text is passed through as a filter.
        /// </summary>
        private IEnumerable<IListItem<Contractor>> FindContractors(string filter1, string filter2)
        {
            IEnumerable<Contractor> contractors;
            try
            {
                contractors = null;
                if (!string.IsNullOrEmpty(filter2))
                {
                    var barcodeData = _barcodeHelper.FindBarcode(filter2,
                                                                 str => OutgoDataSource.GetBarcode(_context.Outgo.Key.GetLongValue(), str)) as SpravBarcodeData;
                    if (barcodeData != null)
                    {
                        contractors = SpravDataSource.GetContractors(filter1, barcodeData.AssortmentId);
                    }
                }
                if (contractors == null)
                    contractors = SpravDataSource.GetContractors(filter1, filter2);
                // Each contractor becomes a list item that shows its Name.
                return contractors.Select(obj => new ListItem<Contractor>(obj.Name, obj)).Cast<IListItem<Contractor>>();
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка формирования списка поставщиков.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка формирования списка поставщиков.", ex);
                // An empty list lets the selection dialog stay open, showing nothing, instead of
                // failing.
                return new List<IListItem<Contractor>>();
            }
        }

        private void MoveBack() {
            MoveNext(Command.MoveBack);
        }

        private void OutgoPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only changes to IsApproved affect the caption; every other property change is
            // ignored.
            if (e.PropertyName == "IsApproved") SetApprovedCaption();
        }

        /// <summary>
        /// If UpdateOutgo throws, the context is left as it was and the page stays open, so the
        /// user can retry or cancel.
        /// </summary>
        private void Save() {
            try {
                using (new WaitCursor()) {
                    OutgoDataSource.UpdateOutgo(_outgoEdit);
                }
                // Runs only after a successful store, so the context mirrors what was saved. The
                // Key is not copied back.
                _context.Outgo.ExtCode = _outgoEdit.ExtCode;
                _context.Outgo.Date = _outgoEdit.Date;
                _context.Outgo.Number = _outgoEdit.Number;
                _context.Outgo.Comment = _outgoEdit.Comment;
                _context.Outgo.CanAddAssortments = _outgoEdit.CanAddAssortments;
                _context.Outgo.IsApproved = _outgoEdit.IsApproved;
                _context.Outgo.ContractorId = _outgoEdit.ContractorId;
                _context.Outgo.ContractorName = _outgoEdit.ContractorName;
                _context.Outgo.ContractorExtCode = _outgoEdit.ContractorExtCode;
            }
            catch (Exception ex) {
                Log.Error("Ошибка сохранения расходной накладной.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка сохранения расходной накладной.", ex);
                return;
            }

            MoveNext(Command.MoveRoot);
        }

        /// <summary>
        /// The caption names the action a press would take: "Разутвердить" when the copy is already
        /// approved, "Утвердить" otherwise.
        /// </summary>
        private void SetApprovedCaption() { SetApprovedCaption(_outgoEdit.IsApproved ? "Разутвердить" : "Утвердить"); }

        private void SetApprovedCaption(string text) { _currentView.SetApproveButtonCaption(text); }

    }
}
