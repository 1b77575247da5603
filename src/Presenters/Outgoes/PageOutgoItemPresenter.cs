/*
 * Drives a page where goods are entered into an incoming or outgoing invoice: a scanned or typed
 * barcode is resolved to an invoice line, and the entered quantity is applied to that line's
 * actual quantity. Activate builds the invoice context and barcode helper from page State, and
 * Deactivate drops them, so the data-source properties and most handlers work only between those
 * two calls. View events feed SelectOutgoItem, which shows the chosen line through SetOutgoItem,
 * and SaveItem, which checks the input with ValidateSave and stores it. A quantity mode (replace,
 * add, subtract, fast add) decides how the entered total changes the stored quantity.
 */
using System;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using static ObmeMex.Domain.Settings.SettingsObject;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Contexts;
using log4net;

namespace ObmeMex.Presenters.Outgoes
{
    /// <summary> Представитель страницы ввода товаров в приходной/расходной накладной. </summary>
    public class PageOutgoItemPresenter : Presenter
    {
        /// <summary> Заголовок страницы. </summary>
        public override string PageTitle { get { return "Ввод товаров"; } }
        
        /// <summary> Режим представления. </summary>
        public override ObmeMex.Ui.Logic.ViewStates.ViewState ViewState { get { return ObmeMex.Ui.Logic.ViewStates.ViewState.Page; } }

        /// <summary> Реализация паттерна 'Команда'. Имя команды, которая будет выполнена при возврате с данной страницы. </summary>
        public Command BackCommand { get; private set; }

        /// <summary> Режим ввода количества. </summary>
        public DefaultQtyMode CurrentQtyMode
        {
            get
            {
                return _currentQtyMode;
            }
            private set
            {
                // The field is stored first, then the view is told which mode indicator to show. A
                // value outside these five cases updates the field but leaves the view unchanged.
                _currentQtyMode = value;
                switch(_currentQtyMode)
                {
                    case DefaultQtyMode.Replace: _currentView.SetReplaceMode(); break;
                    case DefaultQtyMode.Addition: _currentView.SetAdditionMode(); break;
                    case DefaultQtyMode.Substruction: _currentView.SetSubstructionMode(); break;
                    case DefaultQtyMode.ContinuousSubstruction: _currentView.SetContinuousSubstructionMode(); break;
                    case DefaultQtyMode.FastAddition: _currentView.SetFastAdditionMode(); break;
                }
            }
        }

        /// <summary> DAL для работы с документами приходной/расходной накладной. </summary>
        private DAL.Abstract.IOutgoDataSource OutgoDataSource
        {
            // Resolved again on every access from the current context's division, so it throws if
            // used while _context is null (before Activate or after Deactivate).
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }

        /// <summary> DAL для работы со справочниками или техническими показателями. </summary>
        private DAL.Abstract.ISpravDataSource SpravDataSource
        {
            // Like OutgoDataSource, this depends on a live _context and is resolved per call.
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        /// <summary> Журнал логирования. </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOutgoItemPresenter));

        /// <summary> Создаёт экземпляр презентера. </summary>
        /// <param name="currentView">Текущий представитель.</param>
        public PageOutgoItemPresenter(IPageOutgoItemView currentView)
            : base(currentView)
        {
            // The view is stored before BindViewEvents, because binding subscribes handlers on
            // _currentView.
            if (currentView == null) { throw new ArgumentNullException("currentView"); }
            _currentView = currentView;
            BindViewEvents();
        }

        /// <summary> Активация страницы. </summary>
        /// <param name="viewState">Состояние отображения окна. Значения: Modal, Page...</param>
        public override void Activate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            // Only PageScan moves the initial focus to the quantity field and returns to the
            // previous view. Every other state goes back home and focuses the barcode field.
            bool isFocusOnBarcodePage = false;
            switch (viewState)
            {
                // BackCommand is set before the context is built, because a failure below calls
                // MoveBack, which navigates with BackCommand.
                case ObmeMex.Ui.Logic.ViewStates.ViewState.PageScan: { isFocusOnBarcodePage = true; BackCommand = Command.ViewFrom; break; }
                case ObmeMex.Ui.Logic.ViewStates.ViewState.PageManual: { BackCommand = Command.ViewHome; break; }
                default: { BackCommand = Command.ViewHome; break; }
            }

            // В состоянии (Context) содержится объект Накладная, к которой добавляется товар, и объект отдела.
            try { _context = OutgoContext.Create(State); _barcodeHelper = new OutgoBarcodeHelper(_context.Division); }
            catch (Exception exception)
            {
                // If the context cannot be built, the page logs the error, reports it and leaves
                // at once. No item is loaded and focus is not set up.
                Log.Error(exception.Message, exception);
                DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // В состоянии (State) содержится объект Товар в накладной.
            _outgoItem = State.GetOrDefault<OutgoItem>("OutgoItem", null);
            // The view is cleared first. Mode, item and multiplier are then pushed onto the clean
            // view, and the mode always starts from the configured default rather than the last
            // one used.
            _currentView.ClearView();
            CurrentQtyMode = Settings.OutgoDefaultQtyMode;
            
            _currentView.SetItem(_outgoItem);
            if (isFocusOnBarcodePage && _outgoItem != null)
            {
                // When arriving from a scan with an existing line, its current actual quantity (0
                // if unset) is prefilled for editing.
                _currentView.SetQty(_outgoItem.QtyFact ?? 0);
                // Focus is not moved here. The action is saved and run later by SetFocus.
                _onFocus = () => _currentView.FocusOnQty();
            }
            else { _onFocus = () => _currentView.FocusOnBarcode(); }
            _currentView.SetMultiplier(1);
        }

        /// <summary> Привязывает события представителя к методам представителя. </summary>
        private void BindViewEvents()
        {
            // Every handler is attached once, in the constructor, and is never detached.
            _currentView.BackEvent += (s, e) => MoveBack();
            
            _currentView.SaveEvent +=
                (s, e) =>
                {
                    // The item is cleared only after a successful save. On failure the item and
                    // the entered numbers stay, so the user can correct them.
                    if (SaveItem()) { ClearOutgoItem(); }
                };

            // Handled reports whether a line was selected. The typing duration is passed in
            // milliseconds so settings can tell manual entry from a fast device.
            _currentView.BarcodeEntered += (s, e) => e.Handled = SelectOutgoItem(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds);
            _currentView.ChangeQuantityModeEvent += (s, e) => ChangeQtyModeQuick();
            _currentView.ChangeQuantityModeLongEvent += (s, e) => ChangeQtyModeLong();

            _currentView.QtyChanged +=
                (s, e) =>
                {
                    // Set by SetOutgoItem while it writes the quantity, so this handler does not
                    // overwrite the summary value that SetOutgoItem sets itself right after.
                    if (_ignoreQtyChanged) { return; }
                    // The summary is quantity times multiplier. For example, 3 and 12 give 36, and
                    // a non-numeric field in either gives 0.
                    if (_currentView.Qty == null) { _currentView.SetSummQty(0); }
                    else if (_currentView.Multiplier == null) { _currentView.SetSummQty(0); }
                    else { _currentView.SetSummQty((_currentView.Qty * _currentView.Multiplier) ?? 0); }
                };
        }

        /// <summary> Разрешение на добавление товаров в накладную. </summary>
        private bool CanAddAssortments()
        {
            // Decides whether a barcode that matches no existing line may add a new goods line to
            // the invoice.
            return _context.Outgo.CanAddAssortments;
        }

        /// <summary> Признак того, что страница использует сканер. </summary>
        public override bool CanScan()
        {
            return true;
        }

        /// <summary> Длинная смена режима ввода количества. </summary>
        private void ChangeQtyModeLong()
        {
            // The long press switches between the adding and subtracting families. Any adding mode
            // goes to one-time subtraction, and either subtraction mode goes to addition.
            switch (CurrentQtyMode)
            {
                case DefaultQtyMode.Replace: { CurrentQtyMode = DefaultQtyMode.Substruction; break; }
                case DefaultQtyMode.Addition: { CurrentQtyMode = DefaultQtyMode.Substruction; break; }
                case DefaultQtyMode.Substruction: { CurrentQtyMode = DefaultQtyMode.Addition; break; }
                case DefaultQtyMode.ContinuousSubstruction: { CurrentQtyMode = DefaultQtyMode.Addition; break; }
                case DefaultQtyMode.FastAddition: { CurrentQtyMode = DefaultQtyMode.Substruction; break; }
            }
        }

        /// <summary> Быстрая смена режима ввода количества. </summary>
        private void ChangeQtyModeQuick()
        {
            // The quick press cycles inside a family: Replace to FastAddition to Addition and back
            // to Replace, while the two subtraction modes swap with each other.
            switch (CurrentQtyMode)
            {
                case DefaultQtyMode.Replace: { CurrentQtyMode = DefaultQtyMode.FastAddition; break; }
                case DefaultQtyMode.Addition: { CurrentQtyMode = DefaultQtyMode.Replace; break; }
                case DefaultQtyMode.Substruction: { CurrentQtyMode = DefaultQtyMode.ContinuousSubstruction; break; }
                case DefaultQtyMode.ContinuousSubstruction: { CurrentQtyMode = DefaultQtyMode.Substruction; break; }
                case DefaultQtyMode.FastAddition: { CurrentQtyMode = DefaultQtyMode.Addition; break; }
            }
        }

        /// <summary> Очистка объекта Товар в накладной. </summary>
        private void ClearOutgoItem()
        {
            // Resets both the presenter's item and the view, restores the multiplier to 1, and
            // returns focus to the barcode field for the next entry.
            _outgoItem = null;
            _currentView.SetItem(_outgoItem);
            _currentView.SetMultiplier(1);
            _currentView.ClearView();
            _currentView.FocusOnBarcode();
        }

        /// <summary> Создание объекта Товар в накладной. </summary>
        private OutgoItem CreateOutgoItem(BarcodeData barcode)
        {
            // Tries the barcode kinds in turn: a reference-book barcode first, then a weight
            // barcode, then a plain external code. The external-code attempt runs only when manual
            // external-code input is allowed.
            if (barcode == null) { return null; }
            OutgoItem outgoItem = CreateOutgoItem(barcode as SpravBarcodeData);
            if (outgoItem != null) { return outgoItem; }
            outgoItem = CreateOutgoItem(barcode as WeightBarcodeData);
            if (outgoItem != null) { return outgoItem; }
            if (Settings.AllowOutgoManualInputExtCode == false) { return null; }
            return CreateOutgoItem(barcode as ExtCodeBarcodeData);
        }

        /// <summary> Создание объекта Товар в накладной. </summary>
        private OutgoItem CreateOutgoItem(SpravBarcodeData barcode)
        {
            if (barcode == null) { return null; }
            // The assortment is looked up by the id carried in the barcode. An unknown id gives
            // null, so CreateOutgoItem(BarcodeData) goes on to the next kind.
            Assortment assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
            if (assortment == null) { return null; }
            return _context.Outgo.CreateOutgoItem(assortment);
        }

        /// <summary> Создание объекта Товар в накладной. </summary>
        private OutgoItem CreateOutgoItem(WeightBarcodeData barcode)
        {
            if (barcode == null) { return null; }
            // A weight barcode is resolved through its external code by treating it as
            // ExtCodeBarcodeData. This happens before the AllowOutgoManualInputExtCode check, so
            // that setting does not block weight barcodes.
            return CreateOutgoItem((ExtCodeBarcodeData)barcode);
        }

        /// <summary> Создание объекта Товар в накладной. </summary>
        private OutgoItem CreateOutgoItem(ExtCodeBarcodeData barcode)
        {
            if (barcode == null) { return null; }
            Assortment assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
            if (assortment == null) { return null; }
            // The invoice creates the new line in memory only. It is persisted and added to
            // OutgoItems later, in SaveItem.
            return _context.Outgo.CreateOutgoItem(assortment);
        }

        /// <summary> Отсоединение/деактивация состояния окна. </summary>
        /// <param name="viewState">Состояние отображения окна. Значения: Modal, Page, ChildPageView или null.</param>
        public override void Deactivate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            // The context and item are dropped, so any view event that arrives before the next
            // Activate will hit a null _context. The barcode helper and quantity mode are kept
            // until Activate replaces them.
            _currentView.ClearView();
            _context = null;
            _outgoItem = null;
        }

        /// <summary> Перемещение назад по истории окон. </summary>
        private void MoveBack()
        {
            // Navigates with the command chosen in Activate: ViewFrom after a scan page, ViewHome
            // otherwise.
            MoveNext(BackCommand);
        }

        /// <summary> Событие, генерируемое при считывании данных штрих-кода. </summary>
        /// <param name="e">Данные о сканированном штрих-коде.</param>
        protected override void OnScanEvent(ScanArgs e)
        {
            // Empty scans are ignored. A scan copies its text into the barcode field and passes an
            // entry time of 0 to SelectOutgoItem, unlike typed input, which passes the measured
            // duration.
            if (string.IsNullOrEmpty(e.ScanData.Text) == false)
            {
                _currentView.Barcode = e.ScanData.Text;
                SelectOutgoItem(e.ScanData.Text, 0);
            }
        }

        /// <summary> Сохранение объекта Товар в накладной. </summary>
        /// <returns>true - успешное сохранение. false - произошла какая-либо ошибка.</returns>
        private bool SaveItem()
        {
            // Checks run in this order: a selected item, then numeric quantity and multiplier,
            // then the product, then a positive total, then ValidateSave. Each failure shows a
            // message, moves focus, and stores nothing.
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                _currentView.FocusOnBarcode();
                return false;
            }
            decimal? userQty = _currentView.Qty;
            decimal? userMultiplier = _currentView.Multiplier;
            // A null from the view means the field text could not be read as a number.
            if (userQty == null) { DialogPresenter.ShowInfoMessage("В поле количества указано не число."); _currentView.FocusOnQty(); return false; }
            if (userMultiplier == null) { DialogPresenter.ShowInfoMessage("В поле мультипликатора указано не число."); _currentView.FocusOnQty(); return false; }
            decimal totalQty;
            // decimal multiplication throws OverflowException when the product is out of range, so
            // the failure is reported instead of breaking the event handler.
            try { totalQty = userQty.Value * userMultiplier.Value; }
            catch (Exception exception)
            {
                Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", userQty.Value, userMultiplier.Value), exception);
                DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.", userQty.Value, userMultiplier.Value), exception);
                _currentView.FocusOnQty();
                return false;
            }
            // Only a positive total passes, so every subtraction mode below always subtracts a
            // positive amount.
            if (totalQty <= 0) { DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше нуля."); _currentView.FocusOnQty(); return false; }
            if (ValidateSave(userQty.Value, userMultiplier.Value, totalQty) == false) { _currentView.FocusOnQty(); return false; }
            
            // И так, данные корректны и готовы к сохранению.
            if (_outgoItem.QtyFact == null) { _outgoItem.QtyFact = 0; }
            // Null is normalized to 0 first, so none of the arithmetic below can yield null.
            switch (CurrentQtyMode)
            {
                // В режиме "Замена".
                case DefaultQtyMode.Replace: { _outgoItem.QtyFact = totalQty; break; }
                
                // В режиме "Добавление".
                case DefaultQtyMode.Addition: { _outgoItem.QtyFact = _outgoItem.QtyFact + totalQty; break; }
                
                // В режиме "Вычитание по одному"/"Вычитание постоянно".
                case DefaultQtyMode.Substruction:
                case DefaultQtyMode.ContinuousSubstruction:
                {
                    // A result below zero is clamped to 0. For example, a stored 5 minus 3 gives
                    // 2, but 5 minus 7 gives 0, matching what GetResultQtyFact predicts during
                    // validation.
                    decimal? newValue = _outgoItem.QtyFact - totalQty;
                    if (newValue >= 0 || newValue == null) { _outgoItem.QtyFact = _outgoItem.QtyFact - totalQty; }
                    else { _outgoItem.QtyFact = 0; }
                    break;
                }
                
                // В режиме "Быстрое добавление".
                case DefaultQtyMode.FastAddition: { _outgoItem.QtyFact = _outgoItem.QtyFact + totalQty; break; }
            }

            // A line that already has a key is updated. A new line is inserted and also appended
            // to the in-memory OutgoItems, so later FindItem lookups and the total shown by
            // SetOutgoItem see it.
            if (_outgoItem.Key != null) { OutgoDataSource.UpdateOutgoItem(_outgoItem); }
            else
            {
                OutgoDataSource.CreateOutgoItem(_outgoItem);
                _context.Outgo.OutgoItems.Add(_outgoItem);
            }

            // Plain Substruction applies to one save only and then falls back to Addition.
            // ContinuousSubstruction stays active until it is changed.
            if (CurrentQtyMode == DefaultQtyMode.Substruction) { CurrentQtyMode = DefaultQtyMode.Addition; }
            return true;
        }

        /// <summary> Поиск и выбор объекта Товар в накладной. </summary>
        /// <param name="barcodeText">Штрих-код.</param>
        /// <param name="enterPeriodTotalMilliseconds">Суммарное количество миллисекунд, которое заняло ручной ввод штрих-кода.</param>
        /// <returns>true - успешный поиск/выбор. false - ничего не выбрано.</returns>
        private bool SelectOutgoItem(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                // In FastAddition the line still on screen is saved when the next barcode arrives,
                // using the quantity the view holds. If that save fails, the new barcode is
                // discarded so the pending entry is not lost.
                if (_currentQtyMode == DefaultQtyMode.FastAddition && _outgoItem != null && SaveItem() == false)
                {
                    DialogPresenter.ShowErrorMessage("Не удалось сохранить предыдущий введённый товар. Новые прочитанные данные проигнорированы.");
                    return false;
                }

                OutgoItem outgoItem = null;
                bool isDisallowedManualBarcode;
                BarcodeData barcode;
                using (new WaitCursor())
                {
                    // The helper receives a lookup delegate scoped to this invoice's key. The
                    // lookup, the permission check and the search all run under a wait cursor.
                    barcode = _barcodeHelper.FindBarcode(barcodeText, (str) => OutgoDataSource.GetBarcode(_context.Outgo.Key.GetLongValue(), str));
                    // Settings decide from the barcode and the typing duration whether manual
                    // entry is refused. When it is refused, no search is made.
                    isDisallowedManualBarcode = Settings.IsDisallowedOutgoManualBarcode(barcode, enterPeriodTotalMilliseconds);
                    if (isDisallowedManualBarcode == false)
                    {
                        // Lines already in the invoice are searched first. A new line is created
                        // only if none matches and the invoice allows adding goods.
                        outgoItem = _context.Outgo.FindItem(barcode, Settings.AllowOutgoManualInputExtCode);
                        if (outgoItem == null && CanAddAssortments()) { outgoItem = CreateOutgoItem(barcode); }
                    }
                }

                // A barcode that resolved only to an external code is rejected when manual
                // external-code input is off, even if a line was found for it.
                if (barcode.IsOnlyExtCodeData() && Settings.AllowOutgoManualInputExtCode == false)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearOutgoItem();
                    return false;
                }
                if (isDisallowedManualBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
                    ClearOutgoItem();
                    return false;
                }
                // A missing line is reported differently depending on whether adding goods is
                // allowed, and in both cases the screen is cleared.
                if (outgoItem == null && CanAddAssortments() == false)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в этой накладной, а добавление других товаров в эту накладную запрещено.", barcode.Barcode));
                    ClearOutgoItem();
                    return false;
                }
                if (outgoItem == null && CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Не удалось найти товар по ШК '{0}'.", barcode.Barcode));
                    ClearOutgoItem();
                    return false;
                }

                // Выбор/поиск завершён успешно.
                SetOutgoItem(barcode, outgoItem);
                return true;
            }
            catch(Exception exception)
            {
                // Any exception in lookup or in the fast-add save is logged and shown generically,
                // and the current item is cleared.
                Log.Error("Ошибка поиска товара.", exception);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearOutgoItem();
                return false;
            }
        }

        /// <summary> Установка фокуса ввода. </summary>
        public override void SetFocus()
        {
            // Runs the focus action chosen in Activate. Before the first activation nothing
            // happens.
            if (_onFocus != null) { _onFocus(); }
        }

        /// <summary> Вывод объекта Товар в накладной. </summary>
        private void SetOutgoItem(BarcodeData barcode, OutgoItem item)
        {
            _outgoItem = item;
            // A null item is handled by clearing the page instead of showing an empty line.
            if (_outgoItem == null) { ClearOutgoItem(); return; }

            // По умолчанию количество и коэффициент берутся из штрих-кода.
            decimal qty = 1;
            // The multiplier always comes from the barcode, and the quantity defaults to 1. For a
            // weight or supplier barcode, the quantity is the weight it carries: a weight of 1.25
            // with multiplier 1 shows a summary of 1.25.
            decimal multiplier = barcode.Multiplier;
            
            // Если штрих-код весовой.
            if (barcode is WeightBarcodeData) { qty = ((WeightBarcodeData)barcode).Weight; }

            // Если штрих-код товара поставщика.
            if (barcode is SupplierBarcodeData) { qty = ((SupplierBarcodeData)barcode).Weight; }

            // Количество уже введённого товара.
            decimal totalQty = _context.Outgo.OutgoItems
                .Where(obj => obj.Key == _outgoItem.Key && obj.QtyFact != null)
                .Sum((OutgoItem obj) => { return obj.QtyFact ?? 0; });
            // The total already entered is the sum of actual quantities of invoice lines that
            // share this item's key. Unset quantities count as 0.
            _currentView.SetItem(_outgoItem);
            // QtyChanged is muted only while the quantity is written, and the finally block
            // restores it even if the view throws. The summary is then set directly from the
            // barcode values.
            _ignoreQtyChanged = true;
            try { _currentView.SetQty(qty); }
            finally { _ignoreQtyChanged = false; }
            _currentView.SetMultiplier(multiplier);
            _currentView.SetSummQty(qty * multiplier);
            _currentView.SetTotalQty(totalQty);

            // In FastAddition, focus stays on the barcode field, so the next scan saves this line
            // via SelectOutgoItem without the user pressing save.
            if (CurrentQtyMode == DefaultQtyMode.FastAddition) { _currentView.FocusOnBarcode(); }
            else _currentView.FocusOnQty();
        }

        /// <summary> Признак того, что страница использует сканер. </summary>
        public override bool UsesScanner() { return true; }

        /// <summary> Предварительная валидация сохраняемых данных . </summary>
        private bool ValidateSave(decimal qty, decimal multiplier, decimal totalQty)
        {
            // The limit check runs only when the configured maximum is above zero, and only in the
            // replacing and adding modes. Subtraction is never limited here.
            if (_outgoItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }

            // Проверка на ограничение: максимально разрешённое к вводу количество в накладной должно быть больше нуля.
            if (Settings.MaximimQuantityForOutgoing > 0)
            {
                switch (CurrentQtyMode)
                {
                    // В режиме "Замена".
                    case DefaultQtyMode.Replace:
                    {
                        // In Replace, the new total alone is compared with the maximum. For
                        // example, with a maximum of 100, 12 times 10 is rejected.
                        if (totalQty > Settings.MaximimQuantityForOutgoing)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} больше максимально разрешённого к вводу {2}. Введите корректное значение.",
                                qty, multiplier, Settings.MaximimQuantityForOutgoing), "Нарушение ограничения");
                            return false;
                        }
                        break;
                    }

                    // В режиме "Добавление"/"Быстрое добавление".
                    case DefaultQtyMode.Addition:
                    case DefaultQtyMode.FastAddition:
                    {
                        // In the adding modes, the stored quantity plus the new total is compared.
                        // With a maximum of 100, a stored 90 plus 15 gives 105 and is rejected.
                        if (((_outgoItem.QtyFact == null ? 0 : _outgoItem.QtyFact) + totalQty) > Settings.MaximimQuantityForOutgoing)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} в сумме с уже имеющимся количеством {2} больше максимально разрешённого к вводу {3}. Введите корректное значение.",
                                qty, multiplier, _outgoItem.QtyFact, Settings.MaximimQuantityForOutgoing), "Нарушение ограничения");
                            return false;
                        }
                        break;
                    }
                }
            }

            // Параметры контроля количества для штучного товара.
            if (_outgoItem.IsCountable)
            {
                // Countable and weight goods use separate settings. Alert only warns and lets the
                // save go on, and Deny shows an error and stops the save. Any other setting value
                // skips the check.
                switch (Settings.QuantityControlCountable)
                {
                    // Проверка превышения введённого количества в сравнении с ожидаемым и вывод предупреждающего сообщения.
                    // Кроме этого форма будет разрешать дальнейший ввод.
                    case SettingsObject.OnOffmodes.AlertExceedingQtyNeed:
                    {
                        // The comparison uses the quantity the line would have after saving in the
                        // current mode, and only when an expected quantity is set.
                        if (_outgoItem.QtyNeed != null && GetResultQtyFact(totalQty) > _outgoItem.QtyNeed)
                        {
                            DialogPresenter.ShowWarnMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                qty, multiplier, _outgoItem.QtyNeed), "Нарушение ограничения");
                        }
                        break;
                    }
                    
                    // Проверка превышения введённого количества в сравнении с ожидаемым и вывод сообщения об ошибке.
                    // При этом предупреждении дальнейший ввод запрещается.
                    case SettingsObject.OnOffmodes.DenyExceedingQtyNeed:
                    {
                        if (_outgoItem.QtyNeed != null && GetResultQtyFact(totalQty) > _outgoItem.QtyNeed)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                qty, multiplier, _outgoItem.QtyNeed), "Нарушение ограничения");
                            return false;
                        }
                        break;
                    }
                }
            }

            // Параметры контроля количества для весового товара.
            if (_outgoItem.IsCountable == false)
            {
                // Same rules as for countable goods, but driven by the weight-goods setting.
                switch (Settings.QuantityControlWeight)
                {
                    // Проверка превышения введённого количества в сравнении с ожидаемым и вывод предупреждающего сообщения.
                    // Кроме этого форма будет разрешать дальнейший ввод.
                    case SettingsObject.OnOffmodes.AlertExceedingQtyNeed:
                    {
                        // A warning here does not stop the save, and ValidateSave still returns
                        // true.
                        if (_outgoItem.QtyNeed != null && GetResultQtyFact(totalQty) > _outgoItem.QtyNeed)
                        {
                            DialogPresenter.ShowWarnMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                qty, multiplier, _outgoItem.QtyNeed), "Нарушение ограничения");
                        }
                        break;
                    }
                    
                    // Проверка превышения введённого количества в сравнении с ожидаемым и вывод сообщения об ошибке.
                    // При этом предупреждении дальнейший ввод запрещается.
                    case SettingsObject.OnOffmodes.DenyExceedingQtyNeed:
                    {
                        // Returning false here makes SaveItem keep the line unchanged and focus
                        // the quantity.
                        if (_outgoItem.QtyNeed != null && GetResultQtyFact(totalQty) > _outgoItem.QtyNeed)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format(
                                "Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
                                qty, multiplier, _outgoItem.QtyNeed), "Нарушение ограничения");
                            return false;
                        }
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary> Итоговое количество товара после сохранения в текущем режиме ввода. </summary>
        private decimal GetResultQtyFact(decimal totalQty)
        {
            // Predicts the stored quantity after the save, mirroring SaveItem. Replace gives the
            // new total. Both subtraction modes clamp at zero: 8 minus 10 gives 0. Every other
            // mode adds: 8 plus 10 gives 18.
            decimal fact = _outgoItem.QtyFact ?? 0;
            switch (CurrentQtyMode)
            {
                case DefaultQtyMode.Replace: return totalQty;
                case DefaultQtyMode.Substruction:
                case DefaultQtyMode.ContinuousSubstruction: return Math.Max(fact - totalQty, 0);
                default: return fact + totalQty;
            }
        }

        /// <summary> Режим ввода количества. </summary>
        private DefaultQtyMode _currentQtyMode;
        
        /// <summary> Представитель. </summary>
        private readonly IPageOutgoItemView _currentView;
        
        /// <summary> Контекст состояния. </summary>
        private OutgoContext _context;
        
        /// <summary> Установка фокуса. </summary>
        private Action _onFocus;
        
        /// <summary> Игнорировать обработчик события изменения количества товара в накладной. </summary>
        private bool _ignoreQtyChanged;
        
        /// <summary> Объект Товар в накладной. </summary>
        private OutgoItem _outgoItem;
		
        /// <summary> Хелпер для работы с баркодами. </summary>
        private OutgoBarcodeHelper _barcodeHelper;
    }
}
