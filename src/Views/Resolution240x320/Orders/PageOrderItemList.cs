/*
 * Windows Forms user control that shows one order's number and its item lines in a DataGrid, and
 * serves as a view driven from outside through its interface. Callers load data with SetOrder,
 * read or move the selection with GetSelectedOrderItem and SetSelectedOrderItem, drop a line with
 * DeleteOrderItem, and mirror the active sort with SetSortView. Button clicks and sort menu
 * choices go back out as BackEvent, GotoEvent and SortEvent. OrderBindingSource feeds the order
 * number label, while ItemBindingSource feeds both the grid and the long name label. Label
 * bindings are cleared before a data source is swapped and re-added after it, and SetOrder and
 * DeleteOrderItem keep that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Orders;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    public sealed class PageOrderItemList : UserControl, Ui.Logic.Views.Orders.IPageOrderItemListView
    {
        #region Constructors

        public PageOrderItemList()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The control starts hidden and becomes visible when a caller uses the IView Show
            // member.
            Visible = false;
            //
            // Events
            //
            BindEvents();
            //
            // Images
            //
            SetImages();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Labels bind in display-only mode: formatting is on, and DataSourceUpdateMode.Never stops
        /// them from writing back. Property names resolve against the current data source, so this
        /// runs only after real sources have been assigned.
        /// </summary>
        private void BindControls()
        {
            OrderNumberLabel.DataBindings.Add("Text", OrderBindingSource, NumberPropertyName, true,
                                              DataSourceUpdateMode.Never);

            // This label follows ItemBindingSource.Current, so it shows the name of whichever line
            // is selected, with more room than the 80-pixel grid column.
            NameLongLabel.DataBindings.Add("Text", ItemBindingSource, AssortmentNamePropertyName, true,
                                           DataSourceUpdateMode.Never);
        }

        /// <summary>
        /// Each handler is attached here once, from the constructor. Calling this a second time
        /// would raise every event twice per click.
        /// </summary>
        private void BindEvents()
        {
            //
            // Кнопки навигации
            //
            BackButton.Click += (s, e) => OnBackEvent();
            GotoButton.Click += (s, e) => OnGotoEvent();
            //
            // На сдиницу
            //
            ItemsDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
            //
            // Сортировка
            //
            WithoutSortMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None,
                                                       OrderItemSortOrderParam.WithoutSort, SortOrder.None));

            // Every sort item sends OrderItemSortOrderObject.None and SortOrder.None, and only the
            // sort parameter differs between them.
            ExtCodeMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None,
                                                       OrderItemSortOrderParam.AssortmentExtCode, SortOrder.None));

            QtyNeedMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None,
                                                       OrderItemSortOrderParam.QtyNeed, SortOrder.None));

            QtyFactMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None, OrderItemSortOrderParam.QtyFact,
                                                       SortOrder.None));

            NameMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None,
                                                       OrderItemSortOrderParam.AssortmentName, SortOrder.None));

            PriceMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None, OrderItemSortOrderParam.Price,
                                                       SortOrder.None));

            SummaMenuItem.Click +=
                (s, e) =>
                OnSortEvent(new OrderItemSortEventArgs(OrderItemSortOrderObject.None, OrderItemSortOrderParam.PriceTotal,
                                                       SortOrder.None));
        }

        /// <summary>
        /// Label bindings are removed before the sources are nulled so they don't read from emptied
        /// sources. The name label is blanked by hand because it no longer has a binding.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            ItemsDataGrid.DataSource = null;
            OrderBindingSource.DataSource = null;
            ItemBindingSource.DataSource = null;
            NameLongLabel.Text = string.Empty;
        }
        
        /// <summary>
        /// Removes the item from the list object behind ItemBindingSource rather than through the
        /// binding source. It returns without change when that source isn't an
        /// IList&lt;OrderItem&gt; or the item isn't in it.
        /// </summary>
        public void DeleteOrderItem(OrderItem orderItem)
        {
            if (orderItem == null)
            {
                throw new ArgumentNullException("orderItem");
            }

            // Refreshing first makes IndexOf see the list as it currently stands.
            ItemBindingSource.ResetBindings(false);

            var orderItems = ItemBindingSource.DataSource as IList<OrderItem>;

            if (orderItems == null)
            {
                return;
            }

            // The index is taken before removal so the selection can be moved relative to the
            // removed row.
            int index = ItemBindingSource.IndexOf(orderItem);

            if (index < 0)
            {
                return;
            }

            UnBindControls();

            // Detaching during Remove keeps the grid and label from reacting to a half-edited
            // list. Reattaching makes them reread the shorter list.
            ItemBindingSource.DataSource = null;
            orderItems.Remove(orderItem);
            ItemBindingSource.DataSource = orderItems;

            BindControls();

            try
            {
                // Moves to the row above the removed one: removing index 3 selects index 2, and
                // removing index 0 asks for -1. Any exception from the Position setter is
                // swallowed so the delete still completes.
                ItemBindingSource.Position = index - 1;
            }
            catch
            {
            }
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
        /// Returns null when no row is positioned, or when Current isn't an OrderItem.
        /// </summary>
        public OrderItem GetSelectedOrderItem()
        {
            if (ItemBindingSource.Position < 0)
            {
                return null;
            }

            return ItemBindingSource.Current as OrderItem;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The designer gives both binding sources placeholder item types, and SetOrder replaces
        /// those with the real order and item list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.PriceMenuItem = new System.Windows.Forms.MenuItem();
            this.SummaMenuItem = new System.Windows.Forms.MenuItem();
            this.dataGridTableStyleDivisions = new System.Windows.Forms.DataGridTableStyle();
            this.AssortmentExtCodeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyNeedColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyFactColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.AssortmentNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceTotalColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.OrderNumberTextLabel = new System.Windows.Forms.Label();
            this.OrderNumberLabel = new System.Windows.Forms.Label();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            this.dataGridIncomeItems = new System.Windows.Forms.DataGrid();
            this.OrderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NameLongLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.IncomeItem);
            // 
            // ItemsDataGrid
            // 
            this.ItemsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.ItemsDataGrid.ContextMenu = this.contextMenu1;
            this.ItemsDataGrid.DataSource = this.ItemBindingSource;
            this.ItemsDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 26);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(234, 163);
            this.ItemsDataGrid.TabIndex = 0;
            this.ItemsDataGrid.TableStyles.Add(this.dataGridTableStyleDivisions);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            this.contextMenu1.MenuItems.Add(this.SummaMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // QtyNeedMenuItem
            // 
            this.QtyNeedMenuItem.Text = "Надо";
            // 
            // QtyFactMenuItem
            // 
            this.QtyFactMenuItem.Text = "Факт";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // PriceMenuItem
            // 
            this.PriceMenuItem.Text = "Цена";
            // 
            // SummaMenuItem
            // 
            this.SummaMenuItem.Text = "Сумма";
            // 
            // dataGridTableStyleDivisions
            // 
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.AssortmentExtCodeColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.QtyNeedColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.QtyFactColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.AssortmentNameColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.PriceColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.PriceTotalColumn);
            this.dataGridTableStyleDivisions.MappingName = "OrderItem";
            // 
            // AssortmentExtCodeColumn
            // 
            this.AssortmentExtCodeColumn.Format = "";
            this.AssortmentExtCodeColumn.HeaderText = "Код";
            this.AssortmentExtCodeColumn.MappingName = "AssortmentExtCode";
            this.AssortmentExtCodeColumn.NullText = "";
            this.AssortmentExtCodeColumn.Width = 40;
            // 
            // QtyNeedColumn
            // 
            this.QtyNeedColumn.Format = "#0.00##";
            this.QtyNeedColumn.HeaderText = "Надо";
            this.QtyNeedColumn.MappingName = "QtyNeed";
            this.QtyNeedColumn.NullText = "";
            this.QtyNeedColumn.Width = 40;
            // 
            // QtyFactColumn
            // 
            this.QtyFactColumn.Format = "#0.00##";
            this.QtyFactColumn.HeaderText = "Факт";
            this.QtyFactColumn.MappingName = "QtyFact";
            this.QtyFactColumn.NullText = "";
            this.QtyFactColumn.Width = 40;
            // 
            // AssortmentNameColumn
            // 
            this.AssortmentNameColumn.Format = "";
            this.AssortmentNameColumn.HeaderText = "Название";
            this.AssortmentNameColumn.MappingName = "AssortmentName";
            this.AssortmentNameColumn.NullText = "";
            this.AssortmentNameColumn.Width = 80;
            // 
            // PriceColumn
            // 
            this.PriceColumn.Format = "#0.00##";
            this.PriceColumn.HeaderText = "Цена";
            this.PriceColumn.MappingName = "Price";
            this.PriceColumn.NullText = "";
            this.PriceColumn.Width = 40;
            // 
            // PriceTotalColumn
            // 
            this.PriceTotalColumn.Format = "#0.00##";
            this.PriceTotalColumn.HeaderText = "Сумма";
            this.PriceTotalColumn.MappingName = "PriceTotal";
            this.PriceTotalColumn.NullText = "";
            this.PriceTotalColumn.Width = 40;
            // 
            // OrderNumberTextLabel
            // 
            this.OrderNumberTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberTextLabel.Location = new System.Drawing.Point(4, 4);
            this.OrderNumberTextLabel.Name = "OrderNumberTextLabel";
            this.OrderNumberTextLabel.Size = new System.Drawing.Size(122, 20);
            this.OrderNumberTextLabel.Text = "Заказ №";
            // 
            // OrderNumberLabel
            // 
            this.OrderNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.OrderNumberLabel.Name = "OrderNumberLabel";
            this.OrderNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.OrderNumberLabel.Text = "123";
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // GotoButton
            // 
            this.GotoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.GotoButton.ButtonTextTop = "К вводу";
            this.GotoButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.GotoButton.Location = new System.Drawing.Point(127, 270);
            this.GotoButton.Name = "GotoButton";
            this.GotoButton.Size = new System.Drawing.Size(110, 27);
            this.GotoButton.TabIndex = 3;
            this.GotoButton.TextColorClicked = System.Drawing.Color.White;
            this.GotoButton.TextColorDefault = System.Drawing.Color.Black;
            this.GotoButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // dataGridIncomeItems
            // 
            this.dataGridIncomeItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridIncomeItems.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridIncomeItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridIncomeItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridIncomeItems.Name = "dataGridIncomeItems";
            this.dataGridIncomeItems.RowHeadersVisible = false;
            this.dataGridIncomeItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridIncomeItems.TabIndex = 0;
            // 
            // OrderBindingSource
            // 
            this.OrderBindingSource.AllowNew = false;
            this.OrderBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 190);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 41);
            this.NameLongLabel.Text = "..";
            // 
            // PageOrderItemList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.OrderNumberLabel);
            this.Controls.Add(this.OrderNumberTextLabel);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Controls.Add(this.NameLongLabel);
            this.Name = "PageOrderItemList";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by the Back button with empty arguments; GotoEvent below is raised the same way
        /// by the Goto button.
        /// </summary>
        public event EventHandler BackEvent;

        public event EventHandler GotoEvent;

        public event EventHandler<OrderItemSortEventArgs> SortEvent;

        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call can't cause a null reference.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;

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
        /// Moving the current cell highlights its whole row.
        /// </summary>
        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        /// <summary>
        /// Every caller in this class passes a newly created argument object, so the null check
        /// guards only future callers.
        /// </summary>
        private void OnSortEvent(OrderItemSortEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            EventHandler<OrderItemSortEventArgs> handler = SortEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IView Members

        /// <summary>
        /// These explicit IView members forward to the Control methods. Invoke runs the delegate on
        /// the control's UI thread, so callers on other threads can reach the view through it.
        /// </summary>
        void Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        #endregion

        /// <summary>
        /// CurrentRowIndex is -1 when the grid has no current row, and then nothing is highlighted.
        /// </summary>
        private void SelectRow()
        {
            int currentIndex = ItemsDataGrid.CurrentRowIndex;

            if (currentIndex < 0)
            {
                return;
            }

            ItemsDataGrid.Select(currentIndex);
        }

        public void SetFocus()
        {
            GotoButton.Focus();
        }

        /// <summary>
        /// The order labels and the grid take the regular size; the long name label and both
        /// buttons take the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(OrderNumberTextLabel, regularFontSize);
            ControlHelper.SetFont(OrderNumberLabel, regularFontSize);
            ControlHelper.SetFont(ItemsDataGrid, regularFontSize);
            ControlHelper.SetFont(NameLongLabel, smallFontSize);
            ControlHelper.SetFont(GotoButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
        }

        private void SetImages()
        {
            GotoButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Both arguments are required. The grid is detached first so it doesn't redraw against a
        /// half-swapped source.
        /// </summary>
        public void SetOrder(Order order, IList<OrderItem> ordersItems)
        {
            if (order == null)
            {
                throw new ArgumentNullException("order");
            }

            if (ordersItems == null)
            {
                throw new ArgumentNullException("ordersItems");
            }

            UnBindControls();

            ItemsDataGrid.DataSource = null;

            // Both sources must be set before the grid is reattached and the labels are rebound,
            // so each binding resolves its property names on the real data.
            OrderBindingSource.DataSource = order;
            ItemBindingSource.DataSource = ordersItems;

            ItemsDataGrid.DataSource = ItemBindingSource;

            BindControls();

            // ResetBindings(false) refreshes displayed values without reloading schema.
            ItemBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// The old row highlight is cleared before the position moves, so only one row stays
        /// highlighted.
        /// </summary>
        public void SetSelectedOrderItem(OrderItem orderItem)
        {
            if (ItemsDataGrid.CurrentRowIndex >= 0)
            {
                ItemsDataGrid.UnSelect(ItemsDataGrid.CurrentRowIndex);
            }

            if (orderItem == null)
            {
                // Position -1 leaves no line current.
                ItemBindingSource.Position = -1;
                return;
            }

            // IndexOf gives -1 for an item that isn't in the list. The grid follows the binding
            // position, so its CurrentRowIndex is then used to highlight the new row.
            ItemBindingSource.Position = ItemBindingSource.IndexOf(orderItem);
            
            ItemsDataGrid.Select(ItemsDataGrid.CurrentRowIndex);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// All seven items are unchecked first, so at most one item ends up checked. A sort object
        /// other than None leaves every item unchecked, and so does a parameter with no matching
        /// case.
        /// </summary>
        public void SetSortView(OrderItemSortOrderObject sortObject, OrderItemSortOrderParam sortParam,
                                SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;
            PriceMenuItem.Checked = false;
            SummaMenuItem.Checked = false;

            if (sortObject != OrderItemSortOrderObject.None)
            {
                return;
            }

            switch (sortParam)
            {
                case OrderItemSortOrderParam.WithoutSort:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.AssortmentExtCode:
                    ExtCodeMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.QtyNeed:
                    QtyNeedMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.QtyFact:
                    QtyFactMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.AssortmentName:
                    NameMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.Price:
                    PriceMenuItem.Checked = true;
                    break;
                case OrderItemSortOrderParam.PriceTotal:
                    SummaMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Clears only the two label bindings; the grid keeps its DataSource.
        /// </summary>
        private void UnBindControls()
        {
            OrderNumberLabel.DataBindings.Clear();
            NameLongLabel.DataBindings.Clear();
        }

        #endregion

        #region Properties

        #endregion

        #region Indexers

        #endregion

        #region Fields

        /// <summary>
        /// These strings must match the Number property of the order and the AssortmentName
        /// property of the item, because bindings look them up by name at runtime.
        /// </summary>
        private const string NumberPropertyName = "Number";
        private const string AssortmentNamePropertyName = "AssortmentName";
        private IContainer components;
        private ButtonImg BackButton;
        private ButtonImg GotoButton;
        private DataGrid ItemsDataGrid;
        private DataGridTableStyle dataGridTableStyleDivisions;
        private Label OrderNumberTextLabel;
        private Label OrderNumberLabel;
        private DataGrid dataGridIncomeItems;
        private BindingSource ItemBindingSource;
        private DataGridTextBoxColumn AssortmentExtCodeColumn;
        private DataGridTextBoxColumn QtyNeedColumn;
        private DataGridTextBoxColumn QtyFactColumn;
        private DataGridTextBoxColumn AssortmentNameColumn;
        private DataGridTextBoxColumn PriceColumn;
        private DataGridTextBoxColumn PriceTotalColumn;
        private BindingSource OrderBindingSource;
        private ContextMenu contextMenu1;
        private MenuItem WithoutSortMenuItem;
        private MenuItem ExtCodeMenuItem;
        private MenuItem QtyNeedMenuItem;
        private MenuItem QtyFactMenuItem;
        private MenuItem NameMenuItem;
        private MenuItem PriceMenuItem;
        private MenuItem SummaMenuItem;
        private Label NameLongLabel;

        #endregion
    }
}
