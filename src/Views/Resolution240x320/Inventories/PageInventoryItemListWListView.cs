/*
 * Shows one inventory document's lines in a details list view, with header labels bound to the
 * sheet and inventory objects. Button and context-menu clicks become Back, Next, Delete and Sort
 * events for whoever subscribes. Data comes in through SetInventory, which rebinds the labels and
 * rebuilds every row, each row keeping its InventoryItem in Tag. Selection, focus and deletion
 * find rows by reference equality on that Tag. The view never reorders rows itself; the order
 * shown is the order of the list last passed to SetInventory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Helpers;
using ObmeMex.Domain.Data;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
    public sealed partial class PageInventoryItemListWListView : UserControl, IPageInventoryItemListView
    {
        /// <summary>
        /// The control starts hidden until IView.Show is called. Events are wired only here, so the
        /// handlers stay attached across every later SetInventory or ClearView.
        /// </summary>
        public PageInventoryItemListWListView()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        #region Implementation of IView

        /// <summary>
        /// The IView members forward to the UserControl's own Hide, Invoke and Show. Invoke lets
        /// calls made from another thread run on the control's UI thread.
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

        #region Implementation of IPageInventoryItemListView

        #region Events

        /// <summary>
        /// These are raised only from the click handlers in BindEvents; the view itself performs no
        /// navigation, deletion or sorting.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler<InventoryItemSortEventArgs> SortEvent;

        #endregion

        /// <summary>
        /// Label bindings are removed before the binding sources are nulled. Clearing the rows
        /// drops every Tag reference along with them.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            InventorySheetBindingSource.DataSource = null;
            InventoryBindingSource.DataSource = null;
            ItemsListView.BeginUpdate();
            ItemsListView.Items.Clear();
            ItemsListView.EndUpdate();
        }
        /// <summary>
        /// A row matches only if its Tag is the very same object, not an equal copy. An item from
        /// an earlier load finds no row, so only the count refresh below runs.
        /// </summary>
        public void DeleteInventoryItem(InventoryItem inventoryItem)
        {
            if (inventoryItem == null)
            {
                throw new ArgumentNullException("inventoryItem");
            }

            var item = ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(x => ReferenceEquals(x.Tag, inventoryItem));
            if (item != null)
            {
                ItemsListView.Items.Remove(item);
            }
            InventoryBindingSource.ResetBindings(false); // Mono's bound labels don't follow the removed line: the count is read again
        }
        /// <summary>
        /// This reads the focused row, not SelectedItems. It returns null when nothing is focused
        /// or the Tag is not an InventoryItem.
        /// </summary>
        public InventoryItem GetSelectedInventoryItem()
        {
            var selectedItem = ItemsListView.FocusedItem;
            if (selectedItem == null)
                return null;

            return selectedItem.Tag as InventoryItem;
        }
        public void SetFocus()
        {
            NextButton.Focus();
        }
        /// <summary>
        /// Labels and the list get the regular size and the three buttons the small one;
        /// NameLongLabel keeps its designer font.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(Title1Label, regularFontSize);
            ControlHelper.SetFont(InventoryTitleLabel, regularFontSize);
            ControlHelper.SetFont(LabelInventoryNumber, regularFontSize);
            ControlHelper.SetFont(Title2Label, regularFontSize);
            ControlHelper.SetFont(Title3Label, regularFontSize);
            ControlHelper.SetFont(InventoryItemCount, regularFontSize);
            ControlHelper.SetFont(ItemsListView, regularFontSize);
            ControlHelper.SetFont(NextButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(DeleteButton, smallFontSize);
        }
        /// <summary>
        /// Every argument is checked before the view is touched, so a null argument leaves the
        /// current display intact. The order is: unbind, swap data sources, rebuild rows inside
        /// BeginUpdate/EndUpdate, rebind, resize the count font.
        /// </summary>
        public void SetInventory(InventorySheet inventorySheet, Inventory inventory, IList<InventoryItem> inventoryItems)
        {
            #region Action checking

            if (inventorySheet == null)
            {
                throw new ArgumentNullException("inventorySheet");
            }
            if (inventory == null)
            {
                throw new ArgumentNullException("inventory");
            }
            if (inventoryItems == null)
            {
                throw new ArgumentNullException("inventoryItems");
            }

            #endregion

            // Bindings must be gone before BindControls adds them again, because adding a second
            // Text binding to the same label throws.
            UnBindControls();

            InventorySheetBindingSource.DataSource = inventorySheet;
            InventoryBindingSource.DataSource = inventory;

            // The old rows' references to the previous items are dropped before those rows are
            // discarded.
            foreach (ListViewItem item in ItemsListView.Items)
            {
                item.Tag = null;
            }

            ItemsListView.BeginUpdate();
            ItemsListView.Items.Clear();

            foreach (var inventoryItem in inventoryItems)
            {
                // The sub-item order must match the designer's columns: code, need, fact, name,
                // price. Quantities show two or three decimals and price two to four.
                var listViewItem = new ListViewItem(new[]
                    {
                        inventoryItem.AssortmentExtCode,
                        string.Format("{0:### ### ##0.00#}", inventoryItem.QtyNeed),
                        string.Format("{0:### ### ##0.00#}", inventoryItem.QtyFact),
                        inventoryItem.AssortmentName,
                        string.Format("{0:### ### ##0.00##}", inventoryItem.Price)
                    })
                {
                    // Tag is what every lookup by reference compares against.
                    Tag = inventoryItem
                };
                ItemsListView.Items.Add(listViewItem);
            }

            ItemsListView.EndUpdate(); // rather than hidden while filled: Mono's ListView lost its column header when shown again

            BindControls();
            InventoryItemCount.Font = GetInventoryItemCountFont(inventory);
        }
        /// <summary>
        /// The price column and the price sort item are removed together. The Contains checks make
        /// repeated calls do nothing.
        /// </summary>
        public void SetPriceNotVisible()
        {
            if (ItemsListView.Columns.Contains(PriceHeader))
            {
                ItemsListView.Columns.Remove(PriceHeader);
            }
            if (contextMenu1.MenuItems.Contains(PriceMenuItem))
            {
                contextMenu1.MenuItems.Remove(PriceMenuItem);
            }
        }
        /// <summary>
        /// Columns.Add appends, so the price column comes back in last place, matching the fifth
        /// sub-item of each row.
        /// </summary>
        public void SetPriceVisible()
        {
            if (!ItemsListView.Columns.Contains(PriceHeader))
            {
                ItemsListView.Columns.Add(PriceHeader);
            }
            if (!contextMenu1.MenuItems.Contains(PriceMenuItem))
            {
                contextMenu1.MenuItems.Add(PriceMenuItem);
            }
        }
        /// <summary>
        /// This selects and focuses the first row whose Tag is this exact object, shows its full
        /// name and scrolls it into view. An item with no row leaves the selection and the label
        /// unchanged.
        /// </summary>
        public void SetSelectedInventoryItem(InventoryItem inventoryItem)
        {
            if (inventoryItem == null)
            {
                throw new ArgumentNullException("inventoryItem");
            }

            // The value stays -1 when no row matches, and EnsureVisible is then skipped.
            var focusedIndex = -1;

            foreach (ListViewItem item in ItemsListView.Items)
            {
                if (!ReferenceEquals(item.Tag, inventoryItem))
                {
                    continue;
                }

                item.Selected = true;
                ItemsListView.FocusedItem = item; // read back as the focused item
                // The name is set directly because the SelectedIndexChanged handler, raised when
                // Selected changes, reads FocusedItem and may run before focus moves to this row.
                NameLongLabel.Text = inventoryItem.AssortmentName;
                focusedIndex = item.Index;

                break;
            }

            if (focusedIndex >= 0)
            {
                ItemsListView.EnsureVisible(focusedIndex);
            }
        }
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
        /// <summary>
        /// All six checks are cleared first, so at most one stays checked. A check is set only when
        /// sortObject is AssortmentItem and sortParam matches a case; any other value leaves every
        /// item unchecked.
        /// </summary>
        public void SetSortView(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;
            PriceMenuItem.Checked = false;

            switch (sortObject)
            {
                case InventoryItemSortOrderObject.AssortmentItem:

                    switch (sortParam)
                    {
                        case InventoryItemSortOrderParam.ExtCode:
                            ExtCodeMenuItem.Checked = true;
                            break;

                        case InventoryItemSortOrderParam.Name:
                            NameMenuItem.Checked = true;
                            break;

                        case InventoryItemSortOrderParam.Price:
                            PriceMenuItem.Checked = true;
                            break;

                        case InventoryItemSortOrderParam.QtyFact:
                            QtyFactMenuItem.Checked = true;
                            break;

                        case InventoryItemSortOrderParam.QtyNeed:
                            QtyNeedMenuItem.Checked = true;
                            break;

                        case InventoryItemSortOrderParam.WithoutSort:
                            WithoutSortMenuItem.Checked = true;
                            break;
                    }

                    break;
            }
        }

        #endregion

        /// <summary>
        /// The count label takes Title3Label's size, or two points less from 10000 lines up, but
        /// never below 4. For example, with Title3Label at 12 and 12345 lines, the count shows at
        /// 10; with Title3Label at 5, it shows at 4.
        /// </summary>
        private Font GetInventoryItemCountFont(Inventory inventory)
        {
            return inventory.InventoryItems.Count < 10000
                       ? new Font(InventoryItemCount.Font.Name, Title3Label.Font.Size,
                                  InventoryItemCount.Font.Style)
                       : new Font(InventoryItemCount.Font.Name,
                                  Math.Max(Title3Label.Font.Size - 2, 4), InventoryItemCount.Font.Style);
        }
        /// <summary>
        /// All three buttons get the large image set once, at construction.
        /// </summary>
        private void SetImages()
        {
            DeleteButton.SetBigImages();
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        #region Binding

        /// <summary>
        /// Formatting is on and DataSourceUpdateMode.Never is set, so the labels only display
        /// values and never write back. The member names ItemsCount, Number and Name are resolved
        /// at run time against whatever objects the binding sources hold.
        /// </summary>
        private void BindControls()
        {
            InventoryItemCount.DataBindings.Add(new Binding("Text", InventoryBindingSource, "ItemsCount", true, DataSourceUpdateMode.Never));
            InventoryTitleLabel.DataBindings.Add(new Binding("Text", InventorySheetBindingSource, "Name", true, DataSourceUpdateMode.Never));
            LabelInventoryNumber.DataBindings.Add(new Binding("Text", InventoryBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// All three labels are cleared, matching the three bindings BindControls adds.
        /// </summary>
        private void UnBindControls()
        {
            InventoryItemCount.DataBindings.Clear();
            InventoryTitleLabel.DataBindings.Clear();
            LabelInventoryNumber.DataBindings.Clear();
        }

        #endregion
        #region Binding

        private void BindEvents()
        {
            BackButton.Click += delegate
                {
                    OnBackEvent();
                };
            NextButton.Click += delegate
                {
                    OnNextEvent();
                };
            DeleteButton.Click += delegate
                {
                    OnDeleteEvent();
                };

            // The full-name label follows the focused row. It is emptied when no row is focused or
            // the Tag is not an InventoryItem.
            ItemsListView.SelectedIndexChanged += delegate
                {
                    var selectedListViewItem = ItemsListView.FocusedItem;
                    if (selectedListViewItem == null)
                    {
                        NameLongLabel.Text = string.Empty;
                    }
                    else
                    {
                        var selectedInventoryItem = selectedListViewItem.Tag as InventoryItem;
                        NameLongLabel.Text = selectedInventoryItem != null ? selectedInventoryItem.AssortmentName : string.Empty;
                    }
                };

            // Each menu item sends AssortmentItem, its own parameter and SortOrder.Default. Check
            // marks are not changed here, only through SetSortView.
            WithoutSortMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.WithoutSort, SortOrder.Default));
                };
            ExtCodeMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.ExtCode, SortOrder.Default));
                };
            QtyNeedMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.QtyNeed, SortOrder.Default));
                };
            QtyFactMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.QtyFact, SortOrder.Default));
                };
            NameMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.Name, SortOrder.Default));
                };
            PriceMenuItem.Click += delegate
                {
                    OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.AssortmentItem, InventoryItemSortOrderParam.Price, SortOrder.Default));
                };
        }

        #endregion
        #region Event generator

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a NullReferenceException. The other three raisers follow
        /// the same pattern.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        private void OnNextEvent()
        {
            var handler = NextEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        private void OnSortEvent(InventoryItemSortEventArgs e)
        {
            var handler = SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
