/*
 * A user control that shows one income document's number and its items in a details list view, and
 * turns button clicks and context-menu choices into events for the code that drives it. A caller
 * loads data through SetIncome, which rebinds the number label to the Income and rebuilds one list
 * row per IncomeItem, keeping the item object in that row's Tag. Selection, deletion and lookup
 * all find rows by reference against that Tag. Sort choices are only raised as SortEvent; nothing
 * here reorders rows, and SetSortView just moves the menu check mark. SetPriceInvisible and
 * SetPriceVisible remove and restore the price-related columns and menu entries.
 */
namespace ObmeMex.Views.Resolution240x320.Incomes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Domain.Data;
    using Domain.Data.Incomes;
    using Helpers;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views.Incomes;

    using SortOrder = ObmeMex.Domain.Data.SortOrder;

    /// <summary>
    /// Implements the income item list view contract plus the generic IView wrapper, so a presenter
    /// can drive it without touching WinForms types.
    /// </summary>
    public sealed class PageIncomeItemListWListView : UserControl, IPageIncomeItemListView, IView
    {
        /// <summary>
        /// Owns IncomeBindingSource, which is created with this container, and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;

        private ButtonImg BackButton;

        private ButtonImg GotoButton;

        private ButtonImg DeleteButton;

        private Label label1;

        private Label IncomeNumberLabel;

        private DataGrid dataGridIncomeItems;

        /// <summary>
        /// Holds the Income being shown. The designer sets its DataSource to the Income type,
        /// SetIncome replaces that with an instance, and ClearView sets it to null.
        /// </summary>
        private BindingSource IncomeBindingSource;

        /// <summary>
        /// Sort menu attached to the list view. The price and sum entries may be taken out by
        /// SetPriceInvisible.
        /// </summary>
        private ContextMenu contextMenu1;

        private MenuItem WithoutSortMenuItem;

        private MenuItem QtyNeedMenuItem;

        private MenuItem QtyFactMenuItem;

        private MenuItem NameMenuItem;

        private MenuItem PriceMenuItem;

        private MenuItem SummaMenuItem;

        private ListView ItemsListView;

        /// <summary>
        /// Shows the full AssortmentName of the focused row, because the name column is only 60
        /// pixels wide.
        /// </summary>
        private Label NameLongLabel;

        private ColumnHeader AssortmentExtCodeHeader;

        private ColumnHeader QtyNeedHeader;

        private ColumnHeader QtyFactHeader;

        private ColumnHeader AssortmentNameHeader;

        private ColumnHeader PriceHeader;

        private ColumnHeader PriceTotalHeader;

        private ColumnHeader VatHeader;

        private MenuItem ExtCodeMenuItem;

        private ButtonImg ButtonImgDiscrepancy;

        /// <summary>
        /// InitializeComponent must run first because BindEvents and SetImages use the controls it
        /// creates. The control starts hidden until IView.Show is called.
        /// </summary>
        public PageIncomeItemListWListView()
        {
            this.InitializeComponent();
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        /// <summary>
        /// One-way binding of the label to Income.Number with formatting on.
        /// DataSourceUpdateMode.Never means the label never writes back to the Income. It is only
        /// added after SetIncome has set a real DataSource.
        /// </summary>
        private void BindControls()
        {
            this.IncomeNumberLabel.DataBindings.Add(
                new Binding("Text", this.IncomeBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// Wires every control event once, from the constructor. Each sort menu entry sends the
        /// Income sort object with Ascending order, so this menu cannot ask for descending order.
        /// </summary>
        private void BindEvents()
        {
            this.BackButton.Click += (s, e) => this.OnBackEvent();
            this.DeleteButton.Click += (s, e) => this.OnDeleteEvent();
            this.GotoButton.Click += (s, e) => this.OnGotoEvent();
            this.ButtonImgDiscrepancy.Click += (s, e) => this.OnDiscrepancyEvent();
            // Uses FocusedItem rather than the selected rows. The label is cleared when nothing is
            // focused or when the row's Tag is not an IncomeItem.
            this.ItemsListView.SelectedIndexChanged += (s, e) =>
                {
                    var item = this.ItemsListView.FocusedItem;
                    if (item == null)
                    {
                        this.NameLongLabel.Text = string.Empty;
                        return;
                    }

                    var incomeItem = item.Tag as IncomeItem;
                    this.NameLongLabel.Text = incomeItem != null ? incomeItem.AssortmentName : string.Empty;
                };
            this.WithoutSortMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.NoSorting, 
                        SortOrder.Ascending));
            this.ExtCodeMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.AssortmentExtCode, 
                        SortOrder.Ascending));
            this.QtyNeedMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.QtyNeed, 
                        SortOrder.Ascending));
            this.QtyFactMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.QtyFact, 
                        SortOrder.Ascending));
            this.NameMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.AssortmentName, 
                        SortOrder.Ascending));
            this.PriceMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.PriceFact, 
                        SortOrder.Ascending));
            this.SummaMenuItem.Click +=
                (s, e) =>
                this.OnSortEvent(
                    new IncomeItemSortEventArgs(
                        IncomeItemSortOrderObject.Income, 
                        IncomeItemSortOrderParam.PriceFactTotal, 
                        SortOrder.Ascending));
        }

        /// <summary>
        /// Removes the label binding before nulling the binding source, so the label is never left
        /// bound to an empty source. Also empties the rows and the full-name label.
        /// </summary>
        public void ClearView()
        {
            this.UnBindControls();
            this.ItemsListView.Items.Clear();
            this.IncomeBindingSource.DataSource = null;
            this.NameLongLabel.Text = string.Empty;
        }

        /// <summary>
        /// Removes only the on-screen row whose Tag is this exact object, matched by reference and
        /// not by equality. It does not raise DeleteEvent or change any list the caller holds. If
        /// no row matches, only the full-name label is cleared.
        /// </summary>
        public void DeleteIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null)
            {
                throw new ArgumentNullException("incomeItem");
            }

            var item = this.ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(item2 => ReferenceEquals(item2.Tag, incomeItem));
            this.NameLongLabel.Text = string.Empty;
            if (item != null)
            {
                this.ItemsListView.Items.Remove(item);
            }
        }

        /// <summary>
        /// Standard dispose pattern: the designer container, and through it the binding source, is
        /// released only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Prefers the focused row. Otherwise it returns the first selected row in list order, or
        /// null when no row is selected. A focused row whose Tag is not an IncomeItem gives null
        /// without falling back to the selected rows.
        /// </summary>
        public IncomeItem GetSelectedIncomeItem()
        {
            var item = this.ItemsListView.FocusedItem;
            if (item != null)
            {
                return item.Tag as IncomeItem;
            }

            return
                this.ItemsListView.Items.Cast<ListViewItem>().Where(item2 => item2.Selected).Select(
                    item2 => item2.Tag as IncomeItem).FirstOrDefault();
        }

        /// <summary>
        /// Designer layout for a 240-pixel-wide screen. The seven list columns are added in the
        /// same order that SetIncome fills each row's sub-items, so the two must be changed
        /// together. The binding source is wrapped in BeginInit/EndInit so its settings apply as a
        /// batch.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            contextMenu1 = new ContextMenu();
            WithoutSortMenuItem = new MenuItem();
            ExtCodeMenuItem = new MenuItem();
            QtyNeedMenuItem = new MenuItem();
            QtyFactMenuItem = new MenuItem();
            NameMenuItem = new MenuItem();
            PriceMenuItem = new MenuItem();
            SummaMenuItem = new MenuItem();
            label1 = new Label();
            IncomeNumberLabel = new Label();
            dataGridIncomeItems = new DataGrid();
            IncomeBindingSource = new BindingSource(components);
            ItemsListView = new ListView();
            AssortmentExtCodeHeader = new ColumnHeader();
            QtyNeedHeader = new ColumnHeader();
            QtyFactHeader = new ColumnHeader();
            AssortmentNameHeader = new ColumnHeader();
            PriceHeader = new ColumnHeader();
            PriceTotalHeader = new ColumnHeader();
            VatHeader = new ColumnHeader();
            NameLongLabel = new Label();
            DeleteButton = new ButtonImg();
            BackButton = new ButtonImg();
            GotoButton = new ButtonImg();
            ButtonImgDiscrepancy = new ButtonImg();
            ((ISupportInitialize)IncomeBindingSource).BeginInit();
            SuspendLayout();
            contextMenu1.MenuItems.Add(WithoutSortMenuItem);
            contextMenu1.MenuItems.Add(ExtCodeMenuItem);
            contextMenu1.MenuItems.Add(QtyNeedMenuItem);
            contextMenu1.MenuItems.Add(QtyFactMenuItem);
            contextMenu1.MenuItems.Add(NameMenuItem);
            contextMenu1.MenuItems.Add(PriceMenuItem);
            contextMenu1.MenuItems.Add(SummaMenuItem);
            WithoutSortMenuItem.Text = "\u041a\u0430\u043a \u0432 \u0434\u043e\u043a\u0443\u043c\u0435\u043d\u0442\u0435";
            ExtCodeMenuItem.Text = "\u041a\u043e\u0434";
            QtyNeedMenuItem.Text = "\u041d\u0430\u0434\u043e";
            QtyFactMenuItem.Text = "\u0424\u0430\u043a\u0442";
            NameMenuItem.Text = "\u041d\u0430\u0437\u0432\u0430\u043d\u0438\u0435";
            PriceMenuItem.Text = "\u0426\u0435\u043d\u0430";
            SummaMenuItem.Text = "\u0421\u0443\u043c\u043c\u0430";
            label1.Font = new Font("Tahoma", 12f, FontStyle.Regular);
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(122, 20);
            label1.Text = "\u041d\u0430\u043a\u043b\u0430\u0434\u043d\u0430\u044f \u2116";
            IncomeNumberLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            IncomeNumberLabel.Font = new Font("Tahoma", 12f, FontStyle.Regular);
            IncomeNumberLabel.Location = new Point(111, 4);
            IncomeNumberLabel.Name = "IncomeNumberLabel";
            IncomeNumberLabel.Size = new Size(126, 20);
            IncomeNumberLabel.Text = "123";
            dataGridIncomeItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridIncomeItems.BackgroundColor = Color.FromArgb(128, 128, 128);
            dataGridIncomeItems.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            dataGridIncomeItems.Location = new Point(3, 31);
            dataGridIncomeItems.Name = "dataGridIncomeItems";
            dataGridIncomeItems.RowHeadersVisible = false;
            dataGridIncomeItems.Size = new Size(234, 193);
            dataGridIncomeItems.TabIndex = 0;
            IncomeBindingSource.DataSource = typeof(Income);
            ItemsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ItemsListView.Columns.Add(AssortmentExtCodeHeader);
            ItemsListView.Columns.Add(QtyNeedHeader);
            ItemsListView.Columns.Add(QtyFactHeader);
            ItemsListView.Columns.Add(AssortmentNameHeader);
            ItemsListView.Columns.Add(PriceHeader);
            ItemsListView.Columns.Add(PriceTotalHeader);
            ItemsListView.Columns.Add(VatHeader);
            ItemsListView.ContextMenu = contextMenu1;
            ItemsListView.FullRowSelect = true;
            ItemsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            ItemsListView.Location = new Point(3, 24);
            ItemsListView.Name = "ItemsListView";
            ItemsListView.Size = new Size(234, 163);
            ItemsListView.TabIndex = 4;
            ItemsListView.View = View.Details;
            AssortmentExtCodeHeader.Text = "\u041a\u043e\u0434";
            AssortmentExtCodeHeader.Width = 60;
            QtyNeedHeader.Text = "\u041d\u0430\u0434\u043e";
            QtyNeedHeader.TextAlign = HorizontalAlignment.Right;
            QtyNeedHeader.Width = 60;
            QtyFactHeader.Text = "\u0424\u0430\u043a\u0442";
            QtyFactHeader.TextAlign = HorizontalAlignment.Right;
            QtyFactHeader.Width = 60;
            AssortmentNameHeader.Text = "\u041d\u0430\u0437\u0432\u0430\u043d\u0438\u0435";
            AssortmentNameHeader.Width = 60;
            PriceHeader.Text = "\u0426\u0435\u043d\u0430";
            PriceHeader.TextAlign = HorizontalAlignment.Right;
            PriceHeader.Width = 60;
            PriceTotalHeader.Text = "\u0421\u0443\u043c\u043c\u0430";
            PriceTotalHeader.TextAlign = HorizontalAlignment.Right;
            PriceTotalHeader.Width = 60;
            VatHeader.Text = "\u041d\u0414\u0421";
            VatHeader.TextAlign = HorizontalAlignment.Right;
            VatHeader.Width = 60;
            NameLongLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            NameLongLabel.Location = new Point(4, 190);
            NameLongLabel.Name = "NameLongLabel";
            NameLongLabel.Size = new Size(233, 44);
            NameLongLabel.Text = "..";
            DeleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DeleteButton.ButtonTextTop = "\u0423\u0434\u0430\u043b\u0438\u0442\u044c";
            DeleteButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            DeleteButton.Location = new Point(127, 234);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.Size = new Size(110, 27);
            DeleteButton.TabIndex = 1;
            DeleteButton.TextColorClicked = Color.White;
            DeleteButton.TextColorDefault = Color.Black;
            DeleteButton.TextColorFocused = Color.Black;
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "\u041d\u0430\u0437\u0430\u0434";
            BackButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 2;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;
            GotoButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            GotoButton.ButtonTextTop = "\u041a \u0432\u0432\u043e\u0434\u0443";
            GotoButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            GotoButton.Location = new Point(127, 270);
            GotoButton.Name = "GotoButton";
            GotoButton.Size = new Size(110, 27);
            GotoButton.TabIndex = 3;
            GotoButton.TextColorClicked = Color.White;
            GotoButton.TextColorDefault = Color.Black;
            GotoButton.TextColorFocused = Color.Black;
            ButtonImgDiscrepancy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ButtonImgDiscrepancy.ButtonTextTop = "\u0420\u0430\u0441\u0445\u043e\u0436\u0434\u0435\u043d\u0438\u0435";
            ButtonImgDiscrepancy.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            ButtonImgDiscrepancy.Location = new Point(3, 234);
            ButtonImgDiscrepancy.Name = "ButtonImgDiscrepancy";
            ButtonImgDiscrepancy.Size = new Size(110, 27);
            ButtonImgDiscrepancy.TabIndex = 7;
            ButtonImgDiscrepancy.TextColorClicked = Color.White;
            ButtonImgDiscrepancy.TextColorDefault = Color.Black;
            ButtonImgDiscrepancy.TextColorFocused = Color.Black;
            BackColor = SystemColors.Window;
            Controls.Add(ButtonImgDiscrepancy);
            Controls.Add(DeleteButton);
            Controls.Add(NameLongLabel);
            Controls.Add(ItemsListView);
            Controls.Add(IncomeNumberLabel);
            Controls.Add(label1);
            Controls.Add(BackButton);
            Controls.Add(GotoButton);
            Name = "PageIncomeItemListWListView";
            Size = new Size(240, 300);
            ((ISupportInitialize)IncomeBindingSource).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The button events below carry this control as sender and EventArgs.Empty, so subscribers
        /// have to ask the view for the selected item.
        /// </summary>
        public event EventHandler BackEvent;

        public event EventHandler DiscrepancyEvent;

        public event EventHandler DeleteEvent;

        public event EventHandler GotoEvent;

        /// <summary>
        /// Raised from the context menu with the chosen sort object, parameter and order. Handlers
        /// are expected to reload the data and call SetSortView.
        /// </summary>
        public event EventHandler<IncomeItemSortEventArgs> SortEvent;

        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null invocation. The other raisers follow the same pattern.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDeleteEvent()
        {
            var handler = this.DeleteEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDiscrepancyEvent()
        {
            var handler = this.DiscrepancyEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnGotoEvent()
        {
            var handler = this.GotoEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rejects null arguments even when no handler is attached.
        /// </summary>
        private void OnSortEvent(IncomeItemSortEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var handler = this.SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The IView members are implemented explicitly and forward to the Control members. The
        /// Invoke overloads run the delegate on the control's UI thread and return its result.
        /// </summary>
        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return this.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Puts focus on the Goto button.
        /// </summary>
        public void SetFocus()
        {
            this.GotoButton.Focus();
        }

        /// <summary>
        /// Regular size goes to the header labels and the list, and the small size goes to the
        /// full-name label and all four buttons.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.label1.SetFont(regularFontSize);
            this.IncomeNumberLabel.SetFont(regularFontSize);
            this.ItemsListView.SetFont(regularFontSize);
            this.NameLongLabel.SetFont(smallFontSize);
            this.DeleteButton.SetFont(smallFontSize);
            this.GotoButton.SetFont(smallFontSize);
            this.BackButton.SetFont(smallFontSize);
            this.ButtonImgDiscrepancy.SetFont(smallFontSize);
        }

        /// <summary>
        /// Switches every image button to its large image set.
        /// </summary>
        private void SetImages()
        {
            this.DeleteButton.SetBigImages();
            this.GotoButton.SetBigImages();
            this.BackButton.SetBigImages();
            this.ButtonImgDiscrepancy.SetBigImages();
        }

        /// <summary>
        /// Rebuilds the whole view for a new document. The label binding is removed before the
        /// source changes, and row Tags are nulled before Clear so the old rows drop their item
        /// references. Each row holds the external code, needed and actual quantity, name, actual
        /// price, actual total and VAT. Quantities show two to three decimals and money shows two
        /// to four, so 2.5 shows as 2.50 and 2.125 keeps all three digits. The decimal separator
        /// follows the current culture.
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

            this.UnBindControls();
            this.IncomeBindingSource.DataSource = income;

            foreach (ListViewItem item in this.ItemsListView.Items)
            {
                item.Tag = null;
            }

            this.ItemsListView.Items.Clear();

            foreach (var incomeItem in incomeItems)
            {
                var strItem = new[]
                                  {
                                      incomeItem.AssortmentExtCode, 
                                      string.Format("{0:### ### ##0.00#}", incomeItem.QtyNeed), 
                                      string.Format("{0:### ### ##0.00#}", incomeItem.QtyFact), 
                                      incomeItem.AssortmentName, 
                                      string.Format("{0:### ### ##0.00##}", incomeItem.PriceFact), 
                                      string.Format("{0:### ### ##0.00##}", incomeItem.PriceFactTotal),
                                      string.Format("{0:### ### ##0.00##}", incomeItem.VatNeed)
                                  };
                var listItem = new ListViewItem(strItem) { Tag = incomeItem };
                this.ItemsListView.Items.Add(listItem);
            }

            // The binding is added last, after the binding source already points at the new
            // Income.
            this.BindControls();
        }

        /// <summary>
        /// Removes the price, total and VAT columns and the price and sum sort entries. Each
        /// removal checks Contains first, so calling this twice does no harm. The row sub-items
        /// still hold those values.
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
        /// Adds the three columns and two menu entries back at the end of their collections.
        /// Because they were last in the designer order, they return to the same positions: price,
        /// total, VAT, then price and sum in the menu. Adding them more than once is guarded by
        /// Contains.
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
        /// Clears the full-name label, then selects, focuses and scrolls to the first row whose Tag
        /// is this exact object. Other rows are not deselected. With no match, the label stays
        /// empty and nothing scrolls.
        /// </summary>
        public void SetSelectedIncomeItem(IncomeItem incomeItem)
        {
            this.NameLongLabel.Text = string.Empty;
            var index = -1;
            foreach (ListViewItem item in this.ItemsListView.Items)
            {
                if (!ReferenceEquals(item.Tag, incomeItem))
                {
                    continue;
                }

                item.Selected = true;
                item.Focused = true;
                this.NameLongLabel.Text = incomeItem.AssortmentName;
                index = item.Index;
                break;
            }

            if (index >= 0)
            {
                this.ItemsListView.EnsureVisible(index);
            }
        }

        /// <summary>
        /// Sets width and height directly, for the host to fit the page to its screen area.
        /// </summary>
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Clears all seven check marks first, so at most one entry ends up checked. A sort object
        /// other than Income, or a parameter with no case below, leaves every entry unchecked.
        /// sortOrder does not affect which entry is checked.
        /// </summary>
        public void SetSortView(
            IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            this.WithoutSortMenuItem.Checked = false;
            this.ExtCodeMenuItem.Checked = false;
            this.QtyNeedMenuItem.Checked = false;
            this.QtyFactMenuItem.Checked = false;
            this.NameMenuItem.Checked = false;
            this.PriceMenuItem.Checked = false;
            this.SummaMenuItem.Checked = false;
            if (sortObject != IncomeItemSortOrderObject.Income)
            {
                return;
            }

            switch (sortParam)
            {
                case IncomeItemSortOrderParam.NoSorting:
                    this.WithoutSortMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.AssortmentExtCode:
                    this.ExtCodeMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.QtyNeed:
                    this.QtyNeedMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.QtyFact:
                    this.QtyFactMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.AssortmentName:
                    this.NameMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.PriceFact:
                    this.PriceMenuItem.Checked = true;
                    break;
                case IncomeItemSortOrderParam.PriceFactTotal:
                    this.SummaMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Removes every binding on the number label. It is called before the binding source
        /// changes, so a later BindControls never stacks a second Text binding.
        /// </summary>
        private void UnBindControls()
        {
            this.IncomeNumberLabel.DataBindings.Clear();
        }
    }
}
