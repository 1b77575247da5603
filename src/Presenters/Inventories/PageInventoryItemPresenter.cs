/*
 * Drives the screen for entering goods into an inventory count. Activate loads the inventory
 * context and any preselected item from State, then waits for a scanned or typed barcode. A
 * barcode resolves to an existing inventory line or, if the inventory allows it, to a new line
 * built from the assortment directory. Saving multiplies quantity by multiplier, validates the
 * product and applies it to QtyFact according to the current quantity mode. It then stores the
 * line and clears the screen for the next barcode. View events are bound once in the constructor,
 * while the context is rebuilt on every Activate.
 */
using System;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Presenters.Inventories
{
    using ViewStates = ObmeMex.Ui.Logic.ViewStates;
    public class PageInventoryItemPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryItemPresenter));

        private readonly IPageInventoryItemView _currentView;

        /// <summary>
        /// This is set while the presenter writes the quantity itself, so the QtyChanged handler
        /// does not recompute the total midway through an update.
        /// </summary>
        private bool _ignoreQtyChanged;

        private Domain.Settings.SettingsObject.DefaultQtyMode _currentQtyMode;

        private InventoryItem _inventoryItem;

        private InventoryContext _context;

        /// <summary>
        /// Activate chooses this focus action and SetFocus runs it. It targets the barcode field
        /// normally, and the quantity field when the screen returns from the commit view with an
        /// item.
        /// </summary>
        private Action _onFocus;

        /// <summary>
        /// A new helper is created for the context's division on each Activate.
        /// </summary>
        private InventoryBarcodeHelper _barcodeHelper;

        #region Commands

        public ViewStates.Command BackCommand { get; private set; }

        #endregion

        #region Props

        /// <summary>
        /// The setter also switches the view into the matching mode. Assign through this property
        /// rather than the field so the view stays in step.
        /// </summary>
        public Domain.Settings.SettingsObject.DefaultQtyMode CurrentQtyMode
        {
            get
            {
                return _currentQtyMode;
            }
            private set
            {
                _currentQtyMode = value;
                switch (_currentQtyMode)
                {
                    case Domain.Settings.SettingsObject.DefaultQtyMode.Replace:
                        _currentView.SetReplaceMode();
                        break;
                    case Domain.Settings.SettingsObject.DefaultQtyMode.Addition:
                        _currentView.SetAdditionMode();
                        break;
                    case Domain.Settings.SettingsObject.DefaultQtyMode.Substruction:
                        _currentView.SetSubstructionMode();
                        break;
                    case Domain.Settings.SettingsObject.DefaultQtyMode.ContinuousSubstruction:
                        _currentView.SetContinuousSubstructionMode();
                        break;
                }
            }
        }

        /// <summary>
        /// The data source is resolved from the container on every access for the current division.
        /// It is usable only between Activate and Deactivate, because _context is null at other
        /// times.
        /// </summary>
        private IInventoryDataSource InventoryDataSource
        {
            get
            {
                return Container.ResolveInventoryDataSource(_context.Division);
            }
        }

        public override string PageTitle
        {
            get
            {
                return "Ввод товаров";
            }
        }

        private ISpravDataSource SpravDataSource
        {
            get
            {
                return Container.ResolveSpravDataSource(_context.Division);
            }
        }

        public override ViewStates.ViewState ViewState
        {
            get
            {
                return ViewStates.ViewState.InventoryItem;
            }
        }

        #endregion

        #region Handlers
        #endregion

        #region Ctor
        /// <summary>
        /// View events are bound here once, so repeated Activate calls do not add duplicate
        /// handlers.
        /// </summary>
        public PageInventoryItemPresenter(IPageInventoryItemView currentView) : base(currentView)
        {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }
            _currentView = currentView;
            BindViewEvents();
        }

        #endregion

        #region Methods

        public override void Activate(ViewStates.ViewState viewState)
        {
            bool viewComeBack = false;
            // The back target depends on which screen opened this one. Unknown callers go back to
            // item search.
            switch (viewState)
            {
                case ViewStates.ViewState.InventoryItemSearch:
                    BackCommand = ViewStates.Command.InventoryItemSearchBack;
                    break;
                case ViewStates.ViewState.InventoryViewCommit:
                    {
                        viewComeBack = true;
                        BackCommand = ViewStates.Command.InventoryViewCommitBack;
                    }
                    break;
                default:
                    BackCommand = ViewStates.Command.InventoryItemSearchBack;
                    break;
            }
            // If building the context or the barcode helper throws, the error is logged and shown,
            // and the screen navigates back. Nothing below runs in that case.
            try
            {
                _context = InventoryContext.Create(State);
                _barcodeHelper = new InventoryBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            // The item may be absent, in which case the view shows an empty item.
            _inventoryItem = State.GetOrDefault<InventoryItem>("InventoryItem", null);
            _currentView.ClearView();
            // Each activation resets the mode to the configured default and drops any mode chosen
            // earlier.
            CurrentQtyMode = Settings.InventoryDefaultQtyMode;
            _currentView.SetItem(_inventoryItem);
            // When returning from the commit view with an item, editing continues: the stored
            // QtyFact is shown, or 0 when it is null, and focus goes to quantity. Every other case
            // starts at the barcode field.
            if (!viewComeBack || _inventoryItem == null)
            {
                _onFocus = () => _currentView.FocusOnBarcode();
            }
            else
            {
                _currentView.SetQty(_inventoryItem.QtyFact ?? 0);
                _onFocus = () => _currentView.FocusOnQty();
            }
            _currentView.SetMultiplier(1);

            // Any price display setting other than Show or Hide leaves the view's price visibility
            // unchanged.
            if (Settings.PriceDisplayInventory == Domain.Settings.SettingsObject.PriceDisplayModesWithNoEdit.Show)
            {
                _currentView.SetPriceVisible();
            }

            if (Settings.PriceDisplayInventory == Domain.Settings.SettingsObject.PriceDisplayModesWithNoEdit.Hide)
            {
                _currentView.SetPriceNotVisible();
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.NextEvent += (s, e) => SaveItem();
            // Handled reports whether an item was selected. The entry period in milliseconds is
            // handed to the settings check that can reject hand-typed barcodes.
            _currentView.BarcodeEntered += (s, e) => e.Handled = SelectInventoryItem(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds);
            _currentView.ChangeQuantityModeEvent += (s, e) => ChangeQtyModeQuick();
            _currentView.ChangeQuantityModeLongEvent += (s, e) => ChangeQtyModeLong();
            // Keeps the total equal to Qty times Multiplier, for example 3 × 12 = 36. If either
            // field is not a number, the total shows 0.
            _currentView.QtyChanged += (s, e) =>
                {
                    if (_ignoreQtyChanged)
                    {
                        return;
                    }
                    if (!_currentView.Qty.HasValue)
                    {
                        _currentView.SetSummQty(0);
                        return;
                    }
                    if (!_currentView.Multiplier.HasValue)
                    {
                        _currentView.SetSummQty(0);
                        return;
                    }
                    _currentView.SetSummQty((_currentView.Qty * _currentView.Multiplier).Value);
                };
        }

        private bool CanAddAssortments()
        {
            return _context.Inventory.CanAddAssortments;
        }

        public override bool CanScan()
        {
            return true;
        }

        /// <summary>
        /// The long action switches between the adding and subtracting groups. Replace or Addition
        /// becomes Substruction, and either subtraction mode becomes Addition.
        /// </summary>
        private void ChangeQtyModeLong()
        {
            switch (CurrentQtyMode)
            {
                case Domain.Settings.SettingsObject.DefaultQtyMode.Replace:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Substruction;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.Addition:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Substruction;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.Substruction:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Addition;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.ContinuousSubstruction:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Addition;
                    break;
            }
        }

        /// <summary>
        /// The quick action toggles within a group: Replace and Addition swap with each other, and
        /// Substruction and ContinuousSubstruction swap with each other.
        /// </summary>
        private void ChangeQtyModeQuick()
        {
            switch (CurrentQtyMode)
            {
                case Domain.Settings.SettingsObject.DefaultQtyMode.Replace:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Addition;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.Addition:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Replace;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.Substruction:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.ContinuousSubstruction;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.ContinuousSubstruction:
                    CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Substruction;
                    break;
            }
        }

        /// <summary>
        /// Resets the screen for the next barcode: no item, multiplier 1, cleared fields and focus
        /// on the barcode.
        /// </summary>
        private void ClearInventoryItem()
        {
            _inventoryItem = null;
            _currentView.SetItem(_inventoryItem);
            _currentView.SetMultiplier(1);
            _currentView.ClearView();
            _currentView.FocusOnBarcode();
        }

        /// <summary>
        /// Tries the barcode as each concrete type in turn. Every overload returns null on a type
        /// mismatch. Weight barcodes are tried before the external-code check, so they are looked
        /// up even when manual external-code input is off. The result is null when no assortment
        /// matches.
        /// </summary>
        private InventoryItem CreateInventoryItem(Domain.BarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }
            InventoryItem result = CreateInventoryItem(barcode as SpravBarcodeData);
            if (result != null)
            {
                return result;
            }
            result = CreateInventoryItem(barcode as WeightBarcodeData);
            if (result != null)
            {
                return result;
            }
            if (!Settings.AllowInventoryManualInputExtCode)
            {
                return null;
            }
            return CreateInventoryItem(barcode as ExtCodeBarcodeData);
        }

        private InventoryItem CreateInventoryItem(SpravBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }
            // A directory hit yields a new line built by the inventory. Its Key is what SaveItem
            // checks to decide between create and update.
            Assortment assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
            if (assortment == null)
            {
                return null;
            }
            return _context.Inventory.CreateInventoryItem(assortment);
        }

        private InventoryItem CreateInventoryItem(WeightBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }
            // A weight barcode is looked up by its external code through the ExtCodeBarcodeData
            // overload.
            return CreateInventoryItem((ExtCodeBarcodeData)barcode);
        }

        private InventoryItem CreateInventoryItem(ExtCodeBarcodeData barcode)
        {
            if (barcode == null)
            {
                return null;
            }
            Assortment assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
            if (assortment == null)
            {
                return null;
            }
            return _context.Inventory.CreateInventoryItem(assortment);
        }

        /// <summary>
        /// Drops the context and the item so the next Activate reloads them from State.
        /// </summary>
        public override void Deactivate( ViewStates.ViewState viewState)
        {
            _currentView.ClearView();
            _context = null;
            _inventoryItem = null;
        }

        /// <summary>
        /// Removes the selected item from State, so a later Activate or the previous screen does
        /// not pick it up again.
        /// </summary>
        private void MoveBack()
        {
            State.Remove("InventoryItem");
            MoveNext(BackCommand);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            // Empty scans are ignored. Scanner input is shown in the barcode field and looked up
            // with an entry period of 0.
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                _currentView.Barcode = e.ScanData.Text;
                SelectInventoryItem(e.ScanData.Text, 0);
            }
        }

        /// <summary>
        /// Validates the entered quantity, applies it to the selected line according to the mode,
        /// stores the line and clears the screen. Each failed check shows a message, moves focus to
        /// the relevant field and saves nothing.
        /// </summary>
        private void SaveItem()
        {
            if (_inventoryItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                _currentView.FocusOnBarcode();
                return;
            }
            decimal? qty = _currentView.Qty;
            decimal? multiplier = _currentView.Multiplier;
            if (qty == null)
            {
                DialogPresenter.ShowInfoMessage("В поле количества указано не число.");
                _currentView.FocusOnQty();
                return;
            }
            if (multiplier == null)
            {
                DialogPresenter.ShowInfoMessage("В поле мультипликатора указано не число.");
                _currentView.FocusOnQty();
                return;
            }
            decimal totalQty;
            // Multiplying decimals can overflow and throw. The failure is logged and shown instead
            // of escaping the event handler.
            try
            {
                totalQty = qty.Value * multiplier.Value;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
                DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
                _currentView.FocusOnQty();
                return;
            }
            // Totals of zero or less are rejected before any mode is applied, so the amount used
            // in subtraction is always positive.
            if (totalQty <= 0)
            {
                DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше нуля.");
                _currentView.FocusOnQty();
                return;
            }
            if (!ValidateSave(qty.Value, multiplier.Value, totalQty))
            {
                _currentView.FocusOnQty();
                return;
            }

            // QtyFact is set to 0 first, so the += and -= below act on a number instead of
            // producing null.
            if (_inventoryItem.QtyFact == null)
            {
                _inventoryItem.QtyFact = 0;
            }
            switch (CurrentQtyMode)
            {
                case Domain.Settings.SettingsObject.DefaultQtyMode.Replace:
                    _inventoryItem.QtyFact = totalQty;
                    break;
                case Domain.Settings.SettingsObject.DefaultQtyMode.Addition:
                    _inventoryItem.QtyFact += totalQty;
                    break;
                // Subtraction stops at zero. For example, QtyFact 5 minus a total of 8 gives 0,
                // not -3.
                case Domain.Settings.SettingsObject.DefaultQtyMode.Substruction:
                case Domain.Settings.SettingsObject.DefaultQtyMode.ContinuousSubstruction:
                    decimal? qtyres = _inventoryItem.QtyFact - totalQty;
                    if (qtyres >= 0 || qtyres == null)
                    {
                        _inventoryItem.QtyFact -= totalQty;
                    }
                    else
                    {
                        _inventoryItem.QtyFact = 0;
                    }
                    break;
            }
            // A line with a Key already exists in storage and is updated. A new line is created in
            // storage and also appended to the inventory's item list.
            if (_inventoryItem.Key != null)
            {
                InventoryDataSource.UpdateInventoryItem(_inventoryItem);
            }
            else
            {
                InventoryDataSource.CreateInventoryItem(_inventoryItem);
                _context.Inventory.InventoryItems.Add(_inventoryItem);
            }
            // Plain Substruction applies to one save only and then falls back to Addition.
            // ContinuousSubstruction stays until the user changes it.
            if (CurrentQtyMode == Domain.Settings.SettingsObject.DefaultQtyMode.Substruction)
            {
                CurrentQtyMode = Domain.Settings.SettingsObject.DefaultQtyMode.Addition;
            }
            ClearInventoryItem();
        }

        /// <summary>
        /// Resolves barcode text to an item and shows it, returning true only when an item was set.
        /// The lookup runs under a wait cursor. The checks after it pick the outcome in this order:
        /// an external-code-only barcode while manual external codes are off, then a disallowed
        /// manual barcode, then no item while additions are forbidden, then no item found.
        /// </summary>
        private bool SelectInventoryItem(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                bool isDisallowedInventoryManualBarcode;
                InventoryItem item = null;
                BarcodeData barcode;
                using (new WaitCursor())
                {
                    // The helper receives a callback that asks the data source for the barcode
                    // within this inventory, identified by its key.
                    barcode = _barcodeHelper.FindBarcode(barcodeText, str => InventoryDataSource.GetBarcode(_context.Inventory.Key.GetLongValue(), str));
                    isDisallowedInventoryManualBarcode = Settings.IsDisallowedInventoryManualBarcode(barcode, enterPeriodTotalMilliseconds);
                    if (!isDisallowedInventoryManualBarcode)
                    {
                        item = _context.Inventory.FindItem(barcode, Settings.AllowInventoryManualInputExtCode);
                        // A new line is built from the directory only when no existing line
                        // matches and the inventory allows new assortments.
                        if (item == null && CanAddAssortments())
                        {
                            item = CreateInventoryItem(barcode);
                        }
                    }
                }
                if (barcode.IsOnlyExtCodeData() && !Settings.AllowInventoryManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearInventoryItem();
                    return false;
                }
                if (isDisallowedInventoryManualBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
                    ClearInventoryItem();
                    return false;
                }
                if (item == null && !CanAddAssortments())
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в этой описи, а добавление других товаров в эту опись запрещено.", barcode.Barcode));
                    ClearInventoryItem();
                    return false;
                }
                if (item != null || !CanAddAssortments())
                {
                    SetInventoryItem(barcode, item);
                    return true;
                }
                DialogPresenter.ShowInfoMessage(string.Format("Не удалось найти товар по ШК '{0}'.", barcode.Barcode));
                ClearInventoryItem();
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearInventoryItem();
                return false;
            }
        }

        public override void SetFocus()
        {
            if (_onFocus != null)
            {
                _onFocus();
            }
        }

        /// <summary>
        /// Shows the chosen item with a suggested quantity. That quantity is 1, or the weight
        /// carried by a weight or supplier barcode, and the multiplier comes from the barcode. For
        /// example, a weight of 0.75 with multiplier 2 shows quantity 0.75 and total 1.5.
        /// </summary>
        private void SetInventoryItem(BarcodeData barcode, InventoryItem item)
        {
            _inventoryItem = item;
            if (_inventoryItem == null)
            {
                ClearInventoryItem();
                return;
            }

            decimal defaultqty = 1;
            decimal multiplier = barcode.Multiplier;
            
            var wbarcode = barcode as WeightBarcodeData;
            if (wbarcode != null)
            {
                defaultqty = wbarcode.Weight;
            }

            var sbarcode = barcode as SupplierBarcodeData;
            if (sbarcode != null)
            {
                defaultqty = sbarcode.Weight;
            }

            _currentView.SetItem(_inventoryItem);
            // QtyChanged is suppressed while the quantity is written, and the flag is restored
            // even if SetQty throws. The total is then written directly from the same two values.
            _ignoreQtyChanged = true;
            try
            {
                _currentView.SetQty(defaultqty);
            }
            finally
            {
                _ignoreQtyChanged = false;
            }
            _currentView.SetMultiplier(multiplier);
            _currentView.SetSummQty(defaultqty * multiplier);
            _currentView.FocusOnQty();
        }

        public override bool UsesScanner()
        {
            return true;
        }

        /// <summary>
        /// A maximum of 0 or less disables the limit. Replace checks the new total alone, and
        /// Addition checks the existing amount plus the new one: QtyFact 90 plus 15 against a
        /// maximum of 100 fails. Subtraction modes are not checked against the maximum.
        /// </summary>
        private bool ValidateSave(decimal qty, decimal multiplier, decimal totalQty)
        {
            if (_inventoryItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }
            if (Settings.MaximumQuantityForInventory > 0)
            {
                switch (CurrentQtyMode)
                {
                    case Domain.Settings.SettingsObject.DefaultQtyMode.Replace:
                        if (totalQty > Settings.MaximumQuantityForInventory)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} больше максимально разрешённого к вводу {2}. Введите корректное значение.", qty, multiplier, Settings.MaximumQuantityForInventory), "Нарушение ограничения");
                            return false;
                        }
                        break;
                    case Domain.Settings.SettingsObject.DefaultQtyMode.Addition:
                        if ((_inventoryItem.QtyFact ?? 0) + totalQty > Settings.MaximumQuantityForInventory)
                        {
                            DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} в сумме с уже имеющимся количеством {2} больше максимально разрешённого к вводу {3}. Введите корректное значение.", qty, multiplier, _inventoryItem.QtyFact, Settings.MaximumQuantityForInventory), "Нарушение ограничения");
                            return false;
                        }
                        break;
                }
            }
            // The item must also belong to a product group allowed for this inventory in the
            // current division.
            if (!_context.Inventory.IsConformToGroups(_inventoryItem, _context.Division))
            {
                DialogPresenter.ShowErrorMessage(string.Format("Введённый товар '{0}' не принадлежит ни одной группе товаров, разрешённых для ввода в этой описи.", _inventoryItem.AssortmentName), "Нарушение ограничения");
                return false;
            }

            return true;
        }

        #endregion
    }
}
