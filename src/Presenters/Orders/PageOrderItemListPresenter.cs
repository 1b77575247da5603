/*
 * Shows the lines of the order held in state, sorted by settings the user can change and save.
 * Activate builds the order context and barcode helper, fills the view, and restores the
 * previously selected line. Scans select the matching line. Going to item entry stores the
 * selected line in state, and going back removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Presenters.Orders
{
    /// <summary>
    /// Представление списка строк заказа.
    /// </summary>
    public class PageOrderItemListPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOrderItemListPresenter));

        private readonly IPageOrderItemListView _currentView;
        private OrderContext _context;
        private OrderBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Resolved from the current division on each access, so it is valid only after Activate
        /// succeeded.
        /// </summary>
        private IOrderDataSource OrderDataSource
        {
            get { return Container.ResolveOrderDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Список заказа"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageOrderItemList; }
        }

        public PageOrderItemListPresenter(IPageOrderItemListView currentView)
            : base(currentView)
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
                _context = OrderContext.Create(State);
                _barcodeHelper = new OrderBarcodeHelper(_context.Division);
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message, exception);
                DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            using (new WaitCursor())
            {
                var settingsRepository = Container.ResolveSettingsRepository();
                // The sort object only drives the view's sort controls; sorting itself uses
                // parameter and order alone.
                var sortObject = settingsRepository.GetSetting(SettingName.OrderItemSortOrderObject, OrderItemSortOrderObject.Orders);
                var sortParam = settingsRepository.GetSetting(SettingName.OrderItemSortOrderParam, OrderItemSortOrderParam.None);
                var sortOrder = settingsRepository.GetSetting(SettingName.OrderItemSortOrder, SortOrder.Asc);
                _currentView.SetSortView(sortObject, sortParam, sortOrder);
                _currentView.SetOrder(_context.Order, GetSortedOrderItems());

                var orderItem = State.GetOrDefault<OrderItem>("OrderItem");
                // ReferenceEquals means a stored line counts only if it is the very instance in
                // this order; otherwise the first line is chosen, and none for an empty order.
                if (!_context.Order.OrderItems.Any(obj => ReferenceEquals(obj, orderItem)))
                {
                    orderItem = _context.Order.OrderItems.FirstOrDefault();
                }
                if (orderItem != null)
                {
                    _currentView.SetSelectedOrderItem(orderItem);
                }
            }
        }

        public override void Deactivate(ViewState viewState)
        {
            // вид не очищается: таблица (DataGrid), оставшаяся без данных, падает при уходе с неё фокуса;
            // при следующей активации вид заполняется заново
        }

        public override bool CanScan()
        {
            return true;
        }

        public override bool UsesScanner()
        {
            return true;
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                FindItem(e.ScanData.Text);
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.GotoEvent += (s, e) => GoToGoodEnter();
            _currentView.SortEvent += (s, e) =>
            {
                using (new WaitCursor())
                {
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
                    // Sort settings are saved before re-sorting, since GetSortedOrderItems reads
                    // them back from the repository.
                    _currentView.SetOrder(_context.Order, GetSortedOrderItems());
                }
            };
        }

        private void FindItem(string barcodeText)
        {
            try
            {
                OrderItem item;
                using (new WaitCursor())
                {
                    // Order-specific barcodes are looked up through the data source using this
                    // order's key and the raw text, after directory barcodes.
                    var barcodeData = _barcodeHelper.FindBarcode(barcodeText, str => OrderDataSource.GetBarcode(_context.Order.Key.GetLongValue(), str));
                    // Manual ext-code matches are allowed only as the settings permit.
                    item = _context.Order.FindItem(barcodeData, Settings.AllowOrderManualInputExtCode);
                    if (item != null)
                    {
                        _currentView.SetSelectedOrderItem(item);
                    }
                }

                if (item == null)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди товаров заказа.", barcodeText));
                }
            }
            catch (Exception exception)
            {
                Log.Error("Ошибка поиска товара по штрих-коду.", exception);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
            }
        }

        private IList<OrderItem> GetSortedOrderItems()
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            var sortParam = settingsRepository.GetSetting(SettingName.OrderItemSortOrderParam, OrderItemSortOrderParam.None);
            var sortOrder = settingsRepository.GetSetting(SettingName.OrderItemSortOrder, SortOrder.Asc);
            return _context.Order.GetSortedItems(sortParam, sortOrder);
        }

        private void GoToGoodEnter()
        {
            // Approved orders stay read-only, so navigation to item entry is refused.
            if (_context.Order.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденный заказ.", "Сообщение.");
                return;
            }

            var orderItem = _currentView.GetSelectedOrderItem();
            if (orderItem != null)
            {
                // Lets the next page know the selected line; with none selected a stale entry is
                // removed.
                State.AddOrReplaceState("OrderItem", orderItem);
            }
            else
            {
                State.Remove("OrderItem");
            }

            MoveNext(Command.NAVIGATE_TO_ASSORTMENT_INPUT);
        }

        private void MoveBack()
        {
            // Dropping the line means the next Activate starts from the first line of the order.
            State.Remove("OrderItem");
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Enums are stored as their byte values in invariant culture, for example a value of 1
        /// becomes "1".
        /// </summary>
        private void SaveSortOrder(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            settingsRepository.SetSetting(SettingName.OrderItemSortOrderObject, ((byte)sortObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderItemSortOrderParam, ((byte)sortParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderItemSortOrder, ((byte)sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
