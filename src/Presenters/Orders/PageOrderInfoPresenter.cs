/*
 * Runs the order header page. Activate builds an OrderContext from the shared State, shows the
 * order and subscribes UpdateOrder to its PropertyChanged event, and Deactivate removes that
 * subscription. Every property change on the order is saved at once through the order data source,
 * and an IsApproved change also switches the approve button caption. Confirm toggles IsApproved,
 * so approval goes through the same save path. Leaving with Back keeps the order's key in State,
 * disposes the order and removes the order-related State entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Orders
{
    public class PageOrderInfoPresenter : Presenter
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOrderInfoPresenter));
        private readonly IPageOrderInfoView _currentView;
        /// <summary>
        /// Set by Activate and null after Deactivate or when context creation fails.
        /// </summary>
        private OrderContext _context;

        #endregion

        /// <summary>
        /// Resolved from the container for the current division on every access, so it needs a
        /// non-null _context.
        /// </summary>
        private IOrderDataSource OrderDataSource
        {
            get { return Container.ResolveOrderDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Заказ"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.ORDER_INFO; }
        }

        public PageOrderInfoPresenter(IPageOrderInfoView currentView) : base(currentView)
        {
            _currentView = currentView;

            BindViewEvents();
        }

        /// <summary>
        /// If the context cannot be built, the error is shown and MoveBack runs, which also clears
        /// the order entries from State.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = OrderContext.Create(State);
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message, exception);

                DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");

                MoveBack();

                return;
            }

            // From here on, edits made through the view are saved as they happen. Deactivate
            // detaches this handler so a left page no longer saves or holds the order.
            _context.Order.PropertyChanged += UpdateOrder;

            SetApprovedCaption();

            _currentView.SetOrder(_context.Order);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();

            // Toggling goes through the property, so UpdateOrder sees an IsApproved change,
            // switches the caption and saves the order.
            _currentView.ConfirmEvent += (s, e) => _context.Order.IsApproved = !_context.Order.IsApproved;

            // Input is blocked for approved orders. Otherwise any OrderItem is removed from State
            // first, so the input page starts without one.
            _currentView.ToInputEvent +=
                (s, e) =>
                    {
                        if (_context.Order.IsApproved)
                        {
                            DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденный заказ.", "Сообщение.");
                        }
                        else
                        {
                            State.Remove("OrderItem");

                            MoveNext(Command.NAVIGATE_TO_ASSORTMENT_INPUT);
                        }
                    };

            _currentView.ToListEvent += (s, e) => MoveNext(Command.NAVIGATE_TO_ASSORTMENT_LIST);

            _currentView.TextEditEvent +=
                (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);
        }

        /// <summary>
        /// The null check covers an Activate whose context creation failed, in which case no
        /// handler was attached.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            if (_context != null)
            {
                _context.Order.PropertyChanged -= UpdateOrder;
            }

            _currentView.ClearView();

            _context = null;
        }

        private void MoveBack()
        {
            var lastOrder = State.GetOrDefault<Order>("Order", null);

            // Если в состоянии нет объекта заказа, то и его ид никуда не запоминаем, иначе сохраняем
            // его ключ
            if (lastOrder == null)
            {
                State.Remove("LastSelectedOrderKey");
            }
            else
            {
                State.AddOrReplaceState("LastSelectedOrderKey", lastOrder.Key);
            }

            // RemoveOrder runs after the key has been read, because it removes the Order entry
            // that the key comes from.
            RemoveOrder();

            MoveNext(Command.BACK);
        }

        /// <summary>
        /// Disposes the stored order and removes the Order and OrderItem entries. The OrdersSorted
        /// list is emptied in place before its entry is removed, so any other holder of that same
        /// list instance sees it empty.
        /// </summary>
        private void RemoveOrder()
        {
            var orderOld = State.GetOrDefault<Order>("Order");

            if (orderOld != null)
            {
                orderOld.Dispose();
            }

            State.Remove("Order");

            State.Remove("OrderItem");

            // Освобождение текущего списка заказов
            List<Order> list = State.GetOrDefault<List<Order>>("OrdersSorted", new List<Order>());
            if (list != null)
            {
                list.Clear();
            }

            State.Remove("OrdersSorted");
        }

        private void SetApprovedCaption()
        {
            SetApprovedCaption(_context.Order.IsApproved ? "Разутвердить" : "Утвердить");
        }

        private void SetApprovedCaption(string text)
        {
            _currentView.SetApproveButtonCaption(text);
        }

        /// <summary>
        /// Saves the whole order on every property change, not only on approval. A failed save is
        /// logged and shown, while the in-memory change stays.
        /// </summary>
        private void UpdateOrder(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsApproved")
            {
                SetApprovedCaption();
            }

            try
            {
                OrderDataSource.UpdateOrder(_context.Order);
            }
            catch (Exception exception)
            {
                Log.Error("Ошибка сохранения заголовка накладной.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка сохранения заголовка накладной.", exception);
            }
        }
    }
}
