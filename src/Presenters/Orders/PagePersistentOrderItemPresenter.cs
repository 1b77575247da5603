/*
 * Drives a stock-entry screen for one order: a scanned or typed code picks an order line, and the
 * quantity times the multiplier in the view is added to, subtracted from or put in place of that
 * line's fact quantity. Activate must run first, because it builds the order context and barcode
 * helper that every lookup and save depends on. A barcode goes through SelectOrderItem and
 * SetOrderItem, the add, subtract or replace step passes ValidateOrderItem, SaveItem writes the
 * line, and UpdateQties plus SetItemView refresh the shown figures. The shown quantities live in
 * nullable fields that only SetItemView pushes to the view. While it does so, _ignoreQtyChanged
 * keeps the view's QtyChanged event from starting another add.
 */
using System;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Presenters.Orders
{
    public class PagePersistentOrderItemPresenter : Presenter
    {
        #region Поля

        private static readonly ILog Log = LogManager.GetLogger(typeof(PagePersistentOrderItemPresenter));
        private readonly IPagePersistentOrderItemView _currentView;
        /// <summary>
        /// True while the presenter writes to the view itself. The QtyChanged handler then returns
        /// early, so programmatic SetQty calls do not start an add.
        /// </summary>
        private bool _ignoreQtyChanged;
        private OrderItem _orderItem;
        private OrderContext _context;
        private Action _onFocus;
        private OrderBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Fact quantity the line held when it was selected, or after the last successful replace
        /// or subtract. An add computes from it and does not advance it: with a base of 5, typing 2
        /// and then 3 gives 7 and then 8, not 10.
        /// </summary>
        private decimal _baseQty;
        /// <summary>
        /// Quantity field as read from the view. The next three fields derive from it: rounded up
        /// to Mpp, then times the multiplier.
        /// </summary>
        private decimal? _qty;
        private decimal? _realQty;
        private decimal? _summQty;
        /// <summary>
        /// Position is the line's saved QtyFact. Total adds the QtyFact of the order's other lines
        /// with the same AssortmentId.
        /// </summary>
        private decimal? _positionQty;
        private decimal? _totalQty;
        /// <summary>
        /// Set only by the warning modes in ValidateOrderItem. SetItemView turns it into the view's
        /// warning state.
        /// </summary>
        private bool _incorrectQty;
        #endregion

        #region Конструкторы

        public PagePersistentOrderItemPresenter(IPagePersistentOrderItemView currentView) : base(currentView)
        {
            // Checked here because BindViewEvents subscribes to the view's events immediately
            // below.
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }
            _currentView = currentView;
            _baseQty = 0;
            _qty = 0;
            _realQty = 0;
            _summQty = 0;
            _positionQty = 0;
            _totalQty = 0;
            _incorrectQty = false;
            BindViewEvents();
        }

        #endregion

        #region Свойства

        public override ObmeMex.Ui.Logic.ViewStates.ViewState ViewState
        {
            get { return ObmeMex.Ui.Logic.ViewStates.ViewState.PagePersistentOrderItemView; }
        }

        public override string PageTitle
        {
            get { return "Ввод товаров"; }
        }

        public Command BackCommand { get; private set; }

        /// <summary>
        /// Resolved again on each access from the current division, so it needs _context, which
        /// exists only between Activate and Deactivate.
        /// </summary>
        private IOrderDataSource OrderDataSource
        {
            get { return Container.ResolveOrderDataSource(_context.Division); }
        }

        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }



        #endregion

        #region Методы
        public override void Activate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            // The screen it came from sets where Back leads. Only the edit screen asks for focus
            // on the quantity of an existing line.
            _ignoreQtyChanged = false;
            var requireLastQty = false;
            switch (viewState)
            {
                case ViewState.OrderItemPersistentView:
                    BackCommand = Command.GoToSelectItemFromListView;
                    break;
                case ViewState.OrderItemPersistentEditView:
                    requireLastQty = true;
                    BackCommand = Command.GoToPersistentAddedItemListView;
                    break;
                default:
                    BackCommand = Command.GoToSelectItemFromListView;
                    break;
            }
            try
            {
                // If the context cannot be built, the error is shown and the screen leaves at
                // once. No other field is touched, so nothing later in this method runs without a
                // context.
                _context = OrderContext.Create(State);
                _barcodeHelper = new OrderBarcodeHelper(_context.Division);
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            // A line chosen on another screen arrives through State under the key "OrderItem". It
            // may be absent, and then nothing is selected.
            _orderItem = State.GetOrDefault("OrderItem", (OrderItem)null);

            _baseQty = 0;
            _qty = null;
            _realQty = null;
            _summQty = null;
            _positionQty = null;
            _totalQty = null;
            // Clearing and filling the view would otherwise raise QtyChanged and save a line that
            // was only being displayed.
            _ignoreQtyChanged = true;
            _currentView.ClearView();
            _currentView.SetItem(_orderItem);
            _currentView.Barcode = string.Empty;
            _ignoreQtyChanged = false;

            if (!requireLastQty || _orderItem == null)
            {
                _onFocus = () => _currentView.FocusOnSearchField();
            }
            else
            {
                _onFocus = () => _currentView.FocusOnQty();
            }

            _currentView.SetMultiplier(1);

            // For an existing line the quantity box shows its current QtyFact. _baseQty stays 0
            // here, so a QtyChanged add made before any scan, replace or subtract sets QtyFact to
            // the entered product alone.
            if (_orderItem != null)
            {
                // обвязка по старой документации
                _qty = _orderItem.QtyFact;

                _realQty = _qty;
                if (Settings.RoundToMpp)
                {
                    _realQty = RoundToMpp(_qty ?? 0);
                }
                _summQty = _realQty;

                _positionQty = _summQty;
                // Example: two other lines of the same assortment hold 3 and 4, and this line
                // holds 5, so the total shown is 12.
                var totalQty = GetTotalQtyExceptCurrent(_orderItem);
                _totalQty = totalQty + _positionQty;
            }

            SetItemView();
        }


        public override void Deactivate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            // Set before ClearView so that emptying the quantity box does not fire an add against
            // the line being dropped.
            _ignoreQtyChanged = true;
            _currentView.ClearView();
            _context = null;
            _orderItem = null;
        }

        private void MoveBack()
        {
            // Removing the key stops the next activation from reopening this line.
            State.Remove("OrderItem");
            MoveNext(BackCommand);
        }

        /// <summary>
        /// Событие сканера.
        /// </summary>
        /// <param name="e">аргументы события сканирования</param>
        protected override void OnScanEvent(ScanArgs e)
        {
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                _currentView.Barcode = e.ScanData.Text;
                // A scanner read passes an entry period of 0 ms to the manual-input check in
                // SelectOrderItem. Typed input passes the measured time instead.
                if (SelectOrderItem(e.ScanData.Text, 0))
                {
                    // Selecting a line and then adding means each scan immediately adds the preset
                    // quantity, such as QtyNeed or a weight from the barcode, to the line.
                    TryAddToOrderItem();
                    _currentView.FocusOnQty();
                }
            }
        }

        public override bool CanScan()
        {
            return true;
        }

        public override bool UsesScanner()
        {
            return true;
        }

        public override void SetFocus()
        {
            if (_onFocus != null)
            {
                _onFocus();
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) =>
            {
                // Leaving clears the view, so QtyChanged events from that are suppressed here
                // first.
                _ignoreQtyChanged = true;
                MoveBack();
            };
            _currentView.Substruct += (s, e) =>
            {
                if (_orderItem == null)
                {
                    DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                }
                else
                {
                    TrySubstructFromOrderItem();
                    _currentView.FocusOnSearchField();
                }
            };
            _currentView.Replace += (s, e) =>
            {
                if (_orderItem == null)
                {
                    DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                }
                else
                {
                    TryReplaceAtOrderItem();
                    _currentView.FocusOnSearchField();
                }
            };
            _currentView.BarcodeEntered += (s, e) =>
            {
                var barcodeText = e.Barcode;
                if (SelectOrderItem(barcodeText, (long)e.EnterPeriod.TotalMilliseconds))
                {
                    TryAddToOrderItem();
                    _currentView.FocusOnQty();
                }
                // The search field is emptied whether or not a line was found.
                _currentView.ClearSearchField();
            };
            _currentView.QtyChanged += (s, e) =>
            {
                if (_ignoreQtyChanged)
                    return;
                // Every edit of the quantity box is an add against _baseQty, not against the value
                // saved by the previous edit.
                TryAddToOrderItem();
            };
            _currentView.RealQtyClicked += (s, e) =>
            {
                if (_orderItem == null)
                    return;
                // Puts the Mpp-rounded figure into the quantity box and saves it as a replacement.
                // The view's multiplier still applies, so the saved QtyFact is _realQty times that
                // multiplier.
                _qty = _realQty;
                _summQty = _qty;
                _currentView.SetQty(_qty);
                _currentView.SetRealQty(_realQty);
                _currentView.SetSummQty(_summQty);
                TryReplaceAtOrderItem();
                _currentView.FocusOnQty();
            };
            _currentView.NeedQtyClicked += (s, e) =>
            {
                if (_orderItem == null)
                    return;
                if (!_orderItem.QtyNeed.HasValue)
                    return;
                // Lines without an expected quantity ignore the click. Otherwise QtyNeed is saved
                // as a replacement, again multiplied by the view's multiplier.
                _qty = _orderItem.QtyNeed;
                _realQty = _qty;
                _summQty = _qty;
                _currentView.SetQty(_qty);
                _currentView.SetRealQty(_realQty);
                _currentView.SetSummQty(_summQty);
                TryReplaceAtOrderItem();
                _currentView.FocusOnQty();
            };
        }

        /// <summary>
        /// Used on every failed lookup. It resets the multiplier to 1 and returns the cursor to the
        /// search field.
        /// </summary>
        private void ClearOrderItem()
        {
            _orderItem = null;
            _currentView.SetItem(_orderItem);
            _currentView.SetMultiplier(1);
            _currentView.ClearView();
            _currentView.FocusOnSearchField();
        }

        private decimal GetTotalQtyExceptCurrent(OrderItem item)
        {
            if (item == null)
                return 0m;
            var result = 0m;
            // ReferenceEquals skips the current line itself even when another line compares equal
            // to it. Only lines with the same AssortmentId are counted, and a null QtyFact counts
            // as 0.
            foreach (var exceptedItem in _context.Order.OrderItems)
            {
                if (ReferenceEquals(exceptedItem, item))
                    continue;
                if (exceptedItem.AssortmentId != item.AssortmentId)
                    continue;
                result = result + (exceptedItem.QtyFact ?? 0);
            }
            return result;
        }

        private void SetOrderItem(BarcodeData barcode, OrderItem item)
        {
            _orderItem = item;
            // A null item only clears the screen; none of the quantity fields are updated here.
            if (_orderItem == null)
            {
                ClearOrderItem();
                return;
            }
            _baseQty = _orderItem.QtyFact ?? 0;
            // The starting quantity is QtyNeed (or 0) only while the line has no fact yet. A line
            // that already has a fact starts at 0, so adding it leaves the fact unchanged.
            var qty = !_orderItem.QtyFact.HasValue
                          ? (_orderItem.QtyNeed) ?? 0
                          : 0;
            var mpp = barcode.Multiplier;


            // A weight or supplier barcode carries its own quantity, which overrides the default.
            // If the data were both types, the supplier weight would win because it is checked
            // last.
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

            _currentView.SetItem(_orderItem);
            _currentView.Barcode = barcode.Barcode;

            // The flag is reset in finally, so an exception from SetQty cannot leave QtyChanged
            // permanently ignored.
            _ignoreQtyChanged = true;
            try
            {
                _currentView.SetQty(qty);
            }
            finally
            {
                _ignoreQtyChanged = false;
            }

            _currentView.SetMultiplier(mpp);

            // Read back from the view rather than reusing qty, so the displayed figures follow
            // what the box actually holds.
            _qty = _currentView.Qty;            
            _realQty = _qty;
            if (Settings.RoundToMpp)
            {
                _realQty = RoundToMpp(_qty ?? 0);
            }

            // Example with rounding on: quantity 7, Mpp 3 and multiplier 2 give a real quantity of
            // 9 and a sum of 18.
            _summQty = mpp * (_realQty ?? 0);

            _positionQty = _orderItem.QtyFact ?? 0; // the scan counts once it is added: the maximum may refuse it
            decimal totalQty = GetTotalQtyExceptCurrent(_orderItem);
            _totalQty = totalQty + _positionQty;
     
            SetItemView();
        }

        private bool TryGetItemParts(out decimal qty, out decimal multiplier, out decimal totalQty)
        {
            // An empty quantity or multiplier box counts as 0, so the product is 0 and an add
            // leaves QtyFact at _baseQty.
            qty = _currentView.Qty ?? 0;
            multiplier = _currentView.Multiplier ?? 0;
            totalQty = 0;
            try
            {
                if (Settings.RoundToMpp)
                {
                    qty = RoundToMpp(qty);
                }
                // A decimal product too large to represent throws OverflowException, which the
                // catch below reports as a failed multiplication.
                totalQty = qty * multiplier;
                // Only a negative product is rejected, which takes a negative quantity or
                // multiplier. Zero is allowed.
                if (totalQty < 0)
                {
                    DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше или равным нулю.");
                    _currentView.FocusOnQty();
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty, multiplier), e);
                DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty, multiplier), e);
                _currentView.FocusOnQty();
                return false;
            }
        }

        private bool AddToOrderItem()
        {
            if (_orderItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }
            decimal qty, multiplier, sumQty;
            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }
            // The lambda tells ValidateOrderItem how the new fact is formed: base plus product.
            // Example: base 5, quantity 2 and multiplier 3 give sumQty 6, and QtyFact becomes 11.
            if (!ValidateOrderItem(qty, multiplier, sumQty, (arg1, arg2) => arg1 + arg2))
            {
                return false;
            }
            _orderItem.QtyFact = _baseQty + sumQty;
            return SaveItem();
        }

        private void TryAddToOrderItem()
        {
            var result = AddToOrderItem();
            // On failure the view is still refreshed, which puts back the last shown quantities
            // over the rejected input.
            if (result)
            {
                // по старой документации
                UpdateQties();
            }
            SetItemView();
        }

        private bool ReplaceAtOrderItem()
        {
            if (_orderItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }
            decimal qty, multiplier, sumQty;
            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }
            // A replacement is checked on the product alone, since the base is discarded.
            if (!ValidateOrderItem(qty, multiplier, sumQty, (arg1, arg2) => arg2))
            {
                return false;
            }
            _orderItem.QtyFact = sumQty;
            return SaveItem();
        }

        private void TryReplaceAtOrderItem()
        {
            var result = ReplaceAtOrderItem();
            if (result)
            {
                // After a replace the saved fact becomes the new base, so later adds build on it.
                _baseQty = _orderItem.QtyFact ?? 0;
                UpdateQties();
            }
            SetItemView();
        }

        private bool SubstructFromOrderItem()
        {
            if (_orderItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                return false;
            }
            decimal qty, multiplier, sumQty;
            if (!TryGetItemParts(out qty, out multiplier, out sumQty))
            {
                return false;
            }
            if (!ValidateOrderItem(qty, multiplier, sumQty, (arg1, arg2) => arg1 - arg2))
            {
                return false;
            }
            // Example: base 5 and a product of 6 would give -1. The quantity box is then set to 0
            // and the line is saved through AddToOrderItem at base plus 0, which stays 5. False is
            // returned so the caller does not move the base.
            if ((_baseQty - sumQty) < 0)
            {
                DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} будучи вычтенным из уже имеющегося количества {2} меньше нуля. Выставлен ноль.", qty, multiplier, _baseQty), "Нарушение ограничения");
                _currentView.SetQty(0);
                AddToOrderItem(); // the box's new value is taken as if typed: the view's own writes are not reported

                UpdateQties();
                SetItemView();
                return false;
            }
            if (_orderItem.QtyFact == null)
            {
                _orderItem.QtyFact = 0;
            }
            _orderItem.QtyFact = _baseQty - sumQty;

            return SaveItem();
        }

        private void TrySubstructFromOrderItem()
        {
            var result = SubstructFromOrderItem();
            if (result)
            {
                _baseQty = _orderItem.QtyFact ?? 0;
                // по старой документации
                UpdateQties();
            }
            SetItemView();
        }

        /// <summary>
        /// Every check runs on additionFunc(_baseQty, sumQty), the fact the operation would
        /// produce. The first check is an absolute cap, and only applies when the setting is above
        /// 0. After it, countable lines follow QuantityControlCountable and the remaining lines
        /// follow QuantityControlWeight. In warning mode, exceeding QtyNeed only raises
        /// _incorrectQty. In restriction mode it rejects with an error, and lines without QtyNeed
        /// pass either way.
        /// </summary>
        private bool ValidateOrderItem(decimal? qty, decimal? multiplier, decimal sumQty, Func<decimal, decimal, decimal> additionFunc)
        {
            // Reset on each validation, so the warning reflects only the latest attempt that
            // reached this point.
            _incorrectQty = false;
            if ((Settings.MaximimQuantityForOrder > 0) && (additionFunc(_baseQty, sumQty) > Settings.MaximimQuantityForOrder))
            {
                DialogPresenter.ShowErrorMessage($"Введённое количество {qty} с учётом множителя {multiplier} будучи скомпонованным с уже имеющимся количеством {_orderItem.QtyFact} больше максимально разрешённого к вводу {Settings.MaximimQuantityForOrder}. Введите корректное значение.", "Нарушение ограничения");
                return false;
            }
            switch (Settings.QuantityControlCountable)
            {
                case SettingsObject.OnOffmodes.UseWarning:
                    if (_orderItem.IsCountable)
                    {
                        if (_orderItem.QtyNeed.HasValue && additionFunc(_baseQty, sumQty) > _orderItem.QtyNeed.Value)
                        {
                            _incorrectQty = true;
                        }
                    }
                    break;

                case SettingsObject.OnOffmodes.UseRestriction:
                    if (_orderItem.IsCountable)
                    {
                        if (_orderItem.QtyNeed.HasValue && additionFunc(_baseQty, sumQty) > _orderItem.QtyNeed.Value)
                        {
                            DialogPresenter.ShowErrorMessage($"Введённое количество {qty} с учётом множителя {multiplier} больше максимально ожидаемого количества товара {_orderItem.QtyNeed.Value}.", "Нарушение ограничения");
                            return false;
                        }
                    }
                    break;
            }

            switch (Settings.QuantityControlWeight)
            {
                case SettingsObject.OnOffmodes.UseWarning:
                    if (!_orderItem.IsCountable)
                    {
                        if (_orderItem.QtyNeed.HasValue && additionFunc(_baseQty, sumQty) > _orderItem.QtyNeed.Value)
                        {
                            _incorrectQty = true;
                        }
                    }
                    break;

                case SettingsObject.OnOffmodes.UseRestriction:
                    if (!_orderItem.IsCountable)
                    {
                        if (_orderItem.QtyNeed.HasValue && additionFunc(_baseQty, sumQty) > _orderItem.QtyNeed.Value)
                        {
                            DialogPresenter.ShowErrorMessage($"Введённое количество {qty} с учётом множителя {multiplier} больше максимально ожидаемого количества товара {_orderItem.QtyNeed.Value}.", "Нарушение ограничения");
                            return false;
                        }
                    }
                    break;
            }
            return true;
        }

        private bool SelectOrderItem(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                // The shown figures are cleared first, so a failed lookup leaves nothing from the
                // previous line.
                _baseQty = 0;
                _qty = null;
                _realQty = null;
                _summQty = null;
                _positionQty = null;
                _totalQty = null;

                OrderItem item = null;
                BarcodeData barcodeData;
                bool disallowDelayedBarcode;
                using (new WaitCursor())
                {
                    // The helper gets a lookup function that asks the data source for a barcode
                    // within this order's key. The WaitCursor scope covers only these lookups;
                    // messages are shown after it ends.
                    barcodeData = _barcodeHelper.FindBarcode(barcodeText, str => OrderDataSource.GetBarcode(_context.Order.Key.GetLongValue(), str));
                    // The rule uses the entry time in milliseconds. If entry is disallowed, no
                    // line is searched, and the error below is reported.
                    disallowDelayedBarcode = Settings.IsDisallowedOrderManualBarcode(barcodeData, enterPeriodTotalMilliseconds);
                    if (!disallowDelayedBarcode)
                    {
                        item = _context.Order.FindItem(barcodeData, Settings.AllowOrderManualInputExtCode);
                    }
                }
                // Checked before the manual-barcode rule, so a code that resolved only to an
                // external code gets this message first.
                if (barcodeData.IsOnlyExtCodeData() && !Settings.AllowOrderManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearOrderItem();
                    return false;
                }

                if (disallowDelayedBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
                    ClearOrderItem();
                    return false;
                }
                if (item != null)
                {
                    // _baseQty is set again from the selected line's fact. Any add that follows
                    // then starts from what the line already holds.
                    SetOrderItem(barcodeData, item);
                    if (_orderItem != null)
                    {
                        _baseQty = _orderItem.QtyFact ?? 0;
                    }
                    return _orderItem != null;
                }
                DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в этом заказе.", barcodeData.Barcode));
                ClearOrderItem();
                return false;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка поиска товара.", e);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearOrderItem();
                return false;
            }
        }

        private bool SaveItem()
        {
            if (_orderItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                _currentView.FocusOnSearchField();
                return false;
            }
            // The price total is recomputed before the write, so the stored line carries a sum
            // that matches its new QtyFact.
            SetPriceTotal();
            try
            {
                // A line without a Key has not been stored yet. It is created and then added to
                // the order's list, and from then on GetTotalQtyExceptCurrent counts it for other
                // lines of the same assortment.
                if (_orderItem.Key != null)
                {
                    OrderDataSource.UpdateOrderItem(_orderItem);
                }
                else
                {
                    OrderDataSource.CreateOrderItem(_orderItem);
                    _context.Order.OrderItems.Add(_orderItem);
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка сохранения товарной позиции.", e);
                DialogPresenter.ShowErrorMessage("Ошибка сохранения товарной позиции.", "Внутренняя ошибка.");
                return false;
            }
        }

        /// <summary>
        /// Франкенштейн - обвязка для старой документации
        /// </summary>
        private void UpdateQties()
        {
            // Recomputes the shown figures from the view after a successful save. A null quantity
            // or multiplier makes _summQty null, and _positionQty takes the saved QtyFact.
            _qty = _currentView.Qty;
            _realQty = _qty;
            if (Settings.RoundToMpp)
            {
                _realQty = RoundToMpp(_qty ?? 0);
            }
            _summQty = _currentView.Multiplier * _realQty;
            _positionQty = _orderItem.QtyFact;
            decimal totalQty = GetTotalQtyExceptCurrent(_orderItem);
            _totalQty = totalQty + _positionQty;
        }

        /// <summary>
        /// Rounds up to the next multiple of the line's Mpp when the quantity is not already one.
        /// Example: qty 7, Mpp 3: 7 % 3 is 1, Truncate(7 / 3) is 2, plus 1 gives 3, and the result
        /// is 9. A qty of 6 is returned as 6. A zero quantity, a missing or zero Mpp, or no
        /// selected line returns the input unchanged.
        /// </summary>
        private decimal RoundToMpp(decimal qty)
        {
            if (_orderItem == null)
            {
                return qty;
            }
            if (qty == 0)
            {
                return qty;
            }
            var mpp = _orderItem.Mpp;
            if (!mpp.HasValue)
            {
                return qty;
            }
            if (mpp.Value == 0)
            {
                return qty;
            }
            if ((qty % mpp.Value) == 0)
            {
                return qty;
            }
            var quotient = decimal.Truncate(qty / mpp.Value);
            quotient = quotient + 1;
            return quotient * mpp.Value;
        }

        private void SetPriceTotal()
        {
            if (_orderItem == null)
            {
                return;
            }
            // The total is set only when both price and fact are present; otherwise it is cleared
            // to null.
            _orderItem.PriceTotal = (_orderItem.Price.HasValue && _orderItem.QtyFact.HasValue)
                                        ? BuhHelper.GetSumm(_orderItem.Price, _orderItem.QtyFact)
                                        : (decimal?) null;
        }

        private void SetItemView()
        {
            // All six writes happen under the flag, so showing the figures cannot trigger a new
            // add. The real quantity is written twice, at the start and the end of the block.
            _ignoreQtyChanged = true;
            _currentView.SetQty(_qty);
            _currentView.SetRealQty(_realQty);
            _currentView.SetSummQty(_summQty);
            _currentView.SetPositionQty(_positionQty);
            _currentView.SetTotalQty(_totalQty);
            _currentView.SetRealQty(_realQty);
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
    }
}
