/*
 * Shows one inventory in a grid, with labels bound to the sheet, the inventory and the current
 * item, and passes button clicks and sort choices to subscribers through events. SetInventory
 * loads the data and ClearView drops it; both remove the label bindings first, and SetInventory
 * adds them back with BindControls. DeleteInventoryItem removes a row from the same list object
 * that SetInventory received, then rebinds the grid. SetSortView and the Price methods only change
 * how the grid and its context menu look; the sorting itself is left to whoever handles SortEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Inventories {
	public sealed partial class PageInventoryItemList : UserControl, IPageInventoryItemListView, IView {
		#region Constructors

		/// <summary>
		/// The control starts hidden. Events are wired only here, so calling BindEvents again would
		/// attach every handler twice.
		/// </summary>
		public PageInventoryItemList() {
			InitializeComponent();
			Visible = false;
			BindEvents();
			SetImages();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Removes the label bindings and then every data source, leaving an empty page until
		/// SetInventory is called again.
		/// </summary>
		public void ClearView() {
			UnBindControls();

			InventorySheetBindingSource.DataSource = null;
			InventoryBindingSource.DataSource = null;
			ItemsDataGrid.DataSource = null;
			ItemBindingSource.DataSource = null;
		}

		/// <summary>
		/// Does nothing unless the bound source is an IList of InventoryItem that contains the
		/// item. The list edited here is the caller's own list from SetInventory, so the removal
		/// shows up there too.
		/// </summary>
		public void DeleteInventoryItem(InventoryItem inventoryItem) {
			ItemBindingSource.ResetBindings(false);

			var items = ItemBindingSource.DataSource as IList<InventoryItem>;
			if (items == null) return;

			var position = ItemBindingSource.IndexOf(inventoryItem);

			if (position < 0) return;

			ItemsDataGrid.DataSource = null; // Mono's DataGrid fails when its bound source gets its rows back
			ItemBindingSource.DataSource = null;
			items.Remove(inventoryItem);
			ItemBindingSource.DataSource = items;
			ItemsDataGrid.DataSource = ItemBindingSource;

			// Selection moves to the previous row: deleting index 3 leaves position 2, and
			// deleting index 0 asks for -1. Any exception from that assignment is swallowed.
			try {
				ItemBindingSource.Position = position - 1;
			}
			catch {}
			InventoryBindingSource.ResetBindings(false); // Mono's bound labels don't follow the removed line: the count is read again
		}

		/// <summary>
		/// Returns null when there is no current row or the current object is not an InventoryItem.
		/// </summary>
		public InventoryItem GetSelectedInventoryItem() {
			return ItemBindingSource.Position < 0 ? null : ItemBindingSource.Current as InventoryItem;
		}

		public void SetFocus() {
			NextButton.Focus();
		}

		/// <summary>
		/// Titles, counters and the grid use the regular size; the long-name label and the three
		/// buttons use the small size.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize) {
			Title1Label.SetFont(regularFontSize);
			InventoryTitleLabel.SetFont(regularFontSize);
			LabelInventoryNumber.SetFont(regularFontSize);
			Title2Label.SetFont(regularFontSize);
			Title3Label.SetFont(regularFontSize);
			InventoryItemCount.SetFont(regularFontSize);
			ItemsDataGrid.SetFont(regularFontSize);

			NameLongLabel.SetFont(smallFontSize);
			NextButton.SetFont(smallFontSize);
			BackButton.SetFont(smallFontSize);
			DeleteButton.SetFont(smallFontSize);
		}

		/// <summary>
		/// All three arguments are required. The order matters: remove the old label bindings, set
		/// the new sources, detach the grid before it gets the new list, attach it again, bind the
		/// labels, then reset so the grid and the name label read the new rows.
		/// </summary>
		public void SetInventory(InventorySheet inventorySheet, Inventory inventory, IList<InventoryItem> inventoryItems) {
			if (inventorySheet == null) throw new ArgumentNullException("inventorySheet");
			if (inventory == null) throw new ArgumentNullException("inventory");
			if (inventoryItems == null) throw new ArgumentNullException("inventoryItems");

			UnBindControls();

			InventorySheetBindingSource.DataSource = inventorySheet;
			InventoryBindingSource.DataSource = inventory;
			ItemsDataGrid.DataSource = null; // Mono's DataGrid fails when its bound source gets its first rows
			ItemBindingSource.DataSource = inventoryItems;

			ItemsDataGrid.DataSource = null;
			ItemsDataGrid.DataSource = ItemBindingSource;

			BindControls();
			ItemBindingSource.ResetBindings(false);

			InventoryItemCount.Font = GetInventoryItemCountFont(inventory);
		}

		/// <summary>
		/// Both Price methods check Contains first, so calling either one again changes nothing.
		/// When shown again, the price column and its menu item are added at the end of their
		/// collections.
		/// </summary>
		public void SetPriceNotVisible() {
			if (ItemsDataGridTableStyle.GridColumnStyles.Contains(PriceTextBoxColumn)) {
				ItemsDataGridTableStyle.GridColumnStyles.Remove(PriceTextBoxColumn);
			}

			if (contextMenu1.MenuItems.Contains(PriceMenuItem)) {
				contextMenu1.MenuItems.Remove(PriceMenuItem);
			}
		}

		public void SetPriceVisible() {
			if (!ItemsDataGridTableStyle.GridColumnStyles.Contains(PriceTextBoxColumn)) {
				ItemsDataGridTableStyle.GridColumnStyles.Add(PriceTextBoxColumn);
			}

			if (!contextMenu1.MenuItems.Contains(PriceMenuItem)) {
				contextMenu1.MenuItems.Add(PriceMenuItem);
			}
		}

		/// <summary>
		/// Removes the highlight from the old row, moves the current position, then highlights the
		/// row that is now current.
		/// </summary>
		public void SetSelectedInventoryItem(InventoryItem inventoryItem) {
			if (inventoryItem == null) throw new ArgumentNullException("inventoryItem");

			ItemsDataGrid.UnSelect(ItemsDataGrid.CurrentRowIndex);
			ItemBindingSource.Position = ItemBindingSource.IndexOf(inventoryItem);
			ItemsDataGrid.Select(ItemsDataGrid.CurrentRowIndex);
		}

		public void SetSize(int width, int height) {
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Clears every check first. If the sort applies to something other than the item list, or
		/// the parameter has no case below, no menu item stays checked.
		/// </summary>
		public void SetSortView(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder) {
			WithoutSortMenuItem.Checked = false;
			ExtCodeMenuItem.Checked = false;
			QtyNeedMenuItem.Checked = false;
			QtyFactMenuItem.Checked = false;
			NameMenuItem.Checked = false;
			PriceMenuItem.Checked = false;

			if (sortObject != InventoryItemSortOrderObject.InventoryItems)
				return;


			switch (sortParam) {
				case InventoryItemSortOrderParam.WithOutSort:
					WithoutSortMenuItem.Checked = true;
					break;
				case InventoryItemSortOrderParam.Ext:
					ExtCodeMenuItem.Checked = true;
					break;
				case InventoryItemSortOrderParam.QtyNeed:
					QtyNeedMenuItem.Checked = true;
					break;
				case InventoryItemSortOrderParam.QtyFact:
					QtyFactMenuItem.Checked = true;
					break;
				case InventoryItemSortOrderParam.Name:
					NameMenuItem.Checked = true;
					break;
				case InventoryItemSortOrderParam.Price:
					PriceMenuItem.Checked = true;
					break;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// NameLongLabel follows the current row of ItemBindingSource, so it shows the full name of
		/// the selected item below the narrow grid column.
		/// </summary>
		private void BindControls() {
			InventoryItemCount.DataBindings.Add(new Binding("Text", InventoryBindingSource, "ItemsCount", true, DataSourceUpdateMode.OnPropertyChanged));
			InventoryTitleLabel.DataBindings.Add(new Binding("Text", InventorySheetBindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));
			LabelInventoryNumber.DataBindings.Add(new Binding("Text", InventoryBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));
			NameLongLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentName", true, DataSourceUpdateMode.OnPropertyChanged));
		}

		/// <summary>
		/// Every sort menu item sends SortOrder.None, so the handler decides the direction.
		/// </summary>
		private void BindEvents() {
			BackButton.Click += (s, e) => OnBackEvent();
			NextButton.Click += (s, e) => OnNextEvent();
			DeleteButton.Click += (s, e) => OnDeleteEvent();
			ItemsDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();

			WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.WithOutSort, SortOrder.None));
			ExtCodeMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.Ext, SortOrder.None));
			QtyNeedMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.QtyNeed, SortOrder.None));
			QtyFactMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.QtyFact, SortOrder.None));
			NameMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.Name, SortOrder.None));
			PriceMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItems, InventoryItemSortOrderParam.Price, SortOrder.None));
		}

		private void SetImages() {
			DeleteButton.SetBigImages();
			NextButton.SetBigImages();
			BackButton.SetBigImages();
		}

		/// <summary>
		/// The explicit IView members just forward to the standard Control methods.
		/// </summary>
		void IView.Hide() {
			Hide();
		}

		object IView.Invoke(Delegate @delegate) {
			return Invoke(@delegate);
		}

		object IView.Invoke(Delegate @delegate, object[] objArray) {
			return Invoke(@delegate, objArray);
		}

		void IView.Show() {
			Show();
		}

		/// <summary>
		/// With 9999 items the count uses the size of Title3Label, for example 12. With 10000 or
		/// more it uses that size minus 2, so 12 becomes 10, but never below 4.
		/// </summary>
		private System.Drawing.Font GetInventoryItemCountFont(Inventory inventory) {
			if (inventory.InventoryItems.Count < 10000) // 4 символа
				return new System.Drawing.Font(InventoryItemCount.Font.Name, Title3Label.Font.Size, InventoryItemCount.Font.Style);
			else
				return new System.Drawing.Font(InventoryItemCount.Font.Name, Math.Max(Title3Label.Font.Size - 2, 4), InventoryItemCount.Font.Style);
		}

		/// <summary>
		/// The handler is copied to a local before the null check, so an unsubscribe between the
		/// check and the call cannot cause a null call.
		/// </summary>
		private void OnBackEvent() {
			var handler = BackEvent;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private void OnCurrentCellChanged() {
			SelectRow();
		}

		private void OnDeleteEvent() {
			var handler = DeleteEvent;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private void OnNextEvent() {
			var handler = NextEvent;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private void OnSortEvent(InventoryItemSortEventArgs e) {
			var handler = SortEvent;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// CurrentRowIndex is -1 when the grid has no rows. Otherwise the whole current row is
		/// highlighted each time the current cell changes.
		/// </summary>
		private void SelectRow() {
			var rowIndex = ItemsDataGrid.CurrentRowIndex;
			if (rowIndex < 0) return;

			ItemsDataGrid.Select(rowIndex);
		}

		/// <summary>
		/// Clearing must come before BindControls, because WinForms throws if a second binding is
		/// added for the same Text property.
		/// </summary>
		private void UnBindControls() {
			InventoryItemCount.DataBindings.Clear();
			InventoryTitleLabel.DataBindings.Clear();
			LabelInventoryNumber.DataBindings.Clear();
			NameLongLabel.DataBindings.Clear();
		}

		#endregion

		#region Events

		/// <summary>
		/// The button events are raised with this control as the sender and EventArgs.Empty.
		/// </summary>
		public event EventHandler BackEvent;
		public event EventHandler DeleteEvent;
		public event EventHandler NextEvent;
		public event EventHandler<InventoryItemSortEventArgs> SortEvent;

		#endregion
	}
}
