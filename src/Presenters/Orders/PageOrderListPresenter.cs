/*
 * Presents the order list for the current division: on activation it builds a division context
 * from shared State, makes sure the order store exists and is upgraded, loads the orders, sorts
 * them by the saved sort settings and shows them. The sorted list is kept in State under
 * "OrdersSorted", and each display reads it back from there, falling back to the unsorted list.
 * View events move to item entry, receiving, sending or back, delete an order, or change the sort.
 * A new sort choice is also written to the settings repository so the next refresh reuses it.
 * Leaving the page disposes the selected order and clears the related State keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Orders {
	/// <summary>
	/// Представление списка заказов.
	/// </summary>
	public class PageOrderListPresenter : Presenter {
		#region Статические поля.

		private static readonly ILog Log = LogManager.GetLogger(typeof(PageOrderListPresenter));

		#endregion

		#region Поля.

		private readonly IPageOrderListView _currentView;
		private readonly NaturalComparer _naturalComparer;

		/// <summary>
		/// Replaced by every refresh and set to null in Deactivate, so the event handlers that read
		/// it rely on Activate having run.
		/// </summary>
		private List<Order> _orders;
		/// <summary>
		/// Created in Activate from State; OrderDataSource needs it, and reading that property
		/// while this is null throws.
		/// </summary>
		private DivisionContext _context;

		#endregion

		#region Не публичные свойства.

		private IOrderDataSource OrderDataSource {
			// Resolved again on every access for the division of the current context rather than
			// cached.
			get { return Container.ResolveOrderDataSource(_context.Division); }
		}

		#endregion

		/// <summary>
		/// Заголовок страницы.
		/// </summary>
		public override string PageTitle {
			get { return "Заказы"; }
		}

		/// <summary>
		/// Состояние в котором данная страница отображается.
		/// </summary>
		public override ViewState ViewState {
			get { return ViewState.OrderList; }
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="currentView">Активное представление прецентера.</param>
		public PageOrderListPresenter(IPageOrderListView currentView)
			: base(currentView) {
			if (currentView == null) {
				throw new ArgumentNullException("currentView");
			}
			_currentView = currentView;
			_naturalComparer = new NaturalComparer();

			BindViewEvents();
		}

		/// <summary>
		/// Активировать отображение.
		/// </summary>
		/// <param name="viewState">Состояние, из которого был произведен переход (перед активизацией).</param>
		public override void Activate(ViewState viewState) {
			try {
				// If the context cannot be built from State, the error is logged and shown and the
				// page is left at once.
				_context = DivisionContext.Create(State);
				// Starts with an empty list so the list is non-null before RefreshOrderList
				// replaces it.
				_orders = new List<Order>();
			}
			catch (Exception ex) {
				Log.Error(ex.Message, ex);
				DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			// The schema check runs only after a successful refresh; RefreshOrderList has already
			// called Upgrade, so the warning compares the stored schema version with the version
			// the database commands carry.
			if (RefreshOrderList()) {
				if (OrderDataSource.IsExists()) {
					var currentVersion = OrderDataSource.GetSchemaVersion();
					var schemeVersion = Container.ResolveDbCommands().Version;
					SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, currentVersion, schemeVersion);
				}
			}
			else {
				MoveBack();
			}
		}

		/// <summary>
		/// Привязка событий.
		/// </summary>
		private void BindViewEvents() {
			_currentView.NextEvent += (s, e) => {
				var order = _currentView.SelectedOrder;
				if (order == null) {
					DialogPresenter.ShowInfoMessage("Выберите заказ с которым желаете работать.");
					return;
				}

				// The chosen order is stored under "Order" first, because LoadOrder reads it back
				// from State and fills that same object before moving to item entry.
				State.AddOrReplaceState("Order", order);
				LoadOrder();
				MoveNext(Command.AddOrderItem);
			};
			_currentView.BackEvent += (s, e) => MoveBack();
			_currentView.ReceiveEvent += (s, e) => {
				// The question is asked only when the list is non-empty; answering no keeps the
				// page as it is.
				if (_orders.Any()) {
					if (!DialogPresenter.ShowQuestion("При получении заказов с сервера все имеющиеся заказы будут удалены. Продолжить?", "Вопрос", false)) {
						return;
					}
				}
				MoveNext(Command.ReceiveOrders);
			};
			_currentView.DeleteEvent += (s, e) => {
				var order = _currentView.SelectedOrder;
				if (order == null) {
					DialogPresenter.ShowInfoMessage("Выберите заказ, который желаете удалить.");
					return;
				}

				if (!DialogPresenter.ShowQuestion(string.Format("Удалить заказ №{0}?", order.Number), "Вопрос", true)) {
					return;
				}

				// Deletes by the numeric value of the key and then reloads everything from the
				// store, which reapplies the saved sort and selection.
				OrderDataSource.DeleteOrder(order.Key.GetLongValue());
				RefreshOrderList();
			};
			_currentView.TransmitEvent += (s, e) => MoveNext(Command.SendOrders);
			_currentView.SortEvent += (s, e) => {
				using (new WaitCursor()) {
					// The sort writes "OrdersSorted", the choice is persisted, and only then is
					// the list read back from State and shown.
					SortOrders(e.SortObject, e.SortParam, e.SortOrder);
					SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
					_currentView.SetOrders(State.GetOrDefault("OrdersSorted", _orders));
				}
			};
		}

		/// <summary>
		/// Освободить объекты.
		/// </summary>
		/// <param name="viewState">Состояние, в которое будет произведен переход (после деактивации).</param>
		public override void Deactivate(ViewState viewState) {
			// The list is cleared in place before being dropped; when "OrdersSorted" holds the
			// same instance (unsorted case), the State copy is emptied too.
			_currentView.ClearView();
			_context = null;
			if (_orders != null) {
				_orders.Clear();
				_orders = null;
			}
		}

		private void LoadOrder() {
			using (new WaitCursor()) {
				var order = State.Get<Order>("Order");
				OrderDataSource.LoadOrder(order);
			}
		}

		/// <summary>
		/// Вернуться в список компаний.
		/// </summary>
		private void MoveBack() {
			// Disposes the current order and clears its State keys before navigating back.
			RemoveOrder();
			MoveNext(Command.Back);
		}

		/// <summary>
		/// Обновит отображаемый список заказов.
		/// </summary>
		private bool RefreshOrderList() {
			try {
				using (new WaitCursor()) {
					// Creation and upgrade run on every refresh, before orders are read.
					OrderDataSource.CreateIfNotExists();
					OrderDataSource.Upgrade();
					_orders = OrderDataSource.GetOrders().ToList();
					// Seeds "OrdersSorted" with the fresh unsorted list, so that when SortOrders
					// does not sort (sort object other than Document, or no sort field) the view
					// still gets the current orders and not a list from an earlier refresh.
					State.AddOrReplaceState("OrdersSorted", _orders);
					SortOrders();
					var orders = State.GetOrDefault("OrdersSorted", _orders);
					_currentView.SetOrders(orders);
					// Имеется последний выбранный элемент?
					if (State.ContainsKey("LastSelectedOrderKey")) {
						// If no order has this key any more, for example after deleting it, the
						// selection becomes null; without a stored key the first order is
						// selected, and nothing for an empty list.
						var key = State.GetOrDefault<Key>("LastSelectedOrderKey");
						// Ищем его в списке текущих элементов.
						_currentView.SelectedOrder = orders.FirstOrDefault(obj => obj.Key == key);
					}
					else if (orders.Count > 0) {
						_currentView.SelectedOrder = orders[0];
					}
				}
				return true;
			}
			catch (Exception ex) {
				// Any failure while creating, upgrading, loading or sorting ends here; returning
				// false makes Activate leave the page.
				Log.Error("Невозможно получить список заказов для отображения.", ex);
				DialogPresenter.ShowErrorMessage("Невозможно получить список заказов для отображения.", "Внутренняя ошибка.");
				return false;
			}
		}

		/// <summary>
		/// Освобождает память, занимаемую объектом Order.
		/// </summary>
		private void RemoveOrder() {
			// Disposes the order if present; each key is then removed whether or not it was set.
			var order = State.GetOrDefault<Order>("Order");
			if (order != null) {
				order.Dispose();
			}
			State.Remove("Order");
			State.Remove("OrderItem");
			State.Remove("OrderReceiveDate");
			State.Remove("TransmittedOrdersSorted");
			State.Remove("ReceivedOrdersSorted");
			State.Remove("OrderCreateDate");
		}

		private void SaveSortOrder(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder) {
			var settingsRepository = Container.ResolveSettingsRepository();
			// Each enum is stored as its byte value written in invariant culture, so a value of 2
			// is saved as "2".
			settingsRepository.SetSetting(SettingName.OrderSortOrderObject, ((byte)sortOrderObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
			settingsRepository.SetSetting(SettingName.OrderSortOrderParam, ((byte)sortOrderParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
			settingsRepository.SetSetting(SettingName.OrderSortOrder, ((byte)sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Сортирует список заказов по сохраненным/умолчанию значениям.
		/// </summary>
		private void SortOrders() {
			OrderSortOrderObject sortOrderObject;
			OrderSortOrderParam sortOrderParam;
			SortOrder sortOrder;

			var settingsRepository = Container.ResolveSettingsRepository();

			try {
				// Defaults are Document, None and Asc; with None the switch below takes the
				// default branch and the list stays in loading order.
				sortOrderObject = settingsRepository.GetSetting(SettingName.OrderSortOrderObject, OrderSortOrderObject.Document);
				sortOrderParam = settingsRepository.GetSetting(SettingName.OrderSortOrderParam, OrderSortOrderParam.None);
				sortOrder = settingsRepository.GetSetting(SettingName.OrderSortOrder, SortOrder.Asc);
			}
			catch (Exception ex) {
				Log.Error("Не удалось интерпретировать значения сортировки.", ex);
				// Rethrown so RefreshOrderList reports the failure and returns false.
				throw;
			}

			SortOrders(sortOrderObject, sortOrderParam, sortOrder);
		}

		/// <summary>
		/// Сортирует список заказов.
		/// </summary>
		private void SortOrders(OrderSortOrderObject sortOrderObject, OrderSortOrderParam sortOrderParam, SortOrder sortOrder) {
			// Only the Document sort object sorts anything; for other objects "OrdersSorted" is
			// left unchanged, but the view's sort indicators are still updated below.
			if (sortOrderObject == OrderSortOrderObject.Document) {
				switch (sortOrderParam) {
					case OrderSortOrderParam.OrderNumber:
						State.AddOrReplaceState(
							"OrdersSorted",
							sortOrder == SortOrder.Asc
								? _orders.OrderBy(obj => obj.Number, _naturalComparer).ToList()
								: _orders.OrderByDescending(obj => obj.Number, _naturalComparer).ToList());
						break;
					case OrderSortOrderParam.OrderDate:
						State.AddOrReplaceState(
							"OrdersSorted",
							sortOrder == SortOrder.Asc
								? _orders.OrderBy(obj => obj.DateOrder).ToList()
								: _orders.OrderByDescending(obj => obj.DateOrder).ToList());
						break;
					case OrderSortOrderParam.CompanyName:
						State.AddOrReplaceState(
							"OrdersSorted",
							sortOrder == SortOrder.Asc
								? _orders.OrderBy(obj => obj.ContractorName).ToList()
								: _orders.OrderByDescending(obj => obj.ContractorName).ToList());
						break;
					default:
						State.AddOrReplaceState("OrdersSorted", _orders);
						break;
				}
			}

			_currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
		}
	}
}
