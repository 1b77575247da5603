/*
 * Shows Income records as rows with checkboxes and lets the user choose which ones to take and how
 * to sort them. SetHeaders fills the list and stores each Income in its row's Tag.
 * GetSelectedHeaders reads the checked rows back through those Tags. Button clicks and sort-menu
 * choices are turned into the BackEvent, NextEvent and SortEvent events for the subscriber to
 * handle. SetSortView shows which sort is current with a check mark on the context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Incomes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    public partial class PageIncomeReceiveSelect : UserControl, IPageIncomeReceiveSelectView, ObmeMex.Ui.Logic.Abstract.IView
    {
        public PageIncomeReceiveSelect()
        {
            InitializeComponent();
            // The page starts hidden and appears only when its caller shows it through the IView
            // Show member.
            Visible = false;
            // This must come after InitializeComponent, because it subscribes to controls created
            // there and would throw a null reference before them.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();
            // Each sort item raises SortEvent for the Header object with its own parameter, always
            // in ascending order; no item requests descending.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Header, IncomeSortOrderParam.Without, SortOrder.Asc));
            InvNumAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Header, IncomeSortOrderParam.InvNum, SortOrder.Asc));
            DateAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Header, IncomeSortOrderParam.Date, SortOrder.Asc));
            ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Header, IncomeSortOrderParam.ContrName, SortOrder.Asc));
        }

        #region Implementation of IPageIncomeReceiveSelect

        public void ClearView()
        {
            listViewHeaders.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public IEnumerable<Income> GetSelectedHeaders()
        {
            // ToList takes a snapshot, so later ClearView or SetHeaders calls don't change the
            // result. It keeps list order and is empty when nothing is checked. The cast assumes
            // every row's Tag holds an Income, as SetHeaders sets it.
            return listViewHeaders.Items
                .Cast<ListViewItem>()
                .Where(listViewItem => listViewItem.Checked)
                .Select(listViewItem => (Income) listViewItem.Tag).ToList();
        }

        private void OnBackEvent()
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null reference.
            var eventHandler = BackEvent;
            if (eventHandler != null) eventHandler(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var eventHandler = NextEvent;
            if (eventHandler != null) eventHandler(this, EventArgs.Empty);
        }

        private void OnSortEvent(IncomeSortEventArgs e)
        {
            EventHandler<IncomeSortEventArgs> eventHandler = SortEvent;
            if (eventHandler != null) eventHandler(this, e);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            // Passes straight to Control.Invoke, so the delegate runs on the thread that owns this
            // control.
            return base.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        public void SetFocus()
        {
            buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The label and the list get the regular size, and both buttons get the small size.
            label1.SetFont(regularFontSize);
            listViewHeaders.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        public void SetHeaders(IEnumerable<Income> incomes)
        {
            // Clearing first makes repeated calls replace the rows rather than append to them.
            // Every new row starts unchecked, so any earlier selection is lost; for example, three
            // incomes give three unchecked rows.
            listViewHeaders.Items.Clear();
            foreach (Income income in incomes)
            {
                var listViewItem = new ListViewItem
                {
                    Checked = false,
                    Text = income.Description,
                    Tag = income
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

        public void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder)
        {
            // All four marks are cleared first so that at most one stays checked. None stays
            // checked when sortObject isn't Header or when sortParam matches no case below.
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;

            if (sortObject != IncomeSortOrderObject.Header) return;
            switch (sortParam)
            {
                case IncomeSortOrderParam.Without:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.InvNum:
                    InvNumAscMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.Date:
                    DateAscMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.ContrName:
                    ContrNameAscMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Raised with this page as sender and EventArgs.Empty; SortEvent carries the chosen sort
        /// instead.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler<IncomeSortEventArgs> SortEvent;

        #endregion
    }
}
