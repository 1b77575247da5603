/*
 * A Windows Forms page that shows one order's number and its items in a details ListView, and
 * passes the user's back, go-to-input and sort choices out as events for the logic behind
 * IPageOrderItemListView. SetOrder fills the list and stores each OrderItem in its row's Tag. It
 * rebinds the order number label through OrdersBindingSource. The selection handler,
 * GetSelectedOrderItem, DeleteOrderItem and SetSelectedOrderItem all read rows back through that
 * Tag, matching by reference. The sort menu only raises SortEvent and SetSortView only moves the
 * check mark; the view never reorders rows itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Orders;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    public sealed class PageOrderItemListWListView : UserControl
        , IPageOrderItemListView
    {
        private System.ComponentModel.IContainer components;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg GotoButton;
        private System.Windows.Forms.Label OrderNumberTextLabel;
        private System.Windows.Forms.Label OrderNumberLabel;
        private System.Windows.Forms.DataGrid dataGridIncomeItems;
        private System.Windows.Forms.BindingSource OrdersBindingSource;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem QtyNeedMenuItem;
        private System.Windows.Forms.MenuItem QtyFactMenuItem;
        private System.Windows.Forms.MenuItem NameMenuItem;
        private System.Windows.Forms.MenuItem PriceMenuItem;
        private System.Windows.Forms.MenuItem SummaMenuItem;
        private System.Windows.Forms.MenuItem ExtCodeMenuItem;
        private System.Windows.Forms.ListView ItemsListView;
        private System.Windows.Forms.Label NameLongLabel;
        private System.Windows.Forms.ColumnHeader AssortmentExtCodeHeader;
        private System.Windows.Forms.ColumnHeader QtyNeedHeader;
        private System.Windows.Forms.ColumnHeader QtyFactHeader;
        private System.Windows.Forms.ColumnHeader AssortmentNameHeader;
        private System.Windows.Forms.ColumnHeader PriceHeader;
        private System.Windows.Forms.ColumnHeader PriceTotalHeader;

        public PageOrderItemListWListView()
        {
            // InitializeComponent must run first, because BindEvents and SetImages use the
            // controls it creates. The page then starts hidden until IView.Show is called.
            InitializeComponent();

            this.Visible = false;
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// Binds the label's Text to the Number property of the current OrdersBindingSource item,
        /// with formatting enabled. It is called only after SetOrder sets the data source, and
        /// always after UnBindControls, so the label never holds two Text bindings.
        /// </summary>
        void BindControls()
        {
            OrderNumberLabel.DataBindings.Add(new Binding("Text", OrdersBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Backing delegate for BackEvent. The explicit accessors forward to it so that OnBackEvent
        /// can read and invoke it.
        /// </summary>
        private event EventHandler backEvent;
        /// <summary>
        /// Событие назад выбрано
        /// </summary>
        public event EventHandler BackEvent
        {
            add
            {
                backEvent += value;
            }

            remove
            {
                backEvent -= value;
            }

        }

        private event EventHandler gotoEvent;
        /// <summary>
        /// Событие - перейти к вводу
        /// </summary>
        public event EventHandler GotoEvent
        {
            add
            {
                gotoEvent += value;
            }

            remove
            {
                gotoEvent -= value;
            }
        }

        /// <summary>
        /// Событие - сортировка элементов таблицы
        /// </summary>
        public event EventHandler<OrderItemSortEventArgs> SortEvent;

        /// <summary>
        /// Called once from the constructor. A second call would subscribe every handler again, and
        /// each click would then raise its event twice.
        /// </summary>
        void BindEvents()
        {
            this.BackButton.Click += (s, e) => OnBackEvent();
            this.GotoButton.Click += (s, e) => OnGotoEvent();

            ItemsListView.SelectedIndexChanged += (s, e) =>
                            {
                                // The focused row decides the text. The full AssortmentName goes
                                // to the label under the list, since the Name column is only 60
                                // pixels wide.
                                var selected = ItemsListView.FocusedItem;
                                if (selected == null)
                                {
                                    NameLongLabel.Text = string.Empty;
                                }
                                else
                                {
                                    // A row whose Tag is not an OrderItem, for example one whose
                                    // tag was cleared, shows an empty label instead of failing.
                                    var selectedOrderItem = (selected.Tag as OrderItem);
                                    NameLongLabel.Text = selectedOrderItem == null ? string.Empty : selectedOrderItem.AssortmentName;
                                }

                            };


            //меню сортировки 

            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.WithoutSort, SortOrder.Asc));
            // Every menu item asks for ascending order. Only the sort parameter differs, and the
            // checked item is set later by SetSortView, not here.
            ExtCodeMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.ExtCode, SortOrder.Asc));
            QtyNeedMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.QtyNeed, SortOrder.Asc));
            QtyFactMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.QtyFact, SortOrder.Asc));
            NameMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.AssortmentName, SortOrder.Asc));
            PriceMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.Price, SortOrder.Asc));
            SummaMenuItem.Click += (s, e) => OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.OrderSort, OrderItemSortOrderParam.PriceTotal, SortOrder.Asc));
        }

        /// <summary>
        /// Removes the label binding before the source is emptied. The order number label keeps its
        /// last text, while the rows and the long-name label are cleared.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ItemsListView.Items.Clear();
            OrdersBindingSource.DataSource = null;
            NameLongLabel.Text = string.Empty;
        }



        /// <summary>
        /// Удалить строку таблицы
        /// </summary>
        public void DeleteOrderItem(OrderItem orderItem)
        {
            if (orderItem == null)
            {
                // A null item is rejected at once rather than treated as not found.
                throw new ArgumentNullException("orderItem");
            }

            // Matching is by reference, so a different OrderItem instance with equal values does
            // not match.
            var listItem = ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(item => object.ReferenceEquals(item.Tag, orderItem));
            // The long-name label is cleared even when no row matches, since the removed row may
            // have been the one it described.
            NameLongLabel.Text = string.Empty;

            if (listItem != null)
            {
                ItemsListView.Items.Remove(listItem);
                return;
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            // components owns OrdersBindingSource, so disposing it releases the binding source
            // together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Выбранная строка таблицы
        /// </summary>
        public OrderItem GetSelectedOrderItem()
        {
            //выбранная строка
            var selectedItem = ItemsListView.FocusedItem;
            // The focused row wins. Its Tag cast yields null if the row holds no OrderItem.
            if (selectedItem != null)
            {
                return selectedItem.Tag as OrderItem;
            }

            //не найдено - просто вернуть первую 
            return ItemsListView
                .Items
                .Cast<ListViewItem>()
                .Where(item => item.Selected)
                .Select(item => (item.Tag as OrderItem))
                .FirstOrDefault();
        }


        /// <summary>
        /// Designer layout for a 240-pixel-wide screen. The list and labels are anchored so they
        /// stretch when SetSize changes the control. The binding source's initial DataSource is
        /// replaced in SetOrder.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.PriceMenuItem = new System.Windows.Forms.MenuItem();
            this.SummaMenuItem = new System.Windows.Forms.MenuItem();
            this.OrderNumberTextLabel = new System.Windows.Forms.Label();
            this.OrderNumberLabel = new System.Windows.Forms.Label();
            this.dataGridIncomeItems = new System.Windows.Forms.DataGrid();
            this.OrdersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.AssortmentExtCodeHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyNeedHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyFactHeader = new System.Windows.Forms.ColumnHeader();
            this.AssortmentNameHeader = new System.Windows.Forms.ColumnHeader();
            this.PriceHeader = new System.Windows.Forms.ColumnHeader();
            this.PriceTotalHeader = new System.Windows.Forms.ColumnHeader();
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            ((System.ComponentModel.ISupportInitialize)(this.OrdersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            this.contextMenu1.MenuItems.Add(this.SummaMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // QtyNeedMenuItem
            // 
            this.QtyNeedMenuItem.Text = "Надо";
            // 
            // QtyFactMenuItem
            // 
            this.QtyFactMenuItem.Text = "Факт";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // PriceMenuItem
            // 
            this.PriceMenuItem.Text = "Цена";
            // 
            // SummaMenuItem
            // 
            this.SummaMenuItem.Text = "Сумма";
            // 
            // OrderNumberTextLabel
            // 
            this.OrderNumberTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberTextLabel.Location = new System.Drawing.Point(4, 4);
            this.OrderNumberTextLabel.Name = "OrderNumberTextLabel";
            this.OrderNumberTextLabel.Size = new System.Drawing.Size(122, 20);
            this.OrderNumberTextLabel.Text = "Заказ №";
            // 
            // OrderNumberLabel
            // 
            this.OrderNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.OrderNumberLabel.Name = "OrderNumberLabel";
            this.OrderNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.OrderNumberLabel.Text = "123";
            // 
            // dataGridIncomeItems
            // 
            this.dataGridIncomeItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridIncomeItems.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridIncomeItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridIncomeItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridIncomeItems.Name = "dataGridIncomeItems";
            this.dataGridIncomeItems.RowHeadersVisible = false;
            this.dataGridIncomeItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridIncomeItems.TabIndex = 0;
            // 
            // OrdersBindingSource
            // 
            this.OrdersBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
            this.ItemsListView.Columns.Add(this.QtyNeedHeader);
            this.ItemsListView.Columns.Add(this.QtyFactHeader);
            this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
            this.ItemsListView.Columns.Add(this.PriceHeader);
            this.ItemsListView.Columns.Add(this.PriceTotalHeader);
            this.ItemsListView.ContextMenu = this.contextMenu1;
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ItemsListView.Location = new System.Drawing.Point(3, 24);
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(234, 179);
            this.ItemsListView.TabIndex = 4;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            this.AssortmentExtCodeHeader.Text = "Код";
            this.AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            this.QtyNeedHeader.Text = "Надо";
            this.QtyNeedHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyNeedHeader.Width = 60;
            // 
            // QtyFactHeader
            // 
            this.QtyFactHeader.Text = "Факт";
            this.QtyFactHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyFactHeader.Width = 60;
            // 
            // AssortmentNameHeader
            // 
            this.AssortmentNameHeader.Text = "Название";
            this.AssortmentNameHeader.Width = 60;
            // 
            // PriceHeader
            // 
            this.PriceHeader.Text = "Цена";
            this.PriceHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PriceHeader.Width = 60;
            // 
            // PriceTotalHeader
            // 
            this.PriceTotalHeader.Text = "Сумма";
            this.PriceTotalHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PriceTotalHeader.Width = 60;
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 204);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 28);
            this.NameLongLabel.Text = "..";
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // GotoButton
            // 
            this.GotoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.GotoButton.ButtonTextTop = "К вводу";
            this.GotoButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.GotoButton.Location = new System.Drawing.Point(127, 270);
            this.GotoButton.Name = "GotoButton";
            this.GotoButton.Size = new System.Drawing.Size(110, 27);
            this.GotoButton.TabIndex = 3;
            this.GotoButton.TextColorClicked = System.Drawing.Color.White;
            this.GotoButton.TextColorDefault = System.Drawing.Color.Black;
            this.GotoButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageOrderItemListWListView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.OrderNumberLabel);
            this.Controls.Add(this.OrderNumberTextLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Name = "PageOrderItemListWListView";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.OrdersBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        void OnBackEvent()
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null reference.
            var handler = backEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void OnGotoEvent()
        {
            var handler = gotoEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void OnSortEvent(OrderItemSortEventArgs e)
        {
            // Sort arguments are required, because subscribers read the sort object, parameter and
            // order from them.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var handler = SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Explicit IView members forward to the Control methods. Invoke runs the delegate on the
        /// control's UI thread and returns its result.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }
        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }


        /// <summary>
        /// Установить фокус на базовый элемент
        /// </summary>
        public void SetFocus()
        {
            // The go-to-input button gets focus, so the page opens ready for keyboard
            // confirmation.
            GotoButton.Focus();
        }


        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The order number labels and the list use the regular size. The long-name label and
            // both buttons use the small size.
            ControlHelper.SetFont(OrderNumberTextLabel, regularFontSize);
            ControlHelper.SetFont(OrderNumberLabel, regularFontSize);
            ControlHelper.SetFont(ItemsListView, regularFontSize);

            ControlHelper.SetFont(NameLongLabel, smallFontSize);
            ControlHelper.SetFont(GotoButton, smallFontSize);

            ControlHelper.SetFont(BackButton, smallFontSize);
        }


        void SetImages()
        {
            this.GotoButton.SetBigImages();
            this.BackButton.SetBigImages();
        }

        public void SetOrder(Order orders, IList<OrderItem> ordersItems)
        {
            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            if (ordersItems == null)
            {
                throw new ArgumentNullException("ordersItems");
            }

            // Unbinds before swapping the data source, and BindControls re-adds the binding once
            // rows are built.
            UnBindControls();
            OrdersBindingSource.DataSource = orders;

            // Tags are cleared before the rows are removed, so discarded rows hold no reference to
            // the previous order's items.
            foreach (ListViewItem item in ItemsListView.Items)
            {
                item.Tag = null;
            }

            ItemsListView.Items.Clear();
            foreach (var item in ordersItems)
            {
                // Cells follow the column header order: code, need, fact, name, price, sum. The
                // spaces in the formats are literal. Under a culture with '.' as separator,
                // 1234567.5 gives "1 234 567.50". Quantities keep two to three decimals and prices
                // two to four, so a price of 1.23456 shows as "1.2346".
                var listItem = new string[] {item.AssortmentExtCode
                    , string.Format("{0:### ### ##0.00#}", item.QtyNeed)
                    , string.Format("{0:### ### ##0.00#}", item.QtyFact)
                    , item.AssortmentName
                    , string.Format("{0:### ### ##0.00##}", item.Price)
                    , string.Format("{0:### ### ##0.00##}", item.PriceTotal)
                };

                var producedItem = new ListViewItem(listItem) { Tag = item };
                ItemsListView.Items.Add(producedItem);
            }

            BindControls();
        }


        /// <summary>
        /// Установить выбранную строку
        /// </summary>
        public void SetSelectedOrderItem(OrderItem orderItem)
        {
            // Cleared first, so the label stays empty when the item is not in the list.
            NameLongLabel.Text = string.Empty;

            int itemIndex = -1;

            foreach (ListViewItem item in ItemsListView.Items)
            {
                // Reference matching, as in DeleteOrderItem. Only the first matching row is
                // selected, because the loop breaks on a match.
                if (!object.ReferenceEquals(item.Tag, orderItem))
                {
                    continue;
                }

                item.Selected = true;
                item.Focused = true;
                NameLongLabel.Text = orderItem.AssortmentName;

                itemIndex = item.Index;
                break;
            }

            // The list scrolls only when a row was found. -1 means no match.
            if (itemIndex >= 0)
            {
                this.ItemsListView.EnsureVisible(itemIndex);
            }

        }

        public void SetSize(int width, int height)
        {
            // Anchored children resize with these values, as laid out in InitializeComponent.
            this.Width = width;
            this.Height = height;
        }

        public void SetSortView(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            // Every item is unchecked first, so at most one sort item ends up checked.
            this.WithoutSortMenuItem.Checked = false;
            this.ExtCodeMenuItem.Checked = false;
            this.QtyNeedMenuItem.Checked = false;
            this.QtyFactMenuItem.Checked = false;
            this.NameMenuItem.Checked = false;
            this.PriceMenuItem.Checked = false;
            this.SummaMenuItem.Checked = false;


            // For any sort object other than OrderSort, the menu is left with nothing checked.
            if (sortObject != OrderItemSortOrderObject.OrderSort)
            {
                //другой тип не реализуем
                return;
            }

            // For example, OrderSort with Price checks only "Цена". A sortParam value not listed
            // here leaves every item unchecked.
            switch (sortParam)
            {
                case OrderItemSortOrderParam.WithoutSort:
                    this.WithoutSortMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.ExtCode:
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

        void UnBindControls()
        {
            // Removes the label's binding so that BindControls can add a fresh one for the new
            // data source.
            OrderNumberLabel.DataBindings.Clear();
        }
    }
}
