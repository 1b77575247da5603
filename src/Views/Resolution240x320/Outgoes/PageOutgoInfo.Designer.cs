namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    using System;
    using System.Windows.Forms;

    using Helpers;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views;
    using Ui.Logic.Views.Outgoes;
    using Domain.Data.Outgoes;

    public class PageOutgoInfo : UserControl, IPageOutgoInfoView, IView
    {
        #region События

        public event EventHandler BackEvent;
        public event EventHandler ConfirmEvent;
        public event EventHandler ChooseContractorEvent;
        public event EventHandler EditEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent;
        public event EventHandler ToInputEvent;
        public event EventHandler ToListEvent;
        #endregion
        #region Методы(public)
    
        public PageOutgoInfo()
        {
            InitializeComponent();
            this.Visible = false;

            this.BindEvents();
            this.SetImages();
        }

        private void BindControls()
        {
            this.DateTimePickerDate.DataBindings.Add(new Binding("Value", this.OutgoBindingSource, "Date", true, DataSourceUpdateMode.OnPropertyChanged));
            this.ContractorTextbox.DataBindings.Add(new Binding("Text", this.OutgoBindingSource, "ContractorName", true, DataSourceUpdateMode.OnPropertyChanged));
            this.NumberTextbox.DataBindings.Add(new Binding("Text", this.OutgoBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));
            this.CommentTextBox.DataBindings.Add(new Binding("Text", this.OutgoBindingSource, "Comment", true, DataSourceUpdateMode.OnPropertyChanged));

            this.IsApprovedLabel.DataBindings.Add(new Binding("Visible", this.OutgoBindingSource, "IsApproved", true, DataSourceUpdateMode.Never));
            this.CommentLabel.DataBindings.Add(new Binding("Text", this.OutgoBindingSource, "Comment", true, DataSourceUpdateMode.Never));

            this.NumberLabel.DataBindings.Add(new Binding("Text", this.OutgoBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            this.BackButton.Click += (s, e) => this.OnBackEvent();
            this.ConfirmButton.Click += (s, e) => this.OnConfirmEvent();
            this.EditButton.Click += (s, e) => this.OnEditEvent();
            this.ContractorButton.Click += (s, e) => this.OnSelectContractorEvent();
            this.ToInputButton.Click += (s, e) => this.OnToInputEvent();
            this.ToListButton.Click += (s, e) => this.OnToListEvent();

            ControlHelper.AttachEditTextEvents(this.NumberButton, this.NumberTextbox, this.NumberTitleLabel,
                                               this.OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(this.CommentButton, this.CommentTextBox, this.CommentTitleLabel,
                                               this.OnTextEditEvent);
        }

        public void ClearView()
        {
            this.UnBindControls();
            this.OutgoBindingSource.DataSource = null;
        }

        private void DisableButton(ButtonImg button)
        {
            button.Enabled = false;
            button.ForeColor = System.Drawing.Color.Gray;
            button.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EnableButton(ButtonImg button)
        {
            button.Enabled = true;
            button.ForeColor = System.Drawing.Color.Black;
            button.Invalidate();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NumberTextbox = new System.Windows.Forms.TextBox();
            this.ContractorTextbox = new System.Windows.Forms.TextBox();
            this.DateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.NumberTitleLabel = new System.Windows.Forms.Label();
            this.ContractorTitleLabel = new System.Windows.Forms.Label();
            this.DateLabel = new System.Windows.Forms.Label();
            this.ToListButton = new ObmeMex.Helpers.ButtonImg();
            this.EditButton = new ObmeMex.Helpers.ButtonImg();
            this.ConfirmButton = new ObmeMex.Helpers.ButtonImg();
            this.ContractorButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.ToInputButton = new ObmeMex.Helpers.ButtonImg();
            this.IsApprovedLabel = new System.Windows.Forms.Label();
            this.NumberButton = new ObmeMex.Helpers.ButtonImg();
            this.OutgoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CommentButton = new ObmeMex.Helpers.ButtonImg();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.CommentTitleLabel = new System.Windows.Forms.Label();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.NumberLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // NumberTextbox
            // 
            this.NumberTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTextbox.Location = new System.Drawing.Point(67, 111);
            this.NumberTextbox.Name = "NumberTextbox";
            this.NumberTextbox.Size = new System.Drawing.Size(137, 26);
            this.NumberTextbox.TabIndex = 3;
            // 
            // ContractorTextbox
            // 
            this.ContractorTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContractorTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ContractorTextbox.Location = new System.Drawing.Point(12, 80);
            this.ContractorTextbox.Name = "ContractorTextbox";
            this.ContractorTextbox.ReadOnly = true;
            this.ContractorTextbox.Size = new System.Drawing.Size(192, 26);
            this.ContractorTextbox.TabIndex = 1;
            // 
            // DateTimePickerDate
            // 
            this.DateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimePickerDate.CustomFormat = "dd.MM.yyyy";
            this.DateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerDate.Location = new System.Drawing.Point(12, 25);
            this.DateTimePickerDate.Name = "DateTimePickerDate";
            this.DateTimePickerDate.Size = new System.Drawing.Size(215, 27);
            this.DateTimePickerDate.TabIndex = 0;
            // 
            // NumberTitleLabel
            // 
            this.NumberTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTitleLabel.Location = new System.Drawing.Point(3, 114);
            this.NumberTitleLabel.Name = "NumberTitleLabel";
            this.NumberTitleLabel.Size = new System.Drawing.Size(62, 20);
            this.NumberTitleLabel.Text = "№:";
            // 
            // ContractorTitleLabel
            // 
            this.ContractorTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContractorTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ContractorTitleLabel.Location = new System.Drawing.Point(12, 57);
            this.ContractorTitleLabel.Name = "ContractorTitleLabel";
            this.ContractorTitleLabel.Size = new System.Drawing.Size(185, 20);
            this.ContractorTitleLabel.Text = "Поставщик:";
            // 
            // DateLabel
            // 
            this.DateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DateLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateLabel.Location = new System.Drawing.Point(12, 2);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(174, 20);
            this.DateLabel.Text = "Дата ввода:";
            // 
            // ToListButton
            // 
            this.ToListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ToListButton.ButtonTextTop = "Список";
            this.ToListButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToListButton.Location = new System.Drawing.Point(127, 199);
            this.ToListButton.Name = "ToListButton";
            this.ToListButton.Size = new System.Drawing.Size(110, 27);
            this.ToListButton.TabIndex = 8;
            this.ToListButton.TextColorClicked = System.Drawing.Color.White;
            this.ToListButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToListButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // EditButton
            // 
            this.EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EditButton.ButtonTextTop = "Изменить";
            this.EditButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.EditButton.Location = new System.Drawing.Point(3, 235);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(110, 27);
            this.EditButton.TabIndex = 9;
            this.EditButton.TextColorClicked = System.Drawing.Color.White;
            this.EditButton.TextColorDefault = System.Drawing.Color.Black;
            this.EditButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ConfirmButton.ButtonTextTop = "Утвердить";
            this.ConfirmButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ConfirmButton.Location = new System.Drawing.Point(3, 199);
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(110, 27);
            this.ConfirmButton.TabIndex = 7;
            this.ConfirmButton.TextColorClicked = System.Drawing.Color.White;
            this.ConfirmButton.TextColorDefault = System.Drawing.Color.Black;
            this.ConfirmButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ContractorButton
            // 
            this.ContractorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ContractorButton.ButtonTextTop = "...";
            this.ContractorButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ContractorButton.Location = new System.Drawing.Point(209, 80);
            this.ContractorButton.Name = "ContractorButton";
            this.ContractorButton.Size = new System.Drawing.Size(27, 27);
            this.ContractorButton.TabIndex = 2;
            this.ContractorButton.TextColorClicked = System.Drawing.Color.White;
            this.ContractorButton.TextColorDefault = System.Drawing.Color.Black;
            this.ContractorButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 271);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 10;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ToInputButton
            // 
            this.ToInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ToInputButton.ButtonTextTop = "К вводу";
            this.ToInputButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToInputButton.Location = new System.Drawing.Point(127, 271);
            this.ToInputButton.Name = "ToInputButton";
            this.ToInputButton.Size = new System.Drawing.Size(110, 27);
            this.ToInputButton.TabIndex = 11;
            this.ToInputButton.TextColorClicked = System.Drawing.Color.White;
            this.ToInputButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToInputButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // IsApprovedLabel
            // 
            this.IsApprovedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IsApprovedLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IsApprovedLabel.ForeColor = System.Drawing.Color.Red;
            this.IsApprovedLabel.Location = new System.Drawing.Point(13, 174);
            this.IsApprovedLabel.Name = "IsApprovedLabel";
            this.IsApprovedLabel.Size = new System.Drawing.Size(214, 20);
            this.IsApprovedLabel.Text = "НАКЛАДНАЯ УТВЕРЖДЕНА";
            this.IsApprovedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NumberButton
            // 
            this.NumberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberButton.ButtonTextTop = "...";
            this.NumberButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NumberButton.Location = new System.Drawing.Point(209, 111);
            this.NumberButton.Name = "NumberButton";
            this.NumberButton.Size = new System.Drawing.Size(27, 27);
            this.NumberButton.TabIndex = 4;
            this.NumberButton.TextColorClicked = System.Drawing.Color.White;
            this.NumberButton.TextColorDefault = System.Drawing.Color.Black;
            this.NumberButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // OutgoBindingSource
            // 
            this.OutgoBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.Outgo);
            // 
            // CommentButton
            // 
            this.CommentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentButton.ButtonTextTop = "...";
            this.CommentButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.CommentButton.Location = new System.Drawing.Point(209, 144);
            this.CommentButton.Name = "CommentButton";
            this.CommentButton.Size = new System.Drawing.Size(26, 26);
            this.CommentButton.TabIndex = 6;
            this.CommentButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // CommentLabel
            // 
            this.CommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentLabel.ForeColor = System.Drawing.Color.Blue;
            this.CommentLabel.Location = new System.Drawing.Point(68, 146);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new System.Drawing.Size(137, 20);
            this.CommentLabel.Text = "Примечание";
            // 
            // CommentTitleLabel
            // 
            this.CommentTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentTitleLabel.Location = new System.Drawing.Point(3, 147);
            this.CommentTitleLabel.Name = "CommentTitleLabel";
            this.CommentTitleLabel.Size = new System.Drawing.Size(62, 20);
            this.CommentTitleLabel.Text = "Прим:";
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentTextBox.Location = new System.Drawing.Point(67, 144);
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(137, 26);
            this.CommentTextBox.TabIndex = 5;
            // 
            // NumberLabel
            // 
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberLabel.ForeColor = System.Drawing.Color.Blue;
            this.NumberLabel.Location = new System.Drawing.Point(68, 114);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(137, 20);
            this.NumberLabel.Text = "12345";
            // 
            // PageOutgoInfo
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.CommentButton);
            this.Controls.Add(this.CommentLabel);
            this.Controls.Add(this.CommentTitleLabel);
            this.Controls.Add(this.NumberButton);
            this.Controls.Add(this.IsApprovedLabel);
            this.Controls.Add(this.ToListButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.ConfirmButton);
            this.Controls.Add(this.ContractorButton);
            this.Controls.Add(this.NumberTextbox);
            this.Controls.Add(this.ContractorTextbox);
            this.Controls.Add(this.DateTimePickerDate);
            this.Controls.Add(this.NumberTitleLabel);
            this.Controls.Add(this.ContractorTitleLabel);
            this.Controls.Add(this.DateLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.ToInputButton);
            this.Controls.Add(this.CommentTextBox);
            this.Name = "PageOutgoInfo";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.OutgoBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            var handler = this.BackEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnConfirmEvent()
        {
            var handler = this.ConfirmEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnEditEvent()
        {
            var handler = this.EditEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnSelectContractorEvent()
        {
            var handler = this.ChooseContractorEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = this.TextEditEvent;

            if (handler != null) handler(this, e);
        }

        private void OnToInputEvent()
        {
            var handler = this.ToInputEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnToListEvent()
        {
            var handler = this.ToListEvent;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region Implementation of IView

        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        #region Реализация перегрузки методов Invoke

        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, Object[] args)
        {
            return base.Invoke(method, args);
        }
        #endregion

        #endregion

        public void SetAllowEdit()
        {
            SetEditable(true);

            this.EnableButton(ContractorButton);
            this.EnableButton(NumberButton);
            this.EnableButton(CommentButton);

            this.DisableButton(ConfirmButton);
            this.DisableButton(ToListButton);
            this.DisableButton(EditButton);
        }

        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            ConfirmButton.Invalidate();
            OutgoBindingSource.ResetBindings(false);
        }

        public void SetBackButtonCaption(string caption)
        {
            BackButton.ButtonTextTop = caption;
            BackButton.Invalidate();
        }

        public void SetDisallowEdit()
        {
            SetEditable(false);

            this.DisableButton(ContractorButton);
            this.DisableButton(NumberButton);
            this.DisableButton(CommentButton);

            this.EnableButton(ConfirmButton);
            this.EnableButton(ToListButton);
            this.EnableButton(EditButton);
        }

        private void SetEditable(bool allowEdit)
        {
            this.DateTimePickerDate.Enabled = allowEdit;
            this.NumberTextbox.Visible = allowEdit;
            this.CommentTextBox.Visible = allowEdit;

            this.NumberLabel.Visible = !allowEdit;
            this.CommentLabel.Visible = !allowEdit;
        }

        public void SetFocus()
        {
            this.ToListButton.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(this.IsApprovedLabel, regularFontSize);
            ControlHelper.SetFont(this.DateLabel, regularFontSize);
            ControlHelper.SetFont(this.DateTimePickerDate, regularFontSize);
            ControlHelper.SetFont(this.ContractorTitleLabel, regularFontSize);
            ControlHelper.SetFont(this.ContractorTextbox, regularFontSize);
            ControlHelper.SetFont(this.NumberTitleLabel, regularFontSize);
            ControlHelper.SetFont(this.NumberLabel, regularFontSize);
            ControlHelper.SetFont(this.NumberTextbox, regularFontSize);
            ControlHelper.SetFont(this.CommentTitleLabel, regularFontSize);
            ControlHelper.SetFont(this.CommentLabel, regularFontSize);
            ControlHelper.SetFont(this.CommentTextBox, regularFontSize);
            
            ControlHelper.SetFont(this.ContractorButton, smallFontSize);
            ControlHelper.SetFont(this.NumberButton, smallFontSize);
            ControlHelper.SetFont(this.CommentButton, smallFontSize);

            ControlHelper.SetFont(this.ConfirmButton, smallFontSize);
            ControlHelper.SetFont(this.ToListButton, smallFontSize); 
            ControlHelper.SetFont(this.EditButton, smallFontSize);
            ControlHelper.SetFont(this.BackButton, smallFontSize);
            ControlHelper.SetFont(this.ToInputButton, smallFontSize);
        }

        private void SetImages()
        {
            ContractorButton.SetBigImages();
            NumberButton.SetBigImages();
            CommentButton.SetBigImages();

            ConfirmButton.SetBigImages();
            ToListButton.SetBigImages();
            EditButton.SetBigImages();
            BackButton.SetBigImages();
            ToInputButton.SetBigImages();
        }

        public void SetOutgo(Outgo outgo)
        {
            if (outgo == null)
            {
                throw new ArgumentNullException("outgo");
            }

            UnBindControls();
            this.OutgoBindingSource.DataSource = outgo;
            BindControls();
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public void SetToInputButtonCaption(string caption)
        {
            ToInputButton.ButtonTextTop = caption;
            ToInputButton.Invalidate();
        }

        private void UnBindControls()
        {
            this.DateTimePickerDate.DataBindings.Clear();
            this.ContractorTextbox.DataBindings.Clear();
            this.NumberTextbox.DataBindings.Clear();
            this.CommentTextBox.DataBindings.Clear();
            this.IsApprovedLabel.DataBindings.Clear();
            this.CommentLabel.DataBindings.Clear();
            this.NumberLabel.DataBindings.Clear();
        }

        #endregion
        #region Поля(private)
        
        private System.ComponentModel.IContainer components = null;
        
        private ButtonImg ContractorButton;

        private BindingSource OutgoBindingSource;
        private TextBox NumberTextbox;
        private TextBox ContractorTextbox;
        private DateTimePicker DateTimePickerDate;
        private Label NumberTitleLabel;
        private Label ContractorTitleLabel;
        private Label DateLabel;
        private ButtonImg BackButton;
        private ButtonImg ToInputButton;
        private ButtonImg ConfirmButton;
        private ButtonImg EditButton;
        private ButtonImg ToListButton;
        private Label IsApprovedLabel;
        private ButtonImg NumberButton;
        private ButtonImg CommentButton;
        private Label CommentLabel;
        private Label CommentTitleLabel;
        private TextBox CommentTextBox;
        private Label NumberLabel;
        #endregion
    }
}
