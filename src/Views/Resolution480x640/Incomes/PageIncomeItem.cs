/*
 * A Windows Forms control for entering one income line: a barcode, a quantity times a multiplier,
 * a price, a sum and VAT, plus the item's names and code. It exposes typed entries through
 * nullable properties and raises events for its controller. The controller writes computed values
 * back through the Set methods. SetPrice, SetQty and SetSumm raise a flag while they write, so
 * their own writes do not raise PriceChanged, QtyChanged or SumChanged again. The current
 * IncomeItem reaches the VAT box and the code label through a BindingSource that SetItem rebinds
 * on every call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using log4net;

namespace ObmeMex.Views.Resolution480x640.Incomes
{
    public class PageIncomeItem : UserControl, IPageIncomeItemView
    {
        static readonly ILog Log = LogManager.GetLogger(typeof (PageIncomeItem));

        /// <summary>
        /// Item passed to the last SetItem call, and also the BindingSource data source. ClearView
        /// sets it to null.
        /// </summary>
        IncomeItem _currentIncomeItem;
        /// <summary>
        /// Created once in the constructor. It takes the three name radio buttons and the three
        /// AssortmentName properties, and writes into AssortmentNameTextbox through its Text
        /// property.
        /// </summary>
        readonly DisplayNameHelper _displayNameHelper;

        IContainer components;
        ButtonImg BackButton;
        ButtonImg SaveButton;
        TextBox BarcodeTextBox;
        Label label1;
        Label label2;
        TextBox QtyTextbox;
        TextBox MultiplierTextbox;
        TextBox MultipliedQuantityTextbox;
        Label label3;
        Label label4;
        TextBox PriceTextbox;
        TextBox SumTotalTextbox;
        TextBox VatTextbox;
        Label PriceTotalLabel;
        Label VatLabel;
        TextBox AssortmentNameTextbox;
        Label PriceLabel;
        Label label8;
        Label AssortmentExtCodeLabel;
        Label label10;
        Label TotalQuantityLabel;
        ButtonImg ChangeQuantityModeButton;
        ButtonImg ChooseVatButton;
        BindingSource ItemBindingSource;
        Panel displayNamePanel;
        RadioButton name3Rb;
        RadioButton name2Rb;
        RadioButton nameRb;

        #region Properties

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Reads the read-only multiplier box that SetMultiplier fills. Returns null when the text
        /// does not parse, for example after ClearView empties it.
        /// </summary>
        public decimal? Multiplier 
        {
            get 
            {
                decimal multiplier;
                return DataConversion.TryConvert(MultiplierTextbox.Text, out multiplier)
                    ? (decimal?)multiplier
                    : null;
            }
        }

        /// <summary>
        /// Null when the price box is empty or not a number, so callers must handle a missing
        /// price.
        /// </summary>
        public decimal? Price 
        {
            get 
            {
                decimal price;
                return DataConversion.TryConvert(PriceTextbox.Text, out price)
                    ? (decimal?)price
                    : null;
            }
        }

        /// <summary>
        /// Parses what the user typed. An empty or invalid entry gives null, not zero.
        /// </summary>
        public decimal? Qty 
        {
            get 
            {
                decimal qty;
                return DataConversion.TryConvert(QtyTextbox.Text, out qty)
                    ? (decimal?)qty
                    : null;
            }
        }

        /// <summary>
        /// Null on text that does not parse. SetSumm writes a null sum as an empty string, which
        /// reads back as null.
        /// </summary>
        public decimal? Sum 
        {
            get 
            {
                decimal summ;
                return DataConversion.TryConvert(SumTotalTextbox.Text, out summ)
                    ? summ
                    : (decimal?)null;
            }
        }

        /// <summary>
        /// Reads the read-only product box. The product is not computed here; the controller
        /// supplies it through SetSummQty.
        /// </summary>
        public decimal? SumQty
        {
            get
            {
                decimal sumQty;
                return DataConversion.TryConvert(MultipliedQuantityTextbox.Text, out sumQty)
                    ? sumQty
                    : (decimal?)null;
            }
        }

        /// <summary>
        /// Unlike the other properties, returns 0 instead of null when the text does not parse, so
        /// an empty VAT box reads as zero VAT.
        /// </summary>
        public decimal Vat 
        {
            get 
            {
                decimal vat;
                return DataConversion.TryConvert(VatTextbox.Text, out vat)
                       ? vat
                       : 0m;
            }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because BindEvents, SetImages and the name helper
        /// all use the controls it creates. The control stays hidden until IView.Show is called.
        /// </summary>
        public PageIncomeItem()
        {
            InitializeComponent();

            // Gives the first barcode a starting time even if the box never raises GotFocus or
            // KeyUp before the user presses Enter.
            _barcodeStartEnter = TimeProvider.Current.Now;

            Visible = false;

            BindEvents();

            SetImages();


            // The helper gets reflected PropertyInfo objects by name. If an IncomeItem property is
            // renamed, GetProperty returns null here and the compiler gives no warning.
            var incomeItemType = typeof(IncomeItem);
            var textBoxType = typeof (TextBox);
            _displayNameHelper = new DisplayNameHelper(this, 
                nameRb, name2Rb, name3Rb,
                incomeItemType.GetProperty("AssortmentName"),
                incomeItemType.GetProperty("AssortmentName2"),
                incomeItemType.GetProperty("AssortmentName3"),
                AssortmentNameTextbox,
                textBoxType.GetProperty("Text"));
        }

        /// <summary>
        /// Disposes the components container, which owns ItemBindingSource, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new Container();
            BarcodeTextBox = new TextBox();
            label1 = new Label();
            label2 = new Label();
            QtyTextbox = new TextBox();
            MultiplierTextbox = new TextBox();
            MultipliedQuantityTextbox = new TextBox();
            label3 = new Label();
            label4 = new Label();
            PriceTextbox = new TextBox();
            SumTotalTextbox = new TextBox();
            VatTextbox = new TextBox();
            PriceTotalLabel = new Label();
            VatLabel = new Label();
            AssortmentNameTextbox = new TextBox();
            PriceLabel = new Label();
            label8 = new Label();
            AssortmentExtCodeLabel = new Label();
            label10 = new Label();
            TotalQuantityLabel = new Label();
            ChangeQuantityModeButton = new ButtonImg();
            BackButton = new ButtonImg();
            SaveButton = new ButtonImg();
            ChooseVatButton = new ButtonImg();
            ItemBindingSource = new BindingSource(components);
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            ((ISupportInitialize)ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeTextBox.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(59, 7);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(174, 29);
            BarcodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label1.Location = new Point(4, 12);
            label1.Name = "label1";
            label1.Size = new Size(60, 20);
            label1.Text = "ШК:";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label2.Location = new Point(4, 41);
            label2.Name = "label2";
            label2.Size = new Size(175, 20);
            label2.Text = "Введите количество:";
            // 
            // QtyTextbox
            // 
            QtyTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            QtyTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QtyTextbox.Location = new Point(8, 64);
            QtyTextbox.Name = "QtyTextbox";
            QtyTextbox.Size = new Size(52, 26);
            QtyTextbox.TabIndex = 2;
            // 
            // MultiplierTextbox
            // 
            MultiplierTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            MultiplierTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultiplierTextbox.Location = new Point(80, 64);
            MultiplierTextbox.Name = "MultiplierTextbox";
            MultiplierTextbox.ReadOnly = true;
            MultiplierTextbox.Size = new Size(52, 26);
            MultiplierTextbox.TabIndex = 6;
            // 
            // MultipliedQuantityTextbox
            // 
            MultipliedQuantityTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            MultipliedQuantityTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultipliedQuantityTextbox.Location = new Point(152, 64);
            MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            MultipliedQuantityTextbox.ReadOnly = true;
            MultipliedQuantityTextbox.Size = new Size(52, 26);
            MultipliedQuantityTextbox.TabIndex = 7;
            // 
            // label3
            // 
            label3.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label3.Location = new Point(62, 70);
            label3.Name = "label3";
            label3.Size = new Size(22, 20);
            label3.Text = "*";
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label4.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label4.Location = new Point(133, 66);
            label4.Name = "label4";
            label4.Size = new Size(22, 20);
            label4.Text = "=";
            // 
            // PriceTextbox
            // 
            PriceTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceTextbox.Location = new Point(8, 115);
            PriceTextbox.Name = "PriceTextbox";
            PriceTextbox.Size = new Size(64, 26);
            PriceTextbox.TabIndex = 3;
            // 
            // SumTotalTextbox
            // 
            SumTotalTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SumTotalTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            SumTotalTextbox.Location = new Point(81, 115);
            SumTotalTextbox.Name = "SumTotalTextbox";
            SumTotalTextbox.Size = new Size(64, 26);
            SumTotalTextbox.TabIndex = 4;
            // 
            // VatTextbox
            // 
            VatTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            VatTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            VatTextbox.Location = new Point(157, 115);
            VatTextbox.Name = "VatTextbox";
            VatTextbox.ReadOnly = true;
            VatTextbox.Size = new Size(48, 26);
            VatTextbox.TabIndex = 8;
            // 
            // PriceTotalLabel
            // 
            PriceTotalLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceTotalLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceTotalLabel.Location = new Point(82, 94);
            PriceTotalLabel.Name = "PriceTotalLabel";
            PriceTotalLabel.Size = new Size(63, 20);
            PriceTotalLabel.Text = "Сумма:";
            // 
            // VatLabel
            // 
            VatLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            VatLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            VatLabel.Location = new Point(157, 94);
            VatLabel.Name = "VatLabel";
            VatLabel.Size = new Size(59, 20);
            VatLabel.Text = "НДС:";
            // 
            // AssortmentNameTextbox
            // 
            AssortmentNameTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AssortmentNameTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            AssortmentNameTextbox.Location = new Point(7, 148);
            AssortmentNameTextbox.Multiline = true;
            AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            AssortmentNameTextbox.ReadOnly = true;
            AssortmentNameTextbox.ScrollBars = ScrollBars.Vertical;
            AssortmentNameTextbox.Size = new Size(194, 65);
            AssortmentNameTextbox.TabIndex = 5;
            AssortmentNameTextbox.TabStop = false;
            // 
            // PriceLabel
            // 
            PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PriceLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceLabel.Location = new Point(8, 94);
            PriceLabel.Name = "PriceLabel";
            PriceLabel.Size = new Size(56, 20);
            PriceLabel.Text = "Цена:";
            // 
            // label8
            // 
            label8.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label8.Location = new Point(8, 218);
            label8.Name = "label8";
            label8.Size = new Size(57, 20);
            label8.Text = "Код:";
            // 
            // AssortmentExtCodeLabel
            // 
            AssortmentExtCodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AssortmentExtCodeLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            AssortmentExtCodeLabel.ForeColor = Color.Blue;
            AssortmentExtCodeLabel.Location = new Point(65, 218);
            AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            AssortmentExtCodeLabel.Size = new Size(168, 20);
            AssortmentExtCodeLabel.Text = "...";
            // 
            // label10
            // 
            label10.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label10.Location = new Point(8, 242);
            label10.Name = "label10";
            label10.Size = new Size(98, 20);
            label10.Text = "Количество:";
            // 
            // TotalQuantityLabel
            // 
            TotalQuantityLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TotalQuantityLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            TotalQuantityLabel.ForeColor = Color.Blue;
            TotalQuantityLabel.Location = new Point(112, 242);
            TotalQuantityLabel.Name = "TotalQuantityLabel";
            TotalQuantityLabel.Size = new Size(118, 20);
            TotalQuantityLabel.Text = "...";
            // 
            // ChangeQuantityModeButton
            // 
            ChangeQuantityModeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ChangeQuantityModeButton.ButtonTextTop = "...";
            ChangeQuantityModeButton.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            ChangeQuantityModeButton.Location = new Point(210, 63);
            ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            ChangeQuantityModeButton.Size = new Size(27, 27);
            ChangeQuantityModeButton.TabIndex = 9;
            ChangeQuantityModeButton.TextColorClicked = Color.White;
            ChangeQuantityModeButton.TextColorDefault = Color.Black;
            ChangeQuantityModeButton.TextColorFocused = Color.Black;
            // 
            // BackButton
            // 
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 11;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;
            // 
            // SaveButton
            // 
            SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SaveButton.ButtonTextTop = "Сохранить";
            SaveButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            SaveButton.Location = new Point(127, 270);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(110, 27);
            SaveButton.TabIndex = 1;
            SaveButton.TextColorClicked = Color.White;
            SaveButton.TextColorDefault = Color.Black;
            SaveButton.TextColorFocused = Color.Black;
            // 
            // ChooseVatButton
            // 
            ChooseVatButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ChooseVatButton.ButtonTextTop = "%";
            ChooseVatButton.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            ChooseVatButton.Location = new Point(210, 115);
            ChooseVatButton.Name = "ChooseVatButton";
            ChooseVatButton.Size = new Size(27, 27);
            ChooseVatButton.TabIndex = 10;
            ChooseVatButton.TextColorClicked = Color.White;
            ChooseVatButton.TextColorDefault = Color.Black;
            ChooseVatButton.TextColorFocused = Color.Black;
            // 
            // ItemBindingSource
            // 
            ItemBindingSource.DataSource = typeof(IncomeItem);
            // 
            // displayNamePanel
            // 
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Location = new Point(202, 148);
            displayNamePanel.Name = "displayNamePanel";
            displayNamePanel.Size = new Size(40, 65);
            // 
            // name3Rb
            // 
            name3Rb.Location = new Point(0, 42);
            name3Rb.Name = "name3Rb";
            name3Rb.Size = new Size(46, 20);
            name3Rb.TabIndex = 2;
            name3Rb.TabStop = false;
            name3Rb.Text = "Ц2";
            // 
            // name2Rb
            // 
            name2Rb.Location = new Point(0, 21);
            name2Rb.Name = "name2Rb";
            name2Rb.Size = new Size(46, 20);
            name2Rb.TabIndex = 1;
            name2Rb.TabStop = false;
            name2Rb.Text = "Ц1";
            // 
            // nameRb
            // 
            nameRb.Checked = true;
            nameRb.Location = new Point(0, 0);
            nameRb.Name = "nameRb";
            nameRb.Size = new Size(46, 20);
            nameRb.TabIndex = 0;
            nameRb.TabStop = false;
            nameRb.Text = "Н";
            // 
            // PageIncomeItem
            // 
            BackColor = SystemColors.Window;
            Controls.Add(displayNamePanel);
            Controls.Add(ChooseVatButton);
            Controls.Add(ChangeQuantityModeButton);
            Controls.Add(TotalQuantityLabel);
            Controls.Add(label10);
            Controls.Add(AssortmentExtCodeLabel);
            Controls.Add(label8);
            Controls.Add(PriceLabel);
            Controls.Add(AssortmentNameTextbox);
            Controls.Add(VatLabel);
            Controls.Add(PriceTotalLabel);
            Controls.Add(VatTextbox);
            Controls.Add(SumTotalTextbox);
            Controls.Add(PriceTextbox);
            Controls.Add(MultipliedQuantityTextbox);
            Controls.Add(MultiplierTextbox);
            Controls.Add(QtyTextbox);
            Controls.Add(label2);
            Controls.Add(BackButton);
            Controls.Add(SaveButton);
            Controls.Add(BarcodeTextBox);
            Controls.Add(label1);
            Controls.Add(label3);
            Controls.Add(label4);
            Name = "PageIncomeItem";
            Size = new Size(240, 300);
            ((ISupportInitialize)ItemBindingSource).EndInit();
            displayNamePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// The VAT box binds two-way with OnPropertyChanged, so every change to its text, typed or
        /// from SetVat, goes straight into the item's Vat. The code label only displays the item's
        /// code and never writes back. SetItem calls this only for a non-null item.
        /// </summary>
        void BindControls()
        {
            VatTextbox.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "Vat", true, DataSourceUpdateMode.OnPropertyChanged));
            
            AssortmentExtCodeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentExtCode", true, DataSourceUpdateMode.Never));
        }

        void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            // Any key release while the box is empty or holds one character restarts the timer.
            // The measured time therefore runs from about the first character to Enter. For
            // example, a code typed from 10:00:00.0 to Enter at 10:00:00.3 reports 300 ms.
            BarcodeTextBox.KeyUp += (s, e) =>
                {
                    if (string.IsNullOrEmpty(BarcodeTextBox.Text)
                        || BarcodeTextBox.Text.Length == 1)
                    {
                        _barcodeStartEnter = TimeProvider.Current.Now;
                    }

                    if (e.KeyCode != Keys.Enter)
                    {
                        return;
                    }

                    // Handlers may set Handled and change Barcode. If Handled is set, the box
                    // shows the returned barcode; otherwise it is cleared for the next entry.
                    var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                    // The timer restarts before the event is raised, so time spent in handlers is
                    // not counted against the next barcode.
                    _barcodeStartEnter = TimeProvider.Current.Now;
                    OnBarcodeEntered(args);
                    BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
                };
            SaveButton.Click += (s, e) => OnSaveEvent();
            ChooseVatButton.Click += (s, e) => OnChooseVatEvent();
            // The press length, from MouseDown to MouseUp, decides which mode event ChangeMode
            // raises.
            ChangeQuantityModeButton.MouseDown += (s, e) => _downDateTime = TimeProvider.Current.Now;
            ChangeQuantityModeButton.MouseUp 
                += (s, e) =>
                       {
                           _downPeriod = TimeProvider.Current.Now.Subtract(_downDateTime);
                           ChangeMode();
                       };
            
            PriceTextbox.TextChanged += (s, e) => OnPriceChanged();
            // Enter moves on to the sum box when it is editable; otherwise it goes to the Save
            // button.
            PriceTextbox.KeyUp += (s, e) =>
                                  {
                                      if (e.KeyCode != Keys.Enter)
                                      {
                                          return;
                                      }

                                      if (!SumTotalTextbox.ReadOnly)
                                      {
                                          FocusOnSumm();
                                      } else FocusOnSave();
                                  };

            QtyTextbox.TextChanged += (s, e) => OnQtyChanged();
            // Enter moves to the next editable field, skipping read-only boxes: price, then sum,
            // then Save.
            QtyTextbox.KeyUp += (s, e) =>
                                {
                                    if (e.KeyCode != Keys.Enter)
                                    {
                                        return;
                                    }

                                    if (!PriceTextbox.ReadOnly)
                                    {
                                        FocusOnPrice();
                                    } else if (!SumTotalTextbox.ReadOnly)
                                    {
                                        FocusOnSumm();
                                    } else FocusOnSave();
                                };

            SumTotalTextbox.TextChanged += (s, e) => OnSumChanged();
            SumTotalTextbox.KeyUp += (s, e) =>
                                     {
                                         if (e.KeyCode != Keys.Enter)
                                         {
                                             return;
                                         }
                                         FocusOnSave();
                                     };
            // Restarts the barcode timer whenever the box gains focus.
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        /// <summary>
        /// A press longer than 700 ms raises the long event. Exactly 700 ms counts as short, so 850
        /// ms gives the long event and 300 ms the short one.
        /// </summary>
        void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", _downPeriod.TotalMilliseconds);
            if (_downPeriod.TotalMilliseconds > 700)
            {
                OnChangeQuantityModeLongEvent();
            } else OnChangeQuantityModeEvent();
        }

        /// <summary>
        /// Unbinding first stops the emptied VAT box and code label from writing blanks back into
        /// the outgoing item. The suppression flags are not set here, so emptying a non-empty qty,
        /// price or sum box still raises QtyChanged, PriceChanged or SumChanged.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            _currentIncomeItem = null;
            ItemBindingSource.DataSource = null;
            BarcodeTextBox.Text = string.Empty;
            QtyTextbox.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;

            PriceTextbox.Text = string.Empty;
            SumTotalTextbox.Text = string.Empty;
            VatTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;

            TotalQuantityLabel.Text = string.Empty;
        }

        /// <summary>
        /// Selecting all the text means the next key pressed or code scanned replaces the old
        /// contents instead of being appended.
        /// </summary>
        public void FocusOnBarcode()
        {
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }

        public void FocusOnPrice()
        {
            PriceTextbox.Focus();
            PriceTextbox.SelectAll();
        }

        public void FocusOnQty()
        {
            QtyTextbox.Focus();
            QtyTextbox.SelectAll();
        }

        /// <summary>
        /// Save has no text, so it only takes focus. Pressing Enter then activates the button as
        /// usual.
        /// </summary>
        public void FocusOnSave()
        {
            SaveButton.Focus();
        }

        public void FocusOnSumm()
        {
            SumTotalTextbox.Focus();
            SumTotalTextbox.SelectAll();
        }

        void OnBackEvent()
        {
            if(null != BackEvent) BackEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rejects null args, because the KeyUp handler reads Handled and Barcode from them after
        /// the event returns.
        /// </summary>
        void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            if (null != BarcodeEntered) BarcodeEntered(this, e);
        }

        void OnChangeQuantityModeEvent()
        {
            if (null != ChangeQuantityModeEvent) ChangeQuantityModeEvent(this, EventArgs.Empty);
        }

        void OnChangeQuantityModeLongEvent()
        {
            if (null != ChangeQuantityModeLongEvent) ChangeQuantityModeLongEvent(this, EventArgs.Empty);
        }

        void OnChooseVatEvent()
        {
            if (null != ChooseVatEvent) ChooseVatEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does not raise the event while SetPrice is writing, so only user edits reach
        /// subscribers.
        /// </summary>
        void OnPriceChanged()
        {
            if (null != PriceChanged && !_priceChanging) PriceChanged(this, EventArgs.Empty);
        }

        void OnQtyChanged()
        {
            if (null != QtyChanged && !_qtyChanging) QtyChanged(this, EventArgs.Empty);
        }

        void OnSaveEvent()
        {
            if (null != SaveEvent) SaveEvent(this, EventArgs.Empty);
        }

        void OnSumChanged()
        {
            if (null != SumChanged && !_sumChanging) SumChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Explicit implementations that pass IView calls to the Control Show and Hide methods.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Each mode setter changes the glyph on the mode button and calls Refresh so the button
        /// repaints at once.
        /// </summary>
        public void SetAdditionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "+";
            ChangeQuantityModeButton.Refresh();
        }

        public void SetContinuousSubstructionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "--";
            ChangeQuantityModeButton.Refresh();
        }

        public void SetFocus()
        {
            FocusOnBarcode();
        }

        /// <summary>
        /// Written by the MouseDown and MouseUp handlers; ChangeMode reads the press length.
        /// </summary>
        DateTime _downDateTime;
        TimeSpan _downPeriod;

        /// <summary>
        /// Labels and text boxes get the regular size; buttons and radio buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);

            PriceLabel.SetFont(regularFontSize);
            PriceTotalLabel.SetFont(regularFontSize);
            VatLabel.SetFont(regularFontSize);
            label8.SetFont(regularFontSize);
            label10.SetFont(regularFontSize);
            AssortmentExtCodeLabel.SetFont(regularFontSize);
            TotalQuantityLabel.SetFont(regularFontSize);

            BarcodeTextBox.SetFont(regularFontSize);
            QtyTextbox.SetFont(regularFontSize);
            MultiplierTextbox.SetFont(regularFontSize);
            MultipliedQuantityTextbox.SetFont(regularFontSize);
            PriceTextbox.SetFont(regularFontSize);
            SumTotalTextbox.SetFont(regularFontSize);
            VatTextbox.SetFont(regularFontSize);

            AssortmentNameTextbox.SetFont(regularFontSize);

            ChangeQuantityModeButton.SetFont(smallFontSize);
            ChooseVatButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            SaveButton.SetFont(smallFontSize);

            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        void SetImages()
        {
            ChangeQuantityModeButton .SetBigImages();
            ChooseVatButton.SetBigImages();
            BackButton.SetBigImages();
            SaveButton.SetBigImages();
        }

        /// <summary>
        /// Old bindings are cleared before the data source changes, so they do not remain attached
        /// to the previous item. A null item leaves the control unbound, but the name helper still
        /// receives it.
        /// </summary>
        public void SetItem(IncomeItem incomeItem)
        {
            UnBindControls();

            _currentIncomeItem = incomeItem;

            ItemBindingSource.DataSource = _currentIncomeItem;

            if(_currentIncomeItem != null)
            {
                BindControls();
            }

            _displayNameHelper.SetItem(incomeItem);
        }

        /// <summary>
        /// Formats with the invariant culture: 2.5 becomes "2.5" in any locale, and null becomes an
        /// empty string.
        /// </summary>
        public void SetMultiplier(decimal? multiplier)
        {
            MultiplierTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", multiplier);
        }

        /// <summary>
        /// True only while SetPrice is changing PriceTextbox.Text.
        /// </summary>
        bool _priceChanging = false;

        /// <summary>
        /// The finally block clears the flag even if the text assignment throws. Otherwise
        /// PriceChanged would stay silenced from then on.
        /// </summary>
        public void SetPrice(decimal? price)
        {
            _priceChanging = true;
            try
            {
                PriceTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", price);
            }
            finally
            {
                _priceChanging = false;
            }
        }

        /// <summary>
        /// Locks every price field and the VAT chooser. Because the sum box is also locked, Enter
        /// from quantity now goes straight to Save.
        /// </summary>
        public void SetPriceDisabled()
        {
            PriceTextbox.ReadOnly = true;
            SumTotalTextbox.ReadOnly = true;
            VatTextbox.ReadOnly = true;
            ChooseVatButton.Enabled = false;
        }

        /// <summary>
        /// VAT stays read-only even when prices are editable; only ChooseVatButton gives a way to
        /// change it.
        /// </summary>
        public void SetPriceEnabled()
        {
            PriceTextbox.ReadOnly = false;
            SumTotalTextbox.ReadOnly = false;
            VatTextbox.ReadOnly = true;
            ChooseVatButton.Enabled = true;
        }

        /// <summary>
        /// Only hides the fields. Their ReadOnly state and contents are unchanged, so the Price and
        /// Sum properties still read whatever text the hidden boxes hold.
        /// </summary>
        public void SetPriceInvisible()
        {
            PriceLabel.Visible = false;
            PriceTotalLabel.Visible = false;
            VatLabel.Visible = false;
            PriceTextbox.Visible = false;
            SumTotalTextbox.Visible = false;
            VatTextbox.Visible = false;
            ChooseVatButton.Visible = false;
        }

        public void SetPriceVisible()
        {
            PriceLabel.Visible = true;
            PriceTotalLabel.Visible = true;
            VatLabel.Visible = true;
            PriceTextbox.Visible = true;
            SumTotalTextbox.Visible = true;
            VatTextbox.Visible = true;
            ChooseVatButton.Visible = true;
        }

        /// <summary>
        /// True only while SetQty is changing QtyTextbox.Text.
        /// </summary>
        bool _qtyChanging = false;

        /// <summary>
        /// Same suppression pattern as SetPrice, so the controller can write a quantity without
        /// getting its own QtyChanged back.
        /// </summary>
        public void SetQty(decimal? qty)
        {
            _qtyChanging = true;
            try
            {
                QtyTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
            }
            finally
            {
                _qtyChanging = false;
            }
        }

        public void SetReplaceMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "З";
            ChangeQuantityModeButton.Refresh();
        }

        /// <summary>
        /// Sets Width and Height directly from the given pixel values.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSubstructionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "-";
            ChangeQuantityModeButton.Refresh();
        }

        /// <summary>
        /// Affects Enter navigation too: quantity and price then skip the sum box.
        /// </summary>
        public void SetSumDisabled()
        {
            SumTotalTextbox.ReadOnly = true;
        }

        public void SetSumEnabled()
        {
            SumTotalTextbox.ReadOnly = false;
        }

        /// <summary>
        /// True only while SetSumm is changing SumTotalTextbox.Text.
        /// </summary>
        bool _sumChanging = false;

        /// <summary>
        /// Same suppression pattern as SetPrice, for SumChanged.
        /// </summary>
        public void SetSumm(decimal? sum)
        {
            _sumChanging = true;
            try
            {
                SumTotalTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", sum);
            }
            finally
            {
                _sumChanging = false;
            }
        }

        /// <summary>
        /// No suppression flag is needed, because no TextChanged handler is attached to
        /// MultipliedQuantityTextbox.
        /// </summary>
        public void SetSummQty(decimal? qty)
        {
            MultipliedQuantityTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetTotalQty(decimal? qty)
        {
            TotalQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <summary>
        /// While an item is bound, the new text also updates that item's Vat through the
        /// OnPropertyChanged binding.
        /// </summary>
        public void SetVat(decimal vat)
        {
            VatTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", vat);
        }

        /// <summary>
        /// Removes only the two bindings that BindControls adds; the BindingSource data source is
        /// left for the caller to change.
        /// </summary>
        void UnBindControls()
        {
            VatTextbox.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
        }

        public event EventHandler<EventArgs> BackEvent; 

        /// <summary>
        /// Raised on Enter in the barcode box. Its args carry the elapsed typing time and the text,
        /// and handlers can set Handled and replace Barcode.
        /// </summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        /// <summary>
        /// Raised instead of ChangeQuantityModeEvent when the mode button is held longer than 700
        /// ms.
        /// </summary>
        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;

        public event EventHandler<EventArgs> ChooseVatEvent;
 
        public event EventHandler<EventArgs> PriceChanged;

        public event EventHandler<EventArgs> QtyChanged;

        public event EventHandler<EventArgs> SaveEvent;

        public event EventHandler<EventArgs> SumChanged;

        /// <summary>
        /// Start of the current barcode entry. The constructor, GotFocus, early keystrokes and each
        /// Enter reset it.
        /// </summary>
        DateTime _barcodeStartEnter;
    }
}
