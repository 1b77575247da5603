/*
 * Shows orders as checkable items in a list view, and raises events for the Back and Next buttons
 * and for the sort choices in the list's context menu. SetHeaders fills the list with one
 * unchecked item per Order and keeps that Order in the item's Tag. GetSelectedHeaders later reads
 * back the ticked items through those tags. Choosing a sort only raises SortEvent. SetSortView
 * only moves the menu check marks, so the list shows orders in whatever sequence SetHeaders was
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Necessary")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1124:DoNotUseRegions", Justification = "Reviewed. Better to separate code on regions in this case.")]
    public partial class PageOrderReceiveSelect : System.Windows.Forms.UserControl, IPageOrderReceiveSelectView, IView
    {
        public PageOrderReceiveSelect()
        {
            InitializeComponent();

            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();
            // Every sort item sends object None and SortOrder None, and only the parameter
            // differs; for example, InvNumAscMenuItem sends InvoiceNum. Clicking does not change
            // the check marks.
            WithoutSortMenuItem.Click +=
                (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.None, OrderSortOrderParam.None,
                    SortOrder.None));
            InvNumAscMenuItem.Click +=
                (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.None, OrderSortOrderParam.InvoiceNum,
                    SortOrder.None));
            DateAscMenuItem.Click +=
                (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.None, OrderSortOrderParam.Date,
                    SortOrder.None));
            ContrNameAscMenuItem.Click +=
                (s, e) => OnSortEvent(new OrderSortEventArgs(OrderSortOrderObject.None,
                    OrderSortOrderParam.ContractorName, SortOrder.None));
        }

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        #region IPageOrderReceiveViewSelect members

        public event EventHandler BackEvent;

        public event EventHandler NextEvent;

        public event EventHandler<OrderSortEventArgs> SortEvent;

        /// <summary>
        /// Only the list is emptied, so the sort menu check marks stay as they were.
        /// </summary>
        public void ClearView()
        {
            listViewHeaders.Items.Clear();
        }

        public IEnumerable<Order> GetSelectedHeaders()
        {
            // Items are walked in display order, and only the checked ones are kept. Each Tag is
            // cast back to the Order that SetHeaders stored. For example, with three items and
            // only the second ticked, a one-element list is returned. ToList takes a snapshot, so
            // later edits to the list view do not change the result.
            return listViewHeaders.Items.Cast<System.Windows.Forms.ListViewItem>()
                .Where(listViewItem => listViewItem.Checked).Select(listViewItem => (Order) listViewItem.Tag).ToList();
        }

        public void SetFocus()
        {
            // Focus goes to Next rather than to the list.
            buttonNext.Focus();
        }

        /// <summary>
        /// The label and the list use the regular size, and the two buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            listViewHeaders.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        public void SetHeaders(IEnumerable<Order> orders)
        {
            // A null sequence throws, while an empty one just leaves the list empty.
            if (orders == null)
                throw new ArgumentNullException("orders");

            // Earlier items and their ticks are discarded, so each call replaces the whole list.
            listViewHeaders.Items.Clear();

            foreach (var order in orders)
            {
                // Every order gets its own item, even when two descriptions match. The Tag is what
                // GetSelectedHeaders uses to map a tick back to its Order.
                var listViewItem = new System.Windows.Forms.ListViewItem
                {
                    Checked = false,
                    Text = order.Description,
                    Tag = order
                };

                listViewHeaders.Items.Add(listViewItem);
            }
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// All four marks are cleared first, so at most one item is checked afterwards.
        /// </summary>
        public void SetSortView(OrderSortOrderObject sortObject, OrderSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;

            // Any sort object other than None leaves every menu item unchecked.
            if (sortObject != OrderSortOrderObject.None)
                return;

            // A parameter outside these four cases also leaves every item unchecked.
            switch (sortParam)
            {
                case OrderSortOrderParam.None:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.InvoiceNum:
                    InvNumAscMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.Date:
                    DateAscMenuItem.Checked = true;
                    break;
                case OrderSortOrderParam.ContractorName:
                    ContrNameAscMenuItem.Checked = true;
                    break;
            }
        }

        #endregion

        #region IView members

        /// <summary>
        /// IView members forward to the UserControl methods of the same name.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        #endregion

        private void OnBackEvent()
        {
            // Copying the event into a local before the null check means a handler removed in
            // between cannot cause a NullReferenceException.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            EventHandler handler = NextEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSortEvent(OrderSortEventArgs e)
        {
            // The arguments built in BindEvents are passed on unchanged.
            EventHandler<OrderSortEventArgs> handler = SortEvent;
            if (handler != null)
                handler(this, e);
        }
    }
}
