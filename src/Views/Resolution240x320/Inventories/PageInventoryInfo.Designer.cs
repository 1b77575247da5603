namespace ObmeMex.Views.Resolution240x320.Inventories
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ObmeMex.Domain.Data.Inventories;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views;
    using ObmeMex.Ui.Logic.Views.Inventories;

    public sealed class PageInventoryInfo : UserControl, IPageInventoryInfoView, IView
    {
        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Title1Label;
        private System.Windows.Forms.Label InventoryTitleLabel;
        private System.Windows.Forms.Label Title2Label;
        private System.Windows.Forms.Label Title3Label;
        private System.Windows.Forms.Label InventoryItemCount;
        private System.Windows.Forms.Label Title4Label;
        private System.Windows.Forms.Label Title5Label;
        private System.Windows.Forms.Label Title6Label;
        private System.Windows.Forms.Label Title7Label;
        private System.Windows.Forms.Label IsApprovedLabel;
        private System.Windows.Forms.TextBox NumberTextBox;
        private System.Windows.Forms.TextBox FioTextBox;
        private System.Windows.Forms.TextBox CommentTextBox;
        private System.Windows.Forms.BindingSource InventoryBS;
        private System.Windows.Forms.BindingSource InventorySheetBS;
        private ButtonImg ModeChangeButton;
        private ButtonImg ConfirmButton;
        private ButtonImg EditButton;
        private ButtonImg BackButton;
        private ButtonImg ToListButton;
        private ButtonImg ToInputButton;
        private ButtonImg ShowGroupButton;
        private System.Windows.Forms.Label CommentLabel;
        private System.Windows.Forms.Label FioLabel;
        private System.Windows.Forms.Label NumberLabel;
        private System.Windows.Forms.LinkLabel ModeLabel;
        private System.Windows.Forms.TextBox ModeTextBox;
        private ButtonImg NumberButton;
        private ButtonImg FioButton;
        private ButtonImg CommentButton;
        #endregion

        #region Events
        /// <summary>
        /// Событие OnBack
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// Событие OnApprove
        /// </summary>
        public event EventHandler ApproveEvent;

        /// <summary>
        /// Событие OnList
        /// </summary>
        public event EventHandler ListEvent;

        /// <summary>
        /// Событие OnNext
        /// </summary>
        public event EventHandler NextEvent;

        /// <summary>
        /// Событие OnEdit
        /// </summary>
        public event EventHandler EditEvent;

        /// <summary>
        /// Событие OnShowGroup
        /// </summary>
        public event EventHandler ShowGroupEvent;

        /// <summary>
        /// Событие OnChangeMode
        /// </summary>
        public event EventHandler ChangeModeEvent;

        /// <summary>
        /// Событие OnTextEdit
        /// </summary>
        public event EventHandler<TextEditEventArgs> TextEditEvent;
        #endregion

        #region Methods

        /// <summary>
        /// Конструктор
        /// </summary>
        public PageInventoryInfo()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();

            SetImages();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Title1Label = new System.Windows.Forms.Label();
            this.InventoryTitleLabel = new System.Windows.Forms.Label();
            this.InventorySheetBS = new System.Windows.Forms.BindingSource(this.components);
            this.Title2Label = new System.Windows.Forms.Label();
            this.Title3Label = new System.Windows.Forms.Label();
            this.InventoryItemCount = new System.Windows.Forms.Label();
            this.InventoryBS = new System.Windows.Forms.BindingSource(this.components);
            this.Title4Label = new System.Windows.Forms.Label();
            this.Title5Label = new System.Windows.Forms.Label();
            this.Title6Label = new System.Windows.Forms.Label();
            this.Title7Label = new System.Windows.Forms.Label();
            this.IsApprovedLabel = new System.Windows.Forms.Label();
            this.NumberTextBox = new System.Windows.Forms.TextBox();
            this.FioTextBox = new System.Windows.Forms.TextBox();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.FioLabel = new System.Windows.Forms.Label();
            this.NumberLabel = new System.Windows.Forms.Label();
            this.ModeLabel = new System.Windows.Forms.LinkLabel();
            this.ModeTextBox = new System.Windows.Forms.TextBox();
            this.ShowGroupButton = new ObmeMex.Helpers.ButtonImg();
            this.ToInputButton = new ObmeMex.Helpers.ButtonImg();
            this.ToListButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.EditButton = new ObmeMex.Helpers.ButtonImg();
            this.ConfirmButton = new ObmeMex.Helpers.ButtonImg();
            this.ModeChangeButton = new ObmeMex.Helpers.ButtonImg();
            this.NumberButton = new ObmeMex.Helpers.ButtonImg();
            this.FioButton = new ObmeMex.Helpers.ButtonImg();
            this.CommentButton = new ObmeMex.Helpers.ButtonImg();
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBS)).BeginInit();
            this.SuspendLayout();
            // 
            // Title1Label
            // 
            this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title1Label.Location = new System.Drawing.Point(3, 0);
            this.Title1Label.Name = "Title1Label";
            this.Title1Label.Size = new System.Drawing.Size(174, 20);
            this.Title1Label.Text = "Ведомость";
            // 
            // InventoryTitleLabel
            // 
            this.InventoryTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryTitleLabel.ForeColor = System.Drawing.Color.Blue;
            this.InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
            this.InventoryTitleLabel.Name = "InventoryTitleLabel";
            this.InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
            this.InventoryTitleLabel.Text = "№1234 от 11.11.2013";
            this.InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InventorySheetBS
            // 
            this.InventorySheetBS.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
            // 
            // Title2Label
            // 
            this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title2Label.Location = new System.Drawing.Point(3, 40);
            this.Title2Label.Name = "Title2Label";
            this.Title2Label.Size = new System.Drawing.Size(52, 20);
            this.Title2Label.Text = "Опись";
            // 
            // Title3Label
            // 
            this.Title3Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title3Label.Location = new System.Drawing.Point(120, 40);
            this.Title3Label.Name = "Title3Label";
            this.Title3Label.Size = new System.Drawing.Size(78, 20);
            this.Title3Label.Text = "Позиций:";
            // 
            // InventoryItemCount
            // 
            this.InventoryItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryItemCount.ForeColor = System.Drawing.Color.Blue;
            this.InventoryItemCount.Location = new System.Drawing.Point(193, 40);
            this.InventoryItemCount.Name = "InventoryItemCount";
            this.InventoryItemCount.Size = new System.Drawing.Size(44, 20);
            this.InventoryItemCount.Text = "0";
            // 
            // InventoryBS
            // 
            this.InventoryBS.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
            // 
            // Title4Label
            // 
            this.Title4Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title4Label.Location = new System.Drawing.Point(3, 66);
            this.Title4Label.Name = "Title4Label";
            this.Title4Label.Size = new System.Drawing.Size(62, 20);
            this.Title4Label.Text = "№:";
            // 
            // Title5Label
            // 
            this.Title5Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title5Label.Location = new System.Drawing.Point(3, 93);
            this.Title5Label.Name = "Title5Label";
            this.Title5Label.Size = new System.Drawing.Size(62, 20);
            this.Title5Label.Text = "ФИО:";
            // 
            // Title6Label
            // 
            this.Title6Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title6Label.Location = new System.Drawing.Point(3, 120);
            this.Title6Label.Name = "Title6Label";
            this.Title6Label.Size = new System.Drawing.Size(62, 20);
            this.Title6Label.Text = "Прим:";
            // 
            // Title7Label
            // 
            this.Title7Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title7Label.Location = new System.Drawing.Point(3, 147);
            this.Title7Label.Name = "Title7Label";
            this.Title7Label.Size = new System.Drawing.Size(62, 20);
            this.Title7Label.Text = "Режим:";
            // 
            // IsApprovedLabel
            // 
            this.IsApprovedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IsApprovedLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IsApprovedLabel.ForeColor = System.Drawing.Color.Red;
            this.IsApprovedLabel.Location = new System.Drawing.Point(3, 171);
            this.IsApprovedLabel.Name = "IsApprovedLabel";
            this.IsApprovedLabel.Size = new System.Drawing.Size(232, 23);
            this.IsApprovedLabel.Text = "ОПИСЬ УТВЕРЖДЕНА";
            this.IsApprovedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTextBox.Location = new System.Drawing.Point(67, 63);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(137, 26);
            this.NumberTextBox.TabIndex = 0;
            // 
            // FioTextBox
            // 
            this.FioTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FioTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.FioTextBox.Location = new System.Drawing.Point(67, 90);
            this.FioTextBox.Name = "FioTextBox";
            this.FioTextBox.Size = new System.Drawing.Size(137, 26);
            this.FioTextBox.TabIndex = 2;
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentTextBox.Location = new System.Drawing.Point(67, 117);
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(137, 26);
            this.CommentTextBox.TabIndex = 4;
            // 
            // CommentLabel
            // 
            this.CommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentLabel.ForeColor = System.Drawing.Color.Blue;
            this.CommentLabel.Location = new System.Drawing.Point(69, 120);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new System.Drawing.Size(137, 20);
            this.CommentLabel.Text = "Примечание";
            // 
            // FioLabel
            // 
            this.FioLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FioLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.FioLabel.ForeColor = System.Drawing.Color.Blue;
            this.FioLabel.Location = new System.Drawing.Point(69, 93);
            this.FioLabel.Name = "FioLabel";
            this.FioLabel.Size = new System.Drawing.Size(137, 20);
            this.FioLabel.Text = "ФИО";
            // 
            // NumberLabel
            // 
            this.NumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberLabel.ForeColor = System.Drawing.Color.Blue;
            this.NumberLabel.Location = new System.Drawing.Point(69, 66);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(137, 20);
            this.NumberLabel.Text = "12345";
            // 
            // ModeLabel
            // 
            this.ModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ModeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ModeLabel.Location = new System.Drawing.Point(69, 147);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(137, 20);
            this.ModeLabel.TabIndex = 6;
            this.ModeLabel.Text = "Факт. знач.";
            // 
            // ModeTextBox
            // 
            this.ModeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ModeTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ModeTextBox.Location = new System.Drawing.Point(67, 144);
            this.ModeTextBox.Name = "ModeTextBox";
            this.ModeTextBox.ReadOnly = true;
            this.ModeTextBox.Size = new System.Drawing.Size(137, 26);
            this.ModeTextBox.TabIndex = 3;
            // 
            // ShowGroupButton
            // 
            this.ShowGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowGroupButton.ButtonTextTop = "Группы";
            this.ShowGroupButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ShowGroupButton.Location = new System.Drawing.Point(127, 238);
            this.ShowGroupButton.Name = "ShowGroupButton";
            this.ShowGroupButton.Size = new System.Drawing.Size(110, 27);
            this.ShowGroupButton.TabIndex = 11;
            this.ShowGroupButton.TextColorDefault = System.Drawing.Color.Empty;
            this.ShowGroupButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // ToInputButton
            // 
            this.ToInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ToInputButton.ButtonTextTop = "К вводу";
            this.ToInputButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToInputButton.Location = new System.Drawing.Point(127, 270);
            this.ToInputButton.Name = "ToInputButton";
            this.ToInputButton.Size = new System.Drawing.Size(110, 27);
            this.ToInputButton.TabIndex = 13;
            this.ToInputButton.TextColorDefault = System.Drawing.Color.Empty;
            this.ToInputButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // ToListButton
            // 
            this.ToListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ToListButton.ButtonTextTop = "К списку";
            this.ToListButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToListButton.Location = new System.Drawing.Point(127, 206);
            this.ToListButton.Name = "ToListButton";
            this.ToListButton.Size = new System.Drawing.Size(110, 27);
            this.ToListButton.TabIndex = 9;
            this.ToListButton.TextColorDefault = System.Drawing.Color.Empty;
            this.ToListButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 12;
            this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
            this.BackButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // EditButton
            // 
            this.EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EditButton.ButtonTextTop = "Изменить";
            this.EditButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.EditButton.Location = new System.Drawing.Point(3, 238);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(110, 27);
            this.EditButton.TabIndex = 10;
            this.EditButton.TextColorDefault = System.Drawing.Color.Empty;
            this.EditButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ConfirmButton.ButtonTextTop = "Утвердить";
            this.ConfirmButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ConfirmButton.Location = new System.Drawing.Point(3, 206);
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(110, 27);
            this.ConfirmButton.TabIndex = 8;
            this.ConfirmButton.TextColorDefault = System.Drawing.Color.Empty;
            this.ConfirmButton.TextColorDisabled = System.Drawing.Color.LightGray;
            // 
            // ModeChangeButton
            // 
            this.ModeChangeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ModeChangeButton.ButtonTextTop = "...";
            this.ModeChangeButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ModeChangeButton.Location = new System.Drawing.Point(209, 144);
            this.ModeChangeButton.Name = "ModeChangeButton";
            this.ModeChangeButton.Size = new System.Drawing.Size(26, 26);
            this.ModeChangeButton.TabIndex = 7;
            this.ModeChangeButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // NumberButton
            // 
            this.NumberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberButton.ButtonTextTop = "...";
            this.NumberButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NumberButton.Location = new System.Drawing.Point(209, 63);
            this.NumberButton.Name = "NumberButton";
            this.NumberButton.Size = new System.Drawing.Size(26, 26);
            this.NumberButton.TabIndex = 1;
            this.NumberButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // FioButton
            // 
            this.FioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FioButton.ButtonTextTop = "...";
            this.FioButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FioButton.Location = new System.Drawing.Point(209, 90);
            this.FioButton.Name = "FioButton";
            this.FioButton.Size = new System.Drawing.Size(26, 26);
            this.FioButton.TabIndex = 3;
            this.FioButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // CommentButton
            // 
            this.CommentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentButton.ButtonTextTop = "...";
            this.CommentButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.CommentButton.Location = new System.Drawing.Point(209, 117);
            this.CommentButton.Name = "CommentButton";
            this.CommentButton.Size = new System.Drawing.Size(26, 26);
            this.CommentButton.TabIndex = 5;
            this.CommentButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // PageInventoryInfo
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.CommentButton);
            this.Controls.Add(this.FioButton);
            this.Controls.Add(this.NumberButton);
            this.Controls.Add(this.ModeLabel);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.FioLabel);
            this.Controls.Add(this.CommentLabel);
            this.Controls.Add(this.ShowGroupButton);
            this.Controls.Add(this.ToInputButton);
            this.Controls.Add(this.ToListButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.ConfirmButton);
            this.Controls.Add(this.ModeChangeButton);
            this.Controls.Add(this.CommentTextBox);
            this.Controls.Add(this.FioTextBox);
            this.Controls.Add(this.NumberTextBox);
            this.Controls.Add(this.IsApprovedLabel);
            this.Controls.Add(this.Title7Label);
            this.Controls.Add(this.Title6Label);
            this.Controls.Add(this.Title5Label);
            this.Controls.Add(this.Title4Label);
            this.Controls.Add(this.InventoryItemCount);
            this.Controls.Add(this.Title3Label);
            this.Controls.Add(this.Title2Label);
            this.Controls.Add(this.InventoryTitleLabel);
            this.Controls.Add(this.Title1Label);
            this.Controls.Add(this.ModeTextBox);
            this.Name = "PageInventoryInfo";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBS)).EndInit();
            this.ResumeLayout(false);
        }

        private void UnBindControls()
        {
            InventoryTitleLabel.DataBindings.Clear();
            InventoryItemCount.DataBindings.Clear();
            IsApprovedLabel.DataBindings.Clear();

            NumberTextBox.DataBindings.Clear();
            FioTextBox.DataBindings.Clear();
            FioLabel.DataBindings.Clear();
            CommentTextBox.DataBindings.Clear();
            CommentLabel.DataBindings.Clear();
            NumberLabel.DataBindings.Clear();

            ModeLabel.DataBindings.Clear();
            ModeTextBox.DataBindings.Clear();
        }

        private void BindControls()
        {
            InventoryTitleLabel.DataBindings.Add("Text", InventorySheetBS, "Name", true, DataSourceUpdateMode.Never);
            InventoryItemCount.DataBindings.Add("Text", InventoryBS, "ItemsCount", true, DataSourceUpdateMode.Never);
            IsApprovedLabel.DataBindings.Add("Visible", InventoryBS, "IsApproved", true, DataSourceUpdateMode.Never);

            NumberTextBox.DataBindings.Add("Text", InventoryBS, "Number", true, DataSourceUpdateMode.OnPropertyChanged);
            FioTextBox.DataBindings.Add("Text", InventoryBS, "Fio", true, DataSourceUpdateMode.OnPropertyChanged);
            FioLabel.DataBindings.Add("Text", InventoryBS, "Fio", true, DataSourceUpdateMode.Never);
            CommentTextBox.DataBindings.Add("Text", InventoryBS, "Comment", true, DataSourceUpdateMode.OnPropertyChanged);
            CommentLabel.DataBindings.Add("Text", InventoryBS, "Comment", true, DataSourceUpdateMode.Never);
            NumberLabel.DataBindings.Add("Text", InventoryBS, "Number", true, DataSourceUpdateMode.Never);

            ModeLabel.DataBindings.Add("Text", InventoryBS, "ModeString", true, DataSourceUpdateMode.Never);
            ModeTextBox.DataBindings.Add("Text", InventoryBS, "ModeString", true, DataSourceUpdateMode.Never);
        }

        private void EnableButton(ButtonImg button)
        {
            button.Enabled = true;
            button.ForeColor = System.Drawing.Color.Black;
            button.Invalidate();
        }

        private void DisableButton(ButtonImg button)
        {
            button.Enabled = false;
            button.ForeColor = System.Drawing.Color.Gray;
            button.Invalidate();
        }

        private void BindEvents()
        {
            ConfirmButton.Click += (s, e) => OnApproveEvent();
            BackButton.Click += (s, e) => OnBackEvent();
            ModeChangeButton.Click += (s, e) => OnChangeModeEvent();
            EditButton.Click += (s, e) => OnEditEvent();
            ToInputButton.Click += (s, e) => OnNextEvent();
            ShowGroupButton.Click += (s, e) => OnShowGroupEvent();
            ToListButton.Click += (s, e) => OnListEvent();

            ControlHelper.AttachEditTextEvents(NumberButton, NumberTextBox, Title4Label, OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(FioButton, FioTextBox, Title5Label, OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(CommentButton, CommentTextBox, Title6Label, OnTextEditEvent);
        }

        private Font GetInventoryItemCountFont(Inventory inventory)
        {
            // Если менее 10000 позиций - используем нормальный шрифт
            if (inventory.InventoryItems.Count < 10000)
                return new Font(InventoryItemCount.Font.Name, Title3Label.Font.Size, InventoryItemCount.Font.Style);

            // Иначе - уменьшим его
            return new Font(InventoryItemCount.Font.Name, Math.Max(Title3Label.Font.Size - 2, 4), InventoryItemCount.Font.Style);
        }

        private void SetImages()
        {
            NumberButton.SetBigImages();
            FioButton.SetBigImages();
            CommentButton.SetBigImages();
            ModeChangeButton.SetBigImages();

            ConfirmButton.SetBigImages();
            ToListButton.SetBigImages();
            EditButton.SetBigImages();
            ShowGroupButton.SetBigImages();
            BackButton.SetBigImages();
            ToInputButton.SetBigImages();
        }
        #endregion

        #region Virtual methods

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
        #endregion

        #region IInventoryInfoView interface properties
        public void ClearView()
        {
            UnBindControls();
            InventorySheetBS.DataSource = null;
            InventoryBS.DataSource = null;
        }

        public void SetInventory(InventorySheet inventorySheet, Inventory inventory)
        {
            if (inventorySheet == null)
                throw new ArgumentNullException("inventorySheet");

            if (inventory == null)
                throw new ArgumentNullException("inventory");

            UnBindControls();
            InventorySheetBS.DataSource = inventorySheet;
            InventoryBS.DataSource = inventory;
            InventoryItemCount.Font = GetInventoryItemCountFont(inventory);
            BindControls();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(IsApprovedLabel, titleFontSize);
            ControlHelper.SetFont(Title1Label, regularFontSize);
            ControlHelper.SetFont(InventoryTitleLabel, regularFontSize);
            ControlHelper.SetFont(Title2Label, regularFontSize);
            ControlHelper.SetFont(Title3Label, regularFontSize);
            ControlHelper.SetFont(InventoryItemCount, regularFontSize);
            ControlHelper.SetFont(Title4Label, regularFontSize);

            ControlHelper.SetFont(NumberLabel, regularFontSize);
            ControlHelper.SetFont(NumberTextBox, regularFontSize);
            ControlHelper.SetFont(Title5Label, regularFontSize);
            ControlHelper.SetFont(FioLabel, regularFontSize);
            ControlHelper.SetFont(FioTextBox, regularFontSize);
            ControlHelper.SetFont(Title6Label, regularFontSize);
            ControlHelper.SetFont(CommentLabel, regularFontSize);
            ControlHelper.SetFont(CommentTextBox, regularFontSize);
            ControlHelper.SetFont(Title7Label, regularFontSize);
            ControlHelper.SetFont(ModeLabel, regularFontSize);
            ControlHelper.SetFont(ModeTextBox, regularFontSize);

            ControlHelper.SetFont(ToInputButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(ShowGroupButton, smallFontSize);
            ControlHelper.SetFont(EditButton, smallFontSize);
            ControlHelper.SetFont(ToListButton, smallFontSize);
            ControlHelper.SetFont(ConfirmButton, smallFontSize);

            ControlHelper.SetFont(ModeChangeButton, smallFontSize);
            ControlHelper.SetFont(CommentButton, smallFontSize);
            ControlHelper.SetFont(FioButton, smallFontSize);
            ControlHelper.SetFont(NumberButton, smallFontSize);
        }

        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            ConfirmButton.Invalidate();
        }

        public void SetBackButtonCaption(string caption)
        {
            BackButton.ButtonTextTop = caption;
            BackButton.Invalidate();
        }

        public void SetToInputButtonCaption(string caption)
        {
            ToInputButton.ButtonTextTop = caption;
            ToInputButton.Invalidate();
        }

        public void SetAllowEdit()
        {
            NumberTextBox.Visible = true;
            NumberLabel.Visible = false;
            NumberButton.Visible = true;

            FioTextBox.Visible = true;
            FioLabel.Visible = false;
            FioButton.Visible = true;

            CommentTextBox.Visible = true;
            CommentLabel.Visible = false;
            CommentButton.Visible = true;

            ModeTextBox.Visible = true;
            ModeLabel.Visible = false;

            // Блокируем кнопки утвердить, изменить, к списку и группы
            DisableButton(ConfirmButton);
            DisableButton(EditButton);
            DisableButton(ToListButton);
            DisableButton(ShowGroupButton);
        }

        public void SetDisallowEdit()
        {
            NumberTextBox.Visible = false;
            NumberLabel.Visible = true;
            NumberButton.Visible = false;

            FioTextBox.Visible = false;
            FioLabel.Visible = true;
            FioButton.Visible = false;

            CommentTextBox.Visible = false;
            CommentLabel.Visible = true;
            CommentButton.Visible = false;

            ModeTextBox.Visible = false;
            ModeLabel.Visible = true;

            // Разблокируем кнопки утвердить, изменить, к списку и группы
            EnableButton(ConfirmButton);
            EnableButton(EditButton);
            EnableButton(ToListButton);
            EnableButton(ShowGroupButton);
        }

        public void SetAllowGroups()
        {
            ShowGroupButton.Visible = true;
        }

        public void SetDisallowGroups()
        {
            ShowGroupButton.Visible = false;
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public void SetFocus()
        {
            if (ToListButton.Enabled)
                ToListButton.Focus();
            else
                ToInputButton.Focus();
        }
        #endregion

        #region Events
        private void OnApproveEvent()
        {
            var localEvent = ApproveEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            var localEvent = BackEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnChangeModeEvent()
        {
            var localEvent = ChangeModeEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnEditEvent()
        {
            var localEvent = EditEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnListEvent()
        {
            var localEvent = ListEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var localEvent = NextEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnShowGroupEvent()
        {
            var localEvent = ShowGroupEvent;
            if (localEvent != null) localEvent.Invoke(this, EventArgs.Empty);
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var localEvent = TextEditEvent;
            if (localEvent != null) localEvent.Invoke(this, e);
        }
        #endregion
    }
}
