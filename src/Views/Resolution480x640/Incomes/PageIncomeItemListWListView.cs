/*
 * Implements an income list page: a fixed 240 by 300 control that shows one income's number and
 * its item rows, and turns button clicks and context menu choices into events for the caller. The
 * caller fills the page with SetIncome, which binds the income to the number label and builds one
 * list row per item, keeping the item itself in the row's Tag. Every lookup afterwards (selection,
 * deletion, the long name label) finds items by reference through those Tags. Sorting is not done
 * here: the menu only raises SortEvent, and SetSortView only sets the check marks.
 */
namespace ObmeMex.Views.Resolution480x640.Incomes
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Domain.Data;
	using Domain.Data.Incomes;
	using Helpers;
	using Ui.Logic.Views.Incomes;

	public sealed class PageIncomeItemListWListView : UserControl, IPageIncomeItemListView, Ui.Logic.Abstract.IView
	{
		private IContainer components = null;

		private ButtonImg GotoButton;

		private ButtonImg BackButton;

		private ButtonImg DeleteButton;

		private Label label1;

		private Label IncomeNumberLabel;

		private DataGrid dataGridIncomeItems;

		private BindingSource IncomeBindingSource;

		private ContextMenu contextMenu1;

		private MenuItem WithoutSortMenuItem;

		private MenuItem QtyNeedMenuItem;

		private MenuItem QtyFactMenuItem;

		private MenuItem NameMenuItem;

		private MenuItem PriceMenuItem;

		private MenuItem SummaMenuItem;

		private MenuItem ExtCodeMenuItem;

		private ListView ItemsListView;

		private Label NameLongLabel;

		private ColumnHeader AssortmentExtCodeHeader;

		private ColumnHeader QtyNeedHeader;

		private ColumnHeader QtyFactHeader;

		private ColumnHeader AssortmentNameHeader;

		private ColumnHeader PriceHeader;

		private ColumnHeader PriceTotalHeader;

		private ColumnHeader VatHeader;

		private ButtonImg ButtonImgDiscrepancy;

		/// <summary>
		/// Each handler field is used both by the matching public event, which changes it under a
		/// lock, and by the matching On method, which raises it.
		/// </summary>
		private EventHandler backEventHandler;

		private EventHandler deleteEventHandler;

		private EventHandler discrepancyEventHandler;

		private EventHandler gotoEventHandler;

		private EventHandler<IncomeItemSortEventArgs> sortEventHandler;

		/// <summary>
		/// The page starts hidden, so the caller must show it through the view interface.
		/// </summary>
		public PageIncomeItemListWListView()
		{
			this.InitializeComponent();
			base.Visible = false;
			// This runs after InitializeComponent because it attaches handlers to controls that
			// InitializeComponent creates.
			this.BindEvents();
			this.SetImages();
		}

		/// <summary>
		/// Binds the label to the Number property of the income now in IncomeBindingSource, with
		/// formatting on; DataSourceUpdateMode.Never means text in the label is never written back
		/// to the income.
		/// </summary>
		private void BindControls()
		{
			this.IncomeNumberLabel.DataBindings.Add(new Binding("Text", this.IncomeBindingSource, "Number", true, DataSourceUpdateMode.Never));
		}

		private void BindEvents()
		{
			this.BackButton.Click += new EventHandler((object s, EventArgs e) => this.OnBackEvent());
			this.DeleteButton.Click += new EventHandler((object s, EventArgs e) => this.OnDeleteEvent());
			this.GotoButton.Click += new EventHandler((object s, EventArgs e) => this.OnGotoEvent());
			this.ButtonImgDiscrepancy.Click += new EventHandler((object s, EventArgs e) => this.OnDiscrepancyEvent());
			// Shows the full assortment name of the focused row under the list, since the name
			// column is narrow; rows without a focused item or with a non-income Tag clear the
			// label.
			this.ItemsListView.SelectedIndexChanged += new EventHandler((object s, EventArgs e) => {
				ListViewItem focusedItem = this.ItemsListView.FocusedItem;
				if (focusedItem == null)
				{
					this.NameLongLabel.Text = string.Empty;
				}
				else
				{
					IncomeItem incomeItem = focusedItem.Tag as IncomeItem;
					this.NameLongLabel.Text = (incomeItem != null ? incomeItem.AssortmentName : string.Empty);
				}
			});
			// Every sort choice asks for the Document object in ascending order and changes only
			// the parameter; the list itself is not reordered here.
			this.WithoutSortMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.Without, Domain.Data.SortOrder.Ascending)));
			this.ExtCodeMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.ExternalCode, Domain.Data.SortOrder.Ascending)));
			this.QtyNeedMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.QtyNeed, Domain.Data.SortOrder.Ascending)));
			this.QtyFactMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.QtyFact, Domain.Data.SortOrder.Ascending)));
			this.NameMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.Name, Domain.Data.SortOrder.Ascending)));
			this.PriceMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.Price, Domain.Data.SortOrder.Ascending)));
			this.SummaMenuItem.Click += new EventHandler((object s, EventArgs e) => this.OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Document, IncomeItemSortOrderParam.PriceTotal, Domain.Data.SortOrder.Ascending)));
		}

		/// <summary>
		/// Removes the number binding first, then empties the rows, the data source and the name
		/// label, leaving the page as if no income had been set.
		/// </summary>
		public void ClearView()
		{
			this.UnBindControls();
			this.ItemsListView.Items.Clear();
			this.IncomeBindingSource.DataSource = null;
			this.NameLongLabel.Text = string.Empty;
		}

		/// <summary>
		/// Throws ArgumentNullException on null, but an item with no matching row is ignored
		/// without error.
		/// </summary>
		public void DeleteIncomeItem(IncomeItem incomeItem)
		{
			if (incomeItem == null)
			{
				throw new ArgumentNullException("incomeItem");
			}
			// Matching is by reference, so an equal but different IncomeItem instance finds no
			// row.
			ListViewItem listViewItem = Enumerable.FirstOrDefault<ListViewItem>(
				from ListViewItem item in this.ItemsListView.Items
				where object.ReferenceEquals(item.Tag, incomeItem)
				select item);
			// The name label is cleared even when no row is removed, because it may have shown the
			// deleted item.
			this.NameLongLabel.Text = string.Empty;
			if (listViewItem != null)
			{
				this.ItemsListView.Items.Remove(listViewItem);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Prefers the focused row; without one, returns the Tag of the first selected row, or null
		/// when nothing is selected or the Tag is not an IncomeItem.
		/// </summary>
		public IncomeItem GetSelectedIncomeItem()
		{
			ListViewItem focusedItem = this.ItemsListView.FocusedItem;
			if (focusedItem != null)
			{
				return focusedItem.Tag as IncomeItem;
			}
			return Enumerable.FirstOrDefault<IncomeItem>(
				from ListViewItem item in this.ItemsListView.Items
				where item.Selected
				select item.Tag as IncomeItem);
		}

		/// <summary>
		/// Builds the layout. The seven list columns are added in the same order as the seven
		/// strings SetIncome builds for each row, and the price, total and VAT columns come last so
		/// SetPriceInvisible can drop them without shifting the others.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.contextMenu1 = new global::System.Windows.Forms.ContextMenu();
			this.WithoutSortMenuItem = new global::System.Windows.Forms.MenuItem();
			this.ExtCodeMenuItem = new global::System.Windows.Forms.MenuItem();
			this.QtyNeedMenuItem = new global::System.Windows.Forms.MenuItem();
			this.QtyFactMenuItem = new global::System.Windows.Forms.MenuItem();
			this.NameMenuItem = new global::System.Windows.Forms.MenuItem();
			this.PriceMenuItem = new global::System.Windows.Forms.MenuItem();
			this.SummaMenuItem = new global::System.Windows.Forms.MenuItem();
			this.label1 = new global::System.Windows.Forms.Label();
			this.IncomeNumberLabel = new global::System.Windows.Forms.Label();
			this.dataGridIncomeItems = new global::System.Windows.Forms.DataGrid();
			this.IncomeBindingSource = new global::System.Windows.Forms.BindingSource(this.components);
			this.ItemsListView = new global::System.Windows.Forms.ListView();
			this.AssortmentExtCodeHeader = new global::System.Windows.Forms.ColumnHeader();
			this.QtyNeedHeader = new global::System.Windows.Forms.ColumnHeader();
			this.QtyFactHeader = new global::System.Windows.Forms.ColumnHeader();
			this.AssortmentNameHeader = new global::System.Windows.Forms.ColumnHeader();
			this.PriceHeader = new global::System.Windows.Forms.ColumnHeader();
			this.PriceTotalHeader = new global::System.Windows.Forms.ColumnHeader();
			this.VatHeader = new global::System.Windows.Forms.ColumnHeader();
			this.NameLongLabel = new global::System.Windows.Forms.Label();
			this.DeleteButton = new global::ObmeMex.Helpers.ButtonImg();
			this.BackButton = new global::ObmeMex.Helpers.ButtonImg();
			this.GotoButton = new global::ObmeMex.Helpers.ButtonImg();
			this.ButtonImgDiscrepancy = new global::ObmeMex.Helpers.ButtonImg();
			((global::System.ComponentModel.ISupportInitialize)this.IncomeBindingSource).BeginInit();
			base.SuspendLayout();
			this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
			this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
			this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
			this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
			this.contextMenu1.MenuItems.Add(this.NameMenuItem);
			this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
			this.contextMenu1.MenuItems.Add(this.SummaMenuItem);
			this.WithoutSortMenuItem.Text = "Как в документе";
			this.ExtCodeMenuItem.Text = "Код";
			this.QtyNeedMenuItem.Text = "Надо";
			this.QtyFactMenuItem.Text = "Факт";
			this.NameMenuItem.Text = "Название";
			this.PriceMenuItem.Text = "Цена";
			this.SummaMenuItem.Text = "Сумма";
			this.label1.Font = new global::System.Drawing.Font("Tahoma", 12f, global::System.Drawing.FontStyle.Regular);
			this.label1.Location = new global::System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new global::System.Drawing.Size(122, 20);
			this.label1.Text = "Накладная №";
			this.IncomeNumberLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			this.IncomeNumberLabel.Font = new global::System.Drawing.Font("Tahoma", 12f, global::System.Drawing.FontStyle.Regular);
			this.IncomeNumberLabel.Location = new global::System.Drawing.Point(111, 4);
			this.IncomeNumberLabel.Name = "IncomeNumberLabel";
			this.IncomeNumberLabel.Size = new global::System.Drawing.Size(126, 20);
			this.IncomeNumberLabel.Text = "123";
			this.dataGridIncomeItems.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			this.dataGridIncomeItems.BackgroundColor = global::System.Drawing.Color.FromArgb(128, 128, 128);
			this.dataGridIncomeItems.Font = new global::System.Drawing.Font("Tahoma", 10f, global::System.Drawing.FontStyle.Regular);
			this.dataGridIncomeItems.Location = new global::System.Drawing.Point(3, 31);
			this.dataGridIncomeItems.Name = "dataGridIncomeItems";
			this.dataGridIncomeItems.RowHeadersVisible = false;
			this.dataGridIncomeItems.Size = new global::System.Drawing.Size(234, 193);
			this.dataGridIncomeItems.TabIndex = 0;
			this.IncomeBindingSource.DataSource = typeof(Income);
			this.ItemsListView.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
			this.ItemsListView.Columns.Add(this.QtyNeedHeader);
			this.ItemsListView.Columns.Add(this.QtyFactHeader);
			this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
			this.ItemsListView.Columns.Add(this.PriceHeader);
			this.ItemsListView.Columns.Add(this.PriceTotalHeader);
			this.ItemsListView.Columns.Add(this.VatHeader);
			this.ItemsListView.ContextMenu = this.contextMenu1;
			this.ItemsListView.FullRowSelect = true;
			this.ItemsListView.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ItemsListView.Location = new global::System.Drawing.Point(3, 24);
			this.ItemsListView.Name = "ItemsListView";
			this.ItemsListView.Size = new global::System.Drawing.Size(234, 163);
			this.ItemsListView.TabIndex = 4;
			this.ItemsListView.View = global::System.Windows.Forms.View.Details;
			this.AssortmentExtCodeHeader.Text = "Код";
			this.AssortmentExtCodeHeader.Width = 60;
			this.QtyNeedHeader.Text = "Надо";
			this.QtyNeedHeader.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			this.QtyNeedHeader.Width = 80;
			this.QtyFactHeader.Text = "Факт";
			this.QtyFactHeader.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			this.QtyFactHeader.Width = 80;
			this.AssortmentNameHeader.Text = "Название";
			this.AssortmentNameHeader.Width = 60;
			this.PriceHeader.Text = "Цена";
			this.PriceHeader.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			this.PriceHeader.Width = 80;
			this.PriceTotalHeader.Text = "Сумма";
			this.PriceTotalHeader.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			this.PriceTotalHeader.Width = 90;
			this.VatHeader.Text = "НДС";
			this.VatHeader.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			this.VatHeader.Width = 60;
			this.NameLongLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			this.NameLongLabel.Location = new global::System.Drawing.Point(4, 190);
			this.NameLongLabel.Name = "NameLongLabel";
			this.NameLongLabel.Size = new global::System.Drawing.Size(233, 44);
			this.NameLongLabel.Text = "..";
			this.DeleteButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
			this.DeleteButton.ButtonTextTop = "Удалить";
			this.DeleteButton.Font = new global::System.Drawing.Font("Tahoma", 10f, global::System.Drawing.FontStyle.Regular);
			this.DeleteButton.Location = new global::System.Drawing.Point(127, 234);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new global::System.Drawing.Size(110, 27);
			this.DeleteButton.TabIndex = 1;
			this.DeleteButton.TextColorClicked = global::System.Drawing.Color.White;
			this.DeleteButton.TextColorDefault = global::System.Drawing.Color.Black;
			this.DeleteButton.TextColorFocused = global::System.Drawing.Color.Black;
			this.BackButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left);
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new global::System.Drawing.Font("Tahoma", 10f, global::System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new global::System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new global::System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 2;
			this.BackButton.TextColorClicked = global::System.Drawing.Color.White;
			this.BackButton.TextColorDefault = global::System.Drawing.Color.Black;
			this.BackButton.TextColorFocused = global::System.Drawing.Color.Black;
			this.GotoButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
			this.GotoButton.ButtonTextTop = "К вводу";
			this.GotoButton.Font = new global::System.Drawing.Font("Tahoma", 10f, global::System.Drawing.FontStyle.Regular);
			this.GotoButton.Location = new global::System.Drawing.Point(127, 270);
			this.GotoButton.Name = "GotoButton";
			this.GotoButton.Size = new global::System.Drawing.Size(110, 27);
			this.GotoButton.TabIndex = 3;
			this.GotoButton.TextColorClicked = global::System.Drawing.Color.White;
			this.GotoButton.TextColorDefault = global::System.Drawing.Color.Black;
			this.GotoButton.TextColorFocused = global::System.Drawing.Color.Black;
			this.ButtonImgDiscrepancy.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left);
			this.ButtonImgDiscrepancy.ButtonTextTop = "Расхождение";
			this.ButtonImgDiscrepancy.Font = new global::System.Drawing.Font("Tahoma", 10f, global::System.Drawing.FontStyle.Regular);
			this.ButtonImgDiscrepancy.Location = new global::System.Drawing.Point(3, 234);
			this.ButtonImgDiscrepancy.Name = "ButtonImgDiscrepancy";
			this.ButtonImgDiscrepancy.Size = new global::System.Drawing.Size(110, 27);
			this.ButtonImgDiscrepancy.TabIndex = 7;
			this.ButtonImgDiscrepancy.TextColorClicked = global::System.Drawing.Color.White;
			this.ButtonImgDiscrepancy.TextColorDefault = global::System.Drawing.Color.Black;
			this.ButtonImgDiscrepancy.TextColorFocused = global::System.Drawing.Color.Black;
			this.BackColor = global::System.Drawing.SystemColors.Window;
			base.Controls.Add(this.ButtonImgDiscrepancy);
			base.Controls.Add(this.DeleteButton);
			base.Controls.Add(this.NameLongLabel);
			base.Controls.Add(this.ItemsListView);
			base.Controls.Add(this.IncomeNumberLabel);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.BackButton);
			base.Controls.Add(this.GotoButton);
			base.Name = "PageIncomeItemListWListView";
			base.Size = new global::System.Drawing.Size(240, 300);
			((global::System.ComponentModel.ISupportInitialize)this.IncomeBindingSource).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Each On method copies the handler field to a local first, so an unsubscribe between the
		/// null check and the call cannot leave a null delegate to invoke.
		/// </summary>
		private void OnBackEvent()
		{
			EventHandler eventHandler = this.backEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		private void OnDeleteEvent()
		{
			EventHandler eventHandler = this.deleteEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		private void OnDiscrepancyEvent()
		{
			EventHandler eventHandler = this.discrepancyEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		private void OnGotoEvent()
		{
			EventHandler eventHandler = this.gotoEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Unlike the other On methods, this one throws ArgumentNullException on null event data.
		/// </summary>
		private void OnSortEvent(IncomeItemSortEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			EventHandler<IncomeItemSortEventArgs> sortEvent = this.sortEventHandler;
			if (sortEvent != null)
			{
				sortEvent(this, e);
			}
		}

		/// <summary>
		/// The view interface members forward to the Control methods; the Invoke overloads let code
		/// on other threads run a delegate on the control's UI thread.
		/// </summary>
		void Ui.Logic.Abstract.IView.Hide()
		{
			base.Hide();
		}

		object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
		{
			return base.Invoke(@delegate);
		}

		object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
		{
			return base.Invoke(@delegate, objArray);
		}

		void Ui.Logic.Abstract.IView.Show()
		{
			base.Show();
		}

		/// <summary>
		/// Puts focus on the button that raises GotoEvent.
		/// </summary>
		public void SetFocus()
		{
			this.GotoButton.Focus();
		}

		/// <summary>
		/// Labels and the list get the regular size; the long name label and the four buttons get
		/// the small size.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			ControlHelper.SetFont(this.label1, regularFontSize);
			ControlHelper.SetFont(this.IncomeNumberLabel, regularFontSize);
			ControlHelper.SetFont(this.ItemsListView, regularFontSize);
			ControlHelper.SetFont(this.NameLongLabel, smallFontSize);
			ControlHelper.SetFont(this.DeleteButton, smallFontSize);
			ControlHelper.SetFont(this.GotoButton, smallFontSize);
			ControlHelper.SetFont(this.BackButton, smallFontSize);
			ControlHelper.SetFont(this.ButtonImgDiscrepancy, smallFontSize);
		}

		private void SetImages()
		{
			this.DeleteButton.SetBigImages();
			this.GotoButton.SetBigImages();
			this.BackButton.SetBigImages();
			this.ButtonImgDiscrepancy.SetBigImages();
		}

		/// <summary>
		/// Throws ArgumentNullException when either argument is null; an empty item list leaves the
		/// page with no rows but still bound to the income.
		/// </summary>
		public void SetIncome(Income income, IList<IncomeItem> incomeItems)
		{
			if (income == null)
			{
				throw new ArgumentNullException("income");
			}
			if (incomeItems == null)
			{
				throw new ArgumentNullException("incomeItems");
			}
			// The old binding is removed before the data source changes, and BindControls runs
			// again only after the rows are built.
			this.UnBindControls();
			this.IncomeBindingSource.DataSource = income;
			// Drops the row-to-item references before the old rows are removed.
			foreach (ListViewItem listViewItem in this.ItemsListView.Items)
			{
				listViewItem.Tag = null;
			}
			this.ItemsListView.Items.Clear();
			foreach (IncomeItem incomeItem in incomeItems)
			{
				// Spaces in the patterns are literal and split the integer digits into groups of
				// three. Quantities keep two or three decimals and money values two to four, in
				// the current culture; for example a QtyNeed of 2.5 shows as 2.50 and 2.1234 shows
				// as 2.123.
				string[] columns = new string[]
				{
					incomeItem.AssortmentExtCode,
					string.Format("{0:### ### ##0.00#}", incomeItem.QtyNeed),
					string.Format("{0:### ### ##0.00#}", incomeItem.QtyFact),
					incomeItem.AssortmentName,
					string.Format("{0:### ### ##0.00##}", incomeItem.PriceFact),
					string.Format("{0:### ### ##0.00##}", incomeItem.PriceFactTotal),
					string.Format("{0:### ### ##0.00##}", incomeItem.VatNeed)
				};
				// The item goes into Tag so later lookups can find the row by reference.
				ListViewItem listViewItem = new ListViewItem(columns)
				{
					Tag = incomeItem
				};
				this.ItemsListView.Items.Add(listViewItem);
			}
			this.BindControls();
		}

		/// <summary>
		/// Each step checks Contains first, so calling this repeatedly does nothing more. Removed
		/// columns only hide their text; every row still holds seven strings, and the first four
		/// columns still line up with them.
		/// </summary>
		public void SetPriceInvisible()
		{
			if (this.ItemsListView.Columns.Contains(this.PriceHeader))
			{
				this.ItemsListView.Columns.Remove(this.PriceHeader);
			}
			if (this.ItemsListView.Columns.Contains(this.PriceTotalHeader))
			{
				this.ItemsListView.Columns.Remove(this.PriceTotalHeader);
			}
			if (this.ItemsListView.Columns.Contains(this.VatHeader))
			{
				this.ItemsListView.Columns.Remove(this.VatHeader);
			}
			if (this.contextMenu1.MenuItems.Contains(this.PriceMenuItem))
			{
				this.contextMenu1.MenuItems.Remove(this.PriceMenuItem);
			}
			if (this.contextMenu1.MenuItems.Contains(this.SummaMenuItem))
			{
				this.contextMenu1.MenuItems.Remove(this.SummaMenuItem);
			}
		}

		/// <summary>
		/// Columns and menu items that are missing are added at the end. Because price, total and
		/// VAT were the last columns and price and total the last menu items, this brings back the
		/// original order.
		/// </summary>
		public void SetPriceVisible()
		{
			if (!this.ItemsListView.Columns.Contains(this.PriceHeader))
			{
				this.ItemsListView.Columns.Add(this.PriceHeader);
			}
			if (!this.ItemsListView.Columns.Contains(this.PriceTotalHeader))
			{
				this.ItemsListView.Columns.Add(this.PriceTotalHeader);
			}
			if (!this.ItemsListView.Columns.Contains(this.VatHeader))
			{
				this.ItemsListView.Columns.Add(this.VatHeader);
			}
			if (!this.contextMenu1.MenuItems.Contains(this.PriceMenuItem))
			{
				this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
			}
			if (!this.contextMenu1.MenuItems.Contains(this.SummaMenuItem))
			{
				this.contextMenu1.MenuItems.Add(this.SummaMenuItem);
			}
		}

		/// <summary>
		/// Finds the row by reference, selects and focuses it, and scrolls it into view. If no row
		/// matches, the name label stays empty and no row is newly selected.
		/// </summary>
		public void SetSelectedIncomeItem(IncomeItem incomeItem)
		{
			this.NameLongLabel.Text = string.Empty;
			int index = -1;
			foreach (ListViewItem listViewItem in this.ItemsListView.Items)
			{
				// Rows whose Tag is a different object are skipped; the loop stops at the first
				// match.
				if (!object.ReferenceEquals(listViewItem.Tag, incomeItem))
				{
					continue;
				}
				listViewItem.Selected = true;
				listViewItem.Focused = true;
				this.NameLongLabel.Text = incomeItem.AssortmentName;
				index = listViewItem.Index;
				break;
			}
			// index stays -1 when no row matched, so EnsureVisible is called only for a real row.
			if (index >= 0)
			{
				this.ItemsListView.EnsureVisible(index);
			}
		}

		public void SetSize(int width, int height)
		{
			base.Width = width;
			base.Height = height;
		}

		/// <summary>
		/// Clears all seven check marks, then checks at most one.
		/// </summary>
		public void SetSortView(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, Domain.Data.SortOrder sortOrder)
		{
			this.WithoutSortMenuItem.Checked = false;
			this.ExtCodeMenuItem.Checked = false;
			this.QtyNeedMenuItem.Checked = false;
			this.QtyFactMenuItem.Checked = false;
			this.NameMenuItem.Checked = false;
			this.PriceMenuItem.Checked = false;
			this.SummaMenuItem.Checked = false;
			// Only the Document sort object has menu entries here, so any other object, or an
			// unknown parameter, leaves every item unchecked.
			if (sortObject != IncomeItemSortOrderObject.Document)
			{
				return;
			}
			switch (sortParam)
			{
			case IncomeItemSortOrderParam.Without:
				this.WithoutSortMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.ExternalCode:
				this.ExtCodeMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.QtyNeed:
				this.QtyNeedMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.QtyFact:
				this.QtyFactMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.Name:
				this.NameMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.Price:
				this.PriceMenuItem.Checked = true;
				return;
			case IncomeItemSortOrderParam.PriceTotal:
				this.SummaMenuItem.Checked = true;
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Removes every binding on the number label, not only the one BindControls adds.
		/// </summary>
		private void UnBindControls()
		{
			this.IncomeNumberLabel.DataBindings.Clear();
		}

		/// <summary>
		/// The add and remove accessors of each event lock on this instance while combining or
		/// removing delegates, so concurrent subscriptions do not lose each other.
		/// </summary>
		public event EventHandler BackEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.backEventHandler = (EventHandler)Delegate.Combine(this.backEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.backEventHandler = (EventHandler)Delegate.Remove(this.backEventHandler, value);
			}
		}

		public event EventHandler DeleteEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.deleteEventHandler = (EventHandler)Delegate.Combine(this.deleteEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.deleteEventHandler = (EventHandler)Delegate.Remove(this.deleteEventHandler, value);
			}
		}

		public event EventHandler DiscrepancyEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.discrepancyEventHandler = (EventHandler)Delegate.Combine(this.discrepancyEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.discrepancyEventHandler = (EventHandler)Delegate.Remove(this.discrepancyEventHandler, value);
			}
		}

		public event EventHandler GotoEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.gotoEventHandler = (EventHandler)Delegate.Combine(this.gotoEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.gotoEventHandler = (EventHandler)Delegate.Remove(this.gotoEventHandler, value);
			}
		}

		public event EventHandler<IncomeItemSortEventArgs> SortEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.sortEventHandler = (EventHandler<IncomeItemSortEventArgs>)Delegate.Combine(this.sortEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.sortEventHandler = (EventHandler<IncomeItemSortEventArgs>)Delegate.Remove(this.sortEventHandler, value);
			}
		}
	}
}
