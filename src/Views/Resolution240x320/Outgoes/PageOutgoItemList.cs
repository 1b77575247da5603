/*
 * Shows one outgo document as a header number plus a grid of its items, and passes button clicks
 * and sort-menu picks out as events, while the caller pushes in data, selection, sort marks, fonts
 * and size. Two binding sources share the work: OutgoBindingSource feeds the number label, and
 * ItemBindingSource feeds the grid and the name label, which follows the current item. Every data
 * swap runs in the same order: clear label bindings, detach the grid, set the sources, reattach
 * the grid, then rebind the labels.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Outgoes;
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    public partial class PageOutgoItemList : UserControl, IPageOutgoItemListView
    {
        #region [.ctor().]
        /// <summary>
        /// The page starts hidden. Events are wired after InitializeComponent because the handlers
        /// attach to controls it creates.
        /// </summary>
        public PageOutgoItemList()
        {
            InitializeComponent();
            Visible = false;

            BindEvents();

            SetImages();
        }
        #endregion

        #region [.Logic.]

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns this control and returns its
        /// result.
        /// </summary>
        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        #endregion

        #region [.Helpers.]

        /// <summary>
        /// Runs on every CurrentCellChanged to highlight the whole current row. CurrentRowIndex is
        /// negative when there is no current row, such as on an empty grid, so nothing is selected
        /// then.
        /// </summary>
        private void SelectRow()
        {
            var rowIndex = ItemsDataGrid.CurrentRowIndex;
            if (rowIndex < 0) return;
            ItemsDataGrid.Select(rowIndex);
        }

        #endregion

        #region [.IPageOutgoItemListView.]

        public event EventHandler BackEvent;

        public event EventHandler DeleteEvent;

        public event EventHandler GotoEvent;

        public event EventHandler<OutgoItemSortEventArgs> SortEvent;

        /// <summary>
        /// Label bindings go first and the grid is detached before the sources are emptied, the
        /// same order SetOutgo uses. The name label is blanked by hand because it is no longer
        /// bound.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            ItemsDataGrid.DataSource = null;
            OutgoBindingSource.DataSource = null;
            ItemBindingSource.DataSource = null;
            NameLongLabel.Text = string.Empty;
        }

        /// <summary>
        /// Nothing changes unless the item source is an IList&lt;OutgoItem&gt; that holds the item.
        /// The item is removed from that same list, and the grid is rebuilt around the removal.
        /// </summary>
        public void DeleteOutgoItem(OutgoItem outgoItem)
        {
            ItemBindingSource.ResetBindings(false);

            var list = ItemBindingSource.DataSource as IList<OutgoItem>;
            if (list == null)
            {
                return;
            }

            int itemIndex = ItemBindingSource.IndexOf(outgoItem);
            if (itemIndex < 0)
            {
                return;
            }
            
            UnBindControls();
            ItemsDataGrid.DataSource = null; // Mono's DataGrid drops its columns, its table style's too, when its source gets null
            ItemBindingSource.DataSource = null;
            
            list.Remove(outgoItem);
            
            ItemBindingSource.DataSource = list;
            ItemsDataGrid.DataSource = ItemBindingSource;
            BindControls();

            // Двигаемся назад относительно удалённого объекта
            try
            {
                // Worked example: deleting the item at index 3 moves to index 2. Deleting the
                // first item asks for -1, and any exception from that assignment is swallowed so
                // the delete still completes.
                ItemBindingSource.Position = itemIndex - 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A negative position means there is no current item, for example an empty list or a
        /// selection cleared through SetSelectedOutgoItem(null), so null is returned instead of
        /// Current.
        /// </summary>
        public OutgoItem GetSelectedOutgoItem()
        {
            if (ItemBindingSource.Position < 0)
            {
                return null;
            }
            return ItemBindingSource.Current as OutgoItem;
        }

        /// <summary>
        /// Both arguments are required and checked before any control is touched, so a bad call
        /// leaves the current view as it was.
        /// </summary>
        public void SetOutgo(Outgo outgo, IList<OutgoItem> outgoItems)
        {
            if (outgo == null)
            {
                throw new ArgumentNullException("outgo");
            }

            if (outgoItems == null)
            {
                throw new ArgumentNullException("outgoItems");
            }

            UnBindControls();

            ItemsDataGrid.DataSource = null;
            OutgoBindingSource.DataSource = outgo;
            ItemBindingSource.DataSource = outgoItems;
            ItemsDataGrid.DataSource = ItemBindingSource;

            BindControls();
            // With false, the controls re-read the item values while the column schema is kept, so
            // the grid and the name label show the new item list.
            ItemBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// The old highlighted row is unselected first, so at most one row looks selected after the
        /// move.
        /// </summary>
        public void SetSelectedOutgoItem(OutgoItem outgoItem)
        {
            if (ItemsDataGrid.CurrentRowIndex >= 0)
            {
                ItemsDataGrid.UnSelect(ItemsDataGrid.CurrentRowIndex);
            }

            if (outgoItem == null)
            {
                ItemBindingSource.Position = -1;
            }
            else
            {
                ItemBindingSource.Position = ItemBindingSource.IndexOf(outgoItem);
                // Moving the binding source position also moves the grid's current row, so this
                // highlights the row for the given item.
                ItemsDataGrid.Select(ItemsDataGrid.CurrentRowIndex);
            }
        }

        /// <summary>
        /// All five checks are cleared first, so at most one stays checked afterwards, and none
        /// stays checked when the sort applies to anything other than Items.
        /// </summary>
        public void SetSortView(OutgoItemSortOrderObject sortObject, OutgoItemSortOrderParam sortParam, Domain.Data.SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;

            if (sortObject != OutgoItemSortOrderObject.Items)
            {
                return;
            }

            switch (sortParam)
            {
                case OutgoItemSortOrderParam.Default:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case OutgoItemSortOrderParam.ExtCode:
                    ExtCodeMenuItem.Checked = true;
                    break;
                case OutgoItemSortOrderParam.QtyNeed:
                    QtyNeedMenuItem.Checked = true;
                    break;
                case OutgoItemSortOrderParam.QtyFact:
                    QtyFactMenuItem.Checked = true;
                    break;
                case OutgoItemSortOrderParam.Name:
                    NameMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Header labels and the grid use the regular size. The item name label and the three
        /// buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            OutgoNumberLabel.SetFont(regularFontSize);
            ItemsDataGrid.SetFont(regularFontSize);
            NameLongLabel.SetFont(smallFontSize);
            DeleteButton.SetFont(smallFontSize);
            GotoButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
        }

        public void SetFocus()
        {
            GotoButton.Focus();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
        #endregion

        #region [.Control events.]
    
        /// <summary>
        /// The handler is copied to a local so that an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnGotoEvent()
        {
            var handler = GotoEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Null arguments are rejected. The menu clicks in BindEvents always build fresh args.
        /// </summary>
        private void OnSortEvent(OutgoItemSortEventArgs e)
        {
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

        #endregion

        #region [.Binding.]

        /// <summary>
        /// This must run before BindControls. WinForms throws when a second binding is added for
        /// the same Text property of a control.
        /// </summary>
        private void UnBindControls()
        {
            OutgoNumberLabel.DataBindings.Clear();
            NameLongLabel.DataBindings.Clear();
        }

        /// <summary>
        /// The number label shows Outgo.Number. The name label shows AssortmentName of the current
        /// item and changes as the grid position moves, with formatting on and OnPropertyChanged
        /// updates.
        /// </summary>
        private void BindControls()
        {
            OutgoNumberLabel.DataBindings.Add("Text", OutgoBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged);
            NameLongLabel.DataBindings.Add("Text", ItemBindingSource, "AssortmentName", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        #endregion

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            GotoButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Each sort menu item sends Items with its own sort parameter and SortOrder.Default. The
        /// checked mark only changes when the caller calls SetSortView.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click +=  (s, e) => OnBackEvent();
            DeleteButton.Click +=  (s, e) => OnDeleteEvent();
            GotoButton.Click +=  (s, e) => OnGotoEvent();
            ItemsDataGrid.CurrentCellChanged +=  (s, e) => OnCurrentCellChanged();

            WithoutSortMenuItem.Click +=  (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Items, OutgoItemSortOrderParam.Default, Domain.Data.SortOrder.Default));
            ExtCodeMenuItem.Click +=  (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Items, OutgoItemSortOrderParam.ExtCode, Domain.Data.SortOrder.Default));
            QtyNeedMenuItem.Click +=  (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Items, OutgoItemSortOrderParam.QtyNeed, Domain.Data.SortOrder.Default));
            QtyFactMenuItem.Click +=  (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Items, OutgoItemSortOrderParam.QtyFact, Domain.Data.SortOrder.Default));
            NameMenuItem.Click +=  (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Items, OutgoItemSortOrderParam.Name, Domain.Data.SortOrder.Default));
        }


    }
}
