using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    /// <summary>
    /// Choice of one of several income lines of the same goods: the goods above, its lines as a table
    /// (date, quantity, price, VAT) below.
    /// </summary>
    public class FormSelectIncomeTableList<T> : Form, IDialogIncomeTableSelectView<T>
    {
        private readonly ILog _log;

        private System.ComponentModel.IContainer components;
        private Label TitleLabel;
        private Label ExtCodeLabel;
        private Label AssortmentNameLabel;
        private Label MeasureNameLabel;
        private ListView ItemsListView;
        private ColumnHeader DateColumnHeader;
        private ColumnHeader QtyColumnHeader;
        private ColumnHeader PriceColumnHeader;
        private ColumnHeader VatColumnHeader;
        private TextBox ValidateItemTextbox;
        private ButtonImg BackButton;
        private ButtonImg NextButton;

        private IIncomeTableListItem<T> _selectedItem;

        public FormSelectIncomeTableList()
        {
            _log = LogManager.GetLogger(typeof(FormSelectIncomeTableList<T>));
            InitializeComponent();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) =>
            {
                // Back always reports no choice, whatever row is selected.
                InputResult = false;
                SelectedItem = null;
                Close();
            };
            NextButton.Click += (s, e) => Confirm();
            ItemsListView.ItemActivate += (s, e) => Confirm();
        }

        /// <summary>
        /// Shared by the Select button and row activation (double click or Enter on a row). The
        /// dialog closes only when there is no validator or the validator returns null or empty
        /// text.
        /// </summary>
        private void Confirm()
        {
            // Null when no row is selected. The validator receives that null too, and without a
            // validator a null choice is accepted with InputResult true.
            var item = ItemsListView.SelectedItems.Count > 0
                           ? ItemsListView.SelectedItems[0].Tag as IIncomeTableListItem<T>
                           : null;
            if (InputValidator != null)
            {
                try
                {
                    var cancelText = InputValidator(item);
                    if (!string.IsNullOrEmpty(cancelText))
                    {
                        ValidateItemTextbox.Text = cancelText;
                        ValidateItemTextbox.Visible = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A throwing validator keeps the dialog open, the same as a refusal, and shows
                    // the exception message.
                    _log.Error("Ошибка обработки валидатора.", ex);
                    ValidateItemTextbox.Text = "Ошибка обработки валидатора: " + ex.Message;
                    ValidateItemTextbox.Visible = true;
                    return;
                }
            }
            SelectedItem = item;
            InputResult = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.ExtCodeLabel = new System.Windows.Forms.Label();
            this.AssortmentNameLabel = new System.Windows.Forms.Label();
            this.MeasureNameLabel = new System.Windows.Forms.Label();
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.DateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.PriceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.VatColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ValidateItemTextbox = new System.Windows.Forms.TextBox();
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.TitleLabel.Location = new System.Drawing.Point(3, 5);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(634, 26);
            this.TitleLabel.Text = "...";
            // 
            // ExtCodeLabel
            // 
            this.ExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.ExtCodeLabel.Location = new System.Drawing.Point(3, 33);
            this.ExtCodeLabel.Name = "ExtCodeLabel";
            this.ExtCodeLabel.Size = new System.Drawing.Size(150, 22);
            this.ExtCodeLabel.Text = "...";
            // 
            // AssortmentNameLabel
            // 
            this.AssortmentNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentNameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AssortmentNameLabel.Location = new System.Drawing.Point(3, 55);
            this.AssortmentNameLabel.Name = "AssortmentNameLabel";
            this.AssortmentNameLabel.Size = new System.Drawing.Size(634, 40);
            this.AssortmentNameLabel.Text = "...";
            // 
            // MeasureNameLabel
            // 
            this.MeasureNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MeasureNameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MeasureNameLabel.Location = new System.Drawing.Point(487, 33);
            this.MeasureNameLabel.Name = "MeasureNameLabel";
            this.MeasureNameLabel.Size = new System.Drawing.Size(150, 22);
            this.MeasureNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.MeasureNameLabel.Text = "...";
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsListView.Columns.Add(this.DateColumnHeader);
            this.ItemsListView.Columns.Add(this.QtyColumnHeader);
            this.ItemsListView.Columns.Add(this.PriceColumnHeader);
            this.ItemsListView.Columns.Add(this.VatColumnHeader);
            this.ItemsListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HideSelection = false;
            this.ItemsListView.Location = new System.Drawing.Point(3, 98);
            this.ItemsListView.MultiSelect = false;
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(634, 289);
            this.ItemsListView.TabIndex = 0;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            this.DateColumnHeader.Text = "Дата";
            this.DateColumnHeader.Width = 200;
            this.QtyColumnHeader.Text = "Кол-во";
            this.QtyColumnHeader.Width = 140;
            this.PriceColumnHeader.Text = "Цена";
            this.PriceColumnHeader.Width = 140;
            this.VatColumnHeader.Text = "НДС";
            this.VatColumnHeader.Width = 120;
            // 
            // ValidateItemTextbox
            // 
            this.ValidateItemTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateItemTextbox.BackColor = System.Drawing.Color.White;
            this.ValidateItemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValidateItemTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidateItemTextbox.ForeColor = System.Drawing.Color.Red;
            this.ValidateItemTextbox.Location = new System.Drawing.Point(3, 393);
            this.ValidateItemTextbox.Multiline = true;
            this.ValidateItemTextbox.Name = "ValidateItemTextbox";
            this.ValidateItemTextbox.ReadOnly = true;
            this.ValidateItemTextbox.Size = new System.Drawing.Size(634, 40);
            this.ValidateItemTextbox.TabIndex = 3;
            this.ValidateItemTextbox.TabStop = false;
            this.ValidateItemTextbox.Text = "...";
            this.ValidateItemTextbox.Visible = false;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Выбрать";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(527, 439);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 38);
            this.NextButton.TabIndex = 1;
            this.NextButton.TextColorClicked = System.Drawing.Color.White;
            this.NextButton.TextColorDefault = System.Drawing.Color.Black;
            this.NextButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 439);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 38);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // FormSelectIncomeTableList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.ValidateItemTextbox);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.MeasureNameLabel);
            this.Controls.Add(this.AssortmentNameLabel);
            this.Controls.Add(this.ExtCodeLabel);
            this.Controls.Add(this.TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormSelectIncomeTableList";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            ControlHelper.SetFont(TitleLabel, settings.TitleFontSize);
            ControlHelper.SetFont(BackButton, settings.TitleFontSize);
            ControlHelper.SetFont(NextButton, settings.TitleFontSize);
            ControlHelper.SetFont(ExtCodeLabel, settings.RegularFontSize);
            ControlHelper.SetFont(AssortmentNameLabel, settings.RegularFontSize);
            ControlHelper.SetFont(MeasureNameLabel, settings.RegularFontSize);
            ControlHelper.SetFont(ItemsListView, settings.RegularFontSize);
            ControlHelper.SetFont(ValidateItemTextbox, settings.SmallFontSize);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        public void SetSelectedItem(IIncomeTableListItem<T> selectedItem)
        {
            _selectedItem = selectedItem;
        }

        public void ShowView()
        {
            FormParams.Adjust(this);
            ItemsListView.BeginUpdate();
            ItemsListView.Items.Clear();
            // A null ListItems shows an empty list.
            foreach (var listItem in ListItems ?? new IIncomeTableListItem<T>[0])
            {
                // Columns must not be null. The first string becomes the row text and the rest
                // become sub-items. An empty sequence still adds a blank, selectable row.
                var columns = new List<string>(listItem.Columns);
                var item = new ListViewItem(columns.Count > 0 ? columns[0] : string.Empty) { Tag = listItem };
                for (var i = 1; i < columns.Count; i++)
                    item.SubItems.Add(columns[i]);
                ItemsListView.Items.Add(item);
                // Preselection matches by reference, so SetSelectedItem must receive one of the
                // ListItems instances. An equal copy stays unselected.
                if (ReferenceEquals(listItem, _selectedItem))
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
            // The columns share the list's width: date, quantity, price, VAT.
            var width = ItemsListView.ClientSize.Width - 4;
            // The shares sum to 100 and integer division rounds down. For example, a 634 px client
            // area gives 630, split as 214, 138, 151 and 126, one pixel short.
            DateColumnHeader.Width = width * 34 / 100;
            QtyColumnHeader.Width = width * 22 / 100;
            PriceColumnHeader.Width = width * 24 / 100;
            VatColumnHeader.Width = width * 20 / 100;
            ItemsListView.EndUpdate();
            Load += (s, e) => ItemsListView.Focus();
            // Blocks until Confirm or Back closes the form. Read InputResult and SelectedItem
            // after it returns.
            ShowDialog();
        }

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public string ExtCode
        {
            get { return ExtCodeLabel.Text; }
            set { ExtCodeLabel.Text = value; }
        }

        public string AssortmentName
        {
            get { return AssortmentNameLabel.Text; }
            set { AssortmentNameLabel.Text = value; }
        }

        public string MeasureName
        {
            get { return MeasureNameLabel.Text; }
            set { MeasureNameLabel.Text = value; }
        }

        public IEnumerable<IIncomeTableListItem<T>> ListItems { get; set; }

        public Func<IIncomeTableListItem<T>, string> InputValidator { get; set; }

        public IIncomeTableListItem<T> SelectedItem { get; private set; }

        public bool InputResult { get; private set; }
    }
}
