/*
 * Shows one incoming invoice as a list of its items. Each row gives the item's code, required
 * quantity, actual quantity, name and discrepancy, and the full name of the focused row appears
 * below the list. Every button press and sort-menu choice is turned into an event for the
 * presenter behind IPageIncomeItemDiscrepancyView. The presenter then pushes data back through
 * SetIncome, SetSelectedIncomeItem and SetSortView. The list and the invoice binding source are
 * the shared state: SetIncome refills both, and ClearView empties both. Each ListView row carries
 * its IncomeItem in Tag, and selection, lookup and deletion all find items by reference through
 * that Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.Abstract;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    /// <summary> Страница фактического ввода позиций приходной накладной </summary>
    public sealed class PageIncomeItemDiscrepancyWListView : UserControl, IPageIncomeItemDiscrepancyView
    {
        /// <summary>
        /// Owns IncomeBindingSource, which is created with this container, so disposing the
        /// container in Dispose also releases the binding source.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ButtonImg BackButton;
        private ButtonImg GotoButton;
        private ButtonImg DeleteButton;
        private Label label1;
        private Label IncomeNumberLabel;
        private DataGrid dataGridIncomeItems;
        /// <summary>
        /// Holds the current Income; the invoice-number label reads its Number property through a
        /// data binding.
        /// </summary>
        private BindingSource IncomeBindingSource;
        private ContextMenu contextMenu1;
        private MenuItem WithoutSortMenuItem;
        private MenuItem QtyNeedMenuItem;
        private MenuItem QtyFactMenuItem;
        private MenuItem NameMenuItem;
        private MenuItem ExtCodeMenuItem;
        /// <summary>
        /// Each row's Tag is the IncomeItem it shows, so rows can be matched back to domain objects
        /// by reference.
        /// </summary>
        private ListView ItemsListView;
        /// <summary>
        /// The name column is only 60 pixels wide, so the full assortment name of the focused row
        /// is repeated here.
        /// </summary>
        private Label NameLongLabel;
        private ColumnHeader AssortmentExtCodeHeader;
        private ColumnHeader QtyNeedHeader;
        private ColumnHeader QtyFactHeader;
        private ColumnHeader AssortmentNameHeader;
        private ColumnHeader columnHeader1;
        private ColumnHeader DiscrepancyHeader;

        /// <summary> Конструктор</summary>
        public PageIncomeItemDiscrepancyWListView()
        {
            // Must run before BindEvents and SetImages, because both use controls that are created
            // here.
            InitializeComponent();

            // The page stays hidden until the presenter calls IView.Show.
            Visible = false;

            BindEvents();
            SetImages();
        }

        /// <summary> Базовые контролы привязываем к источнику, чтобы не привязывать каждый элемент</summary>
        private void BindControls()
        {
            // The binding is one-way (Never) with formatting enabled, so the label only displays
            // Number and never writes back to the Income.
            IncomeNumberLabel.DataBindings.Add(new Binding("Text", IncomeBindingSource, "Number", true, DataSourceUpdateMode.Never)); 
        }

        /// <summary> События контролов перенаправляем в события формы</summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            GotoButton.Click += (s, e) => OnGotoEvent();

            ItemsListView.SelectedIndexChanged += (s, e) =>
                                                  {
                                                      // Reads FocusedItem rather than the selection
                                                      // collection, the same as GetSelectedIncomeItem, so
                                                      // the label and the presenter's notion of the
                                                      // current row agree.
                                                      var listViewFocusedItem = ItemsListView.FocusedItem;
                                                      if (listViewFocusedItem == null)
                                                      {
                                                          NameLongLabel.Text = string.Empty;
                                                      }
                                                      else
                                                      {
                                                          // A row whose Tag is not an IncomeItem, including a
                                                          // Tag set to null, clears the label instead of
                                                          // throwing.
                                                          var incomeItem = listViewFocusedItem.Tag as IncomeItem;
                                                          NameLongLabel.Text = incomeItem != null ? incomeItem.AssortmentName : string.Empty;
                                                      }
                                                  };
            // Every sort choice sends Unknown for the object and the order and differs only in the
            // parameter. The presenter decides the actual ordering and reports it back through
            // SetSortView.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Unknown, IncomeItemSortOrderParam.Unknown, SortOrder.Unknown));
            ExtCodeMenuItem.Click += (s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Unknown, IncomeItemSortOrderParam.AssortmentExtCode, SortOrder.Unknown));
            QtyNeedMenuItem.Click += (s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Unknown, IncomeItemSortOrderParam.QtyNeed, SortOrder.Unknown));
            QtyFactMenuItem.Click += (s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Unknown, IncomeItemSortOrderParam.QtyFact, SortOrder.Unknown));
            NameMenuItem.Click += (s, e) => OnSortEvent(new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Unknown, IncomeItemSortOrderParam.AssortmentName, SortOrder.Unknown));
            
        }

        /// <summary> Очистка полей формы</summary>
        public void ClearView()
        {
            // The label binding is removed first, then the rows, then the invoice data source, so
            // no binding is left pointing at a detached source.
            UnBindControls();
            ItemsListView.Items.Clear();
            IncomeBindingSource.DataSource = null;
        }

        /// <summary> Удаление товарной позиции в списке</summary>
        public void DeleteIncomeItem(IncomeItem incomeItem)
        {
            // A null item is rejected with an exception instead of being treated as nothing to
            // delete.
            if (incomeItem == null)
            {
                throw new ArgumentNullException("incomeItem");
            }

            // Matches by reference, so an equal but different IncomeItem instance will not be
            // found; if no row matches, the list is left unchanged.
            var item = ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(o => ReferenceEquals(o.Tag, incomeItem));
            if (item != null)
                ItemsListView.Items.Remove(item);
        }

        /// <summary> Чистка ресурсов </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary> Получение текущий выделенный элемент</summary>
        public IncomeItem GetSelectedIncomeItem()
        {
            var listViewFocusedItem = ItemsListView.FocusedItem;
            // Returns null when no row has focus or when the focused row's Tag is not an
            // IncomeItem.
            return listViewFocusedItem == null ? null : listViewFocusedItem.Tag as IncomeItem;
        }

        /// <summary> От студии - Инициализация компонента </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.IncomeNumberLabel = new System.Windows.Forms.Label();
            this.dataGridIncomeItems = new System.Windows.Forms.DataGrid();
            this.IncomeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.AssortmentExtCodeHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyNeedHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyFactHeader = new System.Windows.Forms.ColumnHeader();
            this.AssortmentNameHeader = new System.Windows.Forms.ColumnHeader();
            this.DiscrepancyHeader = new System.Windows.Forms.ColumnHeader();
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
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
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 20);
            this.label1.Text = "Накладная №";
            // 
            // IncomeNumberLabel
            // 
            this.IncomeNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IncomeNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.IncomeNumberLabel.Name = "IncomeNumberLabel";
            this.IncomeNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.IncomeNumberLabel.Text = "123";
            // 
            // dataGridIncomeItems
            // 
            this.dataGridIncomeItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridIncomeItems.BackgroundColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(128)))), ((System.Int32)(((System.Byte)(128)))), ((System.Int32)(((System.Byte)(128)))));
            this.dataGridIncomeItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridIncomeItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridIncomeItems.Name = "dataGridIncomeItems";
            this.dataGridIncomeItems.RowHeadersVisible = false;
            this.dataGridIncomeItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridIncomeItems.TabIndex = 0;
            // 
            // IncomeBindingSource
            // 
            this.IncomeBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
            this.ItemsListView.Columns.Add(this.QtyNeedHeader);
            this.ItemsListView.Columns.Add(this.QtyFactHeader);
            this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
            this.ItemsListView.Columns.Add(this.DiscrepancyHeader);
            this.ItemsListView.ContextMenu = this.contextMenu1;
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ItemsListView.Location = new System.Drawing.Point(3, 24);
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(234, 163);
            this.ItemsListView.TabIndex = 4;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            this.AssortmentExtCodeHeader.Text = "Код";
            this.AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            this.QtyNeedHeader.Text = "Надо";
            this.QtyNeedHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyNeedHeader.Width = 60;
            // 
            // QtyFactHeader
            // 
            this.QtyFactHeader.Text = "Факт";
            this.QtyFactHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyFactHeader.Width = 60;
            // 
            // AssortmentNameHeader
            // 
            this.AssortmentNameHeader.Text = "Название";
            this.AssortmentNameHeader.Width = 60;
            // 
            // DiscrepancyHeader
            // 
            this.DiscrepancyHeader.Text = "Расхождение";
            this.DiscrepancyHeader.Width = 100;
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 190);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 44);
            this.NameLongLabel.Text = "..";
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteButton.ButtonTextTop = "Удалить";
            this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.DeleteButton.Location = new System.Drawing.Point(127, 234);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(110, 27);
            this.DeleteButton.TabIndex = 1;
            this.DeleteButton.TextColorClicked = System.Drawing.Color.White;
            this.DeleteButton.TextColorDefault = System.Drawing.Color.Black;
            this.DeleteButton.TextColorFocused = System.Drawing.Color.Black;
            this.DeleteButton.Visible = false;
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
            // columnHeader1
            // 
            this.columnHeader1.Text = "Факт";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader1.Width = 60;
            // 
            // PageIncomeItemDiscrepancyWListView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.IncomeNumberLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Name = "PageIncomeItemDiscrepancyWListView";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary> Возврат назад</summary>
        private void OnBackEvent()
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null reference.
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary> Удалить товарную позицию</summary>
        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary> Отработка некачественного товара</summary>
        private void OnDiscrepancyEvent()
        {
            var handler = DiscrepancyEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        
        /// <summary> Ввод товарной позиции</summary>
        private void OnGotoEvent()
        {
            var handler = GotoEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary> Сортировка</summary>
        private void OnSortEvent(IncomeItemSortEventArgs e)
        {
            // A null argument throws before subscribers are checked, so even with no subscribers a
            // null argument still fails.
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

        /// <summary>
        /// The IView members are implemented explicitly and forward to the matching Control
        /// methods. Invoke runs the delegate on the thread that owns the control, so the presenter
        /// can update the page from another thread.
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

        /// <summary> Установка флага фокуса</summary>
        public void SetFocus()
        {
            // Gives the input button focus so that the device's enter key leads straight to item
            // entry.
            GotoButton.Focus();
        }

        /// <summary> Установка размера шрифта</summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The invoice caption, number and list use the regular size; the long name label and
            // the buttons use the small size.
            ControlHelper.SetFont(label1, regularFontSize);
            ControlHelper.SetFont(IncomeNumberLabel, regularFontSize);
            ControlHelper.SetFont(ItemsListView, regularFontSize);
            ControlHelper.SetFont(NameLongLabel, smallFontSize);
            ControlHelper.SetFont(DeleteButton, smallFontSize);
            ControlHelper.SetFont(GotoButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
        }

        /// <summary> Установка картинок кнопкам</summary>
        private void SetImages()
        {
            // Only the three buttons have images; each is switched to the large image set.
            DeleteButton.SetBigImages();
            GotoButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary> Установка полей приходной накладной</summary>
        public void SetIncome(Income income, IList<IncomeItem> incomeItems)
        {
            // Both arguments are required; an empty item list is allowed and simply leaves the
            // list blank.
            if (income == null)
            {
                throw new ArgumentNullException("income");
            }
            if (incomeItems == null)
            {
                throw new ArgumentNullException("incomeItems");
            }

            // Unbinds the label before swapping the data source, then rebinds it after the rows
            // are rebuilt.
            UnBindControls();

            IncomeBindingSource.DataSource = income;

            // Tags are set to null before the rows are cleared, so the removed rows no longer hold
            // the old IncomeItem objects.
            foreach (ListViewItem item in ItemsListView.Items)
            {
                item.Tag = null;
            }
            ItemsListView.Items.Clear();


            foreach (var item in incomeItems)
            {
                // Spaces in the pattern are literal characters, not culture group separators.
                // Quantities and discrepancy show two to three decimals, so 2.5 shows as 2.50 and
                // 2.1256 as 2.126. Prices and VAT show up to four decimals, and the decimal
                // separator follows the current culture.
                var subItems =
                    new[]
                    {
                        item.AssortmentExtCode,
                        string.Format("{0:### ### ##0.00#}", item.QtyNeed),
                        string.Format("{0:### ### ##0.00#}", item.QtyFact),
                        item.AssortmentName,
                        string.Format("{0:### ### ##0.00#}", item.Discrepancy),
                        string.Format("{0:### ### ##0.00##}", item.PriceFact),
                        string.Format("{0:### ### ##0.00##}", item.PriceFactTotal),
                        string.Format("{0:### ### ##0.00##}", item.VatNeed)
                    };
                // Storing the IncomeItem in Tag is what lets DeleteIncomeItem,
                // GetSelectedIncomeItem and SetSelectedIncomeItem map rows back to items.
                var listViewItem = new ListViewItem(subItems) { Tag = item };
                ItemsListView.Items.Add(listViewItem);
            }

            BindControls();

        }

        /// <summary> Выделение позиции приходной накладной</summary>
        public void SetSelectedIncomeItem(IncomeItem incomeItem)
        {
            // A null item throws; an item that is not in the list is silently ignored.
            if (incomeItem == null)
            {
                throw new ArgumentNullException("incomeItem");
            }

            // Stays -1 unless a row matches, which skips the scrolling below.
            var selectedIndex = -1;

            foreach (ListViewItem item in ItemsListView.Items)
            {
                // Matches by reference, just as DeleteIncomeItem does.
                if (!ReferenceEquals(item.Tag, incomeItem))
                {
                    continue;
                }

                item.Selected = true;
                // Focus is set along with selection because the change handler and
                // GetSelectedIncomeItem both read FocusedItem.
                item.Focused = true;
                // Updates the label directly so it shows the item's name as soon as this method
                // selects its row.
                NameLongLabel.Text = incomeItem.AssortmentName;
                selectedIndex = item.Index;
                break;
            }

            if (selectedIndex >= 0)
            {
                // Scrolls the list so that the chosen row is on screen, for example row 25 when
                // only about ten rows fit.
                ItemsListView.EnsureVisible(selectedIndex);
            }
        }

        /// <summary> Установка размера формы</summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary> Установка отметки для выпадающего списка </summary>
        public void SetSortView(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            // All marks are cleared first, so at most one menu item ends up checked.
            WithoutSortMenuItem.Checked = false;
            ExtCodeMenuItem.Checked = false;
            QtyNeedMenuItem.Checked = false;
            QtyFactMenuItem.Checked = false;
            NameMenuItem.Checked = false;

            // Only an Unknown sort object is mapped. Any other object, or a parameter with no menu
            // item, leaves every item unchecked.
            switch (sortObject)
            {
                case IncomeItemSortOrderObject.Unknown:
                    {
                        switch (sortParam)
                        {
                            case IncomeItemSortOrderParam.Unknown:
                                {
                                    WithoutSortMenuItem.Checked = true;
                                    break;
                                }
                            case IncomeItemSortOrderParam.AssortmentExtCode:
                                {
                                    ExtCodeMenuItem.Checked = true;
                                    break;
                                }
                            case IncomeItemSortOrderParam.QtyNeed:
                                {
                                    QtyNeedMenuItem.Checked = true;
                                    break;
                                }
                            case IncomeItemSortOrderParam.QtyFact:
                                {
                                    QtyFactMenuItem.Checked = true;
                                    break;
                                }
                            case IncomeItemSortOrderParam.AssortmentName:
                                {
                                    NameMenuItem.Checked = true;
                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        /// <summary> Разьединение базовых контролов с источником </summary>
        private void UnBindControls()
        {
            // Removes every binding on the label, not only the Number binding added in
            // BindControls.
            IncomeNumberLabel.DataBindings.Clear();
        }

        /// <summary> Событие на возврат назад</summary>
        public event EventHandler BackEvent;

        /// <summary> Событие на удаление выделенной позиции</summary>
        public event EventHandler DeleteEvent;

        /// <summary> Событие на отработку некачественного товара</summary>
        public event EventHandler DiscrepancyEvent;

        /// <summary> Событие на ввод выделенной позиции</summary>
        public event EventHandler GotoEvent;

        /// <summary> Событие на сортировку</summary>
        public event EventHandler<IncomeItemSortEventArgs> SortEvent;
    }
}
