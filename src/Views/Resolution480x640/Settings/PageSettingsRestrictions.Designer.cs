using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    partial class PageSettingsRestrictions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private System.Windows.Forms.ComboBox comboBoxQuantityControlWeight;
        private System.Windows.Forms.Label labelPriceIncomeNoAdd;
        private System.Windows.Forms.ComboBox comboBoxQuantityControlIndividual;
        private System.Windows.Forms.Label label1;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.comboBoxQuantityControlWeight = new System.Windows.Forms.ComboBox();
            this.labelPriceIncomeNoAdd = new System.Windows.Forms.Label();
            this.comboBoxQuantityControlIndividual = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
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
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            // comboBoxQuantityControlWeight
            // 
            this.comboBoxQuantityControlWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxQuantityControlWeight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxQuantityControlWeight.Location = new System.Drawing.Point(18, 68);
            this.comboBoxQuantityControlWeight.Name = "comboBoxQuantityControlWeight";
            this.comboBoxQuantityControlWeight.Size = new System.Drawing.Size(199, 25);
            this.comboBoxQuantityControlWeight.TabIndex = 2;
            // 
            // labelPriceIncomeNoAdd
            // 
            this.labelPriceIncomeNoAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPriceIncomeNoAdd.Location = new System.Drawing.Point(7, 48);
            this.labelPriceIncomeNoAdd.Name = "labelPriceIncomeNoAdd";
            this.labelPriceIncomeNoAdd.Size = new System.Drawing.Size(226, 20);
            this.labelPriceIncomeNoAdd.Text = "Контроль к-ва весового тов.:";
            // 
            // comboBoxQuantityControlIndividual
            // 
            this.comboBoxQuantityControlIndividual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxQuantityControlIndividual.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxQuantityControlIndividual.Location = new System.Drawing.Point(19, 21);
            this.comboBoxQuantityControlIndividual.Name = "comboBoxQuantityControlIndividual";
            this.comboBoxQuantityControlIndividual.Size = new System.Drawing.Size(199, 25);
            this.comboBoxQuantityControlIndividual.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 20);
            this.label1.Text = "Контроль к-ва штучного тов.:";
            // 
            // PageSettingsRestrictions
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.comboBoxQuantityControlWeight);
            this.Controls.Add(this.labelPriceIncomeNoAdd);
            this.Controls.Add(this.comboBoxQuantityControlIndividual);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsRestrictions";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }
    }
}
