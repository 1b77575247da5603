using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Domain.Abstract;
using ObmeMex.Properties;
using System.Linq;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.Abstract;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    public sealed class PageOutgoReceiveSelect : UserControl, IPageOutgoReceiveSelectView, IView
    {
        // fields ------------------------------------------------------

        private OutgoesShowMode _outgoesShowMode;
        private IOutgoHeaderService _outgoHeaderService;

        private IContainer components;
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

        // constructors ------------------------------------------------

        public PageOutgoReceiveSelect()
        {
            InitializeComponent();
            this._outgoesShowMode = OutgoesShowMode.Brief;
            this._outgoHeaderService = null;
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        // public events -----------------------------------------------

        public event EventHandler BackEvent;

        public event EventHandler NextEvent;

        public event EventHandler<OutgoSortEventArgs> SortEvent;

        // private methods ---------------------------------------------

        private void BindEvents()
        {
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
            this.buttonNext.Click += (s, e) => this.OnNextEvent();

            this.WithoutSortMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.WithoutSort, SortOrder.Default));
            this.InvNumAscMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.InvNumAsc, SortOrder.Default));
            this.DateAscMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.DateAsc, SortOrder.Default));
            this.ContrNameAscMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.SupplierName, SortOrder.Default));
            this.DivisionInNameMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.InCarryingOut, SortOrder.Default));
            this.ContractorBuyerNameMenuItem.Click += (s, e) => this.OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Headers, OutgoSortOrderParam.BuyerName, SortOrder.Default));

            this.HeadersListView.SelectedIndexChanged += (s, e) => this.SetSelectedItemLabel();
        }

        void IView.Hide()
        {
            base.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            base.Show();
        }

        private string GetSelectedItemLabelText()
        {
            var focusedItem = this.HeadersListView.FocusedItem;
            if (focusedItem == null)
                return string.Empty;

            if (this._outgoHeaderService == null)
                return focusedItem.Text;

            var outgoInfo = focusedItem.Tag as Outgo;
            if (outgoInfo == null)
                return focusedItem.Text;

            return this._outgoHeaderService.GetHeaderAsSingleString(outgoInfo);
        }

        private void InitializeComponent()
        {
            this.HeadersLabel = new Label();
            this.HeadersListView = new ListView();
            this.SortContextMenu = new ContextMenu();
            this.WithoutSortMenuItem = new MenuItem();
            this.InvNumAscMenuItem = new MenuItem();
            this.DateAscMenuItem = new MenuItem();
            this.ContrNameAscMenuItem = new MenuItem();
            this.DivisionInNameMenuItem = new MenuItem();
            this.ContractorBuyerNameMenuItem = new MenuItem();
            this.SelectedItemLabel = new Label();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.SuspendLayout();
            //
            // HeadersLabel
            //
            this.HeadersLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.HeadersLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.HeadersLabel.Location = new Point(3, 3);
            this.HeadersLabel.Name = "HeadersLabel";
            this.HeadersLabel.Size = new Size(234, 45);
            this.HeadersLabel.Text = "Выберите расходные накладные для загрузки:";
            //
            // HeadersListView
            //
            this.HeadersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.HeadersListView.CheckBoxes = true;
            this.HeadersListView.ContextMenu = this.SortContextMenu;
            this.HeadersListView.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.HeadersListView.FullRowSelect = true;
            this.HeadersListView.Location = new Point(3, 44);
            this.HeadersListView.Name = "HeadersListView";
            this.HeadersListView.Size = new Size(234, 179);
            this.HeadersListView.TabIndex = 0;
            this.HeadersListView.View = View.List;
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
            // menu items
            //
            this.WithoutSortMenuItem.Text = "Без сортировки";
            this.InvNumAscMenuItem.Text = "По номеру накладной";
            this.DateAscMenuItem.Text = "По дате накладной";
            this.ContrNameAscMenuItem.Text = "По наим. поставщика";
            this.DivisionInNameMenuItem.Text = "По подразд.-получателю";
            this.ContractorBuyerNameMenuItem.Text = "По юр. лицу получателя";
            //
            // SelectedItemLabel
            //
            this.SelectedItemLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.SelectedItemLabel.Location = new Point(0, 226);
            this.SelectedItemLabel.Name = "SelectedItemLabel";
            this.SelectedItemLabel.Size = new Size(240, 45);
            this.SelectedItemLabel.Text = "...";
            //
            // buttonBack
            //
            this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonBack.Location = new Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = Color.White;
            this.buttonBack.TextColorDefault = Color.Black;
            this.buttonBack.TextColorFocused = Color.Black;
            //
            // buttonNext
            //
            this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonNext.ButtonTextTop = "Получить";
            this.buttonNext.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonNext.Location = new Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = Color.White;
            this.buttonNext.TextColorDefault = Color.Black;
            this.buttonNext.TextColorFocused = Color.Black;
            //
            // PageOutgoReceiveSelect
            //
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.HeadersListView);
            this.Controls.Add(this.HeadersLabel);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.SelectedItemLabel);
            this.Name = "PageOutgoReceiveSelect";
            this.Size = new Size(240, 300);
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var handler = this.NextEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSortEvent(OutgoSortEventArgs e)
        {
            var handler = this.SortEvent;
            if (handler != null)
                handler(this, e);
        }

        private void SetImages()
        {
            this.buttonBack.SetBigImages();
            this.buttonNext.SetBigImages();
        }

        private void SetSelectedItemLabel()
        {
            this.SelectedItemLabel.Text = this.GetSelectedItemLabelText();
        }

        // public methods ----------------------------------------------

        public void ClearView()
        {
            this.HeadersListView.Items.Clear();
            this.SelectedItemLabel.Text = String.Empty;
        }

        public IEnumerable<Outgo> GetSelectedHeaders()
        {
            return this.HeadersListView.Items.Cast<ListViewItem>()
                .Where(listViewItem => listViewItem.Checked)
                .Select(listViewItem => (Outgo)listViewItem.Tag)
                .ToList();
        }

        public void SetFocus()
        {
            this.buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.HeadersLabel.SetFont(regularFontSize);
            this.HeadersListView.SetFont(regularFontSize);
            this.SelectedItemLabel.SetFont(smallFontSize);
            this.buttonBack.SetFont(smallFontSize);
            this.buttonNext.SetFont(smallFontSize);
        }

        public void SetHeaders([NotNull] IEnumerable<Outgo> outgoes, [NotNull] IOutgoHeaderService outgoHeaderService)
        {
            if (outgoes == null)
                throw new ArgumentNullException("outgoes");

            if (outgoHeaderService == null)
                throw new ArgumentNullException("outgoHeaderService");

            this._outgoHeaderService = outgoHeaderService;
            this.HeadersListView.Items.Clear();

            foreach (var outgoInfo in outgoes)
            {
                ListViewItem listViewItem;

                if (this._outgoesShowMode != OutgoesShowMode.Brief)
                {
                    listViewItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderField(outgoInfo, 0),
                        Tag = outgoInfo
                    };

                    for (int index = 1; index < outgoHeaderService.GetHeaderFieldCount(); index++)
                        listViewItem.SubItems.Add(outgoHeaderService.GetHeaderField(outgoInfo, index));
                }
                else
                {
                    listViewItem = new ListViewItem
                    {
                        Checked = false,
                        Text = outgoHeaderService.GetHeaderAsSingleString(outgoInfo),
                        Tag = outgoInfo
                    };
                }

                this.HeadersListView.Items.Add(listViewItem);
            }
        }

        public void SetOutgoesShowMode([NotNull] IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode)
        {
            if (outgoHeaderService == null)
                throw new ArgumentNullException("outgoHeaderService");

            this._outgoesShowMode = outgoesShowMode;

            this.HeadersListView.Columns.Clear();

            if (outgoesShowMode == OutgoesShowMode.Brief)
            {
                this.HeadersListView.View = View.List;
            }
            else
            {
                this.HeadersListView.View = View.Details;

                for (var index = 0; index < outgoHeaderService.GetHeaderFieldCount(); index++)
                {
                    var outgoHeaderField = outgoHeaderService.GetOutgoHeaderField(index);
                    this.HeadersListView.Columns.Add(outgoHeaderField.Name, outgoHeaderField.PrefferedWidth, HorizontalAlignment.Left);
                }

                var columnHeader = this.HeadersListView.Columns[0];
                columnHeader.Width += 20;
            }
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder)
        {
            this.WithoutSortMenuItem.Checked = false;
            this.InvNumAscMenuItem.Checked = false;
            this.DateAscMenuItem.Checked = false;
            this.ContrNameAscMenuItem.Checked = false;
            this.DivisionInNameMenuItem.Checked = false;
            this.ContractorBuyerNameMenuItem.Checked = false;

            if (sortObject != OutgoSortOrderObject.Headers)
                return;

            switch (sortParam)
            {
                case OutgoSortOrderParam.WithoutSort:
                    this.WithoutSortMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.InvNumAsc:
                    this.InvNumAscMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.DateAsc:
                    this.DateAscMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.SupplierName:
                    this.ContrNameAscMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.InCarryingOut:
                    this.DivisionInNameMenuItem.Checked = true;
                    break;
                case OutgoSortOrderParam.BuyerName:
                    this.ContractorBuyerNameMenuItem.Checked = true;
                    break;
            }
        }

        // protected methods -------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
