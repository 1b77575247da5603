/*
 * A WinForms page that lists orders with check boxes so the user can pick which ones to receive,
 * and reports the user's actions through Back, Next and Sort events. Whoever drives the page fills
 * the list with SetHeaders, and each row keeps its Order in Tag. After NextEvent it reads the
 * checked rows back with GetSelectedHeaders. The list's context menu raises SortEvent with a
 * chosen ordering, and SetSortView ticks the menu item for the ordering currently applied. The
 * page starts hidden and is shown or hidden through the IView members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Helpers;
using SortOrder = ObmeMex.Domain.Data.SortOrder;


namespace ObmeMex.Views.Resolution480x640.Orders
{
    public class PageOrderReceiveSelect : UserControl, IPageOrderReceiveSelectView
    {
        private IContainer components;
        private Label label1;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private ListView listViewHeaders;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;
        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler<OrderSortEventArgs> SortEvent;

        public PageOrderReceiveSelect()
        {
            InitializeComponent();
            // The page stays invisible until IView.Show is called, so it does not appear while it
            // is being set up.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();
            // Every sort menu item sends the Order object with Ascending direction; only the sort
            // parameter differs between them.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Order, OrderSortOrderParam.WithoutSortParam, SortOrder.Ascending));
            InvNumAscMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Order, OrderSortOrderParam.InvNum, SortOrder.Ascending));
            DateAscMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Order, OrderSortOrderParam.HDate, SortOrder.Ascending));
            ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.Order, OrderSortOrderParam.ContrName, SortOrder.Ascending));
        }

        public void ClearView()
        {
            listViewHeaders.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        
        
        /// <summary>
        /// The result is copied with ToList, so it does not change if the list is refilled later;
        /// it is empty when nothing is checked. The cast works only because SetHeaders stores an
        /// Order in every item's Tag.
        /// </summary>
        public IEnumerable<Order> GetSelectedHeaders()
        {
            return
                listViewHeaders.Items.Cast<ListViewItem>()
                    .Where(listViewItem => listViewItem.Checked)
                    .Select(listViewItem => (Order) listViewItem.Tag)
                    .ToList();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listViewHeaders = new System.Windows.Forms.ListView();
            this.SortContextMenu = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
            this.DateAscMenuItem = new System.Windows.Forms.MenuItem();
            this.ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonNext = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 45);
            this.label1.Text = "Выберите заказы для загрузки:";
            // 
            // listViewHeaders
            // 
            this.listViewHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewHeaders.CheckBoxes = true;
            this.listViewHeaders.ContextMenu = this.SortContextMenu;
            this.listViewHeaders.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listViewHeaders.FullRowSelect = true;
            this.listViewHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHeaders.Location = new System.Drawing.Point(3, 55);
            this.listViewHeaders.Name = "listViewHeaders";
            this.listViewHeaders.Size = new System.Drawing.Size(234, 209);
            this.listViewHeaders.TabIndex = 0;
            this.listViewHeaders.View = System.Windows.Forms.View.List;
            // 
            // SortContextMenu
            // 
            this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
            this.SortContextMenu.MenuItems.Add(this.InvNumAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DateAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContrNameAscMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // InvNumAscMenuItem
            // 
            this.InvNumAscMenuItem.Text = "По номеру накладной";
            // 
            // DateAscMenuItem
            // 
            this.DateAscMenuItem.Text = "По дате накладной";
            // 
            // ContrNameAscMenuItem
            // 
            this.ContrNameAscMenuItem.Text = "По наим. поставщика";
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ButtonTextTop = "Получить";
            this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageOrderReceiveSelect
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewHeaders);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageOrderReceiveSelect";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }

        private void OnBackEvent()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot leave a null invocation.
            var eh = BackEvent;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var eh = NextEvent;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        private void OnSortEvent(OrderSortEventArgs e)
        {
            var eh = SortEvent;
            if (eh != null)
                eh(this, e);
        }

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Focus goes to the Next button, so the confirming action is the one ready for the keypad.
        /// </summary>
        public void SetFocus()
        {
            buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The label and list use the regular size and both buttons use the small size.
            label1.SetFont(regularFontSize);
            listViewHeaders.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        public void SetHeaders(IEnumerable<Order> orders)
        {
            // A null argument throws before the list is cleared, so the rows already shown remain.
            if (orders == null)
                throw new ArgumentNullException("orders");

            listViewHeaders.Items.Clear();

            foreach (Order order in orders)
            {
                // Each row starts unchecked and shows the order's Description; the Order in Tag is
                // what GetSelectedHeaders returns when the row is checked.
                ListViewItem listViewItem = new ListViewItem
                {
                    Checked = false,
                    Text = order.Description,
                    Tag = order,
                };

                listViewHeaders.Items.Add(listViewItem);
            }
        }
		
		private void SetImages()
		{
			buttonBack.SetBigImages();
			buttonNext.SetBigImages();
		}

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder)
        {
            // All four items are cleared first, so at most one stays ticked afterwards. If
            // sortObject is not Order or sortParam matches no case, none is ticked.
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;

            switch (sortObject)
            {                
                case OrderSortOrderObject.Order:
                    // Only the parameter picks the item; the sortOrder argument plays no part,
                    // because each menu entry stands for ascending order.
                    switch (sortParam)
                    {
                        case OrderSortOrderParam.WithoutSortParam:
                            WithoutSortMenuItem.Checked = true;
                            break;

                        case OrderSortOrderParam.InvNum:
                            InvNumAscMenuItem.Checked = true;
                            break;

                        case OrderSortOrderParam.HDate:
                            DateAscMenuItem.Checked = true;
                            break;

                        case OrderSortOrderParam.ContrName:
                            ContrNameAscMenuItem.Checked = true;
                            break;
                    }
                    break;
            }            
        }
    }
}
