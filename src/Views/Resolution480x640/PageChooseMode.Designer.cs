using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution480x640
{
    partial class PageChooseMode
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCheckMobilePrices = new ObmeMex.Helpers.ButtonImg();
            this.buttonTrustedAcceptance = new ObmeMex.Helpers.ButtonImg();
            this.buttonOrder = new ObmeMex.Helpers.ButtonImg();
            this.buttonInventory = new ObmeMex.Helpers.ButtonImg();
            this.buttonIncome = new ObmeMex.Helpers.ButtonImg();
            this.buttonCheckPrices = new ObmeMex.Helpers.ButtonImg();
            this.buttonOutgo = new ObmeMex.Helpers.ButtonImg();
            this.buttonQbuster = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // buttonCheckMobilePrices
            // 
            this.buttonCheckMobilePrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckMobilePrices.ButtonTextTop = "7. Пополнение";
            this.buttonCheckMobilePrices.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonCheckMobilePrices.Location = new System.Drawing.Point(247, 239);
            this.buttonCheckMobilePrices.Name = "buttonCheckMobilePrices";
            this.buttonCheckMobilePrices.Size = new System.Drawing.Size(230, 110);
            this.buttonCheckMobilePrices.TabIndex = 9;
            this.buttonCheckMobilePrices.TextColorClicked = System.Drawing.Color.White;
            this.buttonCheckMobilePrices.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCheckMobilePrices.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonTrustedAcceptance
            // 
            this.buttonTrustedAcceptance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTrustedAcceptance.ButtonTextBottom = "приемка";
            this.buttonTrustedAcceptance.ButtonTextTop = "8. Доверительная";
            this.buttonTrustedAcceptance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonTrustedAcceptance.Location = new System.Drawing.Point(247, 355);
            this.buttonTrustedAcceptance.Name = "buttonTrustedAcceptance";
            this.buttonTrustedAcceptance.Size = new System.Drawing.Size(230, 110);
            this.buttonTrustedAcceptance.TabIndex = 8;
            this.buttonTrustedAcceptance.TextColorClicked = System.Drawing.Color.White;
            this.buttonTrustedAcceptance.TextColorDefault = System.Drawing.Color.Black;
            this.buttonTrustedAcceptance.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonOrder
            // 
            this.buttonOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOrder.ButtonTextTop = "6. Заявки";
            this.buttonOrder.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonOrder.Location = new System.Drawing.Point(247, 123);
            this.buttonOrder.Name = "buttonOrder";
            this.buttonOrder.Size = new System.Drawing.Size(230, 110);
            this.buttonOrder.TabIndex = 7;
            this.buttonOrder.TextColorClicked = System.Drawing.Color.White;
            this.buttonOrder.TextColorDefault = System.Drawing.Color.Black;
            this.buttonOrder.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonInventory
            // 
            this.buttonInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInventory.ButtonTextBottom = "ризация";
            this.buttonInventory.ButtonTextTop = "1. Инвента-";
            this.buttonInventory.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonInventory.Location = new System.Drawing.Point(5, 7);
            this.buttonInventory.Name = "buttonInventory";
            this.buttonInventory.Size = new System.Drawing.Size(230, 110);
            this.buttonInventory.TabIndex = 1;
            this.buttonInventory.TextColorClicked = System.Drawing.Color.White;
            this.buttonInventory.TextColorDefault = System.Drawing.Color.Black;
            this.buttonInventory.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonIncome
            // 
            this.buttonIncome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonIncome.ButtonTextTop = "2. Приёмка";
            this.buttonIncome.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonIncome.Location = new System.Drawing.Point(5, 123);
            this.buttonIncome.Name = "buttonIncome";
            this.buttonIncome.Size = new System.Drawing.Size(230, 110);
            this.buttonIncome.TabIndex = 2;
            this.buttonIncome.TextColorClicked = System.Drawing.Color.White;
            this.buttonIncome.TextColorDefault = System.Drawing.Color.Black;
            this.buttonIncome.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonCheckPrices
            // 
            this.buttonCheckPrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckPrices.ButtonTextBottom = "ценников";
            this.buttonCheckPrices.ButtonTextTop = "3. Проверка";
            this.buttonCheckPrices.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonCheckPrices.Location = new System.Drawing.Point(5, 239);
            this.buttonCheckPrices.Name = "buttonCheckPrices";
            this.buttonCheckPrices.Size = new System.Drawing.Size(230, 110);
            this.buttonCheckPrices.TabIndex = 3;
            this.buttonCheckPrices.TextColorClicked = System.Drawing.Color.White;
            this.buttonCheckPrices.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCheckPrices.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonOutgo
            // 
            this.buttonOutgo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOutgo.ButtonTextTop = "4. Отгрузка";
            this.buttonOutgo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonOutgo.Location = new System.Drawing.Point(5, 355);
            this.buttonOutgo.Name = "buttonOutgo";
            this.buttonOutgo.Size = new System.Drawing.Size(230, 110);
            this.buttonOutgo.TabIndex = 4;
            this.buttonOutgo.TextColorClicked = System.Drawing.Color.White;
            this.buttonOutgo.TextColorDefault = System.Drawing.Color.Black;
            this.buttonOutgo.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonQbuster
            // 
            this.buttonQbuster.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonQbuster.ButtonTextTop = "5. QBuster";
            this.buttonQbuster.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonQbuster.Location = new System.Drawing.Point(246, 7);
            this.buttonQbuster.Name = "buttonQbuster";
            this.buttonQbuster.Size = new System.Drawing.Size(230, 110);
            this.buttonQbuster.TabIndex = 5;
            this.buttonQbuster.TextColorClicked = System.Drawing.Color.White;
            this.buttonQbuster.TextColorDefault = System.Drawing.Color.Black;
            this.buttonQbuster.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.ButtonTextTop = "9. Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(5, 522);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(471, 75);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageChooseMode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.buttonCheckMobilePrices);
            this.Controls.Add(this.buttonTrustedAcceptance);
            this.Controls.Add(this.buttonOrder);
            this.Controls.Add(this.buttonInventory);
            this.Controls.Add(this.buttonIncome);
            this.Controls.Add(this.buttonCheckPrices);
            this.Controls.Add(this.buttonOutgo);
            this.Controls.Add(this.buttonQbuster);
            this.Controls.Add(this.buttonBack);
            this.Name = "PageChooseMode";
            this.Size = new System.Drawing.Size(480, 600);
            this.ResumeLayout(false);

        }

        #endregion

        private ButtonImg buttonBack;
        private ButtonImg buttonInventory;
        private ButtonImg buttonIncome;
        private ButtonImg buttonCheckPrices;
        private ButtonImg buttonOutgo;
        private ButtonImg buttonQbuster;
        private ButtonImg buttonOrder;
        private ButtonImg buttonTrustedAcceptance;
        private ButtonImg buttonCheckMobilePrices;
    }
}
