/*
 * Shows the order headers available for a date and receives the orders the user ticks. Activate
 * reads the date and division from State and downloads the headers. It sorts them by the sort
 * choice saved in the settings repository and displays them; any failure sends the user back. The
 * sorted list lives in State under "ReceivedOrdersSorted", while _orders keeps the downloaded
 * order. Sort events re-sort that list, persist the new choice and redisplay it. Receiving the
 * selection replaces the data source's file through a temp file, as the date page does.
 */
namespace ObmeMex.Presenters.Orders
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Contexts;
    using DAL.Abstract;
    using DAL.Assemblers.Orders;
    using Domain.Abstract;
    using Domain.Data;
    using Domain.Data.Orders;
    using Domain.Helpers;
    using Domain.Settings;
    using Dtos.Orders;
    using log4net;
    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.ViewStates;
    using Ui.Logic.Views.Orders;
    using WcfClient;

    public class PageOrderReceiveSelectPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOrderReceiveSelectPresenter));

        private readonly IPageOrderReceiveSelectView _currentView;
        /// <summary>
        /// The natural comparer is used only for sorting by order number.
        /// </summary>
        private readonly NaturalComparer _naturalComparer;

        /// <summary>
        /// Holds the unsorted headers between Activate and Deactivate; it is null outside that span
        /// or after a failed download.
        /// </summary>
        private List<Order> _orders;
        private OrderReceiveDateContext _context;

        private IOrderDataSource OrderDataSource
        {
            get
            {
                return Container.ResolveOrderDataSource(_context.Division);
            }
        }

        public override string PageTitle
        {
            get { return "Получение заказов"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.ReceiveOrderList; }
        }

        public PageOrderReceiveSelectPresenter(IPageOrderReceiveSelectView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If the context cannot be built, the page shows the error and goes back without
                // downloading headers.
                _context = OrderReceiveDateContext.Create(State);
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            if (!RefreshOrderHeadersList())
            {
                MoveBack();
            }
        }

        private void BindViewEvents()
        {
            // Back is sent straight to the view state machine resolved from the container.
            _currentView.BackEvent += (s, e) => Container.ResolveViewStateMachine().MoveNext(Command.Back);
            _currentView.NextEvent += (s, e) =>
                {
                    // The selection is materialized once. An empty selection shows a prompt and
                    // keeps the page open.
                    var selected = _currentView.GetSelectedHeaders().ToList();

                    if (!selected.Any())
                    {
                        DialogPresenter.ShowInfoMessage("Выберите хотя бы один заказ.", "Сообщение.");
                        return;
                    }

                    // Navigation with Command.List happens only when the receive reported success;
                    // errors and a false result leave the list on screen.
                    if (!ReceiveByList(selected))
                    {
                        return;
                    }

                    MoveNext(Command.List);
                };

            _currentView.SortEvent += (s, e) =>
            {
                using (new WaitCursor())
                {
                    // The sort is applied first, then persisted, then displayed. Display falls
                    // back to the unsorted _orders when State holds no sorted list.
                    SortOrders(e.SortObject, e.SortParam, e.SortOrder);
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetHeaders(State.GetOrDefault("ReceivedOrdersSorted", _orders));
                }
            };
        }

        public override void Deactivate(ViewState viewState)
        {
            // The view is cleared and the header list released. The sorted list in State is not
            // removed here.
            _currentView.ClearView();

            if (_orders != null)
            {
                _orders.Clear();
            }

            _orders = null;
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        private bool ReceiveByList(IEnumerable<Order> selected)
        {
            try
            {
                var orderDbByList = false;

                var fullFileName = OrderDataSource.FullFileName;

                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю заказы.", externalDataSource, () =>
                {
                    using (var tempFile = new TempFile())
                    {
                        // Selected domain orders are converted to transfer objects through
                        // OrderAssembler and sent with the context date. The result is written to
                        // a temp file.
                        orderDbByList = externalDataSource.GetOrderDbByList(tempFile.FullFileName, _context.DateTime,  selected.Select(order => OrderAssembler.Create(order)));

                        if (orderDbByList)
                        {
                            // The old file is deleted because File.Move fails on an existing
                            // destination. The temp file shields it from partial downloads.
                            if (File.Exists(fullFileName))
                            {
                                File.Delete(fullFileName);
                            }

                            File.Move(tempFile.FullFileName, fullFileName);
                        }
                    }
                });

                if (orderDbByList)
                {
                    DialogPresenter.ShowInfoMessage("Заказы получены.", "Сообщение.");
                }

                // The return value tells the Next handler whether to leave the page.
                return orderDbByList;
            }
            catch (MobileCommException e)
            {
                Log.Error("Ошибка получения данных по заказам.", e);

                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по заказам: {0}.", e.Message), e);
                return false;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка получения данных по заказам.", e);

                DialogPresenter.ShowErrorMessage("Ошибка получения данных по заказам.", e);
                return false;
            }
        }

        private bool RefreshOrderHeadersList()
        {
            try
            {
                // Clearing _orders first means that if the transmit callback never assigns it, the
                // null check below returns false. Activate then moves back.
                _orders = null;
                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю заголовки заказов.", externalDataSource, () =>
                {
                    _orders = externalDataSource.GetOrderHeaders(_context.DateTime)
                            .Select(obj => OrderAssembler.Create(obj))
                            .ToList()
                ;
                });

                if (_orders == null)
                {
                    return false;
                }

                // An empty header list still counts as success and is displayed.
                DialogPresenter.ShowInfoMessage("Заголовки заказов получены.", "Сообщение.");

                using (new WaitCursor())
                {
                    // Sorting reads settings and can throw. The generic catch below turns that
                    // into false, so Activate moves back.
                    SortOrders();

                    var orderHeaders = State.GetOrDefault("ReceivedOrdersSorted", _orders);

                    _currentView.Refresh();
                    _currentView.SetHeaders(orderHeaders);
                }

                return true;
            }
            catch (MobileCommException e)
            {
                Log.Error("Ошибка чтения списка заказов.", e);

                DialogPresenter.ShowErrorMessage(string.Format("Невозможно получить список заказов для отображения: {0}.", e.Message), e);

                return false;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка чтения списка заказов.", e);

                DialogPresenter.ShowErrorMessage("Невозможно получить список заказов для отображения.", "Внутренняя ошибка.");

                return false;
            }
        }

        private void SaveSortOrder(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();

            // Each enum is stored as its numeric byte value in invariant-culture text. For
            // example, a member with value 2 is saved as "2".
            settingsRepository.SetSetting(SettingName.OrderReceivedSortOrderObject, ((byte)sortOrderObject).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderReceivedSortOrderParam, ((byte)sortOrderParam).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderReceivedSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        private void SortOrders()
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            OrderSortOrderObject sortOrderObject;
            OrderSortOrderParam sortOrderParam;
            SortOrder sortOrder;

            try
            {
                // Missing settings default to sorting by order, with the default parameter value,
                // ascending. A parse failure is logged and rethrown to the caller.
                sortOrderObject = settingsRepository.GetSetting(SettingName.OrderReceivedSortOrderObject, OrderSortOrderObject.Order);
                sortOrderParam = settingsRepository.GetSetting(SettingName.OrderReceivedSortOrderParam, default(OrderSortOrderParam));
                sortOrder = settingsRepository.GetSetting(SettingName.OrderReceivedSortOrder, SortOrder.Ascending);
            }
            catch (Exception e)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", e);
                throw;
            }

            SortOrders(sortOrderObject, sortOrderParam, sortOrder);
        }

        private void SortOrders(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            // Only the order sort object produces a sorted list. For any other object, State keeps
            // whatever sorted list it already had, yet the view's sort indicators are still
            // updated below.
            if (sortOrderObject == OrderSortOrderObject.Order)
            {
                switch (sortOrderParam)
                {
                    case OrderSortOrderParam.Number:
                        // Number sorting uses natural order, so "2" comes before "10". Every
                        // branch stores a new list and leaves _orders unchanged.
                        State.AddOrReplaceState("ReceivedOrdersSorted",
                            sortOrder == SortOrder.Ascending
                                ? _orders.OrderBy(obj => obj.Number, _naturalComparer).ToList()
                                : _orders.OrderByDescending(obj => obj.Number, _naturalComparer).ToList());
                        break;
                    case OrderSortOrderParam.Date:
                        State.AddOrReplaceState("ReceivedOrdersSorted",
                            sortOrder == SortOrder.Ascending
                                ? _orders.OrderBy(obj => obj.DateOrder).ToList()
                                : _orders.OrderByDescending(obj => obj.DateOrder).ToList());
                        break;
                    case OrderSortOrderParam.Customer:
                        State.AddOrReplaceState("ReceivedOrdersSorted",
                            sortOrder == SortOrder.Ascending
                                ? _orders.OrderBy(obj => obj.ContractorName).ToList()
                                : _orders.OrderByDescending(obj => obj.ContractorName).ToList());
                        break;
                    // An unrecognized parameter stores the list unsorted.
                    default:
                        State.AddOrReplaceState("ReceivedOrdersSorted", _orders);
                        break;
                }
            }

            // The sort controls are synced with the choice whether or not any sorting happened.
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }
    }
}
