/*
 * Runs the outgoing-invoice item entry page. The user scans or types a barcode, and the presenter
 * resolves it to an item of the current invoice, or creates a new item when the invoice allows
 * other assortments. The entered quantity times the multiplier is then added to, subtracted from
 * or replaces the item's QtyFact, and the item and the invoice are saved through the division's
 * data source. Activate loads the context, the invoice and an optional item from State, and
 * Deactivate drops them. Selection captures the item's quantity in _baseQty, every change is
 * computed against that base, and SetItemView pushes the display quantities back to the view.
 * _ignoreQtyChanged mutes the view's QtyChanged event while the presenter writes into the quantity
 * box itself, since that event triggers a save.
 */
namespace ObmeMex.Presenters.Outgoes
{
    using System;
    using System.Linq;

    using log4net;

    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.ViewStates;
    using Ui.Logic.Views.Outgoes;

    using Domain;
    using Domain.Data;
    using Domain.Data.Outgoes;
    using Domain.Extensions;
    using Domain.Helpers;
    using Domain.Settings;

    using Contexts;

    using DAL.Abstract;

    using Helpers;

    /// <summary>
    /// Презентер страницы ввода товаров накладной расходной
    /// </summary>
    public class PagePersistentOutgoItemPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOutgoItemPresenter));

        private readonly IPagePersistentOutgoItemView _currentView;

        /// <summary>
        /// While true, QtyChanged does nothing. It is set around every write the presenter makes to
        /// the quantity box, on Back, and on Deactivate, so those writes are not taken as user
        /// input and saved.
        /// </summary>
        private bool _ignoreQtyChanged;

        /// <summary>
        /// The invoice from State under "Outgo". SaveItem stamps and updates it when it is not
        /// null.
        /// </summary>
        private Outgo _outgo;
        private OutgoItem _outgoItem;

        /// <summary>
        /// Built from State in Activate and set to null in Deactivate. The data source properties,
        /// the item lookups and the sums all dereference it, so they can only run between those two
        /// calls.
        /// </summary>
        private OutgoContext _context;

        /// <summary>
        /// Chosen in Activate and run by SetFocus. It puts the cursor in the quantity box only when
        /// the page is entered from the item list with an item; otherwise it goes to the search
        /// field.
        /// </summary>
        private Action _onFocus;

        private OutgoBarcodeHelper _barcodeHelper;

        /// <summary>
        /// QtyFact of the selected item when it was selected, or after a replace or subtract. Add
        /// computes base + sum, subtract computes base − sum, and replace ignores the base.
        /// </summary>
        private decimal _baseQty;
        /// <summary>
        /// Display values pushed by SetItemView: the typed quantity, its product with the
        /// multiplier, this item's stored QtyFact, and the total over all items of the same
        /// assortment. Null leaves a box empty.
        /// </summary>
        private decimal? _qty;
        private decimal? _summQty;

        private decimal? _positionQty;
        private decimal? _totalQty;

        /// <summary>
        /// Set by ValidateOutgoItem when the non-strict quantity control finds the result above
        /// QtyNeed. SetItemView turns it into the warning marker.
        /// </summary>
        private bool _incorrectQty;

        #region Свойства - Команды

        #region BackCommand

        /// <summary>
        /// Команда назад
        /// </summary>
        public Command BackCommand
        {
            get
            {
                return _backCommand;
            }

            private set
            {
                _backCommand = value;
            }
        }

        /// <summary>
        /// Команда назад
        /// </summary>
        private Command _backCommand;

        #endregion

        #endregion

        #region Свойства

        #region DataSources

        #region OutgoDataSource

        /// <summary>
        /// Источник данных расходных накладных
        /// </summary>
        private IOutgoDataSource OutgoDataSource
        {
            get
            {
                // Resolved anew on each access for the context's division, so it throws if used
                // after Deactivate has set _context to null.
                return ((IDalContainer)Container).ResolveOutgoDataSource(_context.Division);
            }
        }

        #endregion

        #region SpravDataSource

        /// <summary>
        /// Источник данных справочников
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get
            {
                return ((IDalContainer)Container).ResolveSpravDataSource(_context.Division);
            }
        }

        #endregion

        #endregion

        #region PageTitle

        /// <summary>
        /// Заголовок страницы
        /// </summary>
        public override string PageTitle
        {
            get
            {
                return "Ввод товаров";
            }
        }

        #endregion

        #region ViewState

        /// <summary>
        /// Состояние выходного представления, с которым работает презентер
        /// </summary>
        public override ViewState ViewState
        {
            get
            {
                return ViewState.OutgoItem;
            }
        }

        #endregion

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор. Создание экземпляра класса
        /// </summary>
        /// <param name="currentView">Текущее выходное представление</param>
        public PagePersistentOutgoItemPresenter(IPagePersistentOutgoItemView currentView)
            : base(currentView)
        {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;

            // Only initial values. Activate and SelectOutgoItem reset these before use.
            _baseQty = 0;
            _qty = 0;
            _summQty = 0;

            _positionQty = 0;
            _totalQty = 0;

            _incorrectQty = false;

            // The handlers are attached once for the presenter's lifetime. Activate and Deactivate
            // do not attach or detach them; they only change the state the handlers read.
            BindViewEvents();
        }

        #endregion

        #region Методы

        #region Activate(state)

        /// <summary>
        /// Активировать вью
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            // Where the page was entered from decides where Back leads. From the item list it
            // returns to the previous page; from the palletizer or anywhere else it moves back
            // normally.
            _ignoreQtyChanged = false;

            switch (viewState)
            {
                case ViewState.PageOutgoItemList:

                    BackCommand = Command.MoveBackToPrevious;

                    break;

                case ViewState.Palletizer:

                    BackCommand = Command.MoveBack;

                    break;

                default:
                    
                    BackCommand = Command.MoveBack;

                    break;
            }

            // A failure to build the context or the barcode helper is logged and shown, and the
            // page leaves at once, so the rest of the activation never runs without a context.
            try
            {
                _context = OutgoContext.Create(State);
                _barcodeHelper = new OutgoBarcodeHelper(_context.Division);
            }
            catch (Exception applicationException)
            {
                Log.Error(applicationException.Message, applicationException);

                DialogPresenter.ShowErrorMessage(applicationException.Message, "Внутренняя ошибка.");

                MoveBack();

                return;
            }

            // "Outgo" must be in State. "OutgoItem" is optional, and null means the page opens
            // with no item selected.
            _outgo = State.Get<Outgo>("Outgo");
            _outgoItem = State.GetOrDefault<OutgoItem>("OutgoItem", null);

            // _baseQty stays 0 even when an item is passed in. Until a barcode is selected, a
            // typed quantity therefore recomputes QtyFact from zero: with QtyFact 5, typing 3 with
            // multiplier 1 stores 3.
            _baseQty = 0;
            _qty = null;
            _summQty = null;

            _positionQty = null;
            _totalQty = null;

            // The view is cleared and refilled with the flag up, so these writes do not fire a
            // save.
            _ignoreQtyChanged = true;

            _currentView.ClearView();

            _currentView.SetItem(_outgoItem);
            _currentView.Barcode = string.Empty;

            _ignoreQtyChanged = false;

            if (viewState != ViewState.PageOutgoItemList || _outgoItem == null)
            {
                _onFocus = () => _currentView.FocusOnSearchField();
            }
            else
            {
                _onFocus = () => _currentView.FocusOnQty();
            }

            _currentView.SetMultiplier(1);

            if (_outgoItem == null)
            {
                _currentView.SetPositionQtyInvisible();
            }
            else
            {
                // An item passed in shows its stored quantity in the quantity, sum and position
                // boxes. The total adds the other items of the same assortment.
                _qty = _outgoItem.QtyFact;
                _summQty = _qty;
                _positionQty = _summQty;

                var totalQty = GetTotalQtyExceptCurrent(_outgoItem);

                _totalQty = totalQty + _positionQty;

                // The position box is shown only when the invoice holds more than one item of this
                // assortment, because only then does the total differ from the position.
                if (_context.Outgo.OutgoItems.Count(obj => obj.AssortmentId == _outgoItem.AssortmentId) > 1)
                {
                    _currentView.SetPositionQtyVisible();
                }
                else
                {
                    _currentView.SetPositionQtyInvisible();
                }
            }

            SetItemView();
        }

        #endregion
        
        #region AddToOutgoItem()

        /// <summary>
        /// Компоновать товарную позицию.
        /// </summary>
        private bool AddToOutgoItem()
        {
            // Called from QtyChanged, from a barcode selection and from the subtract fallback. It
            // stores _baseQty plus qty times multiplier in QtyFact and saves.
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage(
                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                return false;
            }

            decimal? qty;
            decimal? multiplier;
            decimal sumQty;

            // The multiplication and the non-negative check run first, then the limits, each with
            // its own message, and any refusal leaves QtyFact untouched.
            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }

            if (!ValidateOutgoItem(qty, multiplier, sumQty, (arg1, arg2) => arg1 + arg2))
            {
                return false;
            }

            if (!_outgoItem.QtyFact.HasValue)
            {
                _outgoItem.QtyFact = 0;
            }

            // _baseQty is not advanced after a successful add. Each new QtyChanged recomputes from
            // the same base, so with base 5, typing 3 stores 8 and then typing 4 stores 9, not 12.
            _outgoItem.QtyFact = _baseQty + sumQty;

            return SaveItem();
        }

        #endregion

        #region BindViewEvents()

        /// <summary>
        /// Привязать события представления
        /// </summary>
        private void BindViewEvents()
        {
            // The flag goes up before leaving so view changes made while the page closes are not
            // saved.
            _currentView.BackEvent += (s, e) =>
                                                  {
                                                      _ignoreQtyChanged = true;
                                                      MoveBack();
                                                  };

            // Subtract and replace need a selected item. After either one, the cursor returns to
            // the search field for the next scan.
            _currentView.Substruct += (s, e) =>
                                                {
                                                    if (_outgoItem == null)
                                                    {
                                                        DialogPresenter.ShowInfoMessage(
                                                            "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                                                        return;
                                                    }

                                                    TrySubstructFromOutgoItem();

                                                    _currentView.FocusOnSearchField();
                                                };

            _currentView.Replace += (s, e) =>
                                               {
                                                   if (_outgoItem == null)
                                                   {
                                                       DialogPresenter.ShowInfoMessage(
                                                           "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                                                       return;
                                                   }

                                                   TryReplaceAtOutgoItem();

                                                   _currentView.FocusOnSearchField();
                                               };

            // EnterPeriod is how long the barcode took to enter. SelectOutgoItem uses it to tell
            // typed entry from a scanner. A found item at once gets the default quantity added.
            // The search field is cleared in every case.
            _currentView.BarcodeEntered += (s, e) =>
                {
                    if (SelectOutgoItem(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds))
                    {
                        TryAddToOutgoItem();

                        _currentView.FocusOnQty();
                    }

                    _currentView.ClearSearchField();
                };

            // Any user edit of the quantity box saves at once as an add against _baseQty.
            _currentView.QtyChanged += (s, e) =>
                                                 {
                                                     if (_ignoreQtyChanged)
                                                     {
                                                         return;
                                                     }

                                                     TryAddToOutgoItem();
                                                 };
        }

        #endregion

        #region CanAddAssortments

        /// <summary>
        /// Флаг, разрешающий добавление других номенклатур в эту накладную
        /// </summary>
        private bool CanAddAssortments()
        {
            return _context.Outgo.CanAddAssortments;
        }

        #endregion

        #region CanScan()

        /// <summary>
        /// Может применяться сканер ШК
        /// </summary>
        public override bool CanScan()
        {
            return true;
        }

        #endregion

        #region ClearOutgoItem()

        /// <summary>
        /// Очистить позицию накладной
        /// </summary>
        private void ClearOutgoItem()
        {
            // Drops the selection and resets the view to multiplier 1 with the cursor in the
            // search field. Every failed selection ends here.
            _outgoItem = null;

            _currentView.SetItem(_outgoItem);

            _currentView.SetMultiplier(1);

            _currentView.ClearView();
            _currentView.FocusOnSearchField();
        }

        #endregion

        #region Create OutgoItem

        /// <summary>
        /// Создать позицию накладной
        /// </summary>
        private OutgoItem CreateOutgoItem(BarcodeData barcode)
        {
            // Tries each barcode kind in turn, and the `as` casts give null for the wrong kind. A
            // directory barcode resolves by assortment id, a weight barcode by its ext code, and a
            // plain ext code only when manual ext code input is allowed.
            if (barcode == null)
            {
                return null;
            }

            var result = CreateOutgoItem(barcode as SpravBarcodeData);

            if (result != null)
            {
                return result;
            }

            result = CreateOutgoItem(barcode as WeightBarcodeData);

            if (result != null)
            {
                return result;
            }

            // This setting gates only the plain ext code path. The weight path above reaches the
            // same lookup without checking it.
            if (!Settings.AllowOutgoManualInputExtCode)
            {
                return null;
            }

            return CreateOutgoItem(barcode as ExtCodeBarcodeData);
        }

        /// <summary>
        /// Создать позицию накладной
        /// </summary>
        private OutgoItem CreateOutgoItem(SpravBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }

            // The new item comes from the invoice, built for the found assortment. It has no Key,
            // so SaveItem will create it instead of updating it.
            var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);

            if (assortment == null)
            {
                return null;
            }

            return _context.Outgo.CreateOutgoItem(assortment);
        }
        
        /// <summary>
        /// Создать позицию накладной
        /// </summary>
        private OutgoItem CreateOutgoItem(WeightBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }

            return CreateOutgoItem(barcode as ExtCodeBarcodeData);
        }

        /// <summary>
        /// Создать позицию накладной
        /// </summary>
        private OutgoItem CreateOutgoItem(ExtCodeBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }

            var assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);

            if (assortment == null)
            {
                return null;
            }

            return _context.Outgo.CreateOutgoItem(assortment);
        }

        #endregion

        #region Deactivate(state)

        /// <summary>
        /// Деативировать вью
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            // The flag stays up until Activate lowers it, so nothing the view raises while
            // inactive is saved. _outgo and the quantity fields are kept, and Activate overwrites
            // them.
            _ignoreQtyChanged = true;

            _currentView.ClearView();

            _context = null;
            _outgoItem = null;
        }

        #endregion

        #region GetTotalQtyExceptCurrent(item)

        /// <summary>
        /// Получить суммарное количество в позиции без учета указанного
        /// </summary>
        private decimal GetTotalQtyExceptCurrent(OutgoItem item)
        {
            // Sums QtyFact over the other items of the same assortment, with null counted as 0 and
            // the item itself excluded by reference. Items A 3, A current 5 and B 7 give 3, so the
            // total shown is 3 + 5 = 8.
            if (item == null)
            {
                return 0;
            }

            decimal result = 0;

            foreach (var obj in _context.Outgo.OutgoItems)
            {
                if (ReferenceEquals(obj, item) || obj.AssortmentId != item.AssortmentId)
                {
                    continue;
                }

                result += obj.QtyFact ?? 0;
            }

            return result;
        }

        #endregion

        #region MoveBack()
        
        /// <summary>
        /// перейти назад
        /// </summary>
        private void MoveBack()
        {
            // Uses the command that Activate chose from the entering state.
            MoveNext(BackCommand);
        }

        #endregion

        #region OnScanEvent(e)

        /// <summary>
        /// Сканирование ШК
        /// </summary>
        protected override void OnScanEvent(ScanArgs e)
        {
            // A scan goes through the same selection and add as a typed barcode. The period passed
            // is 0, and the scanned text stays in the barcode field rather than being cleared.
            if (String.IsNullOrEmpty(e.ScanData.Text))
            {
                return;
            }

            _currentView.Barcode = e.ScanData.Text;

            if (SelectOutgoItem(e.ScanData.Text, 0))
            {
                TryAddToOutgoItem();

                _currentView.FocusOnQty();
            }
        }

        #endregion

        #region ReplaceAtOutgoItem()

        /// <summary>
        /// Компоновать товарную позицию
        /// </summary>
        private bool ReplaceAtOutgoItem()
        {
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage(
                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                return false;
            }

            decimal? qty;
            decimal? multiplier;
            decimal sumQty;

            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }

            // Replace checks the limits against the new sum alone, since the combining function
            // returns its second argument and ignores the base.
            if (!ValidateOutgoItem(qty, multiplier, sumQty, (arg1, arg2) => arg2))
            {
                return false;
            }

            if (!_outgoItem.QtyFact.HasValue)
            {
                _outgoItem.QtyFact = 0;
            }

            // TryReplaceAtOutgoItem then moves _baseQty to this value, so later adds build on the
            // replaced quantity.
            _outgoItem.QtyFact = sumQty;

            return SaveItem();
        }

        #endregion
        
        #region SaveItem()

        /// <summary>
        /// Сохранить позицию товара
        /// </summary>
        private bool SaveItem()
        {
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage(
                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                _currentView.FocusOnSearchField();

                return false;
            }

            // One timestamp is used for all stamps. The first-modification and first-save marks
            // are set once and the last ones on every save, for the item and the invoice alike.
            var now = Ambient.TimeProvider.Current.Now;

            if (!_outgoItem.Fdm.HasValue)
            {
                _outgoItem.Fdm = now;
            }

            _outgoItem.Ldm = now;

            if (_outgo != null)
            {
                if (!_outgo.Fds.HasValue)
                {
                    _outgo.Fds = now;
                }

                _outgo.Lds = now;
            }

            try
            {
                // A null Key marks an item that was never stored. After the data source creates
                // it, it joins the invoice's list, so later sums and the position-box count
                // include it and the next save updates it.
                if (_outgoItem.Key != null)
                {
                    OutgoDataSource.UpdateOutgoItem(_outgoItem);
                }
                else
                {
                    OutgoDataSource.CreateOutgoItem(_outgoItem);

                    _context.Outgo.OutgoItems.Add(_outgoItem);
                }

                // The invoice is updated after every item save so that its save stamps are stored
                // too.
                if (_outgo != null)
                {
                    OutgoDataSource.UpdateOutgo(_outgo);
                }

                return true;
            }
            catch (Exception applicationException)
            {
                // A failure is logged and shown, and false keeps the caller from advancing
                // _baseQty or the display sums.
                Log.Error("Ошибка сохранения товарной позиции.", applicationException);

                DialogPresenter.ShowErrorMessage("Ошибка сохранения товарной позиции.", "Внутренняя ошибка.");

                return false;
            }
        }

        #endregion
        
        #region SelectOutgoItem(barcode)

        /// <summary>
        /// Выбор товара
        /// </summary>
        private bool SelectOutgoItem(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                // Old display values are cleared first, so a failed selection shows empty boxes
                // instead of the previous item's numbers.
                _baseQty = 0;
                _qty = null;
                _summQty = null;

                _positionQty = null;
                _totalQty = null;

                OutgoItem item;

                BarcodeData barcode;

                using (new WaitCursor())
                {
                    // The helper parses the text and calls back into the data source for barcodes
                    // stored against this invoice's key. The wait cursor covers only the lookups.
                    barcode = _barcodeHelper.FindBarcode(
                        barcodeText,
                        str => OutgoDataSource.GetBarcode(_context.Outgo.Key.GetLongValue(), str));

                    // For manual entry the setting decides from the barcode and the entry time.
                    // When it refuses, no item is looked up, and the same test below shows the
                    // message after the wait cursor is gone.
                    if (Settings.IsDisallowedOutgoManualBarcode(barcode, enterPeriodTotalMilliseconds))
                    {
                        item = null;
                    }
                    else
                    {
                        item = _context.Outgo.FindItem(barcode, Settings.AllowOutgoManualInputExtCode);

                        if (item == null && CanAddAssortments())
                        {
                            item = CreateOutgoItem(barcode);
                        }
                    }
                }

                // The refusals are checked in a fixed order: ext code only without permission,
                // then manual entry not allowed, then nothing matched with adding forbidden, then
                // nothing matched or created with adding allowed. Each one clears the selection
                // and returns false.
                if (barcode.IsOnlyExtCodeData() && !Settings.AllowOutgoManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");

                    ClearOutgoItem();

                    return false;
                }

                if (Settings.IsDisallowedOutgoManualBarcode(barcode, enterPeriodTotalMilliseconds))
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");

                    ClearOutgoItem();

                    return false;
                }

                if (item == null && !CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage(string.Format(
                        "Для строки '{0}' не удалось подобрать товар в этой накладной, а добавление других товаров в эту накладную запрещено.",
                        barcode.Barcode));

                    ClearOutgoItem();

                    return false;
                }

                if (item == null && CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage(string.Format(
                        "Не удалось найти товар по ШК '{0}'.",
                        barcode.Barcode));

                    ClearOutgoItem();

                    return false;
                }

                // SetOutgoItem fills the view and the default quantity. True tells the caller to
                // add that quantity at once.
                SetOutgoItem(barcode, item);

                if (_outgoItem != null)
                {
                    _baseQty = _outgoItem.QtyFact ?? 0;
                }

                return _outgoItem != null;
            }
            catch (Exception applicationException)
            {
                Log.Error("Ошибка поиска товара.", applicationException);

                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");

                ClearOutgoItem();
                
                return false;
            }
        }

        #endregion
        
        #region SetFocus()

        /// <summary>
        /// Установить внутренний фокус
        /// </summary>
        public override void SetFocus()
        {
            // Does nothing before the first Activate, when no focus action has been chosen.
            if (_onFocus != null)
            {
                _onFocus();
            }
        }

        #endregion

        #region SetItemView

        /// <summary>
        /// Установить параметры вью
        /// </summary>
        private void SetItemView()
        {
            // The four boxes are written with the flag up because writing the quantity box would
            // otherwise fire QtyChanged and save again.
            _ignoreQtyChanged = true;

            _currentView.SetQty(_qty);
            _currentView.SetSummQty(_summQty);
            _currentView.SetPositionQty(_positionQty);
            _currentView.SetTotalQty(_totalQty);

            _ignoreQtyChanged = false;

            if (_incorrectQty)
            {
                _currentView.SetQtyWarningOn();
            }
            else
            {
                _currentView.SetQtyWarningOff();
            }
        }

        #endregion

        #region SetOutgoItem(barcode, item)

        /// <summary>
        /// Установить значения позиции
        /// </summary>
        private void SetOutgoItem(
            BarcodeData barcode,
            OutgoItem item)
        {
            _outgoItem = item;

            // A found item shows its own figures. The position box is visible only when its
            // assortment occurs more than once in the invoice.
            if (_outgoItem == null)
            {
                ClearOutgoItem();
            }
            else
            {
                if (_context.Outgo.OutgoItems.Count(obj => obj.AssortmentId == _outgoItem.AssortmentId) > 1)
                {
                    _currentView.SetPositionQtyVisible();
                }
                else
                {
                    _currentView.SetPositionQtyInvisible();
                }

                _baseQty = _outgoItem.QtyFact ?? 0;

                // The starting quantity comes from settings, 1 or 0, unless the barcode carries a
                // weight. A weight barcode or a supplier barcode puts its weight in its place.
                var qty = Settings.OutgoItemDefaultNewQty == SettingsObject.DefaultNewQty.One ? (decimal)1 : 0;

                var multiplier = barcode.Multiplier;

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
                
                _currentView.SetItem(_outgoItem);

                _currentView.Barcode = barcode.Barcode;

                // The starting quantity is written with the flag up, and the try-finally lowers it
                // even if the view throws, so this write is not saved. The caller adds it
                // explicitly.
                _ignoreQtyChanged = true;

                try
                {
                    _currentView.SetQty(qty);
                }
                finally
                {
                    _ignoreQtyChanged = false;
                }

                _currentView.SetMultiplier(multiplier);

                // The quantity is read back from the view, so the figures below use the value the
                // box actually holds.
                _qty = _currentView.Qty;

                // The sum is multiplier times quantity: multiplier 6 and quantity 1 give 6. A null
                // quantity counts as 0.
                _summQty = multiplier * (_qty ?? 0);

                _positionQty = _baseQty; // the scan counts once it is added: the maximum may refuse it

                // The total counts the other items of the same assortment plus this item's stored
                // quantity, without the pending scan.
                var totalQty = GetTotalQtyExceptCurrent(_outgoItem);

                _totalQty = totalQty + _positionQty;

                SetItemView();
            }
        }

        #endregion
        
        #region SubstructFromOutgoItem()
        
        /// <summary>
        /// Вычесть из текущего количества товарной позиции количество из вью.
        /// </summary>
        private bool SubstructFromOutgoItem()
        {
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage(
                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

                return false;
            }

            decimal? qty;
            decimal? multiplier;
            decimal sumQty;

            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }

            if (!ValidateOutgoItem(qty, multiplier, sumQty, (arg1, arg2) => arg1 - arg2))
            {
                return false;
            }

            // Base 3 minus a sum of 5 would give −2, so the subtraction is refused and the
            // quantity box is reset to 0 instead.
            if ((_baseQty - sumQty) < 0)
            {
                DialogPresenter.ShowErrorMessage(
                    string.Format(
                        "Введённое количество {0} с учётом множителя {1} будучи вычтенным из уже имеющегося количества {2} меньше нуля. Выставлен ноль.",
                        qty,
                        multiplier,
                        _baseQty),
                    "Нарушение ограничения");

                _currentView.SetQty(0);
                AddToOutgoItem(); // the box's new value is taken as if typed: the view's own writes are not reported

                // On this path false is returned, so TrySubstructFromOutgoItem does not refresh
                // the figures. They are refreshed here, and the view is redrawn again by the
                // caller.
                UpdateQties();

                SetItemView();

                return false;
            }

            if (!_outgoItem.QtyFact.HasValue)
            {
                _outgoItem.QtyFact = 0;
            }

            _outgoItem.QtyFact = _baseQty - sumQty;

            return SaveItem();
        }

        #endregion

        #region Try...

        #region TryAddToOutgoItem()

        /// <summary>
        /// Попытаться подобрать товар
        /// </summary>
        private void TryAddToOutgoItem()
        {
            // The display figures follow the stored item only after a successful save. The view is
            // redrawn either way, so the warning marker reflects the last validation.
            if (AddToOutgoItem())
            {
                UpdateQties();
            }

            SetItemView();
        }

        #endregion

        #region TryGetItemParts(qty, basic, sum)

        /// <summary>
        /// Попытаться получить параметры позиции
        /// </summary>
        private bool TryGetItemParts(out decimal? qty, out decimal? multiplier, out decimal totalQty)
        {
            // Empty boxes count as 0, so an empty quantity gives a sum of 0 and is accepted.
            qty = _currentView.Qty ?? 0;
            multiplier = _currentView.Multiplier ?? 0;

            totalQty = 0;

            try
            {
                // Quantity 2.5 with multiplier 4 gives 10. A negative factor gives a negative
                // product and is refused below. Decimal multiplication throws OverflowException
                // when the product exceeds the decimal range, and that case is handled in the
                // catch.
                totalQty = qty.Value * multiplier.Value;

                if (totalQty < 0)
                {
                    DialogPresenter.ShowInfoMessage(
                        "Суммарное количество должно быть числом больше или равным нулю.");

                    _currentView.FocusOnQty();

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Overflow is logged and shown with the two factors, and the cursor goes back to
                // the quantity box.
                Log.Error(
                    string.Format("Не удалось получить произведение '{0}' и '{1}'.",
                        qty,
                        multiplier),
                    e);

                DialogPresenter.ShowErrorMessage(
                    string.Format("Не удалось получить произведение '{0}' и '{1}'.",
                        qty,
                        multiplier),
                    e);

                _currentView.FocusOnQty();

                return false;
            }
        }

        #endregion

        #region TryReplaceAtOutgoItem()

        /// <summary>
        /// Попытаться заменить количество товара
        /// </summary>
        private void TryReplaceAtOutgoItem()
        {
            if (ReplaceAtOutgoItem())
            {
                // The stored result becomes the new base, unlike after an add, so later entries
                // build on it.
                _baseQty = _outgoItem.QtyFact ?? 0;

                UpdateQties();
            }

            SetItemView();
        }

        #endregion

        #region TrySubstructFromOutgoItem()

        /// <summary>
        /// Попытаться вычесть из товара введенное количество
        /// </summary>
        private void TrySubstructFromOutgoItem()
        {
            if (SubstructFromOutgoItem())
            {
                _baseQty = _outgoItem.QtyFact ?? 0;

                UpdateQties();
            }

            SetItemView();
        }

        #endregion

        #endregion

        #region UpdateQties()

        /// <summary>
        /// Обновить значения количеств
        /// </summary>
        private void UpdateQties()
        {
            // Called after a save. The position box then shows the stored QtyFact and the total
            // includes the new value. A null multiplier makes the sum null through lifted
            // multiplication.
            _qty = _currentView.Qty;
            
            _summQty = _currentView.Multiplier * _qty;

            _positionQty = _outgoItem.QtyFact;

            var totalQty = GetTotalQtyExceptCurrent(_outgoItem);

            _totalQty = totalQty + _positionQty;
        }

        #endregion
        
        #region UsesScanner()

        /// <summary>
        /// Применяется сканер ШК
        /// </summary>
        public override bool UsesScanner()
        {
            return true;
        }

        #endregion

        #region ValidateOutgoItem

        /// <summary>
        /// Выполнить проверку товарной позиции
        /// </summary>
        private bool ValidateOutgoItem(
            decimal? qty,
            decimal? multiplier,
            decimal sumQty,
            Func<decimal, decimal, decimal> additionFunc)
        {
            // The flag is reset on every call, so a warning lasts only until the next validation.
            // The maximum check below returns before the flag can be set.
            _incorrectQty = false;

            // The maximum applies only when it is set above 0. The combining function gives base +
            // sum for add, base − sum for subtract and sum alone for replace: with a maximum of
            // 100, base 90 and an added sum of 15, 105 is refused.
            if (Settings.MaximimQuantityForOutgoing > 0 && additionFunc(_baseQty, sumQty) > Settings.MaximimQuantityForOutgoing)
            {
                DialogPresenter.ShowErrorMessage(
                    string.Format("Введённое количество {0} с учётом множителя {1} будучи скомпонованным с уже имеющимся количеством {2} больше максимально разрешённого к вводу {3}. Введите корректное значение.",
                        qty,
                        multiplier,
                        _outgoItem.QtyFact,
                        Settings.MaximimQuantityForOutgoing),
                    "Нарушение ограничения");

                return false;
            }

            // Countable items follow the countable control setting and the others follow the
            // weight setting. In each, On only marks the result when it exceeds QtyNeed and still
            // saves, OnStrict refuses it, and with no QtyNeed there is no check.
            if (_outgoItem.IsCountable)
            {
                switch (Settings.QuantityControlCountable)
                {
                    case SettingsObject.OnOffmodes.On:

                        if (_outgoItem.QtyNeed.HasValue &&
                           (additionFunc(_baseQty, sumQty) > _outgoItem.QtyNeed.Value))
                        {
                            _incorrectQty = true;
                        }

                        break;

                    case SettingsObject.OnOffmodes.OnStrict:

                        if (_outgoItem.QtyNeed.HasValue &&
                           (additionFunc(_baseQty, sumQty) > _outgoItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowErrorMessage(
                                string.Format("Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                    qty,
                                    multiplier,
                                    _outgoItem.QtyNeed.Value),
                                "Нарушение ограничения");

                            return false;
                        }

                        break;
                }
            }

            if (!_outgoItem.IsCountable)
            {
                switch (Settings.QuantityControlWeight)
                {
                    case SettingsObject.OnOffmodes.On:

                        if (_outgoItem.QtyNeed.HasValue &&
                           (additionFunc(_baseQty, sumQty) > _outgoItem.QtyNeed.Value))
                        {
                            _incorrectQty = true;
                        }

                        break;

                    case SettingsObject.OnOffmodes.OnStrict:

                        if (_outgoItem.QtyNeed.HasValue &&
                           (additionFunc(_baseQty, sumQty) > _outgoItem.QtyNeed.Value))
                        {
                            DialogPresenter.ShowErrorMessage(
                                string.Format("Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                    qty,
                                    multiplier,
                                    _outgoItem.QtyNeed.Value),
                                "Нарушение ограничения");

                            return false;
                        }

                        break;
                }
            }

            return true;
        }

        #endregion
        
        #endregion
    }
}
