/*
 * A settings page for incoming goods, built as a WinForms user control and driven through a view
 * interface. The constructor builds the controls, starts hidden and wires the Save and Back
 * buttons to the SaveEvent and BackEvent events. The caller fills each combo box through a
 * Set…Elements method and then reads or writes the current choice through the matching property.
 * The lists must be bound before a selection is assigned, because the setters look the value up
 * among the bound items.
 */
namespace ObmeMex.Views.Resolution480x640.Settings
{
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PageSettingsIncome : UserControl, ObmeMex.Ui.Logic.Views.Settings.IPageSettingsIncomeView, ObmeMex.Ui.Logic.Abstract.IView
    {
        private IContainer components = null;
        private Label labelPriceIncomeNoAdd;
        private ComboBox comboBoxPriceIncomeNoAdd;
        private Label labelPriceIncomeAdd;
        private ComboBox comboBoxPriceIncomeAdd;
        private TextBox textBoxMaximumQuantityForIncoming;
        private Label label3;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private Label IncomeItemsShowModeLabel;
        private ComboBox IncomeItemsShowModeComboBox;
        private Panel panel1;
        private Label label1;
        private ComboBox DefaultQtyModeComboBox;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        private CheckBox IncomeCreateAllowCheckBox;
        public bool AllowManualIncomeCreate
        {
            get
            {
                return this.IncomeCreateAllowCheckBox.Checked;
            }
            set
            {
                this.IncomeCreateAllowCheckBox.Checked = value;
            }
        }
        public bool AllowManualInputBarcode
        {
            get
            {
                return this.checkBoxManualInputBarcode.Checked;
            }
            set
            {
                this.checkBoxManualInputBarcode.Checked = value;
            }
        }
        public bool AllowManualInputExtCode
        {
            get
            {
                return this.checkBoxManualInputExtCode.Checked;
            }
            set
            {
                this.checkBoxManualInputExtCode.Checked = value;
            }
        }
        /// <summary>
        /// The getter returns null when nothing is selected. The setter finds the element by
        /// Items.IndexOf, so an element that is not in the bound list gives index -1 and clears the
        /// selection, the same as passing null.
        /// </summary>
        public DropDownListElement DefaultQtyMode
        {
            get
            {
                return (this.DefaultQtyModeComboBox.SelectedItem as DropDownListElement);
            }
            set
            {
                if (value == null)
                {
                    this.DefaultQtyModeComboBox.SelectedIndex = -1;
                }
                else
                    this.DefaultQtyModeComboBox.SelectedIndex = this.DefaultQtyModeComboBox.Items.IndexOf(value);
            }
        }
        /// <summary>
        /// Held only in this field and not tied to any control, so whatever the caller sets is
        /// returned unchanged.
        /// </summary>
        bool _HighlightIncomeCountTotal;

        public bool HighlightIncomeCountTotal
        {
            get { return _HighlightIncomeCountTotal; }
            set { _HighlightIncomeCountTotal = value; }
        }
        bool _HighlightIncomePrice;

        public bool HighlightIncomePrice
        {
            get { return _HighlightIncomePrice; }
            set { _HighlightIncomePrice = value; }
        }
        /// <summary>
        /// Works like DefaultQtyMode: it resolves the element by IndexOf among the bound items, and
        /// null clears the selection.
        /// </summary>
        public DropDownListElement IncomeItemsShowMode
        {
            get
            {
                return (this.IncomeItemsShowModeComboBox.SelectedItem as DropDownListElement);
            }
            set
            {
                if (value == null)
                {
                    this.IncomeItemsShowModeComboBox.SelectedIndex = -1;
                }
                else
                    this.IncomeItemsShowModeComboBox.SelectedIndex = this.IncomeItemsShowModeComboBox.Items.IndexOf(value);
            }
        }
        /// <summary>
        /// Returned as raw text with no parsing, so the caller has to check that it is a number.
        /// </summary>
        public string MaximumQuantityForIncoming
        {
            get
            {
                return this.textBoxMaximumQuantityForIncoming.Text;
            }
            set
            {
                this.textBoxMaximumQuantityForIncoming.Text = value;
            }
        }
        DropDownListElement _NewItemQty;

        public DropDownListElement NewItemQty
        {
            get { return _NewItemQty; }
            set { _NewItemQty = value; }
        }
        /// <summary>
        /// Returns -1 when nothing is selected. Otherwise it casts SelectedValue to int, and
        /// SelectedValue is the Id member named as ValueMember, so Id has to be an int. The setter
        /// matches an Id among the bound items, so the list has to be bound first.
        /// </summary>
        public int PriceDisplayModeIncomeWithAddSelected
        {
            get
            {
                if (this.comboBoxPriceIncomeAdd.SelectedIndex < 0)
                {
                    return -1;
                }
                return (int)this.comboBoxPriceIncomeAdd.SelectedValue;
            }
            set
            {
                this.comboBoxPriceIncomeAdd.SelectedValue = value;
            }
        }
        /// <summary>
        /// The same contract as PriceDisplayModeIncomeWithAddSelected, but for the combo box of
        /// existing items.
        /// </summary>
        public int PriceDisplayModeIncomeWithNoAddSelected
        {
            get
            {
                if (this.comboBoxPriceIncomeNoAdd.SelectedIndex < 0)
                {
                    return -1;
                }
                return (int)this.comboBoxPriceIncomeNoAdd.SelectedValue;
            }
            set
            {
                this.comboBoxPriceIncomeNoAdd.SelectedValue = value;
            }
        }

        /// <summary>
        /// Events are bound after InitializeComponent because the buttons do not exist before it
        /// runs. The page starts hidden until IView.Show is called.
        /// </summary>
        public PageSettingsIncome()
        {
            this.InitializeComponent();
            base.Visible = false;
            this.BindEvents();
            this.SetImages();
        }
        void BindEvents()
        {
            // The lambdas drop the button's sender and args, so subscribers always receive this
            // page as sender and EventArgs.Empty.
            this.buttonSave.Click += (s, e) => OnSaveEvent();
            this.buttonBack.Click += (s, e) => OnBackEvent();
        }

        public void ClearView()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is 261 high and has AutoScroll, while its check boxes sit at y 299 to 368, so
        /// they are reached by scrolling. The Back and Save buttons sit outside the panel at y 270,
        /// so they stay visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPriceIncomeNoAdd = new Label();
            this.comboBoxPriceIncomeNoAdd = new ComboBox();
            this.labelPriceIncomeAdd = new Label();
            this.comboBoxPriceIncomeAdd = new ComboBox();
            this.textBoxMaximumQuantityForIncoming = new TextBox();
            this.label3 = new Label();
            this.buttonBack = new ButtonImg();
            this.buttonSave = new ButtonImg();
            this.IncomeItemsShowModeLabel = new Label();
            this.IncomeItemsShowModeComboBox = new ComboBox();
            this.panel1 = new Panel();
            this.IncomeCreateAllowCheckBox = new CheckBox();
            this.checkBoxManualInputBarcode = new CheckBox();
            this.checkBoxManualInputExtCode = new CheckBox();
            this.DefaultQtyModeComboBox = new ComboBox();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.labelPriceIncomeNoAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.labelPriceIncomeNoAdd.Location = new System.Drawing.Point(3, 0);
            this.labelPriceIncomeNoAdd.Name = "labelPriceIncomeNoAdd";
            this.labelPriceIncomeNoAdd.Size = new System.Drawing.Size(180, 20);
            this.labelPriceIncomeNoAdd.Text = "Цена (существующие):";
            this.comboBoxPriceIncomeNoAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.comboBoxPriceIncomeNoAdd.Location = new System.Drawing.Point(3, 23);
            this.comboBoxPriceIncomeNoAdd.Name = "comboBoxPriceIncomeNoAdd";
            this.comboBoxPriceIncomeNoAdd.Size = new System.Drawing.Size(180, 25);
            this.comboBoxPriceIncomeNoAdd.TabIndex = 0;
            this.labelPriceIncomeAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelPriceIncomeAdd.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.labelPriceIncomeAdd.Location = new System.Drawing.Point(3, 49);
            this.labelPriceIncomeAdd.Name = "labelPriceIncomeAdd";
            this.labelPriceIncomeAdd.Size = new System.Drawing.Size(180, 20);
            this.labelPriceIncomeAdd.Text = "Цена (добавленные):";
            this.comboBoxPriceIncomeAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxPriceIncomeAdd.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.comboBoxPriceIncomeAdd.Location = new System.Drawing.Point(3, 72);
            this.comboBoxPriceIncomeAdd.Name = "comboBoxPriceIncomeAdd";
            this.comboBoxPriceIncomeAdd.Size = new System.Drawing.Size(180, 25);
            this.comboBoxPriceIncomeAdd.TabIndex = 1;
            this.textBoxMaximumQuantityForIncoming.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxMaximumQuantityForIncoming.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.textBoxMaximumQuantityForIncoming.Location = new System.Drawing.Point(3, 138);
            this.textBoxMaximumQuantityForIncoming.Name = "textBoxMaximumQuantityForIncoming";
            this.textBoxMaximumQuantityForIncoming.Size = new System.Drawing.Size(180, 24);
            this.textBoxMaximumQuantityForIncoming.TabIndex = 2;
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 35);
            this.label3.Text = "Макс. количество ввода товара в строку прихода:";
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10f, FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            this.buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10f, FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            this.IncomeItemsShowModeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.IncomeItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.IncomeItemsShowModeLabel.Location = new System.Drawing.Point(3, 165);
            this.IncomeItemsShowModeLabel.Name = "IncomeItemsShowModeLabel";
            this.IncomeItemsShowModeLabel.Size = new System.Drawing.Size(180, 38);
            this.IncomeItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            this.IncomeItemsShowModeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.IncomeItemsShowModeComboBox.Location = new System.Drawing.Point(3, 206);
            this.IncomeItemsShowModeComboBox.Name = "IncomeItemsShowModeComboBox";
            this.IncomeItemsShowModeComboBox.Size = new System.Drawing.Size(180, 22);
            this.IncomeItemsShowModeComboBox.TabIndex = 3;
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.IncomeCreateAllowCheckBox);
            this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
            this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
            this.panel1.Controls.Add(this.DefaultQtyModeComboBox);
            this.panel1.Controls.Add(this.label1);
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
            this.IncomeCreateAllowCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.IncomeCreateAllowCheckBox.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.IncomeCreateAllowCheckBox.Location = new System.Drawing.Point(3, 348);
            this.IncomeCreateAllowCheckBox.Name = "IncomeCreateAllowCheckBox";
            this.IncomeCreateAllowCheckBox.Size = new System.Drawing.Size(180, 20);
            this.IncomeCreateAllowCheckBox.TabIndex = 12;
            this.IncomeCreateAllowCheckBox.Text = "Созд. накл. на ТСД";
            this.checkBoxManualInputBarcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 299);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(180, 20);
            this.checkBoxManualInputBarcode.TabIndex = 5;
            this.checkBoxManualInputBarcode.Text = "Ручной ввод ШК";
            this.checkBoxManualInputExtCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 324);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(180, 20);
            this.checkBoxManualInputExtCode.TabIndex = 6;
            this.checkBoxManualInputExtCode.Text = "Ручной ввод л. к.";
            this.DefaultQtyModeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DefaultQtyModeComboBox.Location = new System.Drawing.Point(3, 271);
            this.DefaultQtyModeComboBox.Name = "DefaultQtyModeComboBox";
            this.DefaultQtyModeComboBox.Size = new System.Drawing.Size(180, 22);
            this.DefaultQtyModeComboBox.TabIndex = 4;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11f, FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 233);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 38);
            this.label1.Text = "Режим ввода количества по-умолчанию:";
            this.BackColor = System.Drawing.SystemColors.Window;
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.buttonBack);
            base.Controls.Add(this.buttonSave);
            base.Name = "PageSettingsIncome";
            base.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public event EventHandler SaveEvent;
        public event EventHandler BackEvent;

        /// <summary>
        /// The null check skips the raise when nothing has subscribed, so clicking the button does
        /// nothing in that case.
        /// </summary>
        void OnBackEvent()
        {
            if (this.BackEvent != null)
            {
                this.BackEvent(this, EventArgs.Empty);
            }
        }
        void OnSaveEvent()
        {
            if (this.SaveEvent != null)
            {
                this.SaveEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These explicit IView members pass straight through to the base control, so the presenter
        /// can show, hide and marshal calls onto the UI thread through Control.Invoke without
        /// depending on WinForms types.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }

        public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
        {
        }

        /// <summary>
        /// Resetting DataSource to null first drops the old binding so the new list fully replaces
        /// it. Text is shown to the user and Id is used as the value. Any earlier selection is
        /// lost, so DefaultQtyMode has to be set after this call.
        /// </summary>
        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            this.DefaultQtyModeComboBox.DataSource = null;
            this.DefaultQtyModeComboBox.DataSource = elements;
            this.DefaultQtyModeComboBox.DisplayMember = "Text";
            this.DefaultQtyModeComboBox.ValueMember = "Id";
        }

        /// <summary>
        /// Focus goes to Save, so a keypress that activates the focused button saves the page.
        /// </summary>
        public void SetFocus()
        {
            this.buttonSave.Focus();
        }

        /// <summary>
        /// Labels, inputs and check boxes get the regular size, and the two buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            labelPriceIncomeAdd.SetFont(regularFontSize);
            labelPriceIncomeNoAdd.SetFont(regularFontSize);
            comboBoxPriceIncomeAdd.SetFont(regularFontSize);
            comboBoxPriceIncomeNoAdd.SetFont(regularFontSize);
            textBoxMaximumQuantityForIncoming.SetFont(regularFontSize);
            IncomeItemsShowModeLabel.SetFont(regularFontSize);
            IncomeItemsShowModeComboBox.SetFont(regularFontSize);
            DefaultQtyModeComboBox.SetFont(regularFontSize);
            checkBoxManualInputBarcode.SetFont(regularFontSize);
            checkBoxManualInputExtCode.SetFont(regularFontSize);
            IncomeCreateAllowCheckBox.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }
        /// <summary>
        /// Called once from the constructor, after the buttons have been created.
        /// </summary>
        private void SetImages()
        {
            this.buttonSave.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        /// <summary>
        /// Binds the list shown by IncomeItemsShowMode, using the same reset-then-bind steps as
        /// SetDefaultQtyModes.
        /// </summary>
        public void SetInvoiceItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            this.IncomeItemsShowModeComboBox.DataSource = null;
            this.IncomeItemsShowModeComboBox.DataSource = elements;
            this.IncomeItemsShowModeComboBox.DisplayMember = "Text";
            this.IncomeItemsShowModeComboBox.ValueMember = "Id";
        }

        /// <summary>
        /// Binds the price choices for added items, and their Id values feed
        /// PriceDisplayModeIncomeWithAddSelected.
        /// </summary>
        public void SetPriceDisplayModeIncomeWithAddElements(IEnumerable<DropDownListElement> elements)
        {
            this.comboBoxPriceIncomeAdd.DataSource = null;
            this.comboBoxPriceIncomeAdd.DataSource = elements;
            this.comboBoxPriceIncomeAdd.DisplayMember = "Text";
            this.comboBoxPriceIncomeAdd.ValueMember = "Id";
        }

        /// <summary>
        /// Binds the price choices for existing items, and their Id values feed
        /// PriceDisplayModeIncomeWithNoAddSelected.
        /// </summary>
        public void SetPriceDisplayModeIncomeWithNoAddElements(IEnumerable<DropDownListElement> elements)
        {
            this.comboBoxPriceIncomeNoAdd.DataSource = null;
            this.comboBoxPriceIncomeNoAdd.DataSource = elements;
            this.comboBoxPriceIncomeNoAdd.DisplayMember = "Text";
            this.comboBoxPriceIncomeNoAdd.ValueMember = "Id";
        }

        /// <summary>
        /// Only the control's own size changes. The children follow through their anchors, so Save
        /// keeps to the right edge and panel1 stretches in both directions.
        /// </summary>
        public void SetSize(int width, int height)
        {
            base.Width = width;
            base.Height = height;
        }

    }
}
