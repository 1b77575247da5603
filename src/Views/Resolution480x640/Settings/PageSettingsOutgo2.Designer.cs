namespace ObmeMex.Views.Resolution480x640.Settings
{
    partial class PageSettingsOutgo2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MaximumQuantityForOutgoTextBox = new System.Windows.Forms.TextBox();
            this.MaximumQuantityForOutgoLabel = new System.Windows.Forms.Label();
            this.OutgoItemsShowModeLabel = new System.Windows.Forms.Label();
            this.OutgoItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.ManualInputBarcodeCheckBox = new System.Windows.Forms.CheckBox();
            this.ManualInputExtCodeCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.OutgoItemNewLineQtyLabel = new System.Windows.Forms.Label();
            this.OutgoItemNewLineQtyComboBox = new System.Windows.Forms.ComboBox();
            this.OutgoesShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.OutgoesShowModeLabel = new System.Windows.Forms.Label();
            this.HeaderFieldLabel = new System.Windows.Forms.Label();
            this.HeaderFieldBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.HeaderFieldDataGrid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderFieldBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // MaximumQuantityForOutgoTextBox
            // 
            this.MaximumQuantityForOutgoTextBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MaximumQuantityForOutgoTextBox.Location = new System.Drawing.Point(13, 39);
            this.MaximumQuantityForOutgoTextBox.Name = "MaximumQuantityForOutgoTextBox";
            this.MaximumQuantityForOutgoTextBox.Size = new System.Drawing.Size(160, 24);
            this.MaximumQuantityForOutgoTextBox.TabIndex = 0;
            // 
            // MaximumQuantityForOutgoLabel
            // 
            this.MaximumQuantityForOutgoLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MaximumQuantityForOutgoLabel.Location = new System.Drawing.Point(3, 0);
            this.MaximumQuantityForOutgoLabel.Name = "MaximumQuantityForOutgoLabel";
            this.MaximumQuantityForOutgoLabel.Size = new System.Drawing.Size(210, 35);
            this.MaximumQuantityForOutgoLabel.Text = "Макс. количество ввода товара в строку расхода:";
            // 
            // OutgoItemsShowModeLabel
            // 
            this.OutgoItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OutgoItemsShowModeLabel.Location = new System.Drawing.Point(3, 132);
            this.OutgoItemsShowModeLabel.Name = "OutgoItemsShowModeLabel";
            this.OutgoItemsShowModeLabel.Size = new System.Drawing.Size(210, 35);
            this.OutgoItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // OutgoItemsShowModeComboBox
            // 
            this.OutgoItemsShowModeComboBox.Location = new System.Drawing.Point(13, 173);
            this.OutgoItemsShowModeComboBox.Name = "OutgoItemsShowModeComboBox";
            this.OutgoItemsShowModeComboBox.Size = new System.Drawing.Size(160, 22);
            this.OutgoItemsShowModeComboBox.TabIndex = 1;
            // 
            // ManualInputBarcodeCheckBox
            // 
            this.ManualInputBarcodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ManualInputBarcodeCheckBox.Location = new System.Drawing.Point(3, 200);
            this.ManualInputBarcodeCheckBox.Name = "ManualInputBarcodeCheckBox";
            this.ManualInputBarcodeCheckBox.Size = new System.Drawing.Size(210, 20);
            this.ManualInputBarcodeCheckBox.TabIndex = 3;
            this.ManualInputBarcodeCheckBox.Text = "Разр. ручн. ввод ШК";
            // 
            // ManualInputExtCodeCheckBox
            // 
            this.ManualInputExtCodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ManualInputExtCodeCheckBox.Location = new System.Drawing.Point(3, 225);
            this.ManualInputExtCodeCheckBox.Name = "ManualInputExtCodeCheckBox";
            this.ManualInputExtCodeCheckBox.Size = new System.Drawing.Size(210, 20);
            this.ManualInputExtCodeCheckBox.TabIndex = 4;
            this.ManualInputExtCodeCheckBox.Text = "Разр. ручн. ввод л. к.";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.OutgoItemNewLineQtyLabel);
            this.panel1.Controls.Add(this.OutgoItemNewLineQtyComboBox);
            this.panel1.Controls.Add(this.OutgoesShowModeComboBox);
            this.panel1.Controls.Add(this.OutgoesShowModeLabel);
            this.panel1.Controls.Add(this.ManualInputBarcodeCheckBox);
            this.panel1.Controls.Add(this.ManualInputExtCodeCheckBox);
            this.panel1.Controls.Add(this.OutgoItemsShowModeComboBox);
            this.panel1.Controls.Add(this.OutgoItemsShowModeLabel);
            this.panel1.Controls.Add(this.MaximumQuantityForOutgoTextBox);
            this.panel1.Controls.Add(this.MaximumQuantityForOutgoLabel);
            this.panel1.Controls.Add(this.HeaderFieldLabel);
            this.panel1.Controls.Add(this.HeaderFieldDataGrid);
            this.panel1.Location = new System.Drawing.Point(1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 261);
            // 
            // OutgoItemNewLineQtyLabel
            // 
            this.OutgoItemNewLineQtyLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OutgoItemNewLineQtyLabel.Location = new System.Drawing.Point(3, 248);
            this.OutgoItemNewLineQtyLabel.Name = "OutgoItemNewLineQtyLabel";
            this.OutgoItemNewLineQtyLabel.Size = new System.Drawing.Size(203, 58);
            this.OutgoItemNewLineQtyLabel.Text = "Что подставлять в количество при добавлении не весового товара:";
            // 
            // OutgoItemNewLineQtyComboBox
            // 
            this.OutgoItemNewLineQtyComboBox.Location = new System.Drawing.Point(13, 309);
            this.OutgoItemNewLineQtyComboBox.Name = "OutgoItemNewLineQtyComboBox";
            this.OutgoItemNewLineQtyComboBox.Size = new System.Drawing.Size(100, 22);
            this.OutgoItemNewLineQtyComboBox.TabIndex = 26;
            // 
            // OutgoesShowModeComboBox
            // 
            this.OutgoesShowModeComboBox.Location = new System.Drawing.Point(13, 104);
            this.OutgoesShowModeComboBox.Name = "OutgoesShowModeComboBox";
            this.OutgoesShowModeComboBox.Size = new System.Drawing.Size(160, 22);
            this.OutgoesShowModeComboBox.TabIndex = 12;
            // 
            // OutgoesShowModeLabel
            // 
            this.OutgoesShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OutgoesShowModeLabel.Location = new System.Drawing.Point(3, 66);
            this.OutgoesShowModeLabel.Name = "OutgoesShowModeLabel";
            this.OutgoesShowModeLabel.Size = new System.Drawing.Size(210, 35);
            this.OutgoesShowModeLabel.Text = "Вид представления списка заголовков документов";
            // 
            // HeaderFieldLabel
            // 
            this.HeaderFieldLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.HeaderFieldLabel.Location = new System.Drawing.Point(3, 334);
            this.HeaderFieldLabel.Name = "HeaderFieldLabel";
            this.HeaderFieldLabel.Size = new System.Drawing.Size(210, 35);
            this.HeaderFieldLabel.Text = "Отображение и сортировка полей названия документа";
            // 
            // HeaderFieldBindingSource
            // 
            this.HeaderFieldBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoHeaderField);
            // 
            // HeaderFieldDataGrid
            // 
            this.HeaderFieldDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.HeaderFieldDataGrid.DataSource = this.HeaderFieldBindingSource;
            this.HeaderFieldDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.HeaderFieldDataGrid.Location = new System.Drawing.Point(3, 374);
            this.HeaderFieldDataGrid.Name = "HeaderFieldDataGrid";
            this.HeaderFieldDataGrid.RowHeadersVisible = false;
            this.HeaderFieldDataGrid.Size = new System.Drawing.Size(210, 202);
            this.HeaderFieldDataGrid.TabIndex = 9;
            this.HeaderFieldDataGrid.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsOutgo2
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsOutgo2";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderFieldBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox MaximumQuantityForOutgoTextBox;
        private System.Windows.Forms.Label MaximumQuantityForOutgoLabel;
        private Helpers.ButtonImg buttonBack;
        private Helpers.ButtonImg buttonSave;
        private System.Windows.Forms.Label OutgoItemsShowModeLabel;
        private System.Windows.Forms.ComboBox OutgoItemsShowModeComboBox;
        private System.Windows.Forms.CheckBox ManualInputBarcodeCheckBox;
        private System.Windows.Forms.CheckBox ManualInputExtCodeCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox OutgoesShowModeComboBox;
        private System.Windows.Forms.Label OutgoesShowModeLabel;
        private System.Windows.Forms.Label OutgoItemNewLineQtyLabel;
        private System.Windows.Forms.ComboBox OutgoItemNewLineQtyComboBox;
        private System.Windows.Forms.Label HeaderFieldLabel;
        private System.Windows.Forms.DataGrid HeaderFieldDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.BindingSource HeaderFieldBindingSource;
    }
}
