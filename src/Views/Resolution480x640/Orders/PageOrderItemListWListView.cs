/*
 * Shows an order's lines in a details-mode list view and reports the Back button, the Goto button
 * and sort menu choices to subscribers as events, while the caller fills, selects, deletes and
 * check-marks lines through the public methods. SetOrder points the binding source at the order,
 * so the number label shows its Number, and builds one row per OrderItem with the item kept in the
 * row's Tag. Selection and deletion later find rows by reference equality on that Tag.
 * NameLongLabel shows the long name of the focused or matched row. Every data change unbinds the
 * label first and rebinds it afterwards.
 */
namespace ObmeMex.Views.Resolution480x640.Orders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using ObmeMex.Domain.Data;
    using ObmeMex.Domain.Data.Orders;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views.Orders;

    using SortOrder = ObmeMex.Domain.Data.SortOrder;

    /// <summary>Страница списка товаров заказа.</summary>
    public sealed partial class PageOrderItemListWListView : UserControl, IPageOrderItemListView, IView
    {
        #region Constructors and Destructors

        /// <summary>
        /// Конструктор формы.
        /// </summary>
        public PageOrderItemListWListView()
        {
            // Creates every control, so it must run before BindEvents and SetImages, which attach
            // to those controls.
            this.InitializeComponent();

            // The control starts hidden; IView.Show below makes it visible.
            this.Visible = false;

            this.BindEvents();
            this.SetImages();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Событие "кнопка назад".
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// Событие "кнопка перейти к вводу".
        /// </summary>
        public event EventHandler GotoEvent;

        /// <summary>
        /// Событие "сортировка".
        /// </summary>
        public event EventHandler<OrderItemSortEventArgs> SortEvent;

        #endregion

        #region Public Methods and Operators

        /// <summary>Очищает вьюху</summary>
        public void ClearView()
        {
            // The binding is removed before the data source is set to null, so the label is left
            // with no binding to the cleared source; its last text stays as it was.
            this.UnBindControls();
            this.ItemsListView.Items.Clear();
            this.OrdersBindingSource.DataSource = null;

            this.NameLongLabel.Text = string.Empty;
        }

        /// <summary>Удаляет строку заказа из списка</summary>
        /// <exception cref="ArgumentNullException"><paramref name="orderItem"/> равен <see langword="null"/>.</exception>
        public void DeleteOrderItem(OrderItem orderItem)
        {
            // Null is rejected before the name label is touched.
            if (orderItem == null)
            {
                throw new ArgumentNullException("orderItem");
            }

            // Matches by reference, not by value, so an equal but separate OrderItem instance
            // finds no row.
            var curItem =
                this.ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(item => ReferenceEquals(item.Tag, orderItem));

            // The long-name label is cleared even when no row matches.
            this.NameLongLabel.Text = string.Empty;

            if (curItem != null)
            {
                this.ItemsListView.Items.Remove(curItem);
            }
        }

        /// <summary>Освобождает ресурсы, занятые объектом. </summary>
        /// <param name="disposing">Значение true, если необходимо освободить управляемые ресурсы; в противном случае — значение false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds the binding source created with it.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>Gets the selected income item.</summary>
        /// <returns>Строка заказа.</returns>
        public OrderItem GetSelectedOrderItem()
        {
            // The focused row wins even if it is not selected; only when there is none does the
            // first selected row count, and the result is null when there is neither or when the
            // Tag is not an OrderItem.
            var curListViewItem = this.ItemsListView.FocusedItem;

            if (curListViewItem != null)
            {
                return curListViewItem.Tag as OrderItem;
            }

            // Falls back to the first selected row, in list order.
            return this.ItemsListView.Items.Cast<ListViewItem>().Where(item => item.Selected)
                .Select(item => item.Tag as OrderItem).FirstOrDefault();
        }

        /// <summary>Ставит фокус на кнопку "перейти к вводу"</summary>
        public void SetFocus()
        {
            this.GotoButton.Focus();
        }

        /// <summary>Sets the font size.</summary>
        /// <param name="titleFontSize">Title font size.</param>
        /// <param name="regularFontSize">Regular font size.</param>
        /// <param name="smallFontSize">Small font size.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The number labels and the list use the regular size; the long-name label and both
            // buttons use the small size.
            OrderNumberTextLabel.SetFont(regularFontSize);
            OrderNumberLabel.SetFont(regularFontSize);

            this.ItemsListView.SetFont(regularFontSize);

            this.NameLongLabel.SetFont(smallFontSize);

            this.GotoButton.SetFont(smallFontSize);
            this.BackButton.SetFont(smallFontSize);
        }

        /// <summary>Устанавливает заказ</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="orders"/> равен <see langword="null"/>.
        /// -
        /// <paramref name="ordersItems"/> равен <see langword="null"/>.
        /// </exception>
        public void SetOrder(Order orders, IList<OrderItem> ordersItems)
        {
            // Both arguments are checked before anything changes, so a failing call leaves the
            // current view intact.
            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            if (ordersItems == null)
            {
                throw new ArgumentNullException("ordersItems");
            }

            // The old binding must go before the source changes; BindControls at the end adds it
            // again against the new order.
            this.UnBindControls();

            this.OrdersBindingSource.DataSource = orders;

            // Each old row's Tag is set to null before the rows are removed, so removed rows no
            // longer refer to the previous order's items.
            foreach (ListViewItem listViewItem in this.ItemsListView.Items)
            {
                listViewItem.Tag = null;
            }

            this.ItemsListView.Items.Clear();

            foreach (var item in ordersItems)
            {
                // Column order matches the headers: code, need, fact, name, price, sum. Quantities
                // show two or three decimals and prices two to four, using the current culture's
                // decimal separator; for example a quantity of 2.5 ends in 2.50 and one of 2.125
                // ends in 2.125.
                string[] columns = new string[]
                                       {
                                           item.AssortmentExtCode,
                                           string.Format("{0:### ### ##0.00#}", item.QtyNeed),
                                           string.Format("{0:### ### ##0.00#}", item.QtyFact),
                                           item.AssortmentName,
                                           string.Format("{0:### ### ##0.00##}", item.Price),
                                           string.Format("{0:### ### ##0.00##}", item.PriceTotal)
                                       };

                // The item itself is kept in Tag; DeleteOrderItem, GetSelectedOrderItem and
                // SetSelectedOrderItem all rely on it.
                var listViewItem = new ListViewItem(columns) { Tag = item };

                this.ItemsListView.Items.Add(listViewItem);
            }

            // Adding the binding only after the rows are filled means the label picks up the new
            // order's Number at the end.
            this.BindControls();
        }

        /// <summary>Обновляет выделенную строку заказа</summary>
        /// <param name="orderItem">Строка заказа.</param>
        public void SetSelectedOrderItem(OrderItem orderItem)
        {
            // The label is cleared first so that it stays empty when no row matches, including
            // when orderItem is null.
            this.NameLongLabel.Text = string.Empty;
            // Minus one means no matching row was found.
            int itemIndexToScroll = -1;

            foreach (ListViewItem item in this.ItemsListView.Items)
            {
                if (ReferenceEquals(item.Tag, orderItem))
                {
                    item.Selected = true;
                    // Focus is set as well as selection, because GetSelectedOrderItem and the
                    // selection handler read the focused row first; other rows' selection is left
                    // unchanged.
                    item.Focused = true;
                    this.NameLongLabel.Text = orderItem.AssortmentName;

                    itemIndexToScroll = item.Index;
                    // Only the first matching row is used.
                    break;
                }
            }

            // Scrolls the list only when a match was found, so the matched row ends up on screen.
            if (itemIndexToScroll >= 0)
            {
                this.ItemsListView.EnsureVisible(itemIndexToScroll);
            }
        }

        /// <summary>Sets the size.</summary>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public void SetSize(int width, int height)
        {
            // Sets the control's own size; anchored children move and stretch with it.
            this.Width = width;
            this.Height = height;
        }

        /// <summary>Sets the sort view.</summary>
        /// <param name="sortObject">Объект сортировки.</param>
        /// <param name="sortParam">Вариант сортировки.</param>
        /// <param name="sortOrder">Направление сортировки.</param>
        public void SetSortView(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            // Every item is unchecked first, so at most one item is checked afterwards.
            this.WithoutSortMenuItem.Checked = false;
            this.ExtCodeMenuItem.Checked = false;
            this.QtyNeedMenuItem.Checked = false;
            this.QtyFactMenuItem.Checked = false;
            this.NameMenuItem.Checked = false;
            this.PriceMenuItem.Checked = false;
            this.SummaMenuItem.Checked = false;

            // For any sort object other than Orders, every menu item stays unchecked.
            if (sortObject != OrderItemSortOrderObject.Orders)
            {
                return;
            }

            // A sort parameter not listed below leaves every item unchecked; the sort direction is
            // not shown.
            switch (sortParam)
            {
                case OrderItemSortOrderParam.Undefined:
                    this.WithoutSortMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.AssortmentExtCode:
                    this.ExtCodeMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.QtyNeed:
                    this.QtyNeedMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.QtyFact:
                    this.QtyFactMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.AssortmentName:
                    this.NameMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.Price:
                    this.PriceMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.PriceTotal:
                    this.SummaMenuItem.Checked = true;
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Связывает GUI контрулы с данными.
        /// </summary>
        private void BindControls()
        {
            // Binds the label's Text to the order's Number with formatting on. Adding a second
            // binding to the same property of one control throws, which is why every SetOrder call
            // runs UnBindControls before it.
            this.OrderNumberLabel.DataBindings.Add(
                new Binding(
                    "Text", 
                    this.OrdersBindingSource, 
                    "Number", 
                    true, 
                    DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Биндит события.
        /// </summary>
        private void BindEvents()
        {
            // Button clicks are forwarded as the view's own events, with this control as sender.
            this.BackButton.Click += (s, e) => this.OnBackEvent();

            this.GotoButton.Click += (s, e) => this.OnGotoEvent();

            // The long-name label follows the focused row, not the selection, and is emptied when
            // there is no focused row or its Tag is not an OrderItem.
            this.ItemsListView.SelectedIndexChanged += (s, e) =>
            {
                var selItem = this.ItemsListView.FocusedItem;
                if (selItem == null)
                {
                    this.NameLongLabel.Text = string.Empty;
                    return;
                }

                var itemLine = selItem.Tag as OrderItem;

                this.NameLongLabel.Text = itemLine != null ? itemLine.AssortmentName : string.Empty;
            };

            // сортировка заказа
            this.WithoutSortMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.Undefined,
                    SortOrder.Undefined));

            // сортировка по коду
            this.ExtCodeMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.AssortmentExtCode,
                    SortOrder.Undefined));

            // сортировка по надо
            this.QtyNeedMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.QtyNeed,
                    SortOrder.Undefined));

            // сортировка по факт
            this.QtyFactMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.QtyFact,
                    SortOrder.Undefined));

            // сортировка по наименованию
            this.NameMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.AssortmentName,
                    SortOrder.Undefined));

            // сортировка по цене
            this.PriceMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.Price,
                    SortOrder.Undefined));

            // сортировка по сумме
            this.SummaMenuItem.Click += (s, e) => this.OnSortEvent(
                new OrderItemSortEventArgs(
                    OrderItemSortOrderObject.Orders,
                    OrderItemSortOrderParam.PriceTotal,
                    SortOrder.Undefined));
        }

        /// <summary>Вызывает событие "кнопка назад".</summary>
        private void OnBackEvent()
        {
            // With no subscribers the click is ignored.
            if (this.BackEvent != null)
            {
                this.BackEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>Вызывает событие "кнопка перейти к вводу".</summary>
        private void OnGotoEvent()
        {
            // With no subscribers the click is ignored.
            if (this.GotoEvent != null)
            {
                this.GotoEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызывает событие "сортировка".
        /// </summary>
        /// <param name="e">
        /// Аргументы события.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="e"/> равен <see langword="null"/>.
        /// </exception>
        private void OnSortEvent(OrderItemSortEventArgs e)
        {
            // Every menu handler passes new arguments, always for the Orders object with an
            // Undefined direction.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // With no subscribers the menu choice is ignored.
            if (this.SortEvent != null)
            {
                this.SortEvent(this, e);
            }
        }

        /// <summary>
        /// Explicit IView members forward to the inherited Control methods of the same name.
        /// </summary>
        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            // Control.Invoke runs the delegate on the thread that owns this control and returns
            // its result.
            return this.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Назначение картинок кнопкам.
        /// </summary>
        private void SetImages()
        {
            // Both buttons get their images once, at construction.
            this.GotoButton.SetBigImages();
            this.BackButton.SetBigImages();
        }

        /// <summary>
        /// Освобождает GUI контрулы от данных.
        /// </summary>
        private void UnBindControls()
        {
            // Clears every binding on the label, not only the Number binding added by
            // BindControls.
            this.OrderNumberLabel.DataBindings.Clear();
        }
        #endregion
    }
}
