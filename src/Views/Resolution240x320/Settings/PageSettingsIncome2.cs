/*
 * Builds a settings page for income documents on a 240x320 screen and exposes each option as a
 * property that a presenter reads and writes. The combo box lists come in through the
 * Set...Elements methods, and each matching selection property looks its value up in the bound
 * list, so the list must be supplied first. Clicks on Save and Back are forwarded as SaveEvent and
 * BackEvent, with the page as sender. The default quantity mode lives only in two fields and is
 * not shown by any control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public class PageSettingsIncome2 : UserControl, IView, IPageSettingsIncomeView
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent has to run first because BindEvents and SetImages use the buttons it
        /// creates. The page starts hidden until IView.Show is called.
        /// </summary>
        public PageSettingsIncome2()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds a private copy of the list passed to SetDefaultQtyModes. It stays null until that
        /// method is called.
        /// </summary>
        private IList<DropDownListElement> _defaultQtyMode;

        /// <summary>
        /// Holds the explicit choice. While it is null, the DefaultQtyMode getter falls back to the
        /// first element of _defaultQtyMode.
        /// </summary>
        private DropDownListElement _selectedQtyMode;

        #endregion

        #region Methods

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        /// <summary>
        /// Leaves every control as it is, so values persist until the presenter assigns new ones.
        /// </summary>
        public void ClearView()
        {
        }

        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        private void OnBackEvent()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null dereference.
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These explicit interface members forward to Control. Invoke runs the delegate on the
        /// thread that owns the control.
        /// </summary>
        void IView.Hide()
        {
            Hide();
        }

        void IView.Show()
        {
            Show();
        }

        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public event EventHandler BackEvent;

        public event EventHandler SaveEvent;

        public bool AllowManualIncomeCreate
        {
            get { return IncomeCreateAllowCheckBox.Checked; }
            set { IncomeCreateAllowCheckBox.Checked = value; }
        }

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
        /// Resolves in order: the explicit selection, then the first default mode, then null. For
        /// example, with nothing set and defaults [A, B], it returns A. With an empty list, or
        /// before SetDefaultQtyModes is called, it returns null.
        /// </summary>
        public DropDownListElement DefaultQtyMode
        {
            get
            {
                var val = _selectedQtyMode;
                if (val != null) return val;
                if (_defaultQtyMode == null) return null;
                return _defaultQtyMode.Count > 0 ? _defaultQtyMode[0] : null;
            }
            set
            {
                // Assigning null restores the fallback to the first default mode.
                _selectedQtyMode = value;
            }
        }

        public bool HighlightIncomeCountTotal
        {
            get { return HighlightIncomeCountTotalCheckBox.Checked; }
            set { HighlightIncomeCountTotalCheckBox.Checked = value; }
        }

        public bool HighlightIncomePrice
        {
            get { return HighlightIncomePriceCheckBox.Checked; }
            set { HighlightIncomePriceCheckBox.Checked = value; }
        }

        /// <summary>
        /// If the value is not in Items, IndexOf returns -1, which clears the selection the same
        /// way null does.
        /// </summary>
        public DropDownListElement IncomeItemsShowMode
        {
            get { return IncomeItemsShowModeComboBox.SelectedItem as DropDownListElement; }
            set
            {
                if (value == null)
                {
                    IncomeItemsShowModeComboBox.SelectedIndex = -1;
                }
                else
                    IncomeItemsShowModeComboBox.SelectedIndex = IncomeItemsShowModeComboBox.Items.IndexOf(value);
            }
        }

        /// <summary>
        /// Returns the raw text with no parsing or validation, so an empty or non-numeric string
        /// passes straight through.
        /// </summary>
        public string MaximumQuantityForIncoming
        {
            get { return textBoxMaximumQuantityForIncoming.Text; }
            set { textBoxMaximumQuantityForIncoming.Text = value; }
        }

        public DropDownListElement NewItemQty
        {
            get { return IncomeItemNewLineQtyComboBox.SelectedItem as DropDownListElement; }
            set
            {
                if (value == null)
                {
                    IncomeItemNewLineQtyComboBox.SelectedIndex = -1;
                }
                else
                    IncomeItemNewLineQtyComboBox.SelectedIndex = IncomeItemNewLineQtyComboBox.Items.IndexOf(value);
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected. Otherwise it casts SelectedValue, which comes from
        /// the Id member configured in SetPriceDisplayModeIncomeWithAddElements, so the list must
        /// be bound before this is read.
        /// </summary>
        public int PriceDisplayModeIncomeWithAddSelected
        {
            get
            {
                return comboBoxPriceIncomeAdd.SelectedIndex < 0 ? -1 : (int)comboBoxPriceIncomeAdd.SelectedValue;
            }
            set
            {
                // The combo box selects the item whose Id matches the assigned number.
                comboBoxPriceIncomeAdd.SelectedValue = value;
            }
        }

        public int PriceDisplayModeIncomeWithNoAddSelected
        {
            get
            {
                return comboBoxPriceIncomeNoAdd.SelectedIndex < 0 ? -1 : (int)comboBoxPriceIncomeNoAdd.SelectedValue;
            }
            set
            {
                comboBoxPriceIncomeNoAdd.SelectedValue = value;
            }
        }

        /// <summary>
        /// Body controls get the regular size and the two buttons get the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label3.SetFont(regularFontSize);
            labelPriceIncomeAdd.SetFont(regularFontSize);
            labelPriceIncomeNoAdd.SetFont(regularFontSize);
            comboBoxPriceIncomeAdd.SetFont(regularFontSize);
            comboBoxPriceIncomeNoAdd.SetFont(regularFontSize);
            textBoxMaximumQuantityForIncoming.SetFont(regularFontSize);
            IncomeItemsShowModeLabel.SetFont(regularFontSize);
            IncomeItemsShowModeComboBox.SetFont(regularFontSize);
            checkBoxManualInputBarcode.SetFont(regularFontSize);
            checkBoxManualInputExtCode.SetFont(regularFontSize);
            IncomeCreateAllowCheckBox.SetFont(regularFontSize);
            HighlightIncomePriceCheckBox.SetFont(regularFontSize);
            HighlightIncomeCountTotalCheckBox.SetFont(regularFontSize);
            IncomeItemNewLineQtyLabel.SetFont(regularFontSize);
            IncomeItemNewLineQtyComboBox.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
        {
            // Clearing DataSource before assigning makes the combo box rebind even when the same
            // list instance is passed again.
            IncomeItemNewLineQtyComboBox.DataSource = null;
            IncomeItemNewLineQtyComboBox.DataSource = elements;
            // Items show their Text, and SelectedValue returns their Id.
            IncomeItemNewLineQtyComboBox.DisplayMember = "Text";
            IncomeItemNewLineQtyComboBox.ValueMember = "Id";
        }

        public void SetInvoiceItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            IncomeItemsShowModeComboBox.DataSource = null;
            IncomeItemsShowModeComboBox.DataSource = elements;
            IncomeItemsShowModeComboBox.DisplayMember = "Text";
            IncomeItemsShowModeComboBox.ValueMember = "Id";
        }

        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            // Enumerates the sequence once and copies it, so later changes to the caller's
            // collection do not affect DefaultQtyMode.
            _defaultQtyMode = new List<DropDownListElement>(elements);
        }

        public void SetPriceDisplayModeIncomeWithAddElements(IEnumerable<DropDownListElement> elements)
        {
            comboBoxPriceIncomeAdd.DataSource = null;
            comboBoxPriceIncomeAdd.DataSource = elements;
            comboBoxPriceIncomeAdd.DisplayMember = "Text";
            comboBoxPriceIncomeAdd.ValueMember = "Id";
        }

        public void SetPriceDisplayModeIncomeWithNoAddElements(IEnumerable<DropDownListElement> elements)
        {
            comboBoxPriceIncomeNoAdd.DataSource = null;
            comboBoxPriceIncomeNoAdd.DataSource = elements;
            comboBoxPriceIncomeNoAdd.DisplayMember = "Text";
            comboBoxPriceIncomeNoAdd.ValueMember = "Id";
        }

        /// <summary>
        /// Disposes the components container when it exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the controls and places the settings inside panel1, which has AutoScroll turned
        /// on. Items at y 287 to 400 lie below the panel's height of 261 and are reached by
        /// scrolling. The two buttons sit outside the panel at y 270, so they stay visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPriceIncomeNoAdd = new System.Windows.Forms.Label();
            this.comboBoxPriceIncomeNoAdd = new System.Windows.Forms.ComboBox();
            this.labelPriceIncomeAdd = new System.Windows.Forms.Label();
            this.comboBoxPriceIncomeAdd = new System.Windows.Forms.ComboBox();
            this.textBoxMaximumQuantityForIncoming = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.IncomeItemsShowModeLabel = new System.Windows.Forms.Label();
            this.IncomeItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.IncomeItemNewLineQtyLabel = new System.Windows.Forms.Label();
            this.IncomeItemNewLineQtyComboBox = new System.Windows.Forms.ComboBox();
            this.HighlightIncomeCountTotalCheckBox = new System.Windows.Forms.CheckBox();
            this.HighlightIncomePriceCheckBox = new System.Windows.Forms.CheckBox();
            this.IncomeCreateAllowCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputBarcode = new System.Windows.Forms.CheckBox();
            this.checkBoxManualInputExtCode = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPriceIncomeNoAdd
            // 
            this.labelPriceIncomeNoAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPriceIncomeNoAdd.Location = new System.Drawing.Point(3, 0);
            this.labelPriceIncomeNoAdd.Name = "labelPriceIncomeNoAdd";
            this.labelPriceIncomeNoAdd.Size = new System.Drawing.Size(166, 20);
            this.labelPriceIncomeNoAdd.Text = "Цена (существующие):";
            // 
            // comboBoxPriceIncomeNoAdd
            // 
            this.comboBoxPriceIncomeNoAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxPriceIncomeNoAdd.Location = new System.Drawing.Point(3, 23);
            this.comboBoxPriceIncomeNoAdd.Name = "comboBoxPriceIncomeNoAdd";
            this.comboBoxPriceIncomeNoAdd.Size = new System.Drawing.Size(166, 25);
            this.comboBoxPriceIncomeNoAdd.TabIndex = 0;
            // 
            // labelPriceIncomeAdd
            // 
            this.labelPriceIncomeAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPriceIncomeAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPriceIncomeAdd.Location = new System.Drawing.Point(3, 49);
            this.labelPriceIncomeAdd.Name = "labelPriceIncomeAdd";
            this.labelPriceIncomeAdd.Size = new System.Drawing.Size(166, 20);
            this.labelPriceIncomeAdd.Text = "Цена (добавленные):";
            // 
            // comboBoxPriceIncomeAdd
            // 
            this.comboBoxPriceIncomeAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPriceIncomeAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxPriceIncomeAdd.Location = new System.Drawing.Point(3, 72);
            this.comboBoxPriceIncomeAdd.Name = "comboBoxPriceIncomeAdd";
            this.comboBoxPriceIncomeAdd.Size = new System.Drawing.Size(166, 25);
            this.comboBoxPriceIncomeAdd.TabIndex = 1;
            // 
            // textBoxMaximumQuantityForIncoming
            // 
            this.textBoxMaximumQuantityForIncoming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMaximumQuantityForIncoming.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBoxMaximumQuantityForIncoming.Location = new System.Drawing.Point(3, 138);
            this.textBoxMaximumQuantityForIncoming.Name = "textBoxMaximumQuantityForIncoming";
            this.textBoxMaximumQuantityForIncoming.Size = new System.Drawing.Size(166, 24);
            this.textBoxMaximumQuantityForIncoming.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(166, 35);
            this.label3.Text = "Макс. количество ввода товара в строку прихода:";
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
            // IncomeItemsShowModeLabel
            // 
            this.IncomeItemsShowModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.IncomeItemsShowModeLabel.Location = new System.Drawing.Point(3, 165);
            this.IncomeItemsShowModeLabel.Name = "IncomeItemsShowModeLabel";
            this.IncomeItemsShowModeLabel.Size = new System.Drawing.Size(166, 38);
            this.IncomeItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // IncomeItemsShowModeComboBox
            // 
            this.IncomeItemsShowModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeItemsShowModeComboBox.Location = new System.Drawing.Point(3, 206);
            this.IncomeItemsShowModeComboBox.Name = "IncomeItemsShowModeComboBox";
            this.IncomeItemsShowModeComboBox.Size = new System.Drawing.Size(166, 22);
            this.IncomeItemsShowModeComboBox.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.IncomeItemNewLineQtyLabel);
            this.panel1.Controls.Add(this.IncomeItemNewLineQtyComboBox);
            this.panel1.Controls.Add(this.HighlightIncomeCountTotalCheckBox);
            this.panel1.Controls.Add(this.HighlightIncomePriceCheckBox);
            this.panel1.Controls.Add(this.IncomeCreateAllowCheckBox);
            this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
            this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
            this.panel1.Controls.Add(this.labelPriceIncomeAdd);
            this.panel1.Controls.Add(this.IncomeItemsShowModeComboBox);
            this.panel1.Controls.Add(this.comboBoxPriceIncomeNoAdd);
            this.panel1.Controls.Add(this.IncomeItemsShowModeLabel);
            this.panel1.Controls.Add(this.comboBoxPriceIncomeAdd);
            this.panel1.Controls.Add(this.labelPriceIncomeNoAdd);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxMaximumQuantityForIncoming);
            this.panel1.Location = new System.Drawing.Point(1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 261);
            // 
            // IncomeItemNewLineQtyLabel
            // 
            this.IncomeItemNewLineQtyLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.IncomeItemNewLineQtyLabel.Location = new System.Drawing.Point(4, 362);
            this.IncomeItemNewLineQtyLabel.Name = "IncomeItemNewLineQtyLabel";
            this.IncomeItemNewLineQtyLabel.Size = new System.Drawing.Size(208, 38);
            this.IncomeItemNewLineQtyLabel.Text = "Что подставлять в количество при добавлении не весового товара:";
            // 
            // IncomeItemNewLineQtyComboBox
            // 
            this.IncomeItemNewLineQtyComboBox.Location = new System.Drawing.Point(14, 400);
            this.IncomeItemNewLineQtyComboBox.Name = "IncomeItemNewLineQtyComboBox";
            this.IncomeItemNewLineQtyComboBox.Size = new System.Drawing.Size(140, 22);
            this.IncomeItemNewLineQtyComboBox.TabIndex = 28;
            // 
            // HighlightIncomeCountTotalCheckBox
            // 
            this.HighlightIncomeCountTotalCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.HighlightIncomeCountTotalCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.HighlightIncomeCountTotalCheckBox.Location = new System.Drawing.Point(3, 335);
            this.HighlightIncomeCountTotalCheckBox.Name = "HighlightIncomeCountTotalCheckBox";
            this.HighlightIncomeCountTotalCheckBox.Size = new System.Drawing.Size(166, 20);
            this.HighlightIncomeCountTotalCheckBox.TabIndex = 18;
            this.HighlightIncomeCountTotalCheckBox.Text = "Подсвечивать кол-во";
            // 
            // HighlightIncomePriceCheckBox
            // 
            this.HighlightIncomePriceCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.HighlightIncomePriceCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.HighlightIncomePriceCheckBox.Location = new System.Drawing.Point(3, 311);
            this.HighlightIncomePriceCheckBox.Name = "HighlightIncomePriceCheckBox";
            this.HighlightIncomePriceCheckBox.Size = new System.Drawing.Size(166, 20);
            this.HighlightIncomePriceCheckBox.TabIndex = 17;
            this.HighlightIncomePriceCheckBox.Text = "Подсвечивать цены";
            // 
            // IncomeCreateAllowCheckBox
            // 
            this.IncomeCreateAllowCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeCreateAllowCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.IncomeCreateAllowCheckBox.Location = new System.Drawing.Point(3, 287);
            this.IncomeCreateAllowCheckBox.Name = "IncomeCreateAllowCheckBox";
            this.IncomeCreateAllowCheckBox.Size = new System.Drawing.Size(166, 20);
            this.IncomeCreateAllowCheckBox.TabIndex = 12;
            this.IncomeCreateAllowCheckBox.Text = "Разр. созд. накл. на ТСД";
            // 
            // checkBoxManualInputBarcode
            // 
            this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 238);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(166, 20);
            this.checkBoxManualInputBarcode.TabIndex = 5;
            this.checkBoxManualInputBarcode.Text = "Разр. ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 263);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(166, 20);
            this.checkBoxManualInputExtCode.TabIndex = 6;
            this.checkBoxManualInputExtCode.Text = "Разр. ручной ввод л. к.";
            // 
            // PageSettingsIncome2
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsIncome2";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private IContainer components;

        private Label IncomeItemsShowModeLabel;

        private ComboBox IncomeItemsShowModeComboBox;

        private Label labelPriceIncomeNoAdd;
        private ComboBox comboBoxPriceIncomeNoAdd;
        private Label labelPriceIncomeAdd;
        private ComboBox comboBoxPriceIncomeAdd;
        private TextBox textBoxMaximumQuantityForIncoming;
        private Label label3;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;

        #endregion

        /// <summary>
        /// Scrolling container that holds every option control. Only the Back and Save buttons sit
        /// outside it.
        /// </summary>
        private Panel panel1;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        private CheckBox IncomeCreateAllowCheckBox;
        private CheckBox HighlightIncomeCountTotalCheckBox;
        private CheckBox HighlightIncomePriceCheckBox;
        private Label IncomeItemNewLineQtyLabel;
        private ComboBox IncomeItemNewLineQtyComboBox;
    }
}
