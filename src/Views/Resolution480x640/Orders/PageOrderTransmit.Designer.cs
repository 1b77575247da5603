using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution480x640.Orders
{
    public sealed class PageOrderTransmit : UserControl, IPageOrderTransmitView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PageOrderTransmit()
        {
            InitializeComponent();
            this.Visible = false;
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewHeaders = new global::System.Windows.Forms.ListView();
            this.SortContextMenu = new global::System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new global::System.Windows.Forms.MenuItem();
            this.InvNumAscMenuItem = new global::System.Windows.Forms.MenuItem();
            this.DateAscMenuItem = new global::System.Windows.Forms.MenuItem();
            this.ContrNameAscMenuItem = new global::System.Windows.Forms.MenuItem();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.label1 = new global::System.Windows.Forms.Label();
            this.SendAndAcceptButton = new ButtonImg();
            this.SuspendLayout();
            // 
            // listViewHeaders
            // 
            this.listViewHeaders.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.listViewHeaders.CheckBoxes = true;
            this.listViewHeaders.ContextMenu = this.SortContextMenu;
            this.listViewHeaders.Font = new global::System.Drawing.Font("Tahoma", 12F, global::System.Drawing.FontStyle.Regular);
            this.listViewHeaders.FullRowSelect = true;
            this.listViewHeaders.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHeaders.Location = new global::System.Drawing.Point(3, 55);
            this.listViewHeaders.Name = "listViewHeaders";
            this.listViewHeaders.Size = new global::System.Drawing.Size(234, 176);
            this.listViewHeaders.TabIndex = 0;
            this.listViewHeaders.View = global::System.Windows.Forms.View.List;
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
            this.buttonBack.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new global::System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new global::System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this.buttonNext.ButtonTextTop = "Передать";
            this.buttonNext.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new global::System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new global::System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // label1
            // 
            this.label1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.label1.Font = new global::System.Drawing.Font("Tahoma", 12F, global::System.Drawing.FontStyle.Regular);
            this.label1.Location = new global::System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(234, 45);
            this.label1.Text = "Выберите заказы для передачи:";
            // 
            // SendAndAcceptButton
            // 
            this.SendAndAcceptButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this.SendAndAcceptButton.ButtonTextBottom = "провести";
            this.SendAndAcceptButton.ButtonTextTop = "Передать и";
            this.SendAndAcceptButton.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.SendAndAcceptButton.Location = new global::System.Drawing.Point(127, 237);
            this.SendAndAcceptButton.Name = "SendAndAcceptButton";
            this.SendAndAcceptButton.Size = new global::System.Drawing.Size(110, 27);
            this.SendAndAcceptButton.TabIndex = 3;
            this.SendAndAcceptButton.TextColorClicked = System.Drawing.Color.White;
            this.SendAndAcceptButton.TextColorDefault = System.Drawing.Color.Black;
            this.SendAndAcceptButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageOrderTransmit
            // 
            this.BackColor = global::System.Drawing.SystemColors.Window;
            this.Controls.Add(this.SendAndAcceptButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewHeaders);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageOrderTransmit";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        #endregion

        private ListView listViewHeaders;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private Label label1;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;

        #region События (свои)

        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler SendAndAcceptEvent;
        public event EventHandler<OrderSortEventArgs> SortEvent;

        #endregion События (свои)

        #region Делегирование событий на элементы управления (свои)
        private void OnBackEvent()
        {
            EventHandler handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            EventHandler handler = this.NextEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSendAndAcceptEvent()
        {
            EventHandler handler = this.SendAndAcceptEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSortEvent(OrderSortEventArgs e)
        {
            EventHandler<OrderSortEventArgs> handler = this.SortEvent;
            if (handler != null)
            {
                handler(this,e);
            }
        }
        #endregion Делегирование событий на элементы управления (свои)

        #region Установка обработчиков событий на элементы управления (свои)
        private void BindEvents()
        {
            this.buttonBack.Click += (s, e) => OnBackEvent();
            this.buttonNext.Click += (s, e) => OnNextEvent();

            this.WithoutSortMenuItem.Click += (s, e) => OnSortEvent(
                new OrderSortEventArgs(OrderSortOrderObject.HeaderOrder, OrderSortOrderParam.WithoutSort, SortOrder.Notset));
            this.InvNumAscMenuItem.Click += (s, e) => OnSortEvent(
                new OrderSortEventArgs(OrderSortOrderObject.HeaderOrder, OrderSortOrderParam.InvNumAsc, SortOrder.Notset));
            this.DateAscMenuItem.Click += (s, e) => OnSortEvent(
                new OrderSortEventArgs(OrderSortOrderObject.HeaderOrder, OrderSortOrderParam.DateAsc, SortOrder.Notset));
            this.ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(
                new OrderSortEventArgs(OrderSortOrderObject.HeaderOrder, OrderSortOrderParam.ContragentNameAsc, SortOrder.Notset));


            this.SendAndAcceptButton.Click += (s, e) => OnSendAndAcceptEvent();
        }

        #endregion Установка обработчиков событий на элементы управления (свои)

        #region Реализация IPageOrderTransmitView (Свои)
        public IEnumerable<Order> GetSelectedHeaders()
        {
            return listViewHeaders.Items
                .Cast<System.Windows.Forms.ListViewItem>()
                .Where(listViewItem => listViewItem.Checked)
                .Select(listViewItem => (Order)listViewItem.Tag)
                .ToList();
        }
        #endregion Реализация IPageOrderTransmitView (Свои)

        #region Реализация IView

        public void ClearView()
        {
            this.listViewHeaders.Items.Clear();
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, Object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            this.buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            listViewHeaders.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
            SendAndAcceptButton.SetFont(smallFontSize);
        }

        public void SetHeaders(IEnumerable<Order> orders)
        {
            this.listViewHeaders.Items.Clear();

            foreach (var order in orders)
            {
                ListViewItem item = new ListViewItem
                {
                    Checked = true,
                    Text = order.Description,
                    Tag = order
                };

                this.listViewHeaders.Items.Add(item);
            }

        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        #endregion Реализация IView

        #region Иконки (свои)

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
            SendAndAcceptButton.SetBigImages();
        }

        #endregion Иконки (свои)

        private ButtonImg SendAndAcceptButton;

        public void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;

            if (sortObject != OrderSortOrderObject.HeaderOrder) return;

            switch (sortParam)
            {
                case OrderSortOrderParam.WithoutSort:
                    WithoutSortMenuItem.Checked = true;
                    break;

                case OrderSortOrderParam.InvNumAsc:
                    InvNumAscMenuItem.Checked = true;
                    break;

                case OrderSortOrderParam.DateAsc:
                    DateAscMenuItem.Checked = true;
                    break;

                case OrderSortOrderParam.ContragentNameAsc:
                    ContrNameAscMenuItem.Checked = true;
                    break;
            }
        }
    }
}
