namespace ObmeMex.Views.Resolution480x640.Incomes
{
    partial class PageIncomeInfo
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NumberTextbox = new System.Windows.Forms.TextBox();
            this.ContractorTextbox = new System.Windows.Forms.TextBox();
            this.DateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.NumberTitleLabel = new System.Windows.Forms.Label();
            this.ContractorTitleLabel = new System.Windows.Forms.Label();
            this.DateLabel = new System.Windows.Forms.Label();
            this.IsApprovedLabel = new System.Windows.Forms.Label();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.CommentTitleLabel = new System.Windows.Forms.Label();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.NumberLabel = new System.Windows.Forms.Label();
            this.ToSummaryButton = new ObmeMex.Helpers.ButtonImg();
            this.CommentButton = new ObmeMex.Helpers.ButtonImg();
            this.NumberButton = new ObmeMex.Helpers.ButtonImg();
            this.ToListButton = new ObmeMex.Helpers.ButtonImg();
            this.EditButton = new ObmeMex.Helpers.ButtonImg();
            this.ConfirmButton = new ObmeMex.Helpers.ButtonImg();
            this.ContractorButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.ToInputButton = new ObmeMex.Helpers.ButtonImg();
            this.IncomeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).BeginInit();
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
            // IsApprovedLabel
            // 
            this.IsApprovedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IsApprovedLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IsApprovedLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.IsApprovedLabel.Location = new System.Drawing.Point(13, 174);
            this.IsApprovedLabel.Name = "IsApprovedLabel";
            this.IsApprovedLabel.Size = new System.Drawing.Size(214, 20);
            this.IsApprovedLabel.Text = "НАКЛАДНАЯ УТВЕРЖДЕНА";
            this.IsApprovedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // ToSummaryButton
            // 
            this.ToSummaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ToSummaryButton.ButtonTextTop = "Суммы";
            this.ToSummaryButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToSummaryButton.Location = new System.Drawing.Point(127, 235);
            this.ToSummaryButton.Name = "ToSummaryButton";
            this.ToSummaryButton.Size = new System.Drawing.Size(110, 27);
            this.ToSummaryButton.TabIndex = 10;
            this.ToSummaryButton.TextColorClicked = System.Drawing.Color.White;
            this.ToSummaryButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToSummaryButton.TextColorFocused = System.Drawing.Color.Black;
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
            this.BackButton.TabIndex = 11;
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
            this.ToInputButton.TabIndex = 12;
            this.ToInputButton.TextColorClicked = System.Drawing.Color.White;
            this.ToInputButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToInputButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // IncomeBindingSource
            // 
            this.IncomeBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // PageIncomeInfo
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ToSummaryButton);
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
            this.Name = "PageIncomeInfo";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ObmeMex.Helpers.ButtonImg ContractorButton;
        private System.Windows.Forms.TextBox NumberTextbox;
        private System.Windows.Forms.TextBox ContractorTextbox;
        private System.Windows.Forms.DateTimePicker DateTimePickerDate;
        private System.Windows.Forms.Label NumberTitleLabel;
        private System.Windows.Forms.Label ContractorTitleLabel;
        private System.Windows.Forms.Label DateLabel;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg ToInputButton;
        private ObmeMex.Helpers.ButtonImg ConfirmButton;
        private ObmeMex.Helpers.ButtonImg EditButton;
        private ObmeMex.Helpers.ButtonImg ToListButton;
        private System.Windows.Forms.Label IsApprovedLabel;
        private ObmeMex.Helpers.ButtonImg NumberButton;
        private System.Windows.Forms.BindingSource IncomeBindingSource;
        private ObmeMex.Helpers.ButtonImg CommentButton;
        private System.Windows.Forms.Label CommentLabel;
        private System.Windows.Forms.Label CommentTitleLabel;
        private System.Windows.Forms.TextBox CommentTextBox;
        private System.Windows.Forms.Label NumberLabel;
        private ObmeMex.Helpers.ButtonImg ToSummaryButton;
    }
}
