/*
 * A WinForms user control that implements the inventory settings view. Its properties read and
 * write the child controls directly. The list setters bind DropDownListElement collections to the
 * two combo boxes, and clicks on Save and Back are raised as SaveEvent and BackEvent. The
 * constructor builds the controls, hides the page and wires the buttons, so the page is shown
 * through IView. Bind the combo box lists before setting the selection properties, because a
 * selection is resolved against the items already bound.
 */
namespace ObmeMex.Views.Resolution480x640.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Helpers;
    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views.Settings;

    public class PageSettingsInventory2 : UserControl, IPageSettingsInventoryView, IView
    {
        /// <summary>
        /// Holds the copy made by SetDefaultQtyModes. It is bound to no control, and DefaultQtyMode
        /// reads only its first element.
        /// </summary>
        private IList<DropDownListElement> _defaultQtyMode;

        // Требуется конструктором.
        private System.ComponentModel.IContainer components;

        private Label labelPriceInventory;
        private ComboBox comboBoxPriceInventory;
        private TextBox textBoxMaximimumQuantityForInventory;
        private Label label2;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private ComboBox InventoryItemsShowModeComboBox;
        private Label InventoryItemsShowModeLabel;
        private Panel panel1;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        
        public bool AllowManualInputBarcode
        {
            get { return checkBoxManualInputBarcode.Checked; }
            set { checkBoxManualInputBarcode.Checked = value; } 
        }

        public bool AllowManualInputExtCode
        {
            get { return checkBoxManualInputExtCode.Checked; }
            set { checkBoxManualInputExtCode.Checked = value; }

        }

        public DropDownListElement DefaultQtyMode
        {
            get
            {
                // Returns null when SetDefaultQtyModes was never called or was given an empty
                // sequence. Otherwise it returns the first element supplied.
                if (_defaultQtyMode == null) return null;
                if (_defaultQtyMode.Count <= 0) return null;
                return _defaultQtyMode[0];
            }

            set
            {
            }
        }

        public DropDownListElement InventoryItemsShowMode
        {
            // Yields null when nothing is selected or when the selected item is not a
            // DropDownListElement.
            get { return InventoryItemsShowModeComboBox.SelectedItem as DropDownListElement; }

            set
            {
                // Selection uses IndexOf on the bound items, so value must be an item from the
                // list given to SetInventoryItemsShowMode, or equal to one. An unmatched value
                // gives -1, which clears the selection.
                if (value == null) InventoryItemsShowModeComboBox.SelectedIndex = -1;
                else InventoryItemsShowModeComboBox.SelectedIndex = InventoryItemsShowModeComboBox.Items.IndexOf(value);
            }
        }

        public string MaximumQuantityForInventory
        {
            // Raw text, not validated or parsed here.
            get { return textBoxMaximimumQuantityForInventory.Text; }
            set { textBoxMaximimumQuantityForInventory.Text = value; }
        }

        public int PriceDisplayModeInventorySelected 
        { 
            get
            {
                // Returns -1 when nothing is selected. Otherwise SelectedValue is the element's Id
                // through ValueMember, unboxed as int, so the bound Ids must be int.
                if (comboBoxPriceInventory.SelectedIndex < 0) return -1;
                return (int)comboBoxPriceInventory.SelectedValue;
            }
            set
            {
                // Selects the item whose Id equals value. This only works after
                // SetPriceDisplayModeInventoryElements has bound the list.
                comboBoxPriceInventory.SelectedValue = value;
            } 
        }
        
        public PageSettingsInventory2()
        {
            InitializeComponent();

            // The page starts hidden and appears through IView.Show.
            Visible = false;
            BindEvents();
            SetImages();
        }


        /// <summary>
        /// Clicks are routed through OnSaveEvent and OnBackEvent, so subscribers receive this
        /// control as the sender.
        /// </summary>
        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        public void ClearView()
        {
        }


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

        #region Компонентный код

        /// <summary>
        /// Требуемый метод для поддержки конструктора— не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            labelPriceInventory = new System.Windows.Forms.Label();
            comboBoxPriceInventory = new System.Windows.Forms.ComboBox();
            textBoxMaximimumQuantityForInventory = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            buttonBack = new ObmeMex.Helpers.ButtonImg();
            buttonSave = new ObmeMex.Helpers.ButtonImg();
            InventoryItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            InventoryItemsShowModeLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxManualInputBarcode = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputExtCode = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPriceInventory
            // 
            this.labelPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            labelPriceInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            labelPriceInventory.Location = new System.Drawing.Point(3, 0);
            labelPriceInventory.Name = "labelPriceInventory";
            labelPriceInventory.Size = new System.Drawing.Size(221, 20);
            labelPriceInventory.Text = "Цена при инвентаризации:";
            // 
            // comboBoxPriceInventory
            // 
            this.comboBoxPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            comboBoxPriceInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            comboBoxPriceInventory.Location = new System.Drawing.Point(3, 23);
            comboBoxPriceInventory.Name = "comboBoxPriceInventory";
            comboBoxPriceInventory.Size = new System.Drawing.Size(221, 25);
            comboBoxPriceInventory.TabIndex = 3;
            // 
            // textBoxMaximimumQuantityForInventory
            // 
            this.textBoxMaximimumQuantityForInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            textBoxMaximimumQuantityForInventory.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            textBoxMaximimumQuantityForInventory.Location = new System.Drawing.Point(127, 93);
            textBoxMaximimumQuantityForInventory.Name = "textBoxMaximimumQuantityForInventory";
            textBoxMaximimumQuantityForInventory.Size = new System.Drawing.Size(97, 24);
            textBoxMaximimumQuantityForInventory.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            label2.Location = new System.Drawing.Point(3, 55);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(221, 35);
            label2.Text = "Макс. количество ввода товара в строку инв. описи:";
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonBack.Location = new System.Drawing.Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(110, 27);
            buttonBack.TabIndex = 13;
            buttonBack.TextColorClicked = System.Drawing.Color.White;
            buttonBack.TextColorDefault = System.Drawing.Color.Black;
            buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonSave.ButtonTextTop = "Сохранить";
            buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonSave.Location = new System.Drawing.Point(127, 270);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(110, 27);
            buttonSave.TabIndex = 12;
            buttonSave.TextColorClicked = System.Drawing.Color.White;
            buttonSave.TextColorDefault = System.Drawing.Color.Black;
            buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // InventoryItemsShowModeComboBox
            // 
            System.Windows.Forms.AnchorStyles anchorStyles10 = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryItemsShowModeComboBox.Anchor = anchorStyles10;
            this.InventoryItemsShowModeComboBox.Location = new System.Drawing.Point(3, 161);
            this.InventoryItemsShowModeComboBox.Name = "InventoryItemsShowModeComboBox";
            this.InventoryItemsShowModeComboBox.Size = new System.Drawing.Size(221, 22);
            this.InventoryItemsShowModeComboBox.TabIndex = 26;
            // 
            // InventoryItemsShowModeLabel
            // 
            System.Windows.Forms.AnchorStyles anchorStyles8 = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.InventoryItemsShowModeLabel.Anchor = anchorStyles8;
            this.InventoryItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.InventoryItemsShowModeLabel.Location = new System.Drawing.Point(3, 120);
            this.InventoryItemsShowModeLabel.Name = "InventoryItemsShowModeLabel";
            this.InventoryItemsShowModeLabel.Size = new System.Drawing.Size(221, 38);
            this.InventoryItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // panel1
            // 
            System.Windows.Forms.AnchorStyles anchorStyles3 = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Anchor = anchorStyles3;
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
            this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
            this.panel1.Controls.Add(labelPriceInventory);
            this.panel1.Controls.Add(InventoryItemsShowModeComboBox);
            this.panel1.Controls.Add(comboBoxPriceInventory);
            this.panel1.Controls.Add(InventoryItemsShowModeLabel);
            this.panel1.Controls.Add(label2);
            this.panel1.Controls.Add(textBoxMaximimumQuantityForInventory);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 264);
            // 
            // checkBoxManualInputBarcode
            // 
            System.Windows.Forms.AnchorStyles anchorStyles1 = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Anchor = anchorStyles1;
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 192);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(221, 20);
            this.checkBoxManualInputBarcode.TabIndex = 13;
            this.checkBoxManualInputBarcode.Text = "Разр. ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            System.Windows.Forms.AnchorStyles anchorStyles = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Anchor = anchorStyles;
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
            this.Controls.Add(buttonBack);
            this.Controls.Add(buttonSave);
            this.Name = "PageSettingsInventory2";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void OnBackEvent()
        {
            // Does nothing when BackEvent has no subscribers.
            if (BackEvent != null)
                BackEvent(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            // Does nothing when SaveEvent has no subscribers.
            if (SaveEvent != null)
                SaveEvent(this, EventArgs.Empty);
        }

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            // Copies the sequence, so later changes to the caller's collection do not alter
            // DefaultQtyMode.
            _defaultQtyMode = new List<DropDownListElement>(elements);
        }

        public void SetFocus()
        {
            // Focuses the Save button rather than an input field.
            buttonSave.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels, inputs and checkboxes get regularFontSize. Only the two buttons below get
            // smallFontSize.
            ControlHelper.SetFont(label2, regularFontSize);
            ControlHelper.SetFont(labelPriceInventory, regularFontSize);
            ControlHelper.SetFont(comboBoxPriceInventory, regularFontSize);
            ControlHelper.SetFont(textBoxMaximimumQuantityForInventory, regularFontSize);
            ControlHelper.SetFont(InventoryItemsShowModeLabel, regularFontSize);
            ControlHelper.SetFont(InventoryItemsShowModeComboBox, regularFontSize);
            ControlHelper.SetFont(checkBoxManualInputBarcode, regularFontSize);
            ControlHelper.SetFont(checkBoxManualInputExtCode, regularFontSize);
            
            ControlHelper.SetFont(buttonBack, smallFontSize);
            ControlHelper.SetFont(buttonSave, smallFontSize);
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        public void SetInventoryItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            // Clears the previous binding before binding the new list.
            InventoryItemsShowModeComboBox.DataSource = null;
            InventoryItemsShowModeComboBox.DataSource = elements;
            // Text is the shown caption and Id becomes SelectedValue.
            InventoryItemsShowModeComboBox.DisplayMember = "Text";
            InventoryItemsShowModeComboBox.ValueMember = "Id";
        }

        public void SetPriceDisplayModeInventoryElements(IEnumerable<DropDownListElement> elements)
        {
            comboBoxPriceInventory.DataSource = null;
            // Same rebinding as above. PriceDisplayModeInventorySelected depends on Id being the
            // ValueMember.
            comboBoxPriceInventory.DataSource = elements;
            comboBoxPriceInventory.DisplayMember = "Text";
            comboBoxPriceInventory.ValueMember = "Id";
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;

        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns this
        /// control.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }
    }
}
