/*
 * A settings page for inventory options that stores every value in its own controls and reads it
 * back from them, except DefaultQtyMode, which has no control. A caller fills the two combo boxes
 * through SetPriceDisplayModeInventoryElements and SetInventoryItemsShowMode before it sets their
 * selections, because selecting by value or by index only matches items already bound. The page
 * starts hidden and is shown or hidden through IView. The Save and Back buttons only raise
 * SaveEvent and BackEvent; whoever subscribes reads the properties and acts on them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public partial class PageSettingsInventory2 : UserControl, IPageSettingsInventoryView, ObmeMex.Ui.Logic.Abstract.IView
    {
        /// <summary>
        /// Filled by SetDefaultQtyModes as a private copy of the given sequence; only its first
        /// element is ever read.
        /// </summary>
        private IList<DropDownListElement> _defaultQtyMode;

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
        /// The getter returns the first element of the last list given to SetDefaultQtyModes, or
        /// null if none was given or it was empty; the setter discards its value, so assigning has
        /// no effect.
        /// </summary>
        public DropDownListElement DefaultQtyMode
        {
            get
            {
                if (_defaultQtyMode == null)
                    return null;
                return _defaultQtyMode.Count <= 0 ? null : _defaultQtyMode[0];
            }
            set { return; }
        }

        public DropDownListElement InventoryItemsShowMode
        {
            get { return InventoryItemsShowModeComboBox.SelectedItem as DropDownListElement; }
            set
            {
                // IndexOf compares with Equals against the bound Items, so a value not found gives
                // -1 and clears the selection, the same as null does.
                if (value == null)
                    InventoryItemsShowModeComboBox.SelectedIndex = -1;
                else
                    InventoryItemsShowModeComboBox.SelectedIndex = InventoryItemsShowModeComboBox.Items.IndexOf(value);
            }
        }

        public string MaximumQuantityForInventory
        {
            get { return textBoxMaximimumQuantityForInventory.Text; }
            set { textBoxMaximimumQuantityForInventory.Text = value; }
        }

        public int PriceDisplayModeInventorySelected
        {
            get
            {
                // With nothing selected the result is -1; otherwise SelectedValue is the item's
                // Id, since ValueMember is "Id", and the unboxing cast needs that Id to be a boxed
                // int.
                if (comboBoxPriceInventory.SelectedIndex < 0)
                    return -1;
                return (int)comboBoxPriceInventory.SelectedValue;
            }
            // Matches an item by its Id, so it has an effect only after the list has been bound.
            set { comboBoxPriceInventory.SelectedValue = value; }
        }

        public event EventHandler BackEvent;

        public event EventHandler SaveEvent;

        public PageSettingsInventory2()
        {
            InitializeComponent();
            // Kept hidden until IView.Show is called.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            this.buttonSave.Click += (s, e) => OnSaveEvent();
            this.buttonBack.Click += (s, e) => OnBackEvent();
        }

        public void ClearView()
        {
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }

        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            _defaultQtyMode = new List<DropDownListElement>(elements);
        }

        /// <summary>
        /// Focus goes to the save button.
        /// </summary>
        public void SetFocus()
        {
            buttonSave.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(this.label2, regularFontSize);
            ControlHelper.SetFont(this.labelPriceInventory, regularFontSize);
            ControlHelper.SetFont(this.comboBoxPriceInventory, regularFontSize);
            ControlHelper.SetFont(this.textBoxMaximimumQuantityForInventory, regularFontSize);
            ControlHelper.SetFont(this.InventoryItemsShowModeLabel, regularFontSize);
            ControlHelper.SetFont(this.InventoryItemsShowModeComboBox, regularFontSize);
            ControlHelper.SetFont(this.checkBoxManualInputBarcode, regularFontSize);
            ControlHelper.SetFont(this.checkBoxManualInputExtCode, regularFontSize);
            
            ControlHelper.SetFont(this.buttonBack, smallFontSize);
            ControlHelper.SetFont(this.buttonSave, smallFontSize);
        }

        private void SetImages()
        {
            this.buttonSave.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        public void SetInventoryItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            // Clearing first makes the combo box rebind its Items even when the same collection is
            // passed again.
            this.InventoryItemsShowModeComboBox.DataSource = null;
            this.InventoryItemsShowModeComboBox.DataSource = elements;
            this.InventoryItemsShowModeComboBox.DisplayMember = "Text";
            this.InventoryItemsShowModeComboBox.ValueMember = "Id";
        }

        public void SetPriceDisplayModeInventoryElements(IEnumerable<DropDownListElement> elements)
        {
            comboBoxPriceInventory.DataSource = null;
            comboBoxPriceInventory.DataSource = elements;
            comboBoxPriceInventory.DisplayMember = "Text";
            comboBoxPriceInventory.ValueMember = "Id";
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        private void OnBackEvent()
        {
            // The local copy keeps a subscriber that detaches between the null check and the call
            // from causing a null reference.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            EventHandler handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }


        /// <summary>
        /// Runs the delegate on the thread that owns this control, waiting for it to finish and
        /// returning its result.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }
    }
}
