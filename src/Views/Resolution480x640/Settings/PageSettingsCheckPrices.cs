/*
 * A Windows Forms user control for the price-ticket check settings. It holds a prefix text box,
 * two day-count text boxes, two manual-input check boxes, and Back and Save buttons. The
 * properties read and write the controls directly as raw strings and bools, so nothing is parsed
 * or validated here. Button clicks surface as BackEvent and SaveEvent, and a subscriber reads the
 * properties when Save fires. The control starts hidden and appears only through IView.Show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    public class PageSettingsCheckPrices : UserControl, IPageSettingsCheckPricesView
    {
        private IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private Label PriceTicketPrefixLabel;
        private TextBox PriceTicketPrefixTextBox;
        private Label PriceTicketMaxDaysLabel;
        private Label PriceTicketWarnDaysLabel;
        private TextBox PriceTicketMaxDaysTextBox;
        private TextBox PriceTicketWarnDaysTextBox;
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

        /// <summary>
        /// Raw text, never parsed here. MaxLength limits typing to 4 characters, so "9999" is the
        /// largest all-digit entry, but empty or non-numeric text passes through unchanged.
        /// </summary>
        public string PriceTicketMaxDays
        {
            get { return PriceTicketMaxDaysTextBox.Text; }
            set { PriceTicketMaxDaysTextBox.Text = value; }
        }

        /// <summary>
        /// Typing is limited to 2 characters by MaxLength in InitializeComponent.
        /// </summary>
        public string PriceTicketPrefix
        {
            get { return PriceTicketPrefixTextBox.Text; }
            set { PriceTicketPrefixTextBox.Text = value; }
        }

        public string PriceTicketWarnDays
        {
            get { return PriceTicketWarnDaysTextBox.Text; }
            set { PriceTicketWarnDaysTextBox.Text = value; }
        }

        /// <summary>
        /// InitializeComponent must run first, because BindEvents and SetImages dereference the
        /// buttons it creates.
        /// </summary>
        public PageSettingsCheckPrices()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// The lambdas drop the button's sender and args, so subscribers always receive this
        /// control as sender.
        /// </summary>
        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        /// <summary>
        /// Empty, so clearing leaves all text boxes and check boxes as they were.
        /// </summary>
        public void ClearView()
        {
        }

        /// <summary>
        /// Child controls are disposed by base.Dispose through the Controls collection, so only
        /// components needs handling here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            buttonBack = new ButtonImg();
            buttonSave = new ButtonImg();
            PriceTicketPrefixLabel = new Label();
            PriceTicketPrefixTextBox = new TextBox();
            PriceTicketMaxDaysLabel = new Label();
            PriceTicketWarnDaysLabel = new Label();
            PriceTicketMaxDaysTextBox = new TextBox();
            PriceTicketWarnDaysTextBox = new TextBox();
            checkBoxManualInputBarcode = new CheckBox();
            checkBoxManualInputExtCode = new CheckBox();
            SuspendLayout();
            // 
            // buttonBack
            // 
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonBack.Location = new Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(110, 27);
            buttonBack.TabIndex = 5;
            buttonBack.TextColorClicked = Color.White;
            buttonBack.TextColorDefault = Color.Black;
            buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonSave
            // 
            buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSave.ButtonTextTop = "Сохранить";
            buttonSave.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonSave.Location = new Point(127, 270);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(110, 27);
            buttonSave.TabIndex = 6;
            buttonSave.TextColorClicked = Color.White;
            buttonSave.TextColorDefault = Color.Black;
            buttonSave.TextColorFocused = Color.Black;
            // 
            // PriceTicketPrefixLabel
            // 
            PriceTicketPrefixLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceTicketPrefixLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceTicketPrefixLabel.Location = new Point(0, 0);
            PriceTicketPrefixLabel.Name = "PriceTicketPrefixLabel";
            PriceTicketPrefixLabel.Size = new Size(182, 20);
            PriceTicketPrefixLabel.Text = "Префикс ШК ценников:";
            // 
            // PriceTicketPrefixTextBox
            // 
            PriceTicketPrefixTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceTicketPrefixTextBox.Location = new Point(185, 27);
            PriceTicketPrefixTextBox.MaxLength = 2;
            PriceTicketPrefixTextBox.Name = "PriceTicketPrefixTextBox";
            PriceTicketPrefixTextBox.Size = new Size(52, 21);
            PriceTicketPrefixTextBox.TabIndex = 0;
            PriceTicketPrefixTextBox.WordWrap = false;
            // 
            // PriceTicketMaxDaysLabel
            // 
            PriceTicketMaxDaysLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceTicketMaxDaysLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceTicketMaxDaysLabel.Location = new Point(3, 52);
            PriceTicketMaxDaysLabel.Name = "PriceTicketMaxDaysLabel";
            PriceTicketMaxDaysLabel.Size = new Size(234, 20);
            PriceTicketMaxDaysLabel.Text = "Срок действия ценника (дни):";
            // 
            // PriceTicketWarnDaysLabel
            // 
            PriceTicketWarnDaysLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceTicketWarnDaysLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceTicketWarnDaysLabel.Location = new Point(3, 99);
            PriceTicketWarnDaysLabel.Name = "PriceTicketWarnDaysLabel";
            PriceTicketWarnDaysLabel.Size = new Size(234, 57);
            PriceTicketWarnDaysLabel.Text = "Количество дней, за которое предупреждать об окончании срока действия ценника:";
            // 
            // PriceTicketMaxDaysTextBox
            // 
            PriceTicketMaxDaysTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceTicketMaxDaysTextBox.Location = new Point(133, 75);
            PriceTicketMaxDaysTextBox.MaxLength = 4;
            PriceTicketMaxDaysTextBox.Name = "PriceTicketMaxDaysTextBox";
            PriceTicketMaxDaysTextBox.Size = new Size(104, 21);
            PriceTicketMaxDaysTextBox.TabIndex = 1;
            PriceTicketMaxDaysTextBox.WordWrap = false;
            // 
            // PriceTicketWarnDaysTextBox
            // 
            PriceTicketWarnDaysTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceTicketWarnDaysTextBox.Location = new Point(133, 159);
            PriceTicketWarnDaysTextBox.MaxLength = 4;
            PriceTicketWarnDaysTextBox.Name = "PriceTicketWarnDaysTextBox";
            PriceTicketWarnDaysTextBox.Size = new Size(104, 21);
            PriceTicketWarnDaysTextBox.TabIndex = 2;
            PriceTicketWarnDaysTextBox.WordWrap = false;
            // 
            // checkBoxManualInputBarcode
            // 
            checkBoxManualInputBarcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxManualInputBarcode.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            checkBoxManualInputBarcode.Location = new Point(3, 186);
            checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            checkBoxManualInputBarcode.Size = new Size(234, 20);
            checkBoxManualInputBarcode.TabIndex = 3;
            checkBoxManualInputBarcode.Text = "Разрешить ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            checkBoxManualInputExtCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxManualInputExtCode.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            checkBoxManualInputExtCode.Location = new Point(3, 211);
            checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            checkBoxManualInputExtCode.Size = new Size(234, 20);
            checkBoxManualInputExtCode.TabIndex = 4;
            checkBoxManualInputExtCode.Text = "Разрешить ручной ввод л. к.";
            // 
            // PageSettingsCheckPrices
            // 
            BackColor = SystemColors.Window;
            Controls.Add(checkBoxManualInputBarcode);
            Controls.Add(checkBoxManualInputExtCode);
            Controls.Add(PriceTicketPrefixTextBox);
            Controls.Add(PriceTicketMaxDaysTextBox);
            Controls.Add(PriceTicketWarnDaysTextBox);
            Controls.Add(PriceTicketWarnDaysLabel);
            Controls.Add(PriceTicketMaxDaysLabel);
            Controls.Add(PriceTicketPrefixLabel);
            Controls.Add(buttonBack);
            Controls.Add(buttonSave);
            Name = "PageSettingsCheckPrices";
            Size = new Size(240, 300);
            ResumeLayout(false);
        }

        /// <summary>
        /// These explicit IView members route to Control.Hide and Control.Show, which toggle
        /// Visible.
        /// </summary>
        void IView.Hide()
        {
            Hide();
        }

        void IView.Show()
        {
            Show();
        }

        /// <summary>
        /// Initial focus goes to the Save button rather than the first text box.
        /// </summary>
        public void SetFocus()
        {
            buttonSave.Focus();
        }

        /// <summary>
        /// Labels, text boxes and check boxes get the regular size, and both buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            PriceTicketPrefixLabel.SetFont(regularFontSize);
            PriceTicketPrefixTextBox.SetFont(regularFontSize);
            PriceTicketMaxDaysLabel.SetFont(regularFontSize);
            PriceTicketMaxDaysTextBox.SetFont(regularFontSize);
            PriceTicketWarnDaysLabel.SetFont(regularFontSize);
            PriceTicketWarnDaysTextBox.SetFont(regularFontSize);
            checkBoxManualInputBarcode.SetFont(regularFontSize);
            checkBoxManualInputExtCode.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        /// <summary>
        /// Text boxes anchored Right shift with a width change, and the Top|Left|Right controls
        /// stretch with it.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #region Events

        public event EventHandler BackEvent;

        /// <summary>
        /// Copying to a local means a handler removed after the null check cannot cause a
        /// NullReferenceException.
        /// </summary>
        private void OnBackEvent()
        {
            var eventCopy = BackEvent;
            if (eventCopy != null) eventCopy(this, EventArgs.Empty);
        }

        public event EventHandler SaveEvent;

        /// <summary>
        /// Same copy-then-invoke pattern as OnBackEvent.
        /// </summary>
        private void OnSaveEvent()
        {
            var eventCopy = SaveEvent;
            if (eventCopy != null) eventCopy(this, EventArgs.Empty);
        }

        #endregion
    }
}
