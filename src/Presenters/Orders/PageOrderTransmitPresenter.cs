/*
 * Sends approved orders to a server from a page that lists them. Activate builds the division
 * context, loads the approved orders, sorts them by the sort choice saved earlier and puts the
 * result into State under "TransmittedOrdersSorted", and the view's headers are filled from that
 * entry. The sort event follows the same path, then saves the new choice and refills the headers.
 * The Next and Send-and-accept events both run TransmitInvoices and differ only in the action
 * string sent with each order. All order data goes through OrderDataSource, which reads _context,
 * so Activate must run before any sort or transmit.
 */
namespace ObmeMex.Presenters.Orders
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Contexts;
    using DAL;
    using DAL.Abstract;
    using Domain;
    using Domain.Abstract;
    using Domain.Data;
    using Domain.Data.Orders;
    using Domain.Helpers;
    using Domain.Settings;
    using Dtos;
    using Dtos.Conversion;
    using log4net;
    using Ui.Logic;
    using Ui.Logic.ViewStates;
    using Ui.Logic.Views.Orders;
    using WcfClient;

    public class PageOrderTransmitPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOrderTransmitPresenter));

        private readonly IPageOrderTransmitView _currentView;
        private readonly NaturalComparer _naturalComparer;
        /// <summary>
        /// Approved orders loaded in Activate; every sort starts from this list, and Deactivate
        /// empties it and drops it.
        /// </summary>
        private List<Order> _orders;
        /// <summary>
        /// Set in Activate; OrderDataSource resolves the data source for its Division each time it
        /// is read.
        /// </summary>
        private DivisionContext _context;

        public PageOrderTransmitPresenter(IPageOrderTransmitView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            // Handlers are bound once here, so they stay in place across later Activate and
            // Deactivate calls.
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // Nothing else can run without the context, so a failure here logs the error,
                // shows it and returns to the order list without loading orders.
                _context = DivisionContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            
            try
            {
                using (new WaitCursor())
                {
                    // Only approved orders are offered for transmission.
                    _orders = OrderDataSource.GetOrders().Where(i => i.IsApproved).ToList();
                    // SortOrders stores its result in State, and the next line reads it back with
                    // _orders as the default.
                    SortOrders();
                    _currentView.SetHeaders(State.GetOrDefault("TransmittedOrdersSorted", _orders));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
            }
        }

        private void BindViewEvents()
        {
            // Back goes to the order list; MoveBack is also the error exit of Activate.
            _currentView.BackEvent += (s, e) => MoveBack();

            // Next sends each selected order with the Save action.
            _currentView.NextEvent += (s, e) =>
                                      TransmitInvoices(Action.Save);

            _currentView.SortEvent += (s, e) =>
                                      {
                                          using (new WaitCursor())
                                          {
                                              SortOrders(e.SortObject, e.SortParam, e.SortOrder);
                                              // Saving the choice lets the next Activate restore
                                              // it through the parameterless SortOrders.
                                              SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                                              _currentView.SetHeaders(State.GetOrDefault("TransmittedOrdersSorted", _orders));
                                          }
                                      };

            // Send-and-accept runs the same transmit path, only with the SaveAccept action.
            _currentView.SendAndAcceptEvent += (s, e) =>
                                               TransmitInvoices(Action.SaveAccept);
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            if (_orders != null)
            {
                // In SortOrders' default case State holds this same list instance, so clearing it
                // here empties that stored entry too.
                _orders.Clear();
            }
            _orders = null;
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageOrdersTransmit; }
        }

        public override string PageTitle
        {
            get { return "Передача заказов"; }
        }

        /// <summary>
        /// These strings are passed unchanged as the action argument of SendOrder.
        /// </summary>
        private static class Action
        {
            public const string Save = "Save";
            public const string SaveAccept = "SaveAccept";
        }

        private void MoveBack()
        {
            MoveNext(Command.PageOrderList);
        }

        private void SaveSortOrder(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            // Each part is stored as its underlying byte value in invariant culture, so a member
            // with value 2 is saved as "2" whatever the device culture.
            settingsRepository.SetSetting(SettingName.OrderTransmitSortOrderObject, ((byte)sortOrderObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderTransmitSortOrderParam, ((byte)sortOrderParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OrderTransmitSortOrder, ((byte)sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private void SortOrders()
        {
            OrderSortOrderObject sortOrderObject;
            OrderSortOrderParam sortOrderParam;
            SortOrder sortOrder;

            var settingsRepository = Container.ResolveSettingsRepository();
            try
            {
                // With nothing saved, the defaults are the Order object, the default param and
                // ascending order.
                sortOrderObject = settingsRepository.GetSetting(SettingName.OrderTransmitSortOrderObject, OrderSortOrderObject.Order);
                sortOrderParam = settingsRepository.GetSetting(SettingName.OrderTransmitSortOrderParam, default(OrderSortOrderParam));
                sortOrder = settingsRepository.GetSetting(SettingName.OrderTransmitSortOrder, SortOrder.Asc);
            }
            catch (Exception ex)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", ex);
                // Rethrown, so a bad stored value reaches Activate's second catch, which shows the
                // error and returns to the order list.
                throw;
            }

            SortOrders(sortOrderObject, sortOrderParam, sortOrder);
        }

        private void SortOrders(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            // Only the Order object is sorted; for other objects State's entry is left as it was,
            // but the view's sort indicator is still set below.
            if (sortOrderObject == OrderSortOrderObject.Order)
            {
                switch (sortOrderParam)
                {
                    case OrderSortOrderParam.Number:
                        // Each case builds a new list, so _orders itself keeps its load order.
                        var byNumber = sortOrder == SortOrder.Asc
                                        ? _orders.OrderBy(obj => obj.Number, _naturalComparer).ToList()
                                        : _orders.OrderByDescending(obj => obj.Number, _naturalComparer).ToList();
                        State.AddOrReplaceState("TransmittedOrdersSorted", byNumber);
                        break;

                    case OrderSortOrderParam.DateOrder:
                        var byDate = sortOrder == SortOrder.Asc
                                        ? _orders.OrderBy(obj => obj.DateOrder).ToList()
                                        : _orders.OrderByDescending(obj => obj.DateOrder).ToList();
                        State.AddOrReplaceState("TransmittedOrdersSorted", byDate);
                        break;

                    case OrderSortOrderParam.Client:
                        var byClient = sortOrder == SortOrder.Asc
                                        ? _orders.OrderBy(obj => obj.ContractorName).ToList()
                                        : _orders.OrderByDescending(obj => obj.ContractorName).ToList();
                        State.AddOrReplaceState("TransmittedOrdersSorted", byClient);
                        break;

                    default:
                        // An unknown param stores _orders itself, not a copy.
                        State.AddOrReplaceState("TransmittedOrdersSorted", _orders);
                        break;
                }
            }

            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }

        private void TransmitInvoices(string action)
        {
            // Copied to a list so the count stays fixed for the question, the license check and
            // the final summary.
            var orders = _currentView.GetSelectedHeaders().ToList();
            if (!orders.Any())
            {
                DialogPresenter.ShowInfoMessage("Выберите хотя бы один заказ.", "Ошибка отправки.");
                return;
            }

            // Declining the question returns with nothing sent.
            if (!DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете передать выбранные утверждённые заказы на сервер?\r\n\r\nКоличество выбранных заказов: {0}.", orders.Count), "Передача заказов.")) return;

            if (NoLicense(LicensedFunctions.MobileOrder))
            {
                // The limit applies to the totals over all selected orders: two orders summing 60
                // and 50 give 110 and are refused, though each alone would pass; quantities of 6
                // and 5 give 11 and are refused the same way.
                var sum = orders.Sum(order => OrderDataSource.GetOrderItemSum(order.Key.GetLongValue()));
                var qty = orders.Sum(order => OrderDataSource.GetOrderItemQty(order.Key.GetLongValue()));
                if (sum > 100 || qty > 10)
                {
                    DialogPresenter.ShowErrorMessage("Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.");
                    return;
                }
            }

            _currentView.Refresh();

            try
            {
                var externalDataSource = Container.ResolveExternalDataSource();
                var validationSummary = new List<Validation>();
                // A one-element array acts as a counter the transmit callback increments and the
                // code after ShowTransmit reads.
                var successCnt = new[] { 0 };
                DialogPresenter.ShowTransmit("Передаю выбранные заказы.", externalDataSource, () =>
                {
                    // One filter with these keys is passed to SerializeOrder for every order.
                    var filter = new KeyedWriterFilter();
                    filter.AddKey("assortmentName");
                    filter.AddKey("assortmentName2");
                    filter.AddKey("assortmentName3");
                    filter.AddKey("orderId");
                    filter.AddKey("isApproved");
                    filter.AddKey("canAddAssortments");
                    filter.AddKey("hasAssortmentGroups");
                    filter.AddKey("assortmentId");

                    foreach (var order in orders)
                    {
                        // The serializer wraps a callback that writes this order to a stream, and
                        // it is disposed after each order.
                        using (var dataSerializer = new DataSerializer(stream =>
                        {
                            Serializer.SerializeOrder(Container.ResolveExecutionContextFactory(), order.Key, OrderDataSource.FullFileName, filter, stream);
                        }))
                        {
                            try
                            {
                                // Becomes true only when the order is deleted below, which skips
                                // writing codes back to an order that no longer exists.
                                var dataSaved = false;

                                var result = externalDataSource.SendOrder(dataSerializer, action);
                                validationSummary.AddRange(result.Validations);
                                // An order counts as sent when no validation has Error level;
                                // warnings still count as success, and only sent orders can be
                                // deleted.
                                if (result.Validations.All(obj => obj.Level != ValidationLevel.Error))
                                {
                                    successCnt[0]++;
                                    if (this.Settings.DeleteDocumentsAfterTransmit)
                                    {
                                        OrderDataSource.DeleteOrder(order.Key.GetLongValue());
                                        dataSaved = true;
                                    }
                                }

                                if (!dataSaved) //если данные уже удалены - не сохраняем их
                                {
                                    // The order's code changes only when the server returned a
                                    // non-empty code that differs by case-sensitive comparison.
                                    if (!string.IsNullOrEmpty(result.ExternalCode) && order.ExtCode != result.ExternalCode)
                                    {
                                        order.ExtCode = result.ExternalCode;
                                        OrderDataSource.UpdateOrder(order);
                                    }

                                    if ((order.OrderItems.Count < 1)) //если строчные документы не были подгружены - загружаем их для обработки указателей
                                        OrderDataSource.LoadOrder(order);

                                    foreach (string key in result.Params.AllKeys)
                                    {
                                        // A key "row_id:42" gives Substring(7) = "42" and rowId
                                        // 42; the length check rejects a bare "row_id:", and keys
                                        // whose suffix does not convert or whose id matches no
                                        // item are skipped.
                                        if (key != null && key.StartsWith("row_id:", StringComparison.InvariantCultureIgnoreCase) && key.Length > 7)
                                        {
                                            long rowId;
                                            if (key.Substring(7, key.Length - 7).TryConvert(out rowId))
                                            {
                                                var item = order.OrderItems.FirstOrDefault(item1 => item1.Key.GetLongValue() == rowId);
                                                if (item != null)
                                                {
                                                    var newExtCode = result.Params[key];
                                                    // Item codes are rewritten only for a non-empty
                                                    // value that differs when compared ignoring case, so
                                                    // a case-only change is not saved.
                                                    if (!string.IsNullOrEmpty(newExtCode) && string.Compare(item.ExtCode, newExtCode, StringComparison.InvariantCultureIgnoreCase) != 0)
                                                    {
                                                        item.ExtCode = newExtCode;
                                                        OrderDataSource.UpdateOrderItem(item);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (MobileCommException mobileCommException)
                            {
                                // Failures of one order become Error validations, so the loop goes
                                // on with the next order and this one is not counted as sent.
                                validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки заказа '{0}'.", order.Description), mobileCommException.Message));
                            }
                            catch (Domain.Helpers.OperationCanceledException)
                            {
                                validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки заказа '{0}'.", order.Description), "Операция отменена."));
                            }
                            catch (Exception ex)
                            {
                                // ex.ToString() puts the exception type and stack trace into the
                                // validation text.
                                validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки заказа '{0}'.", order.Description), ex.ToString()));
                            }
                        }
                    }
                });

                // With 3 selected and 2 sent, the warning shows 2 sent and 1 not sent, followed by
                // all collected validations.
                if (successCnt[0] != orders.Count)
                {
                    DialogPresenter.ShowWarnMessage(string.Format("Не все выбранные заказы были успешно отправлены.\r\nУспешно: {0}.\r\nНе успешно: {1}.", successCnt[0], orders.Count - successCnt[0]));
                    DialogPresenter.ShowValidations("Заказы.", validationSummary);
                }
                else if (validationSummary.All(obj => obj.Level != ValidationLevel.Error && obj.Level != ValidationLevel.Warning))
                {
                    // Reached only when every order was sent and no Error or Warning was
                    // collected.
                    DialogPresenter.ShowInfoMessage(string.Format("Все выбранные заказы были успешно отправлены.\r\nКоличество: {0}.\r\nОшибок и замечаний нет.", orders.Count));
                }
                else
                {
                    // Every order was sent, but some warnings were collected, so they are shown.
                    DialogPresenter.ShowInfoMessage(string.Format("Все выбранные заказы были успешно отправлены.\r\nКоличество: {0}.\r\nЕсть замечания.", orders.Count));
                    DialogPresenter.ShowValidations("Заказы.", validationSummary);
                }
                // The page moves on to waybill expense selection after any of the three outcomes,
                // including a partial failure.
                MoveNext(Command.PageOrderWaybillExpenseSelect);
            }
            catch (MobileCommException ex)
            {
                // The outer catches only see exceptions that escape the per-order handling, such
                // as those thrown while resolving the data source or by ShowTransmit itself; in
                // that case the page does not move on.
                Log.Error(string.Format("Ошибка отправки заказов: {0}.", ex.Message), ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки заказов: {0}.", ex.Message), ex);
            }
            catch (Domain.Helpers.OperationCanceledException)
            {
                // Cancellation that reaches this level reports that nothing was sent.
                DialogPresenter.ShowInfoMessage("Заказы не отправлены, т.к. операция отменена.", "Операция отменена.");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка отправки заказов.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка отправки заказов.", ex);
            }
        }

        private IOrderDataSource OrderDataSource
        {
            // Resolved again on each read from _context.Division, which Activate sets.
            get { return Container.ResolveOrderDataSource(_context.Division); }
        }
    }
}
