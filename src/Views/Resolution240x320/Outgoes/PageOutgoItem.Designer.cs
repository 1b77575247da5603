namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    partial class PageOutgoItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BarcodeTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.QtyTextbox = new System.Windows.Forms.TextBox();
            this.MultiplierTextbox = new System.Windows.Forms.TextBox();
            this.MultipliedQuantityTextbox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.AssortmentNameTextbox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.AssortmentExtCodeLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.TotalQuantityLabel = new System.Windows.Forms.Label();
            this.ChangeQuantityModeButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SaveButton = new ObmeMex.Helpers.ButtonImg();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.displayNamePanel = new System.Windows.Forms.Panel();
            this.name3Rb = new System.Windows.Forms.RadioButton();
            this.name2Rb = new System.Windows.Forms.RadioButton();
            this.nameRb = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(59, 7);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(174, 29);
            this.BarcodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "ШК:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 20);
            this.label2.Text = "Введите количество:";
            // 
            // QtyTextbox
            // 
            this.QtyTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.QtyTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QtyTextbox.Location = new System.Drawing.Point(8, 64);
            this.QtyTextbox.Name = "QtyTextbox";
            this.QtyTextbox.Size = new System.Drawing.Size(52, 26);
            this.QtyTextbox.TabIndex = 1;
            // 
            // MultiplierTextbox
            // 
            this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultiplierTextbox.Location = new System.Drawing.Point(80, 64);
            this.MultiplierTextbox.Name = "MultiplierTextbox";
            this.MultiplierTextbox.ReadOnly = true;
            this.MultiplierTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultiplierTextbox.TabIndex = 4;
            // 
            // MultipliedQuantityTextbox
            // 
            this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(152, 64);
            this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            this.MultipliedQuantityTextbox.ReadOnly = true;
            this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultipliedQuantityTextbox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(62, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 20);
            this.label3.Text = "*";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(133, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 20);
            this.label4.Text = "=";
            // 
            // AssortmentNameTextbox
            // 
            this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AssortmentNameTextbox.Location = new System.Drawing.Point(7, 148);
            this.AssortmentNameTextbox.Multiline = true;
            this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            this.AssortmentNameTextbox.ReadOnly = true;
            this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AssortmentNameTextbox.Size = new System.Drawing.Size(194, 65);
            this.AssortmentNameTextbox.TabIndex = 7;
            this.AssortmentNameTextbox.TabStop = false;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(8, 218);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 20);
            this.label8.Text = "Код:";
            // 
            // AssortmentExtCodeLabel
            // 
            this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(65, 218);
            this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(168, 20);
            this.AssortmentExtCodeLabel.Text = "...";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(8, 242);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(98, 20);
            this.label10.Text = "Количество:";
            // 
            // TotalQuantityLabel
            // 
            this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalQuantityLabel.Location = new System.Drawing.Point(112, 242);
            this.TotalQuantityLabel.Name = "TotalQuantityLabel";
            this.TotalQuantityLabel.Size = new System.Drawing.Size(118, 20);
            this.TotalQuantityLabel.Text = "...";
            // 
            // ChangeQuantityModeButton
            // 
            this.ChangeQuantityModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeQuantityModeButton.ButtonTextTop = "...";
            this.ChangeQuantityModeButton.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ChangeQuantityModeButton.Location = new System.Drawing.Point(210, 63);
            this.ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            this.ChangeQuantityModeButton.Size = new System.Drawing.Size(27, 27);
            this.ChangeQuantityModeButton.TabIndex = 6;
            this.ChangeQuantityModeButton.TextColorClicked = System.Drawing.Color.White;
            this.ChangeQuantityModeButton.TextColorDefault = System.Drawing.Color.Black;
            this.ChangeQuantityModeButton.TextColorFocused = System.Drawing.Color.Black;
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
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.ButtonTextTop = "Сохранить";
            this.SaveButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SaveButton.Location = new System.Drawing.Point(127, 270);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(110, 27);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.TextColorClicked = System.Drawing.Color.White;
            this.SaveButton.TextColorDefault = System.Drawing.Color.Black;
            this.SaveButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoItem);
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Location = new System.Drawing.Point(202, 148);
            this.displayNamePanel.Name = "displayNamePanel";
            this.displayNamePanel.Size = new System.Drawing.Size(40, 65);
            // 
            // name3Rb
            // 
            this.name3Rb.Location = new System.Drawing.Point(0, 42);
            this.name3Rb.Name = "name3Rb";
            this.name3Rb.Size = new System.Drawing.Size(46, 20);
            this.name3Rb.TabIndex = 2;
            this.name3Rb.TabStop = false;
            this.name3Rb.Text = "Ц2";
            // 
            // name2Rb
            // 
            this.name2Rb.Location = new System.Drawing.Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new System.Drawing.Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц1";
            // 
            // nameRb
            // 
            this.nameRb.Checked = true;
            this.nameRb.Location = new System.Drawing.Point(0, 0);
            this.nameRb.Name = "nameRb";
            this.nameRb.Size = new System.Drawing.Size(46, 20);
            this.nameRb.TabIndex = 0;
            this.nameRb.TabStop = false;
            this.nameRb.Text = "Н";
            // 
            // PageOutgoItem
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.ChangeQuantityModeButton);
            this.Controls.Add(this.TotalQuantityLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.AssortmentExtCodeLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.AssortmentNameTextbox);
            this.Controls.Add(this.MultipliedQuantityTextbox);
            this.Controls.Add(this.MultiplierTextbox);
            this.Controls.Add(this.QtyTextbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Name = "PageOutgoItem";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg SaveButton;
        private System.Windows.Forms.TextBox BarcodeTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox QtyTextbox;
        private System.Windows.Forms.TextBox MultiplierTextbox;
        private System.Windows.Forms.TextBox MultipliedQuantityTextbox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox AssortmentNameTextbox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label AssortmentExtCodeLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label TotalQuantityLabel;
        private ObmeMex.Helpers.ButtonImg ChangeQuantityModeButton;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.Panel displayNamePanel;
        private System.Windows.Forms.RadioButton name3Rb;
        private System.Windows.Forms.RadioButton name2Rb;
        private System.Windows.Forms.RadioButton nameRb;
    }
}
