namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ObmeMex.Domain.Abstract;
    using ObmeMex.Domain.Data;
    using ObmeMex.Domain.Data.Outgoes;
    using ObmeMex.Domain.Settings;
    using ObmeMex.Helpers;
    using ObmeMex.Properties;
    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views.Outgoes;
    using SortOrder = ObmeMex.Domain.Data.SortOrder;

    public sealed class PageOutgoTransmit : UserControl, IPageOutgoTransmitView, IView
    {
        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler<OutgoSortEventArgs> SortEvent;

        private OutgoesShowMode _outgoesShowMode;
        private IOutgoHeaderService _outgoHeaderService;

        private IContainer components;
        private ListView HeadersListView;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private Label HeaderLabel;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;
        private Label SelectedItemLabel;
        private MenuItem DivisionInNameMenuItem;
        private MenuItem ContractorBuyerNameMenuItem;

        public PageOutgoTransmit()
        {
            InitializeComponent();
            _outgoesShowMode = default(OutgoesShowMode);
            _outgoHeaderService = null;
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();
            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.Without, SortOrder.Asc));
            InvNumAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.InvNum, SortOrder.Asc));
            DateAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.Date, SortOrder.Asc));
            ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.ContrName, SortOrder.Asc));
            DivisionInNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.DivisionInName, SortOrder.Asc));
            ContractorBuyerNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Header, OutgoSortOrderParam.ContractorBuyerName, SortOrder.Asc));
            HeadersListView.SelectedIndexChanged += (s, e) => SetSelectedItemLabel();
        }

        public void ClearView()
        {
            HeadersListView.Items.Clear();
            SelectedItemLabel.Text = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public IEnumerable<Outgo> GetSelectedHeaders()
        {
            return HeadersListView.Items.Cast<ListViewItem>().Where(listViewItem => listViewItem.Checked).Select(listViewItem => (Outgo)listViewItem.Tag).ToList();
        }

        private string GetSelectedItemLabelText()
        {
            var selected = HeadersListView.FocusedItem;

            if (selected == null)
                return string.Empty;

            if (_outgoHeaderService == null)
                return selected.Text;

            var header = selected.Tag as Outgo;

            if (header == null)
                return selected.Text;

            return _outgoHeaderService.GetHeaderAsSingleString(header);
        }

        private void InitializeComponent()
        {
            this.HeadersListView = new System.Windows.Forms.ListView();
            this.SortContextMenu = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
            this.DateAscMenuItem = new System.Windows.Forms.MenuItem();
            this.ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
            this.DivisionInNameMenuItem = new System.Windows.Forms.MenuItem();
            this.ContractorBuyerNameMenuItem = new System.Windows.Forms.MenuItem();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonNext = new ObmeMex.Helpers.ButtonImg();
            this.SelectedItemLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // HeadersListView
            // 
            this.HeadersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeadersListView.CheckBoxes = true;
            this.HeadersListView.ContextMenu = this.SortContextMenu;
            this.HeadersListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.HeadersListView.FullRowSelect = true;
            this.HeadersListView.Location = new System.Drawing.Point(3, 45);
            this.HeadersListView.Name = "HeadersListView";
            this.HeadersListView.Size = new System.Drawing.Size(234, 178);
            this.HeadersListView.TabIndex = 0;
            this.HeadersListView.View = System.Windows.Forms.View.List;
            // 
            // SortContextMenu
            // 
            this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
            this.SortContextMenu.MenuItems.Add(this.InvNumAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DateAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContrNameAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DivisionInNameMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContractorBuyerNameMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // InvNumAscMenuItem
            // 
            this.InvNumAscMenuItem.Text = "По номеру накладной";
            // 
            // DateAscMenuItem
            // 
            this.DateAscMenuItem.Text = "По дате накладной";
            // 
            // ContrNameAscMenuItem
            // 
            this.ContrNameAscMenuItem.Text = "По наим. поставщика";
            // 
            // DivisionInNameMenuItem
            // 
            this.DivisionInNameMenuItem.Text = "По подразд.-получателю";
            // 
            // ContractorBuyerNameMenuItem
            // 
            this.ContractorBuyerNameMenuItem.Text = "По юр. лицу получателя";
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.HeaderLabel.Location = new System.Drawing.Point(3, 3);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(234, 45);
            this.HeaderLabel.Text = "Выберите расходные накладные для передачи:";
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ButtonTextTop = "Передать";
            this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // SelectedItemLabel
            // 
            this.SelectedItemLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectedItemLabel.Location = new System.Drawing.Point(0, 226);
            this.SelectedItemLabel.Name = "SelectedItemLabel";
            this.SelectedItemLabel.Size = new System.Drawing.Size(240, 45);
            this.SelectedItemLabel.Text = "...";
            // 
            // PageOutgoTransmit
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.HeadersListView);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.SelectedItemLabel);
            this.Name = "PageOutgoTransmit";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;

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

        private void OnSortEvent(OutgoSortEventArgs e)
        {
            var handler = SortEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }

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

        public void SetFocus()
        {
            buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(HeaderLabel, regularFontSize);
            ControlHelper.SetFont(HeadersListView, regularFontSize);
            ControlHelper.SetFont(SelectedItemLabel, smallFontSize);
            ControlHelper.SetFont(buttonBack, smallFontSize);
            ControlHelper.SetFont(buttonNext, smallFontSize);
        }

        public void SetHeaders([NotNull]IEnumerable<Outgo> outgoes, [NotNull]IOutgoHeaderService outgoHeaderService)
        {
            if (outgoes == null)
                throw new ArgumentNullException("outgoes");

            if (outgoHeaderService == null)
                throw new ArgumentNullException("outgoHeaderService");

            _outgoHeaderService = outgoHeaderService;
            HeadersListView.Items.Clear();

            foreach (var header in outgoes)
            {
                ListViewItem listItem;

                if (_outgoesShowMode == OutgoesShowMode.OneString)
                {
                    listItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderAsSingleString(header),
                        Tag = header
                    };
                }
                else
                {
                    listItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderField(header, 0),
                        Tag = header
                    };

                    for (int field = 1; field < outgoHeaderService.GetHeaderFieldCount(); field++)
                    {
                        listItem.SubItems.Add(outgoHeaderService.GetHeaderField(header, field));
                    }
                }

                HeadersListView.Items.Add(listItem);
            }
        }

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        public void SetOutgoesShowMode([NotNull]IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode)
        {
            if (outgoHeaderService == null)
                throw new ArgumentNullException("outgoHeaderService");

            _outgoesShowMode = outgoesShowMode;

            HeadersListView.Columns.Clear();

            if (outgoesShowMode == OutgoesShowMode.OneString)
            {
                HeadersListView.View = View.List;
                return;
            }

            HeadersListView.View = View.Details;

            for (int field = 0; field < outgoHeaderService.GetHeaderFieldCount(); field++)
            {
                var fieldInfo = outgoHeaderService.GetOutgoHeaderField(field);
                HeadersListView.Columns.Add(fieldInfo.Name, fieldInfo.PrefferedWidth, HorizontalAlignment.Left);
            }

            var firstColumn = HeadersListView.Columns[0];
            firstColumn.Width = firstColumn.Width + 20;
        }

        private void SetSelectedItemLabel()
        {
            SelectedItemLabel.Text = GetSelectedItemLabelText();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;
            DivisionInNameMenuItem.Checked = false;
            ContractorBuyerNameMenuItem.Checked = false;

            if (sortObject != OutgoSortOrderObject.Header)
                return;

            switch (sortParam)
            {
                case OutgoSortOrderParam.Without:
                    WithoutSortMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.InvNum:
                    InvNumAscMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.Date:
                    DateAscMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.ContrName:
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
    }
}
