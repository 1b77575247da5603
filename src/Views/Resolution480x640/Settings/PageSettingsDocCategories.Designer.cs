namespace ObmeMex.Views.Resolution480x640.Settings
{
    partial class PageSettingsDocCategories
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

        #region Component Designer generated code

        private Helpers.ButtonImg InventariazationButton;
        private Helpers.ButtonImg IncomeButton;
        private Helpers.ButtonImg PriceTicketButton;
        private Helpers.ButtonImg OutgoButton;
        private Helpers.ButtonImg BackButton;
        private Helpers.ButtonImg PayCheckButton;
        private Helpers.ButtonImg OrderButton;
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InventariazationButton = new ObmeMex.Helpers.ButtonImg();
            this.IncomeButton = new ObmeMex.Helpers.ButtonImg();
            this.PriceTicketButton = new ObmeMex.Helpers.ButtonImg();
            this.OutgoButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.PayCheckButton = new ObmeMex.Helpers.ButtonImg();
            this.OrderButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // InventariazationButton
            // 
            this.InventariazationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InventariazationButton.ButtonTextBottom = "инвентариз.";
            this.InventariazationButton.ButtonTextTop = "1. Настройки";
            this.InventariazationButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.InventariazationButton.Location = new System.Drawing.Point(3, 3);
            this.InventariazationButton.Name = "InventariazationButton";
            this.InventariazationButton.Size = new System.Drawing.Size(114, 44);
            this.InventariazationButton.TabIndex = 0;
            this.InventariazationButton.TextColorClicked = System.Drawing.Color.White;
            this.InventariazationButton.TextColorDefault = System.Drawing.Color.Black;
            this.InventariazationButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // IncomeButton
            // 
            this.IncomeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeButton.ButtonTextBottom = "приёмки";
            this.IncomeButton.ButtonTextTop = "2. Настройки";
            this.IncomeButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.IncomeButton.Location = new System.Drawing.Point(3, 50);
            this.IncomeButton.Name = "IncomeButton";
            this.IncomeButton.Size = new System.Drawing.Size(114, 44);
            this.IncomeButton.TabIndex = 1;
            this.IncomeButton.TextColorClicked = System.Drawing.Color.White;
            this.IncomeButton.TextColorDefault = System.Drawing.Color.Black;
            this.IncomeButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PriceTicketButton
            // 
            this.PriceTicketButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketButton.ButtonTextBottom = "пров. ценников";
            this.PriceTicketButton.ButtonTextTop = "3. Настройки";
            this.PriceTicketButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.PriceTicketButton.Location = new System.Drawing.Point(3, 97);
            this.PriceTicketButton.Name = "PriceTicketButton";
            this.PriceTicketButton.Size = new System.Drawing.Size(114, 44);
            this.PriceTicketButton.TabIndex = 2;
            this.PriceTicketButton.TextColorClicked = System.Drawing.Color.White;
            this.PriceTicketButton.TextColorDefault = System.Drawing.Color.Black;
            this.PriceTicketButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // OutgoButton
            // 
            this.OutgoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OutgoButton.ButtonTextBottom = "отгрузки";
            this.OutgoButton.ButtonTextTop = "4. Настройки";
            this.OutgoButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.OutgoButton.Location = new System.Drawing.Point(3, 144);
            this.OutgoButton.Name = "OutgoButton";
            this.OutgoButton.Size = new System.Drawing.Size(114, 44);
            this.OutgoButton.TabIndex = 3;
            this.OutgoButton.TextColorClicked = System.Drawing.Color.White;
            this.OutgoButton.TextColorDefault = System.Drawing.Color.Black;
            this.OutgoButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BackButton.ButtonTextTop = "7. Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(38, 253);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(165, 44);
            this.BackButton.TabIndex = 5;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PayCheckButton
            // 
            this.PayCheckButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PayCheckButton.ButtonTextBottom = "QBuster";
            this.PayCheckButton.ButtonTextTop = "5. Настройки";
            this.PayCheckButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.PayCheckButton.Location = new System.Drawing.Point(123, 3);
            this.PayCheckButton.Name = "PayCheckButton";
            this.PayCheckButton.Size = new System.Drawing.Size(114, 44);
            this.PayCheckButton.TabIndex = 6;
            this.PayCheckButton.TextColorClicked = System.Drawing.Color.White;
            this.PayCheckButton.TextColorDefault = System.Drawing.Color.Black;
            this.PayCheckButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // OrderButton
            // 
            this.OrderButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderButton.ButtonTextBottom = "заказа";
            this.OrderButton.ButtonTextTop = "6. Настройки";
            this.OrderButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.OrderButton.Location = new System.Drawing.Point(123, 50);
            this.OrderButton.Name = "OrderButton";
            this.OrderButton.Size = new System.Drawing.Size(114, 44);
            this.OrderButton.TabIndex = 7;
            this.OrderButton.TextColorClicked = System.Drawing.Color.White;
            this.OrderButton.TextColorDefault = System.Drawing.Color.Black;
            this.OrderButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsDocCategories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.OrderButton);
            this.Controls.Add(this.PayCheckButton);
            this.Controls.Add(this.InventariazationButton);
            this.Controls.Add(this.IncomeButton);
            this.Controls.Add(this.PriceTicketButton);
            this.Controls.Add(this.OutgoButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageSettingsDocCategories";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
