namespace ObmeMex.Views.Resolution240x320.Settings
{
    public partial class PageSettingsScanners
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Helpers.ButtonImg BackButton;
        private Helpers.ButtonImg SaveButton;
        private System.Windows.Forms.Label ScannerLabel;
        private System.Windows.Forms.Label TimeoutLabel;
        private System.Windows.Forms.ComboBox DriverTypeComboBox;
        private System.Windows.Forms.ComboBox TimeoutComboBox;
        private System.Windows.Forms.BindingSource DriverTypeBindingSource;
        private System.Windows.Forms.BindingSource TimeoutBindingSource;
        private System.Windows.Forms.CheckBox UseScannerCheckBox;
        private System.Windows.Forms.TextBox NoteTextBox;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SaveButton = new ObmeMex.Helpers.ButtonImg();
            this.ScannerLabel = new System.Windows.Forms.Label();
            this.TimeoutLabel = new System.Windows.Forms.Label();
            this.DriverTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DriverTypeComboBox = new System.Windows.Forms.ComboBox();
            this.TimeoutBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TimeoutComboBox = new System.Windows.Forms.ComboBox();
            this.UseScannerCheckBox = new System.Windows.Forms.CheckBox();
            this.NoteTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.DriverTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // BackButton
            // 
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 3;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.ButtonTextTop = "Сохранить";
            this.SaveButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SaveButton.Location = new System.Drawing.Point(127, 270);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(110, 27);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.TextColorClicked = System.Drawing.Color.White;
            this.SaveButton.TextColorDefault = System.Drawing.Color.Black;
            this.SaveButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ScannerLabel
            // 
            this.ScannerLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ScannerLabel.Location = new System.Drawing.Point(3, 26);
            this.ScannerLabel.Name = "ScannerLabel";
            this.ScannerLabel.Size = new System.Drawing.Size(231, 20);
            this.ScannerLabel.Text = "Тип драйвера сканнера";
            // 
            // TimeoutLabel
            // 
            this.TimeoutLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TimeoutLabel.Location = new System.Drawing.Point(3, 74);
            this.TimeoutLabel.Name = "TimeoutLabel";
            this.TimeoutLabel.Size = new System.Drawing.Size(231, 20);
            this.TimeoutLabel.Text = "Таймаут";
            // 
            // DriverTypeBindingSource
            // 
            this.DriverTypeBindingSource.AllowNew = false;
            this.DriverTypeBindingSource.DataSource = typeof(ObmeMex.Domain.Data.ScannerDefinition);
            // 
            // DriverTypeComboBox
            // 
            this.DriverTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DriverTypeComboBox.DataSource = this.DriverTypeBindingSource;
            this.DriverTypeComboBox.DisplayMember = "Name";
            this.DriverTypeComboBox.Location = new System.Drawing.Point(6, 49);
            this.DriverTypeComboBox.Name = "DriverTypeComboBox";
            this.DriverTypeComboBox.Size = new System.Drawing.Size(228, 22);
            this.DriverTypeComboBox.TabIndex = 1;
            // 
            // TimeoutBindingSource
            // 
            this.TimeoutBindingSource.AllowNew = false;
            this.TimeoutBindingSource.DataSource = typeof(ObmeMex.Domain.Data.TimeoutDefinition);
            // 
            // TimeoutComboBox
            // 
            this.TimeoutComboBox.DataSource = this.TimeoutBindingSource;
            this.TimeoutComboBox.DisplayMember = "Name";
            this.TimeoutComboBox.Location = new System.Drawing.Point(6, 97);
            this.TimeoutComboBox.Name = "TimeoutComboBox";
            this.TimeoutComboBox.Size = new System.Drawing.Size(107, 22);
            this.TimeoutComboBox.TabIndex = 2;
            // 
            // UseScannerCheckBox
            // 
            this.UseScannerCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.UseScannerCheckBox.Location = new System.Drawing.Point(6, 3);
            this.UseScannerCheckBox.Name = "UseScannerCheckBox";
            this.UseScannerCheckBox.Size = new System.Drawing.Size(228, 20);
            this.UseScannerCheckBox.TabIndex = 0;
            this.UseScannerCheckBox.Text = "Использовать сканнер";
            // 
            // NoteTextBox
            // 
            this.NoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NoteTextBox.BackColor = System.Drawing.Color.White;
            this.NoteTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoteTextBox.Location = new System.Drawing.Point(6, 125);
            this.NoteTextBox.Multiline = true;
            this.NoteTextBox.Name = "NoteTextBox";
            this.NoteTextBox.ReadOnly = true;
            this.NoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NoteTextBox.Size = new System.Drawing.Size(228, 139);
            this.NoteTextBox.TabIndex = 5;
            this.NoteTextBox.Text = "..";
            // 
            // PageSettingsScanners
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NoteTextBox);
            this.Controls.Add(this.UseScannerCheckBox);
            this.Controls.Add(this.TimeoutComboBox);
            this.Controls.Add(this.DriverTypeComboBox);
            this.Controls.Add(this.TimeoutLabel);
            this.Controls.Add(this.ScannerLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SaveButton);
            this.Name = "PageSettingsScanners";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.DriverTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
