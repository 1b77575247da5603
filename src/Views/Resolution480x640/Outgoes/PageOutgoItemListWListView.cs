/*
 * A WinForms user control that shows one outgo document's number and its item lines, and passes
 * user actions to whoever listens to its events. SetOutgo points a BindingSource at the outgo so
 * the number label can bind to it. It also builds one list row per item and stores the item object
 * itself in the row's Tag. Selection, deletion and the selection-changed handler then find rows by
 * reference equality against that Tag. Button clicks raise BackEvent, DeleteEvent and GotoEvent,
 * and context-menu clicks raise SortEvent. The control never reorders rows itself: SetSortView
 * only moves the menu check mark.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Outgoes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    public sealed class PageOutgoItemListWListView : UserControl,IPageOutgoItemListView
    {
        private IContainer components;
        private ButtonImg BackButton;
        private ButtonImg GotoButton;
        private ButtonImg DeleteButton;
        private Label label1;
        private Label OutgoNumberLabel;
        private DataGrid dataGridOutgoItems;
        private BindingSource OutgoBindingSource;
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

        /// <summary>
        /// The control starts hidden, and its handlers are wired here once so repeated SetOutgo
        /// calls never subscribe twice.
        /// </summary>
        public PageOutgoItemListWListView()
        {
            InitializeComponent();            
            Visible = false;

            BindEvents();
            SetImages();
        }

        /// <summary>
        /// The components container owns OutgoBindingSource, so disposing it releases the binding
        /// source too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source starts with typeof(Outgo) as its data source, so the "Number"
        /// property can be resolved before a real outgo is assigned; the context menu is attached
        /// to the list view, not to the whole control.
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
            OutgoNumberLabel = new Label();
            dataGridOutgoItems = new DataGrid();
            OutgoBindingSource = new BindingSource(components);
            ItemsListView = new ListView();
            AssortmentExtCodeHeader = new ColumnHeader();
            QtyNeedHeader = new ColumnHeader();
            QtyFactHeader = new ColumnHeader();
            AssortmentNameHeader = new ColumnHeader();
            NameLongLabel = new Label();
            DeleteButton = new ButtonImg();
            BackButton = new ButtonImg();
            GotoButton = new ButtonImg();
            ((ISupportInitialize)OutgoBindingSource).BeginInit();
            SuspendLayout();
            // 
            // contextMenu1
            // 
            contextMenu1.MenuItems.Add(WithoutSortMenuItem);
            contextMenu1.MenuItems.Add(ExtCodeMenuItem);
            contextMenu1.MenuItems.Add(QtyNeedMenuItem);
            contextMenu1.MenuItems.Add(QtyFactMenuItem);
            contextMenu1.MenuItems.Add(NameMenuItem);
            contextMenu1.MenuItems.Add(PriceMenuItem);
            contextMenu1.MenuItems.Add(SummaMenuItem);
            WithoutSortMenuItem.Text = "Как в документе";
            ExtCodeMenuItem.Text = "Код";
            QtyNeedMenuItem.Text = "Надо";
            QtyFactMenuItem.Text = "Факт";
            NameMenuItem.Text = "Название";
            PriceMenuItem.Text = "Цена";
            SummaMenuItem.Text = "Сумма";
            // 
            // label1
            // 
            label1.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(122, 20);
            label1.Text = "Накладная №";
            // 
            // OutgoNumberLabel
            // 
            OutgoNumberLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            OutgoNumberLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            OutgoNumberLabel.Location = new Point(111, 4);
            OutgoNumberLabel.Name = "OutgoNumberLabel";
            OutgoNumberLabel.Size = new Size(126, 20);
            OutgoNumberLabel.Text = "123";
            // 
            // dataGridOutgoItems
            // 
            dataGridOutgoItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridOutgoItems.BackgroundColor = Color.FromArgb(128, 128, 128);
            dataGridOutgoItems.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            dataGridOutgoItems.Location = new Point(3, 31);
            dataGridOutgoItems.Name = "dataGridOutgoItems";
            dataGridOutgoItems.RowHeadersVisible = false;
            dataGridOutgoItems.Size = new Size(234, 193);
            dataGridOutgoItems.TabIndex = 0;
            // 
            // OutgoBindingSource
            // 
            OutgoBindingSource.DataSource = typeof(Outgo);
            // 
            // ItemsListView
            // 
            ItemsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ItemsListView.Columns.Add(AssortmentExtCodeHeader);
            ItemsListView.Columns.Add(QtyNeedHeader);
            ItemsListView.Columns.Add(QtyFactHeader);
            ItemsListView.Columns.Add(AssortmentNameHeader);
            ItemsListView.ContextMenu = contextMenu1;
            ItemsListView.FullRowSelect = true;
            ItemsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            ItemsListView.Location = new Point(3, 24);
            ItemsListView.Name = "ItemsListView";
            ItemsListView.Size = new Size(234, 163);
            ItemsListView.TabIndex = 4;
            ItemsListView.View = View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            AssortmentExtCodeHeader.Text = "Код";
            AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            QtyNeedHeader.Text = "Надо";
            QtyNeedHeader.TextAlign = HorizontalAlignment.Right;
            QtyNeedHeader.Width = 80;
            // 
            // QtyFactHeader
            // 
            QtyFactHeader.Text = "Факт";
            QtyFactHeader.TextAlign = HorizontalAlignment.Right;
            QtyFactHeader.Width = 80;
            // 
            // AssortmentNameHeader
            // 
            AssortmentNameHeader.Text = "Название";
            AssortmentNameHeader.Width = 60;
            // 
            // NameLongLabel
            // 
            NameLongLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            NameLongLabel.Location = new Point(4, 190);
            NameLongLabel.Name = "NameLongLabel";
            NameLongLabel.Size = new Size(233, 44);
            NameLongLabel.Text = "..";
            // 
            // DeleteButton
            // 
            DeleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DeleteButton.ButtonTextTop = "Удалить";
            DeleteButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            DeleteButton.Location = new Point(127, 234);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.Size = new Size(110, 27);
            DeleteButton.TabIndex = 1;
            DeleteButton.TextColorClicked = Color.White;
            DeleteButton.TextColorDefault = Color.Black;
            DeleteButton.TextColorFocused = Color.Black;
            // 
            // BackButton
            // 
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 2;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;
            // 
            // GotoButton
            // 
            GotoButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            GotoButton.ButtonTextTop = "К вводу";
            GotoButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            GotoButton.Location = new Point(127, 270);
            GotoButton.Name = "GotoButton";
            GotoButton.Size = new Size(110, 27);
            GotoButton.TabIndex = 3;
            GotoButton.TextColorClicked = Color.White;
            GotoButton.TextColorDefault = Color.Black;
            GotoButton.TextColorFocused = Color.Black;
            // 
            // PageOutgoItemListWListView
            // 
            BackColor = SystemColors.Window;
            Controls.Add(DeleteButton);
            Controls.Add(NameLongLabel);
            Controls.Add(ItemsListView);
            Controls.Add(OutgoNumberLabel);
            Controls.Add(label1);
            Controls.Add(BackButton);
            Controls.Add(GotoButton);
            Name = "PageOutgoItemListWListView";
            Size = new Size(240, 300);
            ((ISupportInitialize)OutgoBindingSource).EndInit();
            ResumeLayout(false);
        }

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            GotoButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Formatting is enabled and the update mode is Never, so the label only displays Number
        /// and never writes back into the outgo; a second binding on "Text" cannot be added while
        /// one exists, so UnBindControls must run first.
        /// </summary>
        private void BindControls()
        {
            OutgoNumberLabel.DataBindings.Add(new Binding("Text", OutgoBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        private void UnBindControls()
        {
            OutgoNumberLabel.DataBindings.Clear();
        }

        /// <summary>
        /// The label binding is removed before the data source becomes null, so the binding never
        /// reads from an emptied source.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ItemsListView.Items.Clear();
            OutgoBindingSource.DataSource = null;
            NameLongLabel.Text = string.Empty;
        }        

        /// <summary>
        /// A row is matched only when its Tag is this exact instance; an equal but different object
        /// removes nothing, though the long-name label is cleared either way.
        /// </summary>
        public void DeleteOutgoItem(OutgoItem outgoItem)
        {
            if (outgoItem == null) throw new ArgumentNullException("outgoItem");
            var itemView = ItemsListView.Items.Cast<ListViewItem>()
                .FirstOrDefault(item => ReferenceEquals(item.Tag, outgoItem));
            NameLongLabel.Text = string.Empty;
            if (itemView != null) ItemsListView.Items.Remove(itemView);
        }        

        private void BindEvents()
        {
            BackButton.Click += (s,e) => OnBackEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            GotoButton.Click += (s, e) => OnGotoEvent();
            // The long-name label follows the focused row, not the selection collection, and shows
            // nothing when the row's Tag is not an OutgoItem.
            ItemsListView.SelectedIndexChanged += (s, e) =>
                                                {
                                                    var item = ItemsListView.FocusedItem;
                                                    if (item == null)
                                                    {
                                                        NameLongLabel.Text = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        var outgoItem = item.Tag as OutgoItem;
                                                        NameLongLabel.Text = (outgoItem != null)
                                                                                 ? outgoItem.AssortmentName
                                                                                 : string.Empty;
                                                    }
                                                };
            // Each menu item sends the Common object with the default order and only changes the
            // sort parameter; a listener decides how, or whether, to reorder.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Common,
                                                                   OutgoItemSortOrderParam.DocSortOrder, SortOrder.Default));
            ExtCodeMenuItem.Click += (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Common,
                                                                    OutgoItemSortOrderParam.ExtCode, SortOrder.Default));
            QtyNeedMenuItem.Click += (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Common,
                                                                   OutgoItemSortOrderParam.QtyNeed, SortOrder.Default));
            QtyFactMenuItem.Click += (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Common,
                                                                   OutgoItemSortOrderParam.QtyFact, SortOrder.Default));
            NameMenuItem.Click += (s, e) => OnSortEvent(new OutgoItemSortEventArgs(OutgoItemSortOrderObject.Common,
                                                                   OutgoItemSortOrderParam.Name, SortOrder.Default));
        }

        /// <summary>
        /// The focused row wins; otherwise the first selected row is used, and null comes back when
        /// nothing is selected or the Tag is not an OutgoItem.
        /// </summary>
        public OutgoItem GetSelectedOutgoItem()
        {
            var focusedItem = ItemsListView.FocusedItem;
            if (focusedItem != null) return focusedItem.Tag as OutgoItem;

            return ItemsListView.Items.Cast<ListViewItem>().Where(item => item.Selected)
                .Select(item => item.Tag as OutgoItem).FirstOrDefault();
        }        

        /// <summary>
        /// The labels and the list use the regular size, while the long-name label and all three
        /// buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            OutgoNumberLabel.SetFont(regularFontSize);
            ItemsListView.SetFont(regularFontSize);
            NameLongLabel.SetFont(smallFontSize);
            DeleteButton.SetFont(smallFontSize);
            GotoButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
        }

        /// <summary>
        /// Both arguments are checked before anything changes, so a null leaves the current view
        /// intact; the old binding is removed before the source is swapped and added again only
        /// after the rows are rebuilt.
        /// </summary>
        public void SetOutgo(Outgo outgo, IList<OutgoItem> outgoItems)
        {
            if (outgo == null) throw new ArgumentNullException("outgo");
            if (outgoItems == null) throw new ArgumentNullException("outgoItems");
            UnBindControls();
            OutgoBindingSource.DataSource = outgo;
            // Old rows drop their references to the previous items before the list is cleared.
            foreach (ListViewItem item in ItemsListView.Items) item.Tag = null;
            ItemsListView.Items.Clear();
            foreach (OutgoItem outgoItem in outgoItems)
            {
                // Quantities show at least two and at most three decimals, so 1.5 ends in "1.50"
                // and 0.125 keeps "0.125"; the spaces in the pattern are literal group separators,
                // and the decimal separator follows the current culture.
                var columns = new[]                               
                {
                    outgoItem.AssortmentExtCode,
                    string.Format("{0:### ### ##0.00#}", outgoItem.QtyNeed), 
                    string.Format("{0:### ### ##0.00#}", outgoItem.QtyFact),
                    outgoItem.AssortmentName, 
                };
                var itemView = new ListViewItem(columns) { Tag = outgoItem };
                ItemsListView.Items.Add(itemView);
            }
            BindControls();
        }

        /// <summary>
        /// The label is cleared first, so when no row holds this instance it stays empty and
        /// nothing is selected or scrolled.
        /// </summary>
        public void SetSelectedOutgoItem(OutgoItem outgoItem)
        {
            NameLongLabel.Text = string.Empty;
            var itemIndex = -1;
            foreach (ListViewItem itemView in ItemsListView.Items)
            {
                if (!ReferenceEquals(itemView.Tag, outgoItem)) continue;
                itemView.Selected = true;
                ItemsListView.FocusedItem = itemView;
                NameLongLabel.Text = outgoItem.AssortmentName;
                itemIndex = itemView.Index;
                break;
            }
            // Scrolling happens only after a match, because EnsureVisible needs a valid row index.
            if (itemIndex >= 0)
            {
                ItemsListView.EnsureVisible(itemIndex);
            }
        }
        
        /// <summary>
        /// All five checks are reset first, so at most one ends up checked, and none when the sort
        /// object is not Common or the parameter has no matching menu item.
        /// </summary>
        public void SetSortView(OutgoItemSortOrderObject sortObject, OutgoItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false; ExtCodeMenuItem.Checked = false; QtyNeedMenuItem.Checked = false; 
            QtyFactMenuItem.Checked = false; NameMenuItem.Checked = false;
            if (sortObject != OutgoItemSortOrderObject.Common) return;
            switch (sortParam)
            {
                case OutgoItemSortOrderParam.DocSortOrder: WithoutSortMenuItem.Checked = true; break;
                case OutgoItemSortOrderParam.ExtCode: ExtCodeMenuItem.Checked = true; break;
                case OutgoItemSortOrderParam.QtyNeed: QtyNeedMenuItem.Checked = true; break;
                case OutgoItemSortOrderParam.QtyFact: QtyFactMenuItem.Checked = true; break;
                case OutgoItemSortOrderParam.Name: NameMenuItem.Checked = true; break;
            }
        }

        #region Реализация интерфейса ObmeMex.Ui.Logic.Abstract.IView
    
        /// <summary>
        /// These explicit interface members forward to the Control base methods.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Runs the delegate on the control's UI thread and returns its result to the caller.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }
        #endregion
        #region "Back"
        public event EventHandler BackEvent;

        private void OnBackEvent()
        {
            // The handler is copied into a local first, so an unsubscribe between the null check
            // and the call cannot cause a null dereference.
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
        #region "Delete"
        public event EventHandler DeleteEvent;

        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
        #region "Goto"

        public event EventHandler GotoEvent;

        private void OnGotoEvent()
        {
            var handler = GotoEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
        #region "Sort"

        public event EventHandler<OutgoItemSortEventArgs> SortEvent;

        private void OnSortEvent(OutgoItemSortEventArgs e)
        {
            // Unlike the other raisers, this one rejects null arguments, because listeners read
            // the sort choice from them.
            if (e == null) throw new ArgumentNullException("e");
            var handler = SortEvent;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region "Helper-методы"

        /// <summary>
        /// Focus goes to the "К вводу" button, so pressing Enter triggers GotoEvent.
        /// </summary>
        public void SetFocus()
        {
            GotoButton.Focus();
        }
        
        /// <summary>
        /// The page size is set from outside, and the anchors then stretch the list and move the
        /// buttons to fit.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
        #endregion        
    }
}
