/*
 * Shows one income document's number and its items as rows in a detail list view, and raises back,
 * delete, goto and sort events for whatever presenter listens. SetIncome rebuilds the rows and
 * stores each IncomeItem object in its row's Tag. Selection, lookup and deletion all find rows by
 * reference equality on that Tag. The number label is data-bound through IncomeBindingSource, so
 * the binding is removed before each data source change and added again afterwards. Context menu
 * clicks only request a sort; the check marks change only when SetSortView is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;


namespace ObmeMex.Views.Resolution480x640.Incomes
{
    public sealed partial class PageIncomeItemDiscrepancyWListView : UserControl, IPageIncomeItemDiscrepancyView, IView
    {
        public PageIncomeItemDiscrepancyWListView()
        {
            InitializeComponent();

            // The page starts hidden and becomes visible only through IView.Show.
            Visible = false;

            // Handlers are attached once here, so calling SetIncome or ClearView again does not
            // stack duplicate handlers.
            BindEvents();
            SetImages();
        }

        #region Setters

        /// <summary>
        /// Initial focus goes to the goto button rather than the list.
        /// </summary>
        public void SetFocus()
        {
            GotoButton.Focus();
        }

        /// <summary>
        /// The header labels and the list use the regular size; the long name label and the three
        /// buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            IncomeNumberLabel.SetFont(regularFontSize);

            ItemsListView.SetFont(regularFontSize);
            NameLongLabel.SetFont(smallFontSize);

            DeleteButton.SetFont(smallFontSize);
            GotoButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
        }

        #endregion


        #region Methods

        /// <summary>
        /// The label binding is removed before the data source is set to null, and SetIncome adds
        /// it back when new data arrives.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            ItemsListView.Items.Clear();
            IncomeBindingSource.DataSource = null;
        }

        public void DeleteIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null)
                throw new ArgumentNullException("incomeItem");

            // выделяемт элемент по Tag - потому что сравнение по содержимому - глючит 
            var item = ItemsListView.Items.Cast<ListViewItem>().
                FirstOrDefault(i => ReferenceEquals(i.Tag, incomeItem));
            if (item != null)
            {
                ItemsListView.Items.Remove(item);
            }
        }

        public IncomeItem GetSelectedIncomeItem()
        {           
            // FocusedItem is used rather than the selection collection, the same as in the
            // SelectedIndexChanged handler.
            ListViewItem listViewItem = ItemsListView.FocusedItem;
            if (listViewItem == null)
                return null;

            // Returns null when no row has focus or when the row's Tag is not an IncomeItem.
            return listViewItem.Tag as IncomeItem;
        }

        public void SetIncome(Income income, IList<IncomeItem> incomeItems)
        {
            if (income == null)
                throw new ArgumentNullException("income");
            if (incomeItems == null)
                throw new ArgumentNullException("incomeItems");

            // The binding must be cleared before the new source is assigned. BindControls at the
            // end adds it again, so the label is never bound twice.
            UnBindControls();

            IncomeBindingSource.DataSource = income;


            // Tags are cleared before the rows are removed, so the removed rows no longer point to
            // the old items.
            foreach (ListViewItem item in ItemsListView.Items)
            {
                item.Tag = null;
            }
            ItemsListView.Items.Clear();

            

            // Rows follow the order of incomeItems, so any sorting must happen before this call.
            foreach (IncomeItem incomeItem in incomeItems)
            {
                // In these patterns "00#" means two to three decimals and "00##" means two to
                // four: 2.5 becomes "2.50" and 2.12345 becomes "2.123" under the first. The
                // decimal separator comes from the current culture.
                var itemArray = new String[]
                                   {
                                       incomeItem.AssortmentExtCode, 
                                       String.Format("{0:### ### ##0.00#}", incomeItem.QtyNeed),
                                       String.Format("{0:### ### ##0.00#}", incomeItem.QtyFact),
                                       incomeItem.AssortmentName,
String.Format("{0:### ### ##0.00#}", incomeItem.Discrepancy),
String.Format("{0:### ### ##0.00##}", incomeItem.PriceFact),
String.Format("{0:### ### ##0.00##}", incomeItem.PriceFactTotal),
String.Format("{0:### ### ##0.00##}", incomeItem.VatNeed)
                                   };
                // The Tag reference is the row's identity for DeleteIncomeItem,
                // GetSelectedIncomeItem and SetSelectedIncomeItem.
                var itemListView = new ListViewItem(itemArray)
                                       {
                                           Tag = incomeItem 
                                       };
                ItemsListView.Items.Add(itemListView);
            }

			// The binding is re-added only after the source is set, so the label shows the Number
			// of the new income.
			BindControls();
        }

        public void SetSelectedIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null)
                throw new ArgumentNullException("incomeItem");

            // index stays -1 when no row holds this item. In that case nothing is selected,
            // scrolled or relabelled.
            int index = -1;
            foreach (ListViewItem item in ItemsListView.Items)
            {
                if (!ReferenceEquals(item.Tag, incomeItem))
                {
                    continue;
                }
                item.Selected = true;
                item.Focused = true;

                // The label is set here directly because setting Selected on the row may not raise
                // the handler with this row already focused.
                NameLongLabel.Text = incomeItem.AssortmentName;
                index = item.Index;
                break;
            }

            if (index >= 0)
            {
                // Scrolls the list so that the chosen row is visible.
                ItemsListView.EnsureVisible(index);
            }

        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }


        public void SetSortView(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            // Every mark is cleared first, so at most one menu item ends up checked.
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;

            // For any other sort object, the marks stay cleared.
            if (sortObject != IncomeItemSortOrderObject.IncomeItem)
                return;

            switch (sortParam)
            {
                case IncomeItemSortOrderParam.WithoutSort:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.AssortmentExtCode:
                    ExtCodeMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.QtyNeed:
                    QtyNeedMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.QtyFact:
                    QtyFactMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.AssortmentName:
                    NameMenuItem.Checked = true;
                    break;                    
            }
        }

        #endregion


        #region Implementation of IView

        /// <summary>
        /// Each IView member forwards to the matching Control method. The Invoke overloads run the
        /// delegate on the control's UI thread.
        /// </summary>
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

        #endregion


        #region Private methods

        private void BindControls()
        {
            // Formatting is enabled and DataSourceUpdateMode.Never is set, so the label only shows
            // Number and never writes back to the income.
            IncomeNumberLabel.DataBindings.Add(new Binding(@"Text", IncomeBindingSource, @"Number", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += ((s, e) => OnBackEvent());
            DeleteButton.Click += ((s, e) => OnDeleteEvent());
            GotoButton.Click += ((s, e) => OnGotoEvent());
            // Keeps the long name label in step with the focused row, and clears it when no row is
            // focused or the Tag is not an IncomeItem.
            ItemsListView.SelectedIndexChanged += ((s, e) =>
                                                       {
                                                           ListViewItem selectedItem = ItemsListView.FocusedItem;
                                                           if (selectedItem == null)
                                                           {
                                                               NameLongLabel.Text = String.Empty;
                                                               return;
                                                           }

                                                           var incomeItem = selectedItem.Tag as IncomeItem;
                                                           NameLongLabel.Text = incomeItem != null ? incomeItem.AssortmentName : String.Empty;
                                                       });

            // Every menu item requests an ascending sort of income items. Only the sort parameter
            // differs between them.
            WithoutSortMenuItem.Click += ((s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.IncomeItem,
                                                              IncomeItemSortOrderParam.WithoutSort, SortOrder.Asc)));
            ExtCodeMenuItem.Click += ((s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.IncomeItem,
                                                              IncomeItemSortOrderParam.AssortmentExtCode, SortOrder.Asc)));
            QtyNeedMenuItem.Click += ((s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.IncomeItem,
                                                              IncomeItemSortOrderParam.QtyNeed, SortOrder.Asc)));
            QtyFactMenuItem.Click += ((s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.IncomeItem,
                                                              IncomeItemSortOrderParam.QtyFact, SortOrder.Asc)));
            NameMenuItem.Click += ((s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.IncomeItem,
                                                               IncomeItemSortOrderParam.AssortmentName, SortOrder.Asc)));
        }

        /// <summary>
        /// Sets the large image variant on all three buttons.
        /// </summary>
        private void SetImages()
        {
            DeleteButton.SetBigImages();
            GotoButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Clears all bindings on the number label, which holds only the one binding added in
        /// BindControls.
        /// </summary>
        private void UnBindControls()
        {
            IncomeNumberLabel.DataBindings.Clear();
        }

        #endregion


        #region Event handlers

        public event EventHandler BackEvent;
        private void OnBackEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot lead to calling null.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler DeleteEvent;
        private void OnDeleteEvent()
        {
            EventHandler handler = DeleteEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler DiscrepancyEvent;
        private void OnDiscrepancyEvent()
        {
            EventHandler handler = DiscrepancyEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler GotoEvent;
        private void OnGotoEvent()
        {
            EventHandler handler = GotoEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler<IncomeItemSortEventArgs> SortEvent;
        private void OnSortEvent(IncomeItemSortEventArgs e)
        {
            // A null argument is rejected even when nothing is subscribed to SortEvent.
            if (e == null)
                throw new ArgumentNullException("e");

            EventHandler<IncomeItemSortEventArgs> handler = SortEvent;
            if (handler != null)
                handler(this, e);
        }

        #endregion

    }
}
