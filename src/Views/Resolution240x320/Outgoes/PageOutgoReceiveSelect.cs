/*
 * A 240x320 WinForms page that lists outgo headers as checkable items, lets the user tick the ones
 * to load, and passes back, next and sort requests on to its subscribers as events. The caller
 * picks a show mode, which sets the list's view and columns, and then supplies the headers through
 * an IOutgoHeaderService. SetHeaders keeps that service so a label under the list can show the
 * focused item as one string. SetSortView shows the current sort as a check mark in the context
 * menu, and GetSelectedHeaders returns the checked items' Tag values as Outgo objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using ObmeMex.Properties;
using ObmeMex.Ui.Logic.Views.Outgoes;

using ObmeMex.Ui.Logic.Abstract;
using SortOrder = ObmeMex.Domain.Data.SortOrder;


namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    public sealed class PageOutgoReceiveSelect : UserControl, IPageOutgoReceiveSelectView, IView
    {
        public PageOutgoReceiveSelect()
        {
            InitializeComponent();

            // ListView is the default show mode, which matches the View.List set in
            // InitializeComponent, so headers set before any SetOutgoesShowMode call appear as
            // single-string items.
            _outgoesShowMode = OutgoesShowMode.ListView;
            _outgoHeaderService = null;

            // The page starts hidden, so the code hosting it must make it visible.
            Visible = false;

            BindEvents();
            SetImages();
        }

        #region Event handlers
        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();

            // Every sort item sends SortOrder.Unspecified and differs only in the parameter, so
            // the event handler decides the sort direction.
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.NoSort, SortOrder.Unspecified)
                );

            InvNumAscMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.OutgoCode, SortOrder.Unspecified)
                );

            DateAscMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.OutgoDate, SortOrder.Unspecified)
                );

            ContrNameAscMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.ContractorName, SortOrder.Unspecified)
                );

            DivisionInNameMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.DivisionInName, SortOrder.Unspecified)
                );

            ContractorBuyerNameMenuItem.Click += (s, e) => OnSortEvent
            (
                new OutgoSortEventArgs(OutgoSortOrderObject.OutgoHeader, OutgoSortOrderParam.ContractorBuyerName, SortOrder.Unspecified)
                );

            // The label follows the focused item, not the checked ones, so checking a box does not
            // by itself change the label.
            HeadersListView.SelectedIndexChanged += (s, e) => SetSelectedItemLabel();
        }
        #endregion /Event handlers

        #region IPageOutgoReceiveSelectView Members
        public void ClearView()
        {
            HeadersListView.Items.Clear();
            SelectedItemLabel.Text = string.Empty;
        }
        
        public IEnumerable<Outgo> GetSelectedHeaders()
        {
            // Each item's Tag is cast to Outgo because SetHeaders puts an Outgo in the Tag of
            // every item it adds. ToList gives a separate list that later changes to the list view
            // do not alter.
            return HeadersListView.Items.Cast<ListViewItem>()
                .Where(listViewItem => listViewItem.Checked)
                .Select(listViewItem => (Outgo)listViewItem.Tag).ToList();
        }

        public event EventHandler BackEvent;

        public event EventHandler NextEvent;
        
        public void SetFocus()
        {
            buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            HeadersLabel.SetFont(regularFontSize);
            HeadersListView.SetFont(regularFontSize);

            SelectedItemLabel.SetFont(smallFontSize);

            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        /// <summary>
        /// The service is also stored for GetSelectedItemLabelText, so the label stays empty until
        /// this has been called.
        /// </summary>
        public void SetHeaders([NotNull] IEnumerable<Outgo> outgoes, [NotNull] IOutgoHeaderService outgoHeaderService)
        {
            if (outgoes == null) throw new ArgumentNullException("outgoes");
            if (outgoHeaderService == null) throw new ArgumentNullException("outgoHeaderService");

            _outgoHeaderService = outgoHeaderService;

            // Calling this again replaces the whole list, and every item starts unchecked, so
            // earlier ticks are lost.
            HeadersListView.Items.Clear();

            foreach (Outgo outgo in outgoes)
            {
                ListViewItem listViewItem;

                // Details mode must match the columns built by SetOutgoesShowMode: field 0 becomes
                // the item text and fields 1 to count-1 become sub-items. For example, with 3
                // fields the item text is field 0 and its sub-items are fields 1 and 2.
                if (_outgoesShowMode != OutgoesShowMode.ListView)
                {
                    listViewItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderField(outgo, 0),
                        Tag = outgo
                    };

                    for (int i = 1; i < outgoHeaderService.GetHeaderFieldCount(); i++)
                    {
                        listViewItem.SubItems.Add(outgoHeaderService.GetHeaderField(outgo, i));
                    }
                }
                else
                {
                    listViewItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderAsSingleString(outgo),
                        Tag = outgo
                    };
                }

                HeadersListView.Items.Add(listViewItem);
            }
        }
        
        public void SetOutgoesShowMode([NotNull] IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode)
        {
            if (outgoHeaderService == null) throw new ArgumentNullException("outgoHeaderService");

            _outgoesShowMode = outgoesShowMode;

            // Only the columns and the view style are rebuilt here; existing items keep the shape
            // they were built with. Call SetHeaders afterwards so the rows match the new mode.
            HeadersListView.Columns.Clear();

            if (outgoesShowMode == OutgoesShowMode.ListView)
            {
                HeadersListView.View = View.List;
            }
            else
            {
                HeadersListView.View = View.Details;

                for (int i = 0; i < outgoHeaderService.GetHeaderFieldCount(); i++)
                {
                    OutgoHeaderField outgoHeaderField = outgoHeaderService.GetOutgoHeaderField(i);

                    HeadersListView.Columns.Add
                    (
                        outgoHeaderField.Name,
                        outgoHeaderField.PrefferedWidth,
                        HorizontalAlignment.Left
                    );
                }

                // This requires at least one header field, because Columns[0] is read without a
                // check.
                ColumnHeader firstColumn = HeadersListView.Columns[0];
                
                // Only the first column is widened by 20 pixels, so a preferred width of 60
                // becomes 80.
                firstColumn.Width += 20;
            }
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder)
        {
            // All marks are cleared first, so at most one item is checked. A sort object other
            // than OutgoHeader, or a parameter with no case below, leaves the menu with no mark.
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;
            DivisionInNameMenuItem.Checked = false;
            ContractorBuyerNameMenuItem.Checked = false;

            if (sortObject != OutgoSortOrderObject.OutgoHeader)
            {
                return;
            }

            switch (sortParam)
            {
                case OutgoSortOrderParam.NoSort:
                    WithoutSortMenuItem.Checked = true;
                    break;

                case OutgoSortOrderParam.OutgoCode:
                    InvNumAscMenuItem.Checked = true;
                    break;

                case OutgoSortOrderParam.OutgoDate:
                    DateAscMenuItem.Checked = true;
                    break;

                case OutgoSortOrderParam.ContractorName:
                    ContrNameAscMenuItem.Checked = true;
                    break;

                case OutgoSortOrderParam.DivisionInName:
                    DivisionInNameMenuItem.Checked = true;
                    break;

                case OutgoSortOrderParam.ContractorBuyerName:
                    ContractorBuyerNameMenuItem.Checked = true;
                    break;
            }
        }

        public event EventHandler<OutgoSortEventArgs> SortEvent;

        #endregion /IPageOutgoReceiveSelectView Members

        private void OnBackEvent()
        {
            // The null check lets the page raise the event when nothing is subscribed.
            if (BackEvent != null) BackEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            if (NextEvent != null) NextEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnSortEvent(OutgoSortEventArgs e)
        {
            if (SortEvent != null) SortEvent.Invoke(this, e);
        }

        private string GetSelectedItemLabelText()
        {
            // FocusedItem can be null, for example after the list is cleared, and then the label
            // becomes empty.
            ListViewItem listViewItem = HeadersListView.FocusedItem;

            if (listViewItem == null) return string.Empty;
            // The code falls back to the item's own text when no service has been set yet or the
            // Tag is not an Outgo.
            if (_outgoHeaderService == null) return listViewItem.Text;
            if (!(listViewItem.Tag is Outgo)) return listViewItem.Text;

            Outgo outgo = (Outgo)listViewItem.Tag;

            // In Details mode this shows the whole header as one string, not only the first
            // column's text.
            return _outgoHeaderService.GetHeaderAsSingleString(outgo);
        }

        private void SetSelectedItemLabel()
        {
            SelectedItemLabel.Text = GetSelectedItemLabelText();
        }

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            HeadersLabel = new Label();
            HeadersListView = new ListView();
            SortContextMenu = new ContextMenu();
            WithoutSortMenuItem = new MenuItem();
            InvNumAscMenuItem = new MenuItem();
            DateAscMenuItem = new MenuItem();
            ContrNameAscMenuItem = new MenuItem();
            DivisionInNameMenuItem = new MenuItem();
            ContractorBuyerNameMenuItem = new MenuItem();
            SelectedItemLabel = new Label();
            buttonBack = new ButtonImg();
            buttonNext = new ButtonImg();
            SuspendLayout();
            // 
            // HeadersLabel
            // 
            HeadersLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            HeadersLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            HeadersLabel.Location = new System.Drawing.Point(3, 3);
            HeadersLabel.Name = "HeadersLabel";
            HeadersLabel.Size = new System.Drawing.Size(234, 45);
            HeadersLabel.Text = "Выберите расходные накладные для загрузки:";
            // 
            // HeadersListView
            // 
            HeadersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            HeadersListView.CheckBoxes = true;
            HeadersListView.ContextMenu = SortContextMenu;
            HeadersListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            HeadersListView.FullRowSelect = true;
            HeadersListView.Location = new System.Drawing.Point(3, 44);
            HeadersListView.Name = "HeadersListView";
            HeadersListView.Size = new System.Drawing.Size(234, 179);
            HeadersListView.TabIndex = 0;
            HeadersListView.View = View.List;
            // 
            // SortContextMenu
            // 
            SortContextMenu.MenuItems.Add(WithoutSortMenuItem);
            SortContextMenu.MenuItems.Add(InvNumAscMenuItem);
            SortContextMenu.MenuItems.Add(DateAscMenuItem);
            SortContextMenu.MenuItems.Add(ContrNameAscMenuItem);
            SortContextMenu.MenuItems.Add(DivisionInNameMenuItem);
            SortContextMenu.MenuItems.Add(ContractorBuyerNameMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // InvNumAscMenuItem
            // 
            InvNumAscMenuItem.Text = "По номеру накладной";
            // 
            // DateAscMenuItem
            // 
            DateAscMenuItem.Text = "По дате накладной";
            // 
            // ContrNameAscMenuItem
            // 
            ContrNameAscMenuItem.Text = "По наим. поставщика";
            // 
            // DivisionInNameMenuItem
            // 
            DivisionInNameMenuItem.Text = "По подразд.-получателю";
            // 
            // ContractorBuyerNameMenuItem
            // 
            ContractorBuyerNameMenuItem.Text = "По юр. лицу получателя";
            // 
            // SelectedItemLabel
            // 
            SelectedItemLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SelectedItemLabel.Location = new System.Drawing.Point(0, 226);
            SelectedItemLabel.Name = "SelectedItemLabel";
            SelectedItemLabel.Size = new System.Drawing.Size(240, 45);
            SelectedItemLabel.Text = "...";
            // 
            // buttonBack
            // 
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonBack.Location = new System.Drawing.Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(110, 27);
            buttonBack.TabIndex = 1;
            buttonBack.TextColorClicked = System.Drawing.Color.White;
            buttonBack.TextColorDefault = System.Drawing.Color.Black;
            buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonNext.ButtonTextTop = "Получить";
            buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonNext.Location = new System.Drawing.Point(127, 270);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new System.Drawing.Size(110, 27);
            buttonNext.TabIndex = 2;
            buttonNext.TextColorClicked = System.Drawing.Color.White;
            buttonNext.TextColorDefault = System.Drawing.Color.Black;
            buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageOutgoReceiveSelect
            // 
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(HeadersListView);
            Controls.Add(HeadersLabel);
            Controls.Add(buttonBack);
            Controls.Add(buttonNext);
            Controls.Add(SelectedItemLabel);
            Name = "PageOutgoReceiveSelect";
            Size = new System.Drawing.Size(240, 300);
            ResumeLayout(false);
        }

        #region Fields
        /// <summary>
        /// This field decides how SetHeaders builds each item, and SetOutgoesShowMode is the only
        /// method shown that changes it.
        /// </summary>
        private OutgoesShowMode _outgoesShowMode;
        /// <summary>
        /// This field is null until SetHeaders stores the service, and GetSelectedItemLabelText
        /// checks for that.
        /// </summary>
        private IOutgoHeaderService _outgoHeaderService;

        private System.ComponentModel.IContainer components;
        private Label HeadersLabel;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private ListView HeadersListView;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;
        private Label SelectedItemLabel;
        private MenuItem DivisionInNameMenuItem;
        private MenuItem ContractorBuyerNameMenuItem;
        #endregion /Fields
    }
}
