/*
 * Lists a department's orders at 240x320 in a four-column ListView, where each row keeps its Order
 * in Tag. Clicks on the five buttons and row activation become plain events, and the list's
 * context menu raises SortEvent. SetOrders clears and refills the rows, while SelectedOrder reads
 * or moves the selection by reference identity with those Tag objects, so callers must pass back
 * the same instances they supplied. SetSortView only updates the menu checkmarks and does not
 * reorder rows itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    /// <summary>
    /// Страница списка заказов подразделения.
    /// </summary>
    public class PageOrderList : UserControl, IPageOrderListView
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private ListView listViewOrders;
        private ColumnHeader NumberHeader;
        private ColumnHeader DateOrderHeader;
        private ColumnHeader ContractorNameHeader;
        private ColumnHeader ApprovedHeader;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem NumberMenuItem;
        private MenuItem DateMenuItem;
        private MenuItem ContractorNameMenuItem;
        private ButtonImg buttonReceive;
        private ButtonImg buttonTransmit;
        private ButtonImg buttonDelete;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;

        public PageOrderList()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        public event EventHandler NextEvent;
        public event EventHandler BackEvent;
        public event EventHandler ReceiveEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler TransmitEvent;
        public event EventHandler<OrderSortEventArgs> SortEvent;

        /// <summary>
        /// Prefers the focused row and falls back to the first selected one; returns null when
        /// there is neither, or when the row's Tag is not an Order.
        /// </summary>
        public Order SelectedOrder
        {
            get
            {
                var item = listViewOrders.FocusedItem ?? listViewOrders.Items.Cast<ListViewItem>().FirstOrDefault(obj => obj.Selected);
                return item != null ? item.Tag as Order : null;
            }
            // Rows are matched by reference, not equality, so an equal but different Order
            // instance selects nothing, and a value with no match leaves the list as it was.
            set
            {
                foreach (ListViewItem item in listViewOrders.Items)
                {
                    if (!ReferenceEquals(item.Tag, value))
                    {
                        continue;
                    }

                    item.Selected = true;
                    item.Focused = true;
                    // Scrolls the chosen row into view, since on the small screen it could sit
                    // below the visible part of the list.
                    listViewOrders.EnsureVisible(item.Index);
                    break;
                }
            }
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnEvent(BackEvent);
            buttonNext.Click += (s, e) => OnEvent(NextEvent);
            buttonReceive.Click += (s, e) => OnEvent(ReceiveEvent);
            buttonDelete.Click += (s, e) => OnEvent(DeleteEvent);
            buttonTransmit.Click += (s, e) => OnEvent(TransmitEvent);
            // Activating a row raises NextEvent, the same as the Next button.
            listViewOrders.ItemActivate += (s, e) => OnEvent(NextEvent);
            // Every menu item asks for ascending order on Document; only the parameter differs,
            // with None sent by the unsorted item.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Document, OrderSortOrderParam.None, SortOrder.Asc));
            NumberMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Document, OrderSortOrderParam.OrderNumber, SortOrder.Asc));
            DateMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Document, OrderSortOrderParam.OrderDate, SortOrder.Asc));
            ContractorNameMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Document, OrderSortOrderParam.CompanyName, SortOrder.Asc));
        }

        /// <summary>
        /// Tags are nulled before Clear so the removed rows no longer hold references to the
        /// orders.
        /// </summary>
        public void ClearView()
        {
            foreach (ListViewItem item in listViewOrders.Items)
            {
                item.Tag = null;
            }
            listViewOrders.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewOrders = new System.Windows.Forms.ListView();
            this.NumberHeader = new System.Windows.Forms.ColumnHeader();
            this.DateOrderHeader = new System.Windows.Forms.ColumnHeader();
            this.ContractorNameHeader = new System.Windows.Forms.ColumnHeader();
            this.ApprovedHeader = new System.Windows.Forms.ColumnHeader();
            this.SortContextMenu = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.NumberMenuItem = new System.Windows.Forms.MenuItem();
            this.DateMenuItem = new System.Windows.Forms.MenuItem();
            this.ContractorNameMenuItem = new System.Windows.Forms.MenuItem();
            this.buttonReceive = new ObmeMex.Helpers.ButtonImg();
            this.buttonTransmit = new ObmeMex.Helpers.ButtonImg();
            this.buttonDelete = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonNext = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // listViewOrders
            // 
            this.listViewOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewOrders.Columns.Add(this.NumberHeader);
            this.listViewOrders.Columns.Add(this.DateOrderHeader);
            this.listViewOrders.Columns.Add(this.ContractorNameHeader);
            this.listViewOrders.Columns.Add(this.ApprovedHeader);
            this.listViewOrders.ContextMenu = this.SortContextMenu;
            this.listViewOrders.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listViewOrders.FullRowSelect = true;
            this.listViewOrders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewOrders.Location = new System.Drawing.Point(3, 3);
            this.listViewOrders.Name = "listViewOrders";
            this.listViewOrders.Size = new System.Drawing.Size(234, 194);
            this.listViewOrders.TabIndex = 0;
            this.listViewOrders.View = System.Windows.Forms.View.Details;
            // 
            // NumberHeader
            // 
            this.NumberHeader.Text = "Номер";
            this.NumberHeader.Width = 60;
            // 
            // DateOrderHeader
            // 
            this.DateOrderHeader.Text = "Дата";
            this.DateOrderHeader.Width = 65;
            // 
            // ContractorNameHeader
            // 
            this.ContractorNameHeader.Text = "Поставщик";
            this.ContractorNameHeader.Width = 120;
            // 
            // ApprovedHeader
            // 
            this.ApprovedHeader.Text = "Утв.";
            this.ApprovedHeader.Width = 40;
            // 
            // SortContextMenu
            // 
            this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
            this.SortContextMenu.MenuItems.Add(this.NumberMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DateMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContractorNameMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // NumberMenuItem
            // 
            this.NumberMenuItem.Text = "По номеру заказа";
            // 
            // DateMenuItem
            // 
            this.DateMenuItem.Text = "По дате заказа";
            // 
            // ContractorNameMenuItem
            // 
            this.ContractorNameMenuItem.Text = "По наим. поставщика";
            // 
            // buttonReceive
            // 
            this.buttonReceive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReceive.ButtonTextTop = "Получить";
            this.buttonReceive.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonReceive.Location = new System.Drawing.Point(127, 203);
            this.buttonReceive.Name = "buttonReceive";
            this.buttonReceive.Size = new System.Drawing.Size(110, 27);
            this.buttonReceive.TabIndex = 1;
            this.buttonReceive.TextColorClicked = System.Drawing.Color.White;
            this.buttonReceive.TextColorDefault = System.Drawing.Color.Black;
            this.buttonReceive.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonTransmit
            // 
            this.buttonTransmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTransmit.ButtonTextTop = "Передать";
            this.buttonTransmit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonTransmit.Location = new System.Drawing.Point(127, 237);
            this.buttonTransmit.Name = "buttonTransmit";
            this.buttonTransmit.Size = new System.Drawing.Size(110, 27);
            this.buttonTransmit.TabIndex = 2;
            this.buttonTransmit.TextColorClicked = System.Drawing.Color.White;
            this.buttonTransmit.TextColorDefault = System.Drawing.Color.Black;
            this.buttonTransmit.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.ButtonTextTop = "Удалить";
            this.buttonDelete.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonDelete.Location = new System.Drawing.Point(3, 237);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(110, 27);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.TextColorClicked = System.Drawing.Color.White;
            this.buttonDelete.TextColorDefault = System.Drawing.Color.Black;
            this.buttonDelete.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ButtonTextTop = "Далее";
            this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 5;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageOrderList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listViewOrders);
            this.Controls.Add(this.buttonReceive);
            this.Controls.Add(this.buttonTransmit);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageOrderList";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The event's delegate is read when the click lambda runs and passed in as an argument, so
        /// the null check and the call work on the same value.
        /// </summary>
        private void OnEvent(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSortEvent(OrderSortEventArgs e)
        {
            EventHandler<OrderSortEventArgs> handler = SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            listViewOrders.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            listViewOrders.SetFont(regularFontSize);
            buttonReceive.SetFont(smallFontSize);
            buttonTransmit.SetFont(smallFontSize);
            buttonDelete.SetFont(smallFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        /// <summary>
        /// Replaces every row: ClearView runs first, then one row is added per order in enumeration
        /// order. Each row shows the date as dd.MM.yyyy and "да" only for approved orders. A null
        /// sequence throws in the foreach after the list has already been emptied.
        /// </summary>
        public void SetOrders(IEnumerable<Order> orders)
        {
            ClearView();
            foreach (var order in orders)
            {
                var listViewItem = new ListViewItem(new[]
                                                        {
                                                            order.Number,
                                                            order.DateOrder.ToString("dd.MM.yyyy"),
                                                            order.ContractorName,
                                                            order.IsApproved ? "да" : string.Empty
                                                        })
                                       {
                                           Tag = order,
                                       };
                listViewOrders.Items.Add(listViewItem);
            }
        }

        private void SetImages()
        {
            buttonReceive.SetBigImages();
            buttonTransmit.SetBigImages();
            buttonDelete.SetBigImages();
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Clears all four checkmarks first, then sets at most one. A sortObject other than
        /// Document, or a sortParam with no case, leaves all four unchecked; sortOrder is not used.
        /// </summary>
        public void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            NumberMenuItem.Checked = false;
            DateMenuItem.Checked = false;
            ContractorNameMenuItem.Checked = false;

            if (sortObject != OrderSortOrderObject.Document)
            {
                return;
            }

            switch (sortParam)
            {
                case OrderSortOrderParam.None:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.OrderNumber:
                    NumberMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.OrderDate:
                    DateMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.CompanyName:
                    ContractorNameMenuItem.Checked = true;
                    break;
            }
        }
    }
}
