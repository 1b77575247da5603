/*
 * Shows a pay check as a total sum plus a grid of its items, and turns button and menu taps into
 * events for whoever drives the view. SetPayCheck binds the PayCheck to the total label and wraps
 * each PayCheckItem in a PayCheckItemView inside _list, which the grid reads through
 * ItemBindingSource. The name label follows the grid's current row. DeletePayCheckItem and
 * SetSelectedPayCheckItem find rows through FindView, so they do nothing until SetPayCheck has
 * filled _list, and again after ClearView. SetPayCheck and ClearView both unbind the labels first,
 * so no old binding still points at a replaced source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Helpers;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.QBuster;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.QBuster
{
    /// <summary>
    /// Предварительный чек: сумма, строки, режим ввода количества.
    /// </summary>
    public partial class PagePayCheck : UserControl, IPayCheckView
    {
        /// <summary>
        /// Holds one view per item in the order SetPayCheck received them. It is null before the
        /// first SetPayCheck and after ClearView.
        /// </summary>
        private BindingListWDeletion<PayCheckItemView> _list;

        /// <summary>
        /// The designer code must create the controls before BindEvents subscribes to them. The
        /// page stays hidden until the caller shows it.
        /// </summary>
        public PagePayCheck()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        #region IPayCheckView Members

        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> EditEvent;
        public event EventHandler<EventArgs> DeleteEvent;
        public event EventHandler<EventArgs> ClearEvent;
        public event EventHandler<EventArgs> QtyModeEvent;
        public event EventHandler<EventArgs> TransmitEvent;
        public event EventHandler<PayCheckItemSortEventArgs> SortEvent;

        /// <summary>
        /// The labels are unbound before their sources are dropped, so no binding is left reading a
        /// source that is gone.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            PayCheckBindingSource.DataSource = null;
            ItemBindingSource.DataSource = typeof(PayCheckItemView); // the grid keeps a source with properties: Mono's DataGrid fails without
            if (_list != null)
            {
                _list.Clear();
                _list = null;
            }
        }

        /// <summary>
        /// If the last of several rows is deleted, the position first moves one row up. For
        /// example, with three rows, deleting index 2 sets the position to 1 before the removal. A
        /// single row (index 0) is removed without moving. The total is re-read even when the item
        /// has no row.
        /// </summary>
        public void DeletePayCheckItem(PayCheckItem payCheckItem)
        {
            var view = FindView(payCheckItem);
            if (view != null)
            {
                var index = _list.IndexOf(view);
                if (index > 0 && index == _list.Count - 1)
                    ItemBindingSource.Position = index - 1; // Mono's DataGrid kept its current row on a removed last row, and a tap then failed
                _list.Remove(view);
            }
            PayCheckBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// A position below zero means the grid has no current row, for example after an empty
        /// check, so null is returned.
        /// </summary>
        public PayCheckItem GetSelectedPayCheckItem()
        {
            var view = ItemBindingSource.Position < 0 ? null : ItemBindingSource.Current as PayCheckItemView;
            return view != null ? view.Item : null;
        }

        /// <summary>
        /// Only the button caption changes. Pressing the button raises QtyModeEvent and leaves the
        /// switch to its handler.
        /// </summary>
        public void SetAutoQtyMode()
        {
            QtyModeButton.ButtonTextTop = "Авто";
            QtyModeButton.Refresh();
        }

        public void SetManualQtyMode()
        {
            QtyModeButton.ButtonTextTop = "Ручн.";
            QtyModeButton.Refresh();
        }

        /// <summary>
        /// Null arguments throw before anything is unbound. The grid shows rows in the order of
        /// sortedItems, so sorting happens before this call.
        /// </summary>
        public void SetPayCheck(PayCheck payCheck, IList<PayCheckItem> sortedItems)
        {
            if (payCheck == null) throw new ArgumentNullException("payCheck");
            if (sortedItems == null) throw new ArgumentNullException("sortedItems");

            UnBindControls();
            // The grid is detached while the item source is replaced and is reattached only once
            // the new list is complete.
            ItemsDataGrid.DataSource = null;
            PayCheckBindingSource.DataSource = payCheck;
            _list = new BindingListWDeletion<PayCheckItemView>();
            foreach (var item in sortedItems)
                _list.Add(new PayCheckItemView(item));
            ItemBindingSource.DataSource = _list;
            ItemsDataGrid.DataSource = ItemBindingSource;

            BindControls();
            ItemBindingSource.ResetBindings(false);
            PayCheckBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Items without a row are ignored. The old current row is unselected, the position is
        /// moved, and then the row that became current is selected.
        /// </summary>
        public void SetSelectedPayCheckItem(PayCheckItem payCheckItem)
        {
            var view = FindView(payCheckItem);
            if (view == null) return;

            ItemsDataGrid.UnSelect(ItemsDataGrid.CurrentRowIndex);
            ItemBindingSource.Position = ItemBindingSource.IndexOf(view);
            ItemsDataGrid.Select(ItemsDataGrid.CurrentRowIndex);
        }

        /// <summary>
        /// Exactly one of the six menu items is checked when sortParam matches one of them, and
        /// none is checked otherwise.
        /// </summary>
        public void SetSortView(PayCheckItemSortOrderObject sortObject, PayCheckItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.StateOfItems;
            ExtCodeMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.ExtCode;
            NameMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.AssortmentName;
            QtyMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.Qty;
            PriceMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.Price;
            SumMenuItem.Checked = sortParam == PayCheckItemSortOrderParam.Sum;
        }

        public void SetFocus()
        {
            NextButton.Focus();
        }

        /// <summary>
        /// Totals, the grid and the count labels use the regular size. The name label and all
        /// buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            TotalSumLabel.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            ItemsDataGrid.SetFont(regularFontSize);

            NameLongLabel.SetFont(smallFontSize);
            QtyModeButton.SetFont(smallFontSize);
            DeleteButton.SetFont(smallFontSize);
            EditButton.SetFont(smallFontSize);
            ClearButton.SetFont(smallFontSize);
            TransmitButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Both bindings format for display and never write back. NameLongLabel follows the
        /// AssortmentName of the grid's current row.
        /// </summary>
        private void BindControls()
        {
            TotalSumLabel.DataBindings.Add(new Binding("Text", PayCheckBindingSource, "TotalSum", true, DataSourceUpdateMode.Never));
            NameLongLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentName", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// The texts are blanked as well, so nothing from the previous check stays on screen while
        /// no source is bound.
        /// </summary>
        private void UnBindControls()
        {
            TotalSumLabel.DataBindings.Clear();
            NameLongLabel.DataBindings.Clear();
            TotalSumLabel.Text = string.Empty;
            NameLongLabel.Text = string.Empty;
        }

        /// <summary>
        /// Every tap only raises an event. CurrentCellChanged makes a cell tap highlight the whole
        /// row through SelectRow.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => Raise(BackEvent);
            NextButton.Click += (s, e) => Raise(NextEvent);
            EditButton.Click += (s, e) => Raise(EditEvent);
            DeleteButton.Click += (s, e) => Raise(DeleteEvent);
            ClearButton.Click += (s, e) => Raise(ClearEvent);
            QtyModeButton.Click += (s, e) => Raise(QtyModeEvent);
            TransmitButton.Click += (s, e) => Raise(TransmitEvent);
            ItemsDataGrid.CurrentCellChanged += (s, e) => SelectRow();

            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.StateOfItems);
            ExtCodeMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.ExtCode);
            NameMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.AssortmentName);
            QtyMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.Qty);
            PriceMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.Price);
            SumMenuItem.Click += (s, e) => OnSortEvent(PayCheckItemSortOrderParam.Sum);
        }

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            EditButton.SetBigImages();
            ClearButton.SetBigImages();
            TransmitButton.SetBigImages();
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        /// <summary>
        /// This is a linear search comparing items with ==. It returns the first match, or null
        /// when _list is null or holds no match.
        /// </summary>
        private PayCheckItemView FindView(PayCheckItem payCheckItem)
        {
            if (_list == null) return null;
            foreach (var view in _list)
                if (view.Item == payCheckItem)
                    return view;
            return null;
        }

        /// <summary>
        /// A null handler means no subscriber, and then nothing is raised.
        /// </summary>
        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The sort object is always Article and the order always Ascending. Only the parameter
        /// depends on the menu item that was tapped.
        /// </summary>
        private void OnSortEvent(PayCheckItemSortOrderParam sortParam)
        {
            var handler = SortEvent;
            if (handler != null)
                handler(this, new PayCheckItemSortEventArgs(PayCheckItemSortOrderObject.Article, sortParam, SortOrder.Ascending));
        }

        /// <summary>
        /// CurrentRowIndex is below zero when the grid has no row, and then nothing is selected.
        /// </summary>
        private void SelectRow()
        {
            var rowIndex = ItemsDataGrid.CurrentRowIndex;
            if (rowIndex < 0) return;
            ItemsDataGrid.Select(rowIndex);
        }

        #endregion
    }
}
