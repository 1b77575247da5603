/*
 * Displays one inventory's item list in a data grid, with header labels bound to the inventory
 * sheet and inventory, and three buttons plus a sort context menu that only raise events. The
 * control does not sort or delete anything itself. A listener handles BackEvent, DeleteEvent,
 * NextEvent or SortEvent and calls back into DeleteInventoryItem, SetSortView or
 * SetSelectedInventoryItem. SetInventory has to run before the labels show data: it fills the
 * three binding sources, rebinds the grid and then adds the label bindings. ClearView and
 * SetInventory remove the label bindings first, so repeated loads never add a binding to a
 * property that is already bound. The item list passed to SetInventory stays the grid's data
 * source, and DeleteInventoryItem removes entries from that same list object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Views.Resolution480x640.Inventories
{
    /// <summary>
    /// Implements IView explicitly, so Hide, Show and Invoke reach the presenter only through that
    /// interface and are forwarded to the base Control members.
    /// </summary>
    public sealed class PageInventoryItemList : UserControl, IPageInventoryItemListView, ObmeMex.Ui.Logic.Abstract.IView
    {
        private IContainer components;
        private ButtonImg NextButton;
        private ButtonImg DeleteButton;
        private ButtonImg BackButton;
        private DataGrid ItemsDataGrid;
        private Label InventoryItemCount;
        private Label Title3Label;
        private Label Title2Label;
        private Label InventoryTitleLabel;
        private Label Title1Label;
        private Label LabelInventoryNumber;
        /// <summary>
        /// Holds the item list; its Position drives both the grid's current row and NameLongLabel.
        /// </summary>
        private BindingSource ItemBindingSource;
        private DataGridTableStyle ItemsDataGridTableStyle;
        private DataGridTextBoxColumn CodeTextBoxColumn;
        private DataGridTextBoxColumn FactQtyTextBoxColumn;
        private DataGridTextBoxColumn NeedQtyTextBoxColumn;
        private DataGridTextBoxColumn NameTextBoxColumn;
        private DataGridTextBoxColumn PriceTextBoxColumn;
        private BindingSource InventoryBindingSource;
        private BindingSource InventorySheetBindingSource;

        /// <summary>
        /// Each event is raised with EventArgs.Empty; if nothing is subscribed, the click is
        /// ignored.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler NextEvent;
        public event EventHandler<InventoryItemSortEventArgs> SortEvent;

        private ContextMenu contextMenu1;
        private MenuItem WithoutSortMenuItem;
        private MenuItem ExtCodeMenuItem;
        private MenuItem QtyFactMenuItem;
        private MenuItem QtyNeedMenuItem;
        private MenuItem NameMenuItem;
        private MenuItem PriceMenuItem;
        private Label NameLongLabel;

        /// <summary>
        /// The control starts hidden and its click handlers are attached once here, while data
        /// bindings are added on every SetInventory call.
        /// </summary>
        public PageInventoryItemList()
        {
            InitializeComponent();

            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindControls()
        {
            // DataSourceUpdateMode.Never makes these labels display-only; nothing typed into them
            // is written back to the bound objects.
            InventoryItemCount.DataBindings.Add("Text", InventoryBindingSource, "ItemsCount", true, DataSourceUpdateMode.Never);
            InventoryTitleLabel.DataBindings.Add("Text", InventorySheetBindingSource, "Name", true, DataSourceUpdateMode.Never);
            LabelInventoryNumber.DataBindings.Add("Text", InventoryBindingSource, "Number", true, DataSourceUpdateMode.Never);
            // Follows the current item, so the full assortment name below the grid changes
            // whenever ItemBindingSource.Position moves.
            NameLongLabel.DataBindings.Add("Text", ItemBindingSource, "AssortmentName", true, DataSourceUpdateMode.Never);
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnNextEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            // When the current cell changes, SelectRow highlights the whole row that contains it.
            ItemsDataGrid.CurrentCellChanged += (s,e) => OnCurrentCellChanged();

            // события меню сортировки
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.None, ObmeMex.Domain.Data.SortOrder.Ascending));
            // Every sort item sends the Item sort object with Ascending order. The checked mark is
            // not changed here; the listener sets it through SetSortView.
            ExtCodeMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.ExtCode, ObmeMex.Domain.Data.SortOrder.Ascending));
            QtyNeedMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.QtyNeed, ObmeMex.Domain.Data.SortOrder.Ascending));
            QtyFactMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.QtyFact, ObmeMex.Domain.Data.SortOrder.Ascending));
            NameMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.AssortmentName, ObmeMex.Domain.Data.SortOrder.Ascending));
            PriceMenuItem.Click += (s, e) => OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.Item, InventoryItemSortOrderParam.Price, ObmeMex.Domain.Data.SortOrder.Ascending));
        }

        /// <summary>
        /// Removes the label bindings before nulling the sources, so no label is left bound to a
        /// source that has lost its data.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            InventorySheetBindingSource.DataSource = null;
            InventoryBindingSource.DataSource = null;
            ItemsDataGrid.DataSource = null;
            ItemBindingSource.DataSource = null;
        }

        /// <summary>
        /// Returns without change when the source is not an IList&lt;InventoryItem&gt; (for example
        /// after ClearView) or when the item is not in it.
        /// </summary>
        public void DeleteInventoryItem(InventoryItem inventoryItem)
        {
            // обновление не значит, что все изменилось, т.е. при перезаполнении объекта точки не сохраняли
            ItemBindingSource.ResetBindings(false);

            IList<InventoryItem> items = ItemBindingSource.DataSource as IList<InventoryItem>;
            if (items == null) return;

            int index = ItemBindingSource.IndexOf(inventoryItem);
            if (index < 0) return;

            // принудительно перезагружаем источник данных
            ItemsDataGrid.DataSource = null; // Mono's DataGrid fails when its bound source gets its rows back
            ItemBindingSource.DataSource = null;

            // The item is removed while both the grid and the source are detached, so the grid
            // receives no change notifications in the middle of the removal.
            items.Remove(inventoryItem);

            ItemBindingSource.DataSource = items;
            ItemsDataGrid.DataSource = ItemBindingSource;

            try
            {
                // Moves the cursor to the row above the removed one: removing row 3 leaves row 2
                // current. For row 0 the value is -1, and any exception the setter throws is
                // swallowed.
                ItemBindingSource.Position = index - 1;
            }
            catch { }
            InventoryBindingSource.ResetBindings(false); // Mono's bound labels don't follow the removed line: the count is read again
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Counts below 10000 (at most four digits) use Title3Label's size. Larger counts shrink by
        /// 2 points, with a floor of 4: at 12 pt this gives 10, and at 5 pt it gives 4.
        /// </summary>
        private System.Drawing.Font GetInventoryItemCountFont(Inventory inventory)
        {
            if (inventory.InventoryItems.Count < 10000)
            {
                return new System.Drawing.Font(
                    InventoryItemCount.Font.Name,
                    Title3Label.Font.Size,
                    InventoryItemCount.Font.Style);
            }
            else
            {
                return new System.Drawing.Font(
                    InventoryItemCount.Font.Name,
                    Math.Max(Title3Label.Font.Size - 2, 4),
                    InventoryItemCount.Font.Style);
            }
        }

        /// <summary>
        /// Position is -1 when the list is empty. Null is also returned when the current object is
        /// not an InventoryItem.
        /// </summary>
        public InventoryItem GetSelectedInventoryItem()
        {
            if (ItemBindingSource.Position < 0)
            {
                return null;
            }
            else
            {
                return ItemBindingSource.Current as InventoryItem;
            }
        }

        /// <summary>
        /// Lays out the 240 by 300 page. The binding sources start with a type as their DataSource
        /// so the grid columns resolve before any data arrives. The table style maps columns by
        /// property name, and "#0.00##" shows two to four decimals: 1.5 becomes 1.50 and 1.23456
        /// becomes 1.2346.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ItemBindingSource = new BindingSource(components);
			ItemsDataGrid = new DataGrid();
            contextMenu1 = new ContextMenu();
            ItemsDataGridTableStyle = new DataGridTableStyle();
            this.CodeTextBoxColumn = new DataGridTextBoxColumn();
            this.NeedQtyTextBoxColumn = new DataGridTextBoxColumn();
            this.FactQtyTextBoxColumn = new DataGridTextBoxColumn();
            this.NameTextBoxColumn = new DataGridTextBoxColumn();
            this.PriceTextBoxColumn = new DataGridTextBoxColumn();
            this.Title3Label = new Label();
            this.Title2Label = new Label();
            this.Title1Label = new Label();
            InventoryItemCount = new System.Windows.Forms.Label();
            InventoryTitleLabel = new System.Windows.Forms.Label();
            LabelInventoryNumber = new System.Windows.Forms.Label();
            InventoryBindingSource = new BindingSource(components);
			NextButton = new ObmeMex.Helpers.ButtonImg();
			DeleteButton = new ObmeMex.Helpers.ButtonImg();
			BackButton = new ObmeMex.Helpers.ButtonImg();
			WithoutSortMenuItem = new MenuItem();
			ExtCodeMenuItem = new MenuItem();
			QtyFactMenuItem = new MenuItem();
			QtyNeedMenuItem = new MenuItem();
			NameMenuItem = new MenuItem();
			PriceMenuItem = new MenuItem();
			InventorySheetBindingSource = new BindingSource(components);
            NameLongLabel = new Label();
            ((ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            ((ISupportInitialize)(this.InventoryBindingSource)).BeginInit();
            ((ISupportInitialize)(this.InventorySheetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.AllowNew = false;
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventoryItem);
            // 
            // ItemsDataGrid
            // 
            this.ItemsDataGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
			this.ItemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);

			this.ItemsDataGrid.ContextMenu = contextMenu1;
			this.ItemsDataGrid.DataSource = this.ItemBindingSource;
			this.ItemsDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ItemsDataGrid.Location = new System.Drawing.Point(3, 60);
			this.ItemsDataGrid.Name = "ItemsDataGrid";
			this.ItemsDataGrid.RowHeadersVisible = false;
			this.ItemsDataGrid.Size = new System.Drawing.Size(234, 130);
			this.ItemsDataGrid.TabIndex = 0;
			this.ItemsDataGrid.TableStyles.Add(ItemsDataGridTableStyle);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(WithoutSortMenuItem);
			this.contextMenu1.MenuItems.Add(ExtCodeMenuItem);
			this.contextMenu1.MenuItems.Add(QtyFactMenuItem);
			this.contextMenu1.MenuItems.Add(QtyNeedMenuItem);
			this.contextMenu1.MenuItems.Add(NameMenuItem);
			this.contextMenu1.MenuItems.Add(PriceMenuItem);
            // 
            // PriceMenuItem
            // 
			this.PriceMenuItem.Text = "Цена";
            // 
            // NameMenuItem
            // 
			this.NameMenuItem.Text = "Название";
            // 
            // QtyNeedMenuItem
            // 
			this.QtyNeedMenuItem.Text = "Надо";
            // 
            // QtyFactMenuItem
            // 
			this.QtyFactMenuItem.Text = "Факт";
            // 
            // ExtCodeMenuItem
            // 
			this.ExtCodeMenuItem.Text = "Код";
            // 
            // WithoutSortMenuItem
            // 
			this.WithoutSortMenuItem.Text = "Как в документе";
			// 
			// ItemsDataGridTableStyle
			// 
			this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.CodeTextBoxColumn);
			this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.NeedQtyTextBoxColumn);
			this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.FactQtyTextBoxColumn);
			this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.NameTextBoxColumn);
			this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.PriceTextBoxColumn);
			this.ItemsDataGridTableStyle.MappingName = "InventoryItem";
			// 
			// CodeTextBoxColumn
			// 
			this.CodeTextBoxColumn.Format = "";
			this.CodeTextBoxColumn.HeaderText = "Код";
			this.CodeTextBoxColumn.MappingName = "AssortmentExtCode";
			this.CodeTextBoxColumn.NullText = "";
			this.CodeTextBoxColumn.Width = 30;
			// 
			// NeedQtyTextBoxColumn
			// 
			this.NeedQtyTextBoxColumn.Format = "#0.00##";
			this.NeedQtyTextBoxColumn.HeaderText = "Надо";
			this.NeedQtyTextBoxColumn.MappingName = "QtyNeed";
			this.NeedQtyTextBoxColumn.NullText = "";
			this.NeedQtyTextBoxColumn.Width = 40;
			// 
			// FactQtyTextBoxColumn
			// 
			this.FactQtyTextBoxColumn.Format = "#0.00##";
			this.FactQtyTextBoxColumn.HeaderText = "Факт";
			this.FactQtyTextBoxColumn.MappingName = "QtyFact";
			this.FactQtyTextBoxColumn.NullText = "";
			this.FactQtyTextBoxColumn.Width = 40;
			// 
			// NameTextBoxColumn
			// 
			this.NameTextBoxColumn.Format = "";
			this.NameTextBoxColumn.HeaderText = "Наименование";
			this.NameTextBoxColumn.MappingName = "AssortmentName";
			this.NameTextBoxColumn.NullText = "";
			this.NameTextBoxColumn.Width = 80;
			// 
			// PriceTextBoxColumn
			// 
			this.PriceTextBoxColumn.Format = "#0.00##";
			this.PriceTextBoxColumn.HeaderText = "Цена";
			this.PriceTextBoxColumn.MappingName = "Price";
			this.PriceTextBoxColumn.NullText = "";
			this.PriceTextBoxColumn.Width = 40;
            // 
            // Title3Label
            // 
            this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title3Label.Location = new System.Drawing.Point(120, 40);
            this.Title3Label.Name = "Title3Label";
            this.Title3Label.Size = new System.Drawing.Size(78, 20);
            this.Title3Label.Text = "Позиций:";
            // 
            // Title2Label
            // 
            this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title2Label.Location = new System.Drawing.Point(3, 40);
            this.Title2Label.Name = "Title2Label";
            this.Title2Label.Size = new System.Drawing.Size(60, 20);
            this.Title2Label.Text = "Опись";
            // 
            // Title1Label
            // 
            this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title1Label.Location = new System.Drawing.Point(3, 0);
            this.Title1Label.Name = "Title1Label";
            this.Title1Label.Size = new System.Drawing.Size(174, 20);
            this.Title1Label.Text = "Ведомость";
            // 
            // InventoryItemCount
            // 
            this.InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryItemCount.Location = new System.Drawing.Point(193, 40);
            this.InventoryItemCount.Name = "InventoryItemCount";
            this.InventoryItemCount.Size = new System.Drawing.Size(44, 20);
            this.InventoryItemCount.Text = "0";
            // 
            // InventoryTitleLabel
            // 
            this.InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
            this.InventoryTitleLabel.Name = "InventoryTitleLabel";
            this.InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
            this.InventoryTitleLabel.Text = "№1234 от 11.11.2013";
            this.InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LabelInventoryNumber
            // 
            this.LabelInventoryNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LabelInventoryNumber.Location = new System.Drawing.Point(55, 40);
            this.LabelInventoryNumber.Name = "LabelInventoryNumber";
            this.LabelInventoryNumber.Size = new System.Drawing.Size(65, 20);
            this.LabelInventoryNumber.Text = "Г №1";
            // 
            // InventoryBindingSource
            // 
            this.InventoryBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
            // 
            // NextButton
            // 
			this.NextButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.NextButton.ButtonTextTop = "Перейти";
			this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.NextButton.Location = new System.Drawing.Point(127, 270);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new System.Drawing.Size(110, 26);
			this.NextButton.TabIndex = 3;			
			this.NextButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // DeleteButton
            // 
			this.DeleteButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.DeleteButton.ButtonTextTop = "Удалить";
			this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.DeleteButton.Location = new System.Drawing.Point(127, 238);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(110, 26);
			this.DeleteButton.TabIndex = 1;			
			this.DeleteButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // BackButton
            // 
			this.BackButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 26);
			this.BackButton.TabIndex = 2;			
			this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // InventorySheetBindingSource
            // 
            this.InventorySheetBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(3, 191);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(234, 44);
            this.NameLongLabel.Text = "..";
            // 
            // PageInventoryItemList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.LabelInventoryNumber);
            this.Controls.Add(this.InventoryItemCount);
            this.Controls.Add(this.Title3Label);
            this.Controls.Add(this.Title2Label);
            this.Controls.Add(this.InventoryTitleLabel);
            this.Controls.Add(this.Title1Label);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageInventoryItemList";
			this.Size = new System.Drawing.Size(240, 300);
            ((ISupportInitialize)(this.ItemBindingSource)).EndInit();
            ((ISupportInitialize)(this.InventoryBindingSource)).EndInit();
            ((ISupportInitialize)(this.InventorySheetBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private void OnBackEvent()
        {
            if (BackEvent != null)
            {
                BackEvent(this, EventArgs.Empty);
            }
        }

        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        private void OnDeleteEvent()
        {
            if (DeleteEvent != null)
            {
                DeleteEvent(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            if (NextEvent != null)
            {
                NextEvent(this, EventArgs.Empty);
            }
        }

        private void OnSortEvent(InventoryItemSortEventArgs e)
        {
            if (SortEvent != null)
            {
                SortEvent(this, e);
            }
        }

        /// <summary>
        /// These forwarders let the presenter show or hide the page and use Invoke to run a
        /// delegate on the thread that owns the control's handle.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(System.Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(System.Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// CurrentRowIndex is -1 when the grid has no rows; selecting is skipped in that case.
        /// </summary>
        private void SelectRow()
        {
            int index = ItemsDataGrid.CurrentRowIndex;

            if (index < 0) return;

            ItemsDataGrid.Select(index);
        }

        public void SetFocus()
        {
            this.NextButton.Focus();
        }

        /// <summary>
        /// Headers, the count and the grid take the regular size; the long-name label and the three
        /// buttons take the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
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

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Each argument is checked for null before any state changes, so a bad call leaves the
        /// previous binding intact.
        /// </summary>
        public void SetInventory(InventorySheet inventorySheet, Inventory inventory, IList<InventoryItem> inventoryItems)
        {
            if (inventorySheet == null) throw new ArgumentNullException("inventorySheet");
            if (inventory == null) throw new ArgumentNullException("inventory");
            if (inventoryItems == null) throw new ArgumentNullException("inventoryItems");

            // сначала отвязываемся
            UnBindControls();

            // устанавливаем источники
            InventorySheetBindingSource.DataSource = inventorySheet;
            InventoryBindingSource.DataSource = inventory;
            ItemsDataGrid.DataSource = null; // Mono's DataGrid fails when its bound source gets its first rows
            ItemBindingSource.DataSource = inventoryItems;

            // принудительно перезагружаем источник данных
            ItemsDataGrid.DataSource = null;
            ItemsDataGrid.DataSource = ItemBindingSource;

            // The label bindings are added only after all three sources hold their new objects.
            BindControls();

            // принудительно перезагружаем источник данных
            // если есть позиции, то могли изменится или удалиться их остатки - необходим пересчет
            ItemBindingSource.ResetBindings(false);
            
            // The size is chosen from inventory.InventoryItems.Count, not from the inventoryItems
            // argument.
            InventoryItemCount.Font = GetInventoryItemCountFont(inventory);
        }

        /// <summary>
        /// The Contains checks make repeated calls harmless. The column and menu item stay in their
        /// fields, so SetPriceVisible can put them back.
        /// </summary>
        public void SetPriceNotVisible()
        {
            if (ItemsDataGridTableStyle.GridColumnStyles.Contains(PriceTextBoxColumn))
            {
                ItemsDataGridTableStyle.GridColumnStyles.Remove(PriceTextBoxColumn);
            }

            if (contextMenu1.MenuItems.Contains(PriceMenuItem))
            {
                contextMenu1.MenuItems.Remove(PriceMenuItem);
            }
        }

        /// <summary>
        /// Add appends, so the price column and menu item return in last place, which matches their
        /// original position.
        /// </summary>
        public void SetPriceVisible()
        {
            if (!ItemsDataGridTableStyle.GridColumnStyles.Contains(PriceTextBoxColumn))
            {
                ItemsDataGridTableStyle.GridColumnStyles.Add(PriceTextBoxColumn);
            }

            if (!contextMenu1.MenuItems.Contains(PriceMenuItem))
            {
                contextMenu1.MenuItems.Add(PriceMenuItem);
            }
        }

        /// <summary>
        /// The old row's highlight is cleared before Position moves, and the new row is then
        /// selected at the grid's updated CurrentRowIndex.
        /// </summary>
        public void SetSelectedInventoryItem(InventoryItem inventoryItem)
        {
            if (inventoryItem == null) throw new ArgumentNullException("inventoryItem");

            ItemsDataGrid.UnSelect(ItemsDataGrid.CurrentRowIndex);

            int index = ItemBindingSource.IndexOf(inventoryItem);
            ItemBindingSource.Position = index;

            ItemsDataGrid.Select(ItemsDataGrid.CurrentRowIndex);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Every check mark is cleared first, so afterwards at most one item is checked. A sort
        /// object other than Item, or a parameter not listed below, leaves all of them unchecked.
        /// </summary>
        public void SetSortView(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, ObmeMex.Domain.Data.SortOrder sortOrder)
        {
            // все выключаем
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;
            PriceMenuItem.Checked = false;

            if (sortObject != InventoryItemSortOrderObject.Item) return;

            switch (sortParam)
            {
                case InventoryItemSortOrderParam.None:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case InventoryItemSortOrderParam.ExtCode:
                    ExtCodeMenuItem.Checked = true;
                    break;
                case InventoryItemSortOrderParam.QtyNeed:
                    QtyNeedMenuItem.Checked = true;
                    break;
                case InventoryItemSortOrderParam.QtyFact:
                    QtyFactMenuItem.Checked = true;
                    break;
                case InventoryItemSortOrderParam.AssortmentName:
                    NameMenuItem.Checked = true;
                    break;
                case InventoryItemSortOrderParam.Price:
                    PriceMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Windows Forms refuses a second binding to the same property, so these bindings must be
        /// cleared before BindControls adds them again.
        /// </summary>
        private void UnBindControls()
        {
            InventoryItemCount.DataBindings.Clear();
            InventoryTitleLabel.DataBindings.Clear();
            LabelInventoryNumber.DataBindings.Clear();
            NameLongLabel.DataBindings.Clear();
        }
    }
}
