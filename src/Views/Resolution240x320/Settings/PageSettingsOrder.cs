/*
 * A settings page for order entry that shows five values in controls inside a scrolling panel and
 * raises SaveEvent or BackEvent when its two buttons are clicked. Each setting property reads and
 * writes its control directly, so the page keeps no copy, and a Save handler reads whatever the
 * user last changed. The display-mode list must be filled through SetOrderItemsShowMode before
 * OrderItemsShowMode is assigned, because the setter looks the value up among the combo box items.
 * The page starts hidden and is shown and hidden through the explicit IView members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public class PageSettingsOrder : UserControl, ObmeMex.Ui.Logic.Views.Settings.IPageSettingsOrderView
    {
        private IContainer components;
        private TextBox textBoxMaximumQuantityForOrder;
        private Label label3;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private Label OrderItemsShowModeLabel;
        private ComboBox OrderItemsShowModeComboBox;
        private Panel panel1;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        private CheckBox RoundToMppCheckBox;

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

        /// <summary>
        /// Raw text with no parsing or range check here; it can be empty or non-numeric, and
        /// converting it is left to the caller.
        /// </summary>
        public string MaximumQuantityForOrder
        {
            get { return textBoxMaximumQuantityForOrder.Text; }
            set { textBoxMaximumQuantityForOrder.Text = value; }
        }

        public DropDownListElement OrderItemsShowMode
        {
            // The as cast yields null when nothing is selected.
            get { return OrderItemsShowModeComboBox.SelectedItem as DropDownListElement; }
            // Null clears the selection with index -1. Any other value is looked up in Items, and
            // a value that is not found also gives -1 and clears the selection. Example: with
            // items [A, B], assigning B selects index 1, while assigning C leaves nothing
            // selected.
            set { OrderItemsShowModeComboBox.SelectedIndex = value == null ? -1 : OrderItemsShowModeComboBox.Items.IndexOf(value); }
        }

        public bool RoundToMpp
        {
            get { return RoundToMppCheckBox.Checked; }
            set { RoundToMppCheckBox.Checked = value; }
        }

        public PageSettingsOrder()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        /// <summary>
        /// Nothing is reset; the controls keep their values until the properties are assigned
        /// again.
        /// </summary>
        public void ClearView() { }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.textBoxMaximumQuantityForOrder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.OrderItemsShowModeLabel = new System.Windows.Forms.Label();
            this.OrderItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RoundToMppCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputBarcode = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputExtCode = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxMaximumQuantityForOrder
            // 
            this.textBoxMaximumQuantityForOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMaximumQuantityForOrder.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBoxMaximumQuantityForOrder.Location = new System.Drawing.Point(3, 42);
            this.textBoxMaximumQuantityForOrder.Name = "textBoxMaximumQuantityForOrder";
            this.textBoxMaximumQuantityForOrder.Size = new System.Drawing.Size(232, 24);
            this.textBoxMaximumQuantityForOrder.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(232, 35);
            this.label3.Text = "Макс. количество ввода товара в строку заказа:";
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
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
            this.buttonSave.TabIndex = 0;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // OrderItemsShowModeLabel
            // 
            this.OrderItemsShowModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OrderItemsShowModeLabel.Location = new System.Drawing.Point(3, 69);
            this.OrderItemsShowModeLabel.Name = "OrderItemsShowModeLabel";
            this.OrderItemsShowModeLabel.Size = new System.Drawing.Size(232, 38);
            this.OrderItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // OrderItemsShowModeComboBox
            // 
            this.OrderItemsShowModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderItemsShowModeComboBox.Location = new System.Drawing.Point(3, 110);
            this.OrderItemsShowModeComboBox.Name = "OrderItemsShowModeComboBox";
            this.OrderItemsShowModeComboBox.Size = new System.Drawing.Size(232, 22);
            this.OrderItemsShowModeComboBox.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.RoundToMppCheckBox);
            this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
            this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
            this.panel1.Controls.Add(this.OrderItemsShowModeComboBox);
            this.panel1.Controls.Add(this.OrderItemsShowModeLabel);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxMaximumQuantityForOrder);
            this.panel1.Location = new System.Drawing.Point(1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 261);
            // 
            // RoundToMppCheckBox
            // 
            this.RoundToMppCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RoundToMppCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.RoundToMppCheckBox.Location = new System.Drawing.Point(3, 193);
            this.RoundToMppCheckBox.Name = "RoundToMppCheckBox";
            this.RoundToMppCheckBox.Size = new System.Drawing.Size(232, 20);
            this.RoundToMppCheckBox.TabIndex = 10;
            this.RoundToMppCheckBox.Text = "Округлять до МПП";
            // 
            // checkBoxManualInputBarcode
            // 
            this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 142);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(232, 20);
            this.checkBoxManualInputBarcode.TabIndex = 5;
            this.checkBoxManualInputBarcode.Text = "Разр. ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 167);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(232, 20);
            this.checkBoxManualInputExtCode.TabIndex = 6;
            this.checkBoxManualInputExtCode.Text = "Разр. ручной ввод л. к.";
            // 
            // PageSettingsOrder
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsOrder";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public event EventHandler BackEvent;
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler SaveEvent;
        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        /// <summary>
        /// The labelled controls in the panel take the regular size, and both buttons take the
        /// small one.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label3.SetFont(regularFontSize);
            textBoxMaximumQuantityForOrder.SetFont(regularFontSize);
            OrderItemsShowModeLabel.SetFont(regularFontSize);
            OrderItemsShowModeComboBox.SetFont(regularFontSize);
            checkBoxManualInputBarcode.SetFont(regularFontSize);
            checkBoxManualInputExtCode.SetFont(regularFontSize);
            RoundToMppCheckBox.SetFont(regularFontSize);

            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        public void SetOrderItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            // Clearing the source first makes the combo box rebind even when the same collection
            // is passed again. The sequence must be an IList or IListSource, because
            // ComboBox.DataSource throws an ArgumentException for other types.
            OrderItemsShowModeComboBox.DataSource = null;
            OrderItemsShowModeComboBox.DataSource = elements;
            // Each element is displayed by its Text property and valued by its Id property, and
            // both are resolved by name at run time.
            OrderItemsShowModeComboBox.DisplayMember = "Text";
            OrderItemsShowModeComboBox.ValueMember = "Id";
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Forwards to Control.Invoke, so code on other threads can run work on the thread that
        /// owns this page.
        /// </summary>
        Object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method) => base.Invoke(method);

        Object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method, Object[] args) => base.Invoke(method, args);
    }
}
