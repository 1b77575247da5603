/*
 * Handles the screen where goods are scanned into an income document and their quantity, price,
 * sum and VAT are edited. Activate builds the income context and barcode helper from the shared
 * State, loads any item passed in, and sets up the view. A scan or typed barcode goes through
 * SelectIncomeItem, which finds the item in the document or creates it from an assortment, then
 * through SetIncomeItem, which fills the view. SaveItem validates the input, applies the current
 * quantity mode, stores the item through the data source and clears the view. Activate sets
 * _context, _incomeItem and _barcodeHelper and Deactivate clears two of them, so every handler
 * that reads them needs Activate to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using SettingsObject = ObmeMex.Domain.Settings.SettingsObject;

namespace ObmeMex.Presenters.Incomes
{
    using ViewStates = ObmeMex.Ui.Logic.ViewStates;
    /// <summary>
    /// Презентер страницы ввода товаров.
    /// </summary>
    public class PageIncomeItemPresenter : Presenter
    {
        /// <summary>
        /// One logger shared by all instances, used for context-creation, barcode-lookup and
        /// multiplication failures.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeItemPresenter));

        /// <summary>
        /// Set once in the constructor; every value the presenter shows or reads goes through this
        /// view.
        /// </summary>
        private readonly IPageIncomeItemView _currentView;
        /// <summary>
        /// Assigning the field directly does not update the view's mode indicator; Activate assigns
        /// through CurrentQtyMode so the view is brought in line.
        /// </summary>
        private SettingsObject.DefaultQtyMode _currentQtyMode = SettingsObject.DefaultQtyMode.Insert;

        /// <summary>
        /// Текущая обрабатываемая позиция документа.
        /// </summary>
        private IncomeItem _incomeItem;

        /// <summary>
        /// Built from State in Activate and set to null in Deactivate. The data-source properties
        /// resolve by its Division, so they fail to work before Activate.
        /// </summary>
        private IncomeContext _context;

        /// <summary>
        /// Filled on the first ChangeVat call and kept afterwards. Deactivate does not reset it, so
        /// the list is loaded once per presenter.
        /// </summary>
        private IList<IListItem<Vat>> _vats;

        /// <summary>
        /// Chosen in Activate and run by SetFocus, so focus lands on the barcode field or the
        /// quantity field depending on where the user came from.
        /// </summary>
        private Action _onFocus;

        /// <summary>
        /// Recreated on each Activate for the current division and used by SelectIncomeItem to
        /// parse entered text.
        /// </summary>
        private IncomeBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Команда кнопки <see cref="IPageIncomeItemView.BackEvent"/>.
        /// </summary>
        private ViewStates.Command _backCommand;
        /// <summary>
        /// Команда кнопки <see cref="IPageIncomeItemView.BackEvent"/>.
        /// </summary>
        // Как оказалось, в разных шаблонах может требоватиься разная команда для кнопки назад.
        public ViewStates.Command BackCommand
        {
            get => _backCommand;
            // Assigned only in Activate from the incoming state; MoveBack passes it to MoveNext.
            private set => _backCommand = value;
        }

        /// <summary>
        /// Текущий режим обработки количества.
        /// </summary>
        public SettingsObject.DefaultQtyMode CurrentQtyMode
        {
            get { return _currentQtyMode; }
            // The field is written before the switch, so the view is always told about the new
            // value. A mode outside the four listed cases updates the field but leaves the view
            // indicator as it was.
            private set
            {
                _currentQtyMode = value;

                switch (_currentQtyMode)
                {
                    case SettingsObject.DefaultQtyMode.Insert:
                        _currentView.SetReplaceMode();
                        break;
                    case SettingsObject.DefaultQtyMode.Add:
                        _currentView.SetAdditionMode();
                        break;
                    case SettingsObject.DefaultQtyMode.Subtract:
                        _currentView.SetSubstructionMode();
                        break;
                    case SettingsObject.DefaultQtyMode.SubtractContinuously:
                        _currentView.SetContinuousSubstructionMode();
                        break;
                }
            }
        }

        private IIncomeDataSource IncomeDataSource
        {
            // Resolved from the container on every access using the current context's division;
            // nothing is cached.
            get { return Container.ResolveIncomeDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Ввод товаров"; }
        }

        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        /// <summary>
        /// Состояние, соответствующее текущему представлению.
        /// </summary>
        public override ViewStates.ViewState ViewState
        {
            get { return ViewStates.ViewState.IncomeItemScanning; }
        }

        public PageIncomeItemPresenter(IPageIncomeItemView currentView)
            : base(currentView)
        {
            if (currentView == null) throw new ArgumentNullException(nameof(currentView));

            _currentView = currentView;

            // Handlers are attached once for the presenter's lifetime and are not removed in
            // Deactivate; they read state that only Activate sets.
            BindViewEvents();
        }

        public override void Activate(ViewStates.ViewState viewState)
        {
            // Becomes true only when arriving from the item-content list, where the user is
            // returning to an existing line and should edit its quantity.
            var requireLastQty = false;

            // Any state other than IncomeItemContent sends Back to the income screen. For example,
            // arriving from IncomeItemContent sets the command to ReturnToIncomeItemContent and
            // asks for the last quantity.
            switch (viewState)
            {
                case ViewStates.ViewState.IncomeContent:
                    BackCommand = ViewStates.Command.ReturnToIncome;
                    break;
                case ViewStates.ViewState.IncomeItemContent:
                    requireLastQty = true;
                    BackCommand = ViewStates.Command.ReturnToIncomeItemContent;
                    break;
                default:
                    BackCommand = ViewStates.Command.ReturnToIncome;
                    break;
            }

            // If the context cannot be built, the error is logged and shown and the screen
            // navigates back; the return skips all view setup that depends on _context.
            try
            {
                _context = IncomeContext.Create(State);
                _barcodeHelper = new IncomeBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // An item placed in State under "IncomeItem" is edited directly; without one, the
            // screen starts empty and waits for a scan.
            _incomeItem = State.GetOrDefault<IncomeItem>("IncomeItem", null);

            _currentView.ClearView();
            // Resets the mode from settings on every activation, so a mode chosen during an
            // earlier visit is not kept.
            CurrentQtyMode = Settings.IncomeDefaultQtyMode;
            _currentView.SetItem(_incomeItem);

            // Focus goes to the barcode field unless the user came from the content list with an
            // item, in which case its quantity (0 when unset) is shown and focused.
            if (!requireLastQty || _incomeItem == null)
            {
                _onFocus = () => _currentView.FocusOnBarcode();
            }
            else
            {
                _currentView.SetQty(_incomeItem.QtyFact ?? 0);
                _onFocus = () => _currentView.FocusOnQty();
            }

            // The multiplier is reset to 1 before the sum fields are computed, so the quantity
            // total for a loaded item equals its QtyFact times 1.
            _currentView.SetMultiplier(1);

            if (_incomeItem != null)
            {
                _currentView.SetQty(_incomeItem.QtyFact);
                _currentView.SetPrice(_incomeItem.PriceFact);
                _currentView.SetSumm(BuhHelper.GetSumm(_incomeItem.PriceFact, _incomeItem.QtyFact));
                _currentView.SetSummQty(BuhHelper.GetSumm(_currentView.Multiplier, _incomeItem.QtyFact));
                _currentView.SetTotalQty(_incomeItem.QtyFact);
                _currentView.SetVat(_incomeItem.VatNeed);
                // SetSumQty and SetSum recompute from the values now in the view. For example,
                // quantity 3, multiplier 1 and price 10 give a quantity total of 3 and a sum
                // computed by BuhHelper.GetSumm from 10 and 3.
                SetSumQty();
                SetSum();
            }

            // Which price setting applies depends on whether the document lets new assortments be
            // added. Hide disables price and sum and hides price; ReadOnly disables both but shows
            // price; Editable and any other value enable and show them.
            switch (CanAddAssortments() ? Settings.PriceDisplayIncomeWithAdd : Settings.PriceDisplayIncomeWithNoAdd)
            {
                case SettingsObject.PriceDisplayModesWithEdit.Hide:
                    _currentView.SetSumDisabled();
                    _currentView.SetPriceDisabled();
                    _currentView.SetPriceInvisible();
                    break;
                case SettingsObject.PriceDisplayModesWithEdit.ReadOnly:
                    _currentView.SetSumDisabled();
                    _currentView.SetPriceDisabled();
                    _currentView.SetPriceVisible();
                    break;
                case SettingsObject.PriceDisplayModesWithEdit.Editable:
                    _currentView.SetSumEnabled();
                    _currentView.SetPriceEnabled();
                    _currentView.SetPriceVisible();
                    break;
                default:
                    _currentView.SetSumEnabled();
                    _currentView.SetPriceEnabled();
                    _currentView.SetPriceVisible();
                    break;
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.SaveEvent += (s, e) => SaveItem();
            // Handled gets SelectIncomeItem's result. The entry duration in milliseconds is passed
            // on so settings can tell typed barcodes from fast input.
            _currentView.BarcodeEntered += (s, e) => e.Handled = SelectIncomeItem(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds);
            _currentView.ChangeQuantityModeEvent += (s, e) => ChangeQtyModeQuick();
            _currentView.ChangeQuantityModeLongEvent += (s, e) => ChangeQtyModeLong();
            // A quantity or price change recomputes the quantity total and then the sum. A sum
            // change instead recomputes the price, so the field the user just edited is not
            // overwritten.
            _currentView.QtyChanged += (s, e) =>
                {
                    SetSumQty();
                    SetSum();
                };
            _currentView.PriceChanged += (s, e) =>
                {
                    SetSumQty();
                    SetSum();
                };
            _currentView.SumChanged += (s, e) =>
                {
                    SetSumQty();
                    SetPrice();
                };
            _currentView.ChooseVatEvent += (s, e) => ChangeVat();
        }

        private bool CanAddAssortments()
        {
            // Reads _context, so it is valid only between Activate and Deactivate.
            return _context.Income.Content().CanAddAssortments();
        }

        public override bool CanScan()
        {
            return true;
        }

        /// <summary>
        /// A long press switches between the adding and subtracting groups: Insert or Add go to
        /// Subtract, and Subtract or SubtractContinuously go to Add.
        /// </summary>
        private void ChangeQtyModeLong()
        {
            switch (CurrentQtyMode)
            {
                case SettingsObject.DefaultQtyMode.Insert:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Subtract;
                    break;
                case SettingsObject.DefaultQtyMode.Add:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Subtract;
                    break;
                case SettingsObject.DefaultQtyMode.Subtract:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Add;
                    break;
                case SettingsObject.DefaultQtyMode.SubtractContinuously:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Add;
                    break;
            }
        }

        /// <summary>
        /// A quick press toggles inside a pair: Insert with Add, and Subtract with
        /// SubtractContinuously. For example, starting at Insert, quick gives Add, then long gives
        /// Subtract, then quick gives SubtractContinuously.
        /// </summary>
        private void ChangeQtyModeQuick()
        {
            switch (CurrentQtyMode)
            {
                case SettingsObject.DefaultQtyMode.Insert:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Add;
                    break;
                case SettingsObject.DefaultQtyMode.Add:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Insert;
                    break;
                case SettingsObject.DefaultQtyMode.Subtract:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.SubtractContinuously;
                    break;
                case SettingsObject.DefaultQtyMode.SubtractContinuously:
                    CurrentQtyMode = SettingsObject.DefaultQtyMode.Subtract;
                    break;
            }
        }

        private void ChangeVat()
        {
            // With no item selected there is nothing to assign VAT to, so the dialog is not shown.
            if (_incomeItem == null) return;

            if (_vats == null)
            {
                _vats = GenerateVats();
            }

            // Preselects the entry whose rate equals the item's current VatNeed; if none matches,
            // nothing is preselected.
            var vat = _vats.FirstOrDefault(obj => obj.Value.VatRate == _incomeItem.VatNeed);

            // The validator returns a message for a null selection, which keeps the dialog from
            // accepting it; null means the choice is valid.
            var result = DialogPresenter.ShowSelect(
                "Выберите НДС.",
                _vats,
                item => item == null ? "Вы не выбрали конкретное значение НДС." : null,
                vat);

            // On cancel the view keeps its previous VAT.
            if (!result.Result)
            {
                return;
            }

            // Only the view changes here; the item's VatNeed is taken from the view when SaveItem
            // runs.
            _currentView.SetVat(result.Value.VatRate);
        }

        /// <summary>
        /// Used after every save and every failed lookup: drops the current item, resets the
        /// multiplier to 1, clears the fields and returns focus to the barcode field.
        /// </summary>
        private void ClearIncomeItem()
        {
            _incomeItem = null;
            _currentView.SetItem(_incomeItem);
            _currentView.SetMultiplier(1);
            _currentView.ClearView();
            _currentView.FocusOnBarcode();
        }

        /// <summary>
        /// Tries the barcode kinds in order: directory barcode, then weight barcode, then local
        /// code. The `as` casts give null for a non-matching kind, and each overload returns null
        /// on null. The setting only guards the local-code step.
        /// </summary>
        private IncomeItem CreateIncomeItem(BarcodeData barcode)
        {
            if (barcode == null)
                return null;

            var result = CreateIncomeItem(barcode as SpravBarcodeData);
            if (result != null)
                return result;

            result = CreateIncomeItem(barcode as WeightBarcodeData);
            if (result != null)
                return result;

            if (!Settings.AllowIncomeManualInputExtCode)
                return null;

            return CreateIncomeItem(barcode as ExtCodeBarcodeData);
        }

        private IncomeItem CreateIncomeItem(SpravBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            // Looks up the assortment by the id carried in the barcode. The new line starts at the
            // assortment's price and is not added to IncomeItems until SaveItem runs.
            var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
            if (assortment == null)
                return null;

            return _context.Income.CreateIncomeItem(assortment, assortment.Price);
        }

        private IncomeItem CreateIncomeItem(WeightBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            // A weight barcode is looked up by its local code, so it can still resolve when manual
            // local-code input is disallowed by settings.
            return CreateIncomeItem((ExtCodeBarcodeData)barcode);
        }

        private IncomeItem CreateIncomeItem(ExtCodeBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            // Looks up the assortment by local code; an unknown code gives null, and the caller
            // reports the item as not found.
            var assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
            if (assortment == null)
                return null;

            return _context.Income.CreateIncomeItem(assortment, assortment.Price);
        }

        public override void Deactivate(ViewStates.ViewState viewState)
        {
            // Clears the view, context and current item. The VAT cache, barcode helper and focus
            // action are kept until the next Activate replaces them.
            _currentView.ClearView();
            _context = null;
            _incomeItem = null;
        }

        private IList<IListItem<Vat>> GenerateVats()
        {
            // Each VAT becomes a list entry labelled with its rate right-aligned in six characters
            // with two decimals, for example rate 20 gives "НДС  20.00%"; the separator follows
            // the current culture.
            return SpravDataSource.GetVats().Select(
                    obj => new ListItem<Vat>($"НДС {obj.VatRate,6:N2}%", obj))
                .Cast<IListItem<Vat>>()
                .ToList();
        }

        private void MoveBack()
        {
            MoveNext(BackCommand);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            // Empty scans are ignored. Otherwise the text is shown in the barcode field and looked
            // up with a zero entry duration; the result is not used.
            if (string.IsNullOrEmpty(e.ScanData.Text))
                return;

            _currentView.Barcode = e.ScanData.Text;
            SelectIncomeItem(
                e.ScanData.Text, 0);
        }

        /// <summary>
        /// Runs the save in steps: require an item, compute the total as quantity times multiplier,
        /// reject negatives, validate against limits, apply the quantity mode, write price and VAT,
        /// store, then clear.
        /// </summary>
        private void SaveItem()
        {
            if (_incomeItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                _currentView.FocusOnBarcode();
                return;
            }

            var qty = _currentView.Qty;
            var multiplier = _currentView.Multiplier;

            decimal? totalQty;

            try
            {
                // A null quantity or multiplier gives a null total. A decimal overflow throws
                // OverflowException, which is caught and reported before anything changes. For
                // example, quantity 2.5 and multiplier 4 give 10.
                totalQty = qty * multiplier;
            }
            catch (Exception ex)
            {
                Log.Error($"Не удалось получить произведение '{qty}' и '{multiplier}'.", ex);
                DialogPresenter.ShowErrorMessage($"Не удалось получить произведение '{qty}' и '{multiplier}'.", ex);
                _currentView.FocusOnQty();
                return;
            }

            // A null total fails this comparison, and ValidateSave then receives it as 0.
            if (totalQty < 0)
            {
                DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше и равным нулю.");
                _currentView.FocusOnQty();
                return;
            }

            if (!ValidateSave(qty ?? 0, multiplier ?? 0, totalQty ?? 0))
            {
                _currentView.FocusOnQty();
                return;
            }

            // A null QtyFact is set to 0 first, because nullable += and -= on null would leave it
            // null.
            if (!_incomeItem.QtyFact.HasValue)
                _incomeItem.QtyFact = 0;

            // With QtyFact 5 and total 3, Insert gives 3, Add gives 8, and both subtract modes
            // give 2. With total 7, subtracting clamps to 0 instead of going negative.
            switch (CurrentQtyMode)
            {
                case SettingsObject.DefaultQtyMode.Insert:
                    _incomeItem.QtyFact = totalQty ?? 0;
                    break;
                case SettingsObject.DefaultQtyMode.Add:
                    _incomeItem.QtyFact += totalQty ?? 0;
                    break;
                case SettingsObject.DefaultQtyMode.Subtract:
                case SettingsObject.DefaultQtyMode.SubtractContinuously:
                    if (_incomeItem.QtyFact - (totalQty ?? 0) >= 0)
                    {
                        _incomeItem.QtyFact -= totalQty ?? 0;
                    }
                    else
                    {
                        _incomeItem.QtyFact = 0;
                    }
                    break;
            }

            _incomeItem.PriceFact = _currentView.Price;
            _incomeItem.VatNeed = _currentView.Vat;
            // The line total stays null unless both price and quantity are set.
            _incomeItem.PriceFactTotal = _incomeItem.PriceFact != null && _incomeItem.QtyFact != null
                                       ? BuhHelper.GetSumm(_incomeItem.PriceFact, _incomeItem.QtyFact)
                                       : (decimal?)null;

            // An item with a key already exists in storage and is updated. A new one is created
            // there and appended to the in-memory list, so later totals in SetIncomeItem include
            // it.
            if (_incomeItem.Key != null)
            {
                IncomeDataSource.UpdateIncomeItem(_incomeItem);
            }
            else
            {
                IncomeDataSource.CreateIncomeItem(_incomeItem);
                _context.Income.IncomeItems.Add(_incomeItem);
            }

            // Subtract applies to one save only and returns to Add. SubtractContinuously stays in
            // effect for following saves.
            if (CurrentQtyMode == SettingsObject.DefaultQtyMode.Subtract)
            {
                CurrentQtyMode = SettingsObject.DefaultQtyMode.Add;
            }

            ClearIncomeItem();
        }

        /// <summary>
        /// Устанавливает новую позицию документа, исходя из переданного штрих-кода.
        /// </summary>
        /// <param name="barcodeText">Штрих-код.</param>
        /// <param name="enterPeriodTotalMilliseconds">Затраченное время.</param>
        /// <returns>Признак обработки штрих-кода.</returns>
        private bool SelectIncomeItem(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            // All failures, including exceptions, end with a message, a cleared item and false;
            // true is returned only after SetIncomeItem has run.
            try
            {
                IncomeItem incomeItem = null;

                BarcodeData barcode;
                bool isDisallowedIncomeManualBarcode;

                using (new WaitCursor())
                {
                    // The helper parses the text and can call back into the data source to look up
                    // a barcode registered for this income document by its key.
                    barcode = _barcodeHelper.FindBarcode(barcodeText, str => IncomeDataSource.GetBarcode(_context.Income.Key.GetLongValue(), str));
                    // The manual-entry rule decides from the parsed barcode and the entry
                    // duration; when it applies, no item lookup or creation is done.
                    isDisallowedIncomeManualBarcode = Settings.IsDisallowedIncomeManualBarcode(barcode, enterPeriodTotalMilliseconds);

                    if (!isDisallowedIncomeManualBarcode)
                    {
                        // The document's own lines are searched first, and a new line is created
                        // from the directory only when none matches and the document allows adding
                        // assortments.
                        incomeItem = _context.Income.FindItem(barcode, Settings.AllowIncomeManualInputExtCode);
                        if (incomeItem == null && CanAddAssortments())
                        {
                            incomeItem = CreateIncomeItem(barcode);
                        }
                    }
                }

                // The checks run after the wait-cursor scope ends. The local-code prohibition is
                // checked before the manual-barcode prohibition, so its message wins when both
                // apply.
                if (barcode.IsOnlyExtCodeData() && !Settings.AllowIncomeManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage($"Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearIncomeItem();
                    return false;
                }

                if (isDisallowedIncomeManualBarcode)
                {
                    DialogPresenter.ShowErrorMessage($"Ручной ввод ШК запрещён.");
                    ClearIncomeItem();
                    return false;
                }

                // The two not-found messages differ only by whether adding other goods to this
                // document is allowed.
                if (incomeItem == null && !CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage(
                        $"Для строки '{barcode.Barcode}' не удалось подобрать товар в этой накладной,"
                        + $" а добавление других товаров в эту накладную запрещено.");
                    ClearIncomeItem();
                    return false;
                }

                if (incomeItem == null && CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage($"Не удалось найти товар по ШК '{barcode.Barcode}'.");
                    ClearIncomeItem();
                    return false;
                }

                SetIncomeItem(barcode, incomeItem);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during lookup is logged with details, while the user sees a
                // generic internal-error message.
                Log.Error("Ошибка поиска товара.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearIncomeItem();
            }

            return false;
        }

        /// <summary>
        /// Выполняет установку ввода товара.
        /// </summary>
        public override void SetFocus()
        {
            // Does nothing until Activate has chosen a focus action.
            if (_onFocus != null)
            {
                _onFocus();
            }
        }

        private void SetIncomeItem(BarcodeData barcode, IncomeItem item)
        {
            // The item is stored and used before the null check that follows.
            _incomeItem = item;
            _incomeItem.Content().veDateBirth();
            _incomeItem.Content().dPost();
            if (_incomeItem == null)
            {
                ClearIncomeItem();
            }
            else
            {
                // Quantity starts at 1, and weight or supplier barcodes replace it with their
                // weight; the multiplier comes from the barcode.
                decimal qty = 1;
                decimal multiplier = barcode.Multiplier;
                var weightBarcode = barcode as WeightBarcodeData;
                if (weightBarcode != null)
                {
                    qty = weightBarcode.Weight;
                }
                var supplierBarcode = barcode as SupplierBarcodeData;
                if (supplierBarcode != null)
                {
                    qty = supplierBarcode.Weight;
                }
                // Sums QtyFact over the in-memory lines with the same key, skipping null
                // quantities. For example, two lines with quantities 2 and 3 give a total of 5.
                decimal totalQty =
                    _context.Income.IncomeItems.Where(obj => obj.Key == item.Key && obj.QtyFact != null).Sum(
                        obj => obj.QtyFact ?? 0);

                _currentView.SetItem(_incomeItem);
                _currentView.SetQty(qty);
                _currentView.SetPrice(item.PriceFact);
                _currentView.SetVat(item.VatNeed);
                _currentView.SetMultiplier(multiplier);
                _currentView.SetTotalQty(totalQty);
                // The view now holds quantity, multiplier and price, so the quantity total and sum
                // are recomputed from them before focus moves to quantity for editing.
                SetSumQty();
                SetSum();
                _currentView.FocusOnQty();
            }
        }

        private void SetPrice()
        {
            decimal? price = null;
            if (_currentView.Sum != null && _currentView.SumQty != null)
            {
                // Price is derived back from sum and quantity total by BuhHelper.GetDiv, and is
                // cleared when either is missing.
                price = BuhHelper.GetDiv(_currentView.Sum, _currentView.SumQty);
            }
            _currentView.SetPrice(price);
        }

        private void SetSum()
        {
            decimal? summ = null;
            if (_currentView.SumQty != null && _currentView.Price != null)
            {
                // The sum is computed by BuhHelper.GetSumm from price and quantity total, and is
                // cleared when either is missing.
                summ = BuhHelper.GetSumm(_currentView.Price, _currentView.SumQty);
            }
            _currentView.SetSumm(summ);
        }

        private void SetSumQty()
        {
            decimal? summQty = null;
            if (_currentView.Qty != null && _currentView.Multiplier != null)
            {
                // For example, quantity 2.5 with multiplier 4 gives a quantity total of 10; it is
                // null if either field is empty.
                summQty = _currentView.Qty.Value * _currentView.Multiplier.Value;
            }
            _currentView.SetSummQty(summQty);
        }

        public override bool UsesScanner()
        {
            return true;
        }

        /// <summary>
        /// Predicts QtyFact after a save under the current mode without changing the item,
        /// following the same rules SaveItem applies. With QtyFact 5 and total 3, Insert gives 3,
        /// Add gives 8 and the subtract modes give 2.
        /// </summary>
        private decimal GetResultQty(decimal totalQty)
        {
            var currentQty = _incomeItem.QtyFact ?? 0;
            switch (CurrentQtyMode)
            {
                case SettingsObject.DefaultQtyMode.Insert:
                    return totalQty;
                case SettingsObject.DefaultQtyMode.Subtract:
                case SettingsObject.DefaultQtyMode.SubtractContinuously:
                    return Math.Max(currentQty - totalQty, 0);
                default:
                    return currentQty + totalQty;
            }
        }

        /// <summary>
        /// Runs its checks in order and stops at the first blocking one. A maximum of 0 or less
        /// turns the quantity limit off.
        /// </summary>
        private bool ValidateSave(decimal qty, decimal multiplier, decimal totalQty)
        {
            if (_incomeItem == null)
            {
                DialogPresenter.ShowInfoMessage(
                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }

            // The limit is checked only in Insert and Add; subtract modes skip it.
            if (Settings.MaximimQuantityForIncoming > 0)
            {
                switch (CurrentQtyMode)
                {
                    case SettingsObject.DefaultQtyMode.Insert:
                        if (totalQty > Settings.MaximimQuantityForIncoming)
                        {
                            DialogPresenter.ShowErrorMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                + $" больше максимально разрешённого к вводу {Settings.MaximimQuantityForIncoming}."
                                + " Введите корректное значение.",
                                "Нарушение ограничения");
                            return false;
                        }

                        break;
                    case SettingsObject.DefaultQtyMode.Add:
                        // In Add the existing quantity counts. For example, QtyFact 8 plus total 5
                        // is 13, which is rejected when the maximum is 10.
                        if ((_incomeItem.QtyFact ?? 0) + totalQty > Settings.MaximimQuantityForIncoming)
                        {
                            DialogPresenter.ShowErrorMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                +$" в сумме с уже имеющимся количеством {_incomeItem.QtyFact} больше максимально разрешённого к вводу {Settings.MaximimQuantityForIncoming}."
                                +$" Введите корректное значение.",
                                "Нарушение ограничения");
                            return false;
                        }

                        break;
                }
            }

            // Countable goods use QuantityControlCountable. On shows a warning but still allows
            // the save; Off shows an error and blocks it. Any other value skips the check.
            if (_incomeItem.IsCountable)
            {
                switch (Settings.QuantityControlCountable)
                {
                    case SettingsObject.OnOffmodes.On:
                        if (_incomeItem.QtyNeed.HasValue
                            && (GetResultQty(totalQty) > _incomeItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowWarnMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                + $" больше максимально ожидаемого количества товара {_incomeItem.QtyNeed.Value}.",
                                "Нарушение ограничения");
                        }

                        break;
                    case SettingsObject.OnOffmodes.Off:
                        if (_incomeItem.QtyNeed.HasValue
                            && (GetResultQty(totalQty) > _incomeItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowErrorMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                + $" больше максимально ожидаемого количества товара {_incomeItem.QtyNeed.Value}.",
                                "Нарушение ограничения");
                            return false;
                        }

                        break;
                }
            }

            // Non-countable goods use QuantityControlWeight, with the same effect of On and Off as
            // for countable goods. In both cases nothing is checked when the item has no expected
            // quantity.
            if (!_incomeItem.IsCountable)
            {
                switch (Settings.QuantityControlWeight)
                {
                    case SettingsObject.OnOffmodes.On:
                        if (_incomeItem.QtyNeed.HasValue
                            && (GetResultQty(totalQty) > _incomeItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowWarnMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                +$" больше максимально ожидаемого количества товара {_incomeItem.QtyNeed.Value}.",
                                "Нарушение ограничения");
                        }

                        break;
                    case SettingsObject.OnOffmodes.Off:
                        if (_incomeItem.QtyNeed.HasValue
                            && (GetResultQty(totalQty) > _incomeItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowErrorMessage(
                                $"Введённое количество {qty} с учётом множителя {multiplier}"
                                +$" больше максимально ожидаемого количества товара {_incomeItem.QtyNeed.Value}.",
                                "Нарушение ограничения");
                            return false;
                        }

                        break;
                }
            }

            return true;
        }
    }
}
