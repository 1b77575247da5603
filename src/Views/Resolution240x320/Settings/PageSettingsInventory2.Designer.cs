using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    partial class PageSettingsInventory2
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelPriceInventory;
        private System.Windows.Forms.ComboBox comboBoxPriceInventory;
        private System.Windows.Forms.TextBox textBoxMaximimumQuantityForInventory;
        private System.Windows.Forms.Label label2;
        private ObmeMex.Helpers.ButtonImg buttonBack;
        private ObmeMex.Helpers.ButtonImg buttonSave;
        private System.Windows.Forms.ComboBox InventoryItemsShowModeComboBox;
        private System.Windows.Forms.Label InventoryItemsShowModeLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxManualInputBarcode;
        private System.Windows.Forms.CheckBox checkBoxManualInputExtCode;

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
            this.labelPriceInventory = new System.Windows.Forms.Label();
            this.comboBoxPriceInventory = new System.Windows.Forms.ComboBox();
            this.textBoxMaximimumQuantityForInventory = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.InventoryItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.InventoryItemsShowModeLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxManualInputBarcode = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputExtCode = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPriceInventory
            // 
            this.labelPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPriceInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPriceInventory.Location = new System.Drawing.Point(3, 0);
            this.labelPriceInventory.Name = "labelPriceInventory";
            this.labelPriceInventory.Size = new System.Drawing.Size(221, 20);
            this.labelPriceInventory.Text = "Цена при инвентаризации:";
            // 
            // comboBoxPriceInventory
            // 
            this.comboBoxPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPriceInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxPriceInventory.Location = new System.Drawing.Point(3, 23);
            this.comboBoxPriceInventory.Name = "comboBoxPriceInventory";
            this.comboBoxPriceInventory.Size = new System.Drawing.Size(221, 25);
            this.comboBoxPriceInventory.TabIndex = 3;
            // 
            // textBoxMaximimumQuantityForInventory
            // 
            this.textBoxMaximimumQuantityForInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMaximimumQuantityForInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBoxMaximimumQuantityForInventory.Location = new System.Drawing.Point(127, 93);
            this.textBoxMaximimumQuantityForInventory.Name = "textBoxMaximimumQuantityForInventory";
            this.textBoxMaximimumQuantityForInventory.Size = new System.Drawing.Size(97, 24);
            this.textBoxMaximimumQuantityForInventory.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(221, 35);
            this.label2.Text = "Макс. количество ввода товара в строку инв. описи:";
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 13;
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
            this.buttonSave.TabIndex = 12;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // InventoryItemsShowModeComboBox
            // 
            this.InventoryItemsShowModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryItemsShowModeComboBox.Location = new System.Drawing.Point(3, 161);
            this.InventoryItemsShowModeComboBox.Name = "InventoryItemsShowModeComboBox";
            this.InventoryItemsShowModeComboBox.Size = new System.Drawing.Size(221, 22);
            this.InventoryItemsShowModeComboBox.TabIndex = 26;
            // 
            // InventoryItemsShowModeLabel
            // 
            this.InventoryItemsShowModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.InventoryItemsShowModeLabel.Location = new System.Drawing.Point(3, 120);
            this.InventoryItemsShowModeLabel.Name = "InventoryItemsShowModeLabel";
            this.InventoryItemsShowModeLabel.Size = new System.Drawing.Size(221, 38);
            this.InventoryItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
            this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
            this.panel1.Controls.Add(this.labelPriceInventory);
            this.panel1.Controls.Add(this.InventoryItemsShowModeComboBox);
            this.panel1.Controls.Add(this.comboBoxPriceInventory);
            this.panel1.Controls.Add(this.InventoryItemsShowModeLabel);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBoxMaximimumQuantityForInventory);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 264);
            // 
            // checkBoxManualInputBarcode
            // 
            this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 192);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(221, 20);
            this.checkBoxManualInputBarcode.TabIndex = 13;
            this.checkBoxManualInputBarcode.Text = "Разр. ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 216);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(221, 20);
            this.checkBoxManualInputExtCode.TabIndex = 14;
            this.checkBoxManualInputExtCode.Text = "Разр. ручной ввод л. к.";
            // 
            // PageSettingsInventory2
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsInventory2";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
