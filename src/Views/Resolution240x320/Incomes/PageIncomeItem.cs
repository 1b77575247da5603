/*
 * A Windows Forms user control for one incoming item line. It shows a barcode box, quantity times
 * multiplier equals multiplied quantity, price, sum and VAT, and the item's name and code. It
 * computes nothing itself. User actions become events, and a listener reads the parsed properties
 * and writes results back through the Set methods. SetQty, SetPrice and SetSumm raise guard flags
 * so the TextChanged they cause is not reported back as a user edit. SetItem binds the VAT box and
 * code label to the item through ItemBindingSource and passes the item to a helper that fills the
 * name box.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    public class PageIncomeItem : UserControl, IPageIncomeItemView, IView
    {
        /// <summary>
        /// Static logger shared by all instances; it records only how long the quantity mode button
        /// was held.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeItem));

        /// <summary>
        /// Built in the constructor from the three radio buttons, three reflected item properties
        /// and the name box's Text property; SetItem forwards each item to it.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        /// <summary>
        /// Item given to SetItem and also the binding source's data source; ClearView resets it to
        /// null.
        /// </summary>
        private IncomeItem _currentIncomeItem;

        /// <summary>
        /// Stamped on MouseDown of the mode button; MouseUp subtracts it to get _downPeriod, which
        /// ChangeMode compares with 700 ms.
        /// </summary>
        private DateTime _downDateTime;
        private TimeSpan _downPeriod;
        /// <summary>
        /// Time the current barcode began. It is reset on focus, when the box holds zero or one
        /// character, and after each Enter, so the elapsed time sent with BarcodeEntered covers one
        /// barcode. Reset at 10:00:00.000 and Enter at 10:00:00.150 give 150 ms.
        /// </summary>
        private DateTime _barcodeStartEnter;

        /// <summary>
        /// Guard flags, true only while SetQty, SetPrice or SetSumm write their box, so the
        /// matching On...Changed method skips raising its event for text the code wrote.
        /// </summary>
        private bool _qtyChanging;
        private bool _priceChanging;
        private bool _sumChanging;

        private System.ComponentModel.IContainer components;
        private ButtonImg BackButton;
        private ButtonImg SaveButton;
        private TextBox BarcodeTextBox;
        private Label label1;
        private Label label2;
        private TextBox QtyTextbox;
        private TextBox MultiplierTextbox;
        private TextBox MultipliedQuantityTextbox;
        private Label label3;
        private Label label4;
        private TextBox PriceTextbox;
        private TextBox SumTotalTextbox;
        private TextBox VatTextbox;
        private Label PriceTotalLabel;
        private Label VatLabel;
        private TextBox AssortmentNameTextbox;
        private Label PriceLabel;
        private Label label8;
        private Label AssortmentExtCodeLabel;
        private Label label10;
        private Label TotalQuantityLabel;
        private ButtonImg ChangeQuantityModeButton;
        private ButtonImg ChooseVatButton;
        private BindingSource ItemBindingSource;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;

        public event EventHandler<EventArgs> BackEvent;

        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;

        public event EventHandler<EventArgs> ChooseVatEvent;

        public event EventHandler<EventArgs> PriceChanged;

        public event EventHandler<EventArgs> QtyChanged;

        public event EventHandler<EventArgs> SaveEvent;

        public event EventHandler<EventArgs> SumChanged;

        public string Barcode
        {
            get
            {
                return BarcodeTextBox.Text;
            }

            set
            {
                BarcodeTextBox.Text = value;
            }
        }

        /// <summary>
        /// Parses the read-only multiplier box and returns null when the text does not convert, for
        /// example when it is empty after ClearView or after SetMultiplier(null).
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(MultiplierTextbox.Text, out number))
                {
                    return number;
                }

                return null;
            }
        }

        /// <summary>
        /// Null when the price text does not convert, so listeners must handle a partly typed or
        /// empty price.
        /// </summary>
        public decimal? Price
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(PriceTextbox.Text, out number))
                {
                    return number;
                }

                return null;
            }
        }

        /// <summary>
        /// Same parsing as Price, applied to the quantity the user types.
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(QtyTextbox.Text, out number))
                {
                    return number;
                }

                return null;
            }
        }

        /// <summary>
        /// Null when the sum box is empty or unparsable.
        /// </summary>
        public decimal? Sum
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(SumTotalTextbox.Text, out number))
                {
                    return number;
                }

                return null;
            }
        }

        /// <summary>
        /// Reads the product box that SetSummQty fills; null if it was never set.
        /// </summary>
        public decimal? SumQty
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(MultipliedQuantityTextbox.Text, out number))
                {
                    return number;
                }

                return null;
            }
        }

        /// <summary>
        /// Unlike the other numeric properties, this falls back to 0 instead of null when the VAT
        /// text does not convert.
        /// </summary>
        public decimal Vat
        {
            get
            {
                decimal number;
                if (DataConversion.TryConvert<decimal>(VatTextbox.Text, out number))
                {
                    return number;
                }

                return 0;
            }
        }

        /// <summary>
        /// The control starts hidden and appears only through IView.Show; events and button images
        /// are set up before the name helper is built.
        /// </summary>
        public PageIncomeItem()
        {
            this.InitializeComponent();

            // Gives the barcode timer a starting point in case Enter comes before the box ever
            // gets focus or a first keystroke.
            _barcodeStartEnter = TimeProvider.Current.Now;
            this.Visible = false;
            this.BindEvents();
            this.SetImages();

            // Property metadata is passed to the helper so it can copy the chosen item name into
            // the name box's Text.
            var incomeItemType = typeof(IncomeItem);
            var textBoxType = typeof(TextBox);

            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                incomeItemType.GetProperty("AssortmentName"),
                incomeItemType.GetProperty("AssortmentName2"),
                incomeItemType.GetProperty("AssortmentName3"),
                AssortmentNameTextbox,
                textBoxType.GetProperty("Text"));
        }

        /// <summary>
        /// Called only from SetItem with a non-null item. VAT is two-way and pushes each change of
        /// Text into the item's Vat; the code label is display only (DataSourceUpdateMode.Never).
        /// </summary>
        private void BindControls()
        {
            this.VatTextbox.DataBindings.Add(new Binding("Text", this.ItemBindingSource, "Vat", true, DataSourceUpdateMode.OnPropertyChanged));
            this.AssortmentExtCodeLabel.DataBindings.Add(new Binding("Text", this.ItemBindingSource, "AssortmentExtCode", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// Wires every control once. Enter moves focus forward and skips read-only boxes: quantity
        /// goes to price, then sum, then Save; price goes to sum or Save; sum goes to Save.
        /// </summary>
        private void BindEvents()
        {
            this.BackButton.Click += (s, e) => this.OnBackEvent();
            this.BarcodeTextBox.KeyUp += (s, e) =>
                {
                    // KeyUp runs after the character is already in the box, so a length of 0 or 1
                    // means a new barcode is starting and the timer restarts.
                    if (string.IsNullOrEmpty(this.BarcodeTextBox.Text) || this.BarcodeTextBox.Text.Length == 1)
                    {
                        this._barcodeStartEnter = TimeProvider.Current.Now;
                    }

                    if (e.KeyCode != Keys.Return)
                    {
                        return;
                    }

                    // The args carry the text and how long it took from the first character to
                    // Enter.
                    var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - this._barcodeStartEnter, this.BarcodeTextBox.Text);

                    // The timer is reset before the event is raised, so the next barcode is timed
                    // from this moment and not from when the handlers finish.
                    this._barcodeStartEnter = TimeProvider.Current.Now;

                    this.OnBarcodeEntered(args);

                    // If a handler marks the args handled, the box shows args.Barcode; otherwise
                    // the box is emptied for the next scan.
                    this.BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
                };

            this.SaveButton.Click += (s, e) => this.OnSaveEvent();
            this.ChooseVatButton.Click += (s, e) => this.OnChooseVatEvent();
            // The MouseDown and MouseUp pair measures the press; ChangeMode then chooses a short
            // or long press event.
            this.ChangeQuantityModeButton.MouseDown += (s, e) => this._downDateTime = TimeProvider.Current.Now;
            this.ChangeQuantityModeButton.MouseUp += (s, e) =>
                {
                    this._downPeriod = TimeProvider.Current.Now.Subtract(this._downDateTime);
                    this.ChangeMode();
                };

            // TextChanged also fires when the code writes the text; OnPriceChanged drops those
            // cases through _priceChanging.
            this.PriceTextbox.TextChanged += (s, e) => this.OnPriceChanged();
            this.PriceTextbox.KeyUp += (s, e) =>
                {
                    if (e.KeyCode != Keys.Return)
                    {
                        return;
                    }

                    // A read-only sum box is skipped, so after SetPriceDisabled or SetSumDisabled,
                    // Enter here goes straight to Save.
                    if (!this.SumTotalTextbox.ReadOnly)
                    {
                        this.FocusOnSumm();

                        return;
                    }

                    this.FocusOnSave();
                };

            this.QtyTextbox.TextChanged += (s, e) => this.OnQtyChanged();
            this.QtyTextbox.KeyUp += (s, e) =>
                {
                    if (e.KeyCode != Keys.Return)
                    {
                        return;
                    }

                    if (!this.PriceTextbox.ReadOnly)
                    {
                        this.FocusOnPrice();

                        return;
                    }

                    if (!this.SumTotalTextbox.ReadOnly)
                    {
                        this.FocusOnSumm();

                        return;
                    }

                    this.FocusOnSave();
                };

            this.SumTotalTextbox.TextChanged += (s, e) => this.OnSumChanged();
            this.SumTotalTextbox.KeyUp += (s, e) =>
                {
                    if (e.KeyCode != Keys.Return)
                    {
                        return;
                    }

                    this.FocusOnSave();
                };

            this.BarcodeTextBox.GotFocus += (s, e) => this._barcodeStartEnter = TimeProvider.Current.Now;
        }

        /// <summary>
        /// A press longer than 700 ms raises the long event and anything else the short one; 800 ms
        /// counts as long, and exactly 700 ms counts as short.
        /// </summary>
        private void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", this._downPeriod.TotalMilliseconds);

            if (this._downPeriod.TotalMilliseconds > 700)
            {
                this.OnChangeQuantityModeLongEvent();

                return;
            }

            this.OnChangeQuantityModeEvent();
        }

        /// <summary>
        /// Bindings are removed first so that blanking the VAT box does not write into the item.
        /// The guard flags are not set here, so clearing the quantity, price and sum boxes raises
        /// QtyChanged, PriceChanged and SumChanged.
        /// </summary>
        public void ClearView()
        {
            this.UnBindControls();

            this._currentIncomeItem = null;
            this.ItemBindingSource.DataSource = null;

            this.BarcodeTextBox.Text = string.Empty;
            this.QtyTextbox.Text = string.Empty;
            this.MultiplierTextbox.Text = string.Empty;
            this.MultipliedQuantityTextbox.Text = string.Empty;
            this.PriceTextbox.Text = string.Empty;
            this.SumTotalTextbox.Text = string.Empty;
            this.VatTextbox.Text = string.Empty;
            this.AssortmentNameTextbox.Text = string.Empty;
            this.AssortmentExtCodeLabel.Text = string.Empty;
            this.TotalQuantityLabel.Text = string.Empty;
        }

        /// <summary>
        /// components owns ItemBindingSource, so disposing it releases the binding source too.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// SelectAll lets the next scan or keystroke replace the old text instead of adding to it.
        /// </summary>
        public void FocusOnBarcode()
        {
            this.BarcodeTextBox.Focus();
            this.BarcodeTextBox.SelectAll();
        }

        /// <summary>
        /// Used by Enter navigation and by listeners; selecting all means typing replaces the old
        /// price.
        /// </summary>
        public void FocusOnPrice()
        {
            this.PriceTextbox.Focus();
            this.PriceTextbox.SelectAll();
        }

        /// <summary>
        /// Same focus-and-select pattern as FocusOnPrice, for the quantity box.
        /// </summary>
        public void FocusOnQty()
        {
            this.QtyTextbox.Focus();
            this.QtyTextbox.SelectAll();
        }

        /// <summary>
        /// Buttons have no text to select, so only focus moves; SaveButton has TabIndex 1, right
        /// after the barcode box.
        /// </summary>
        public void FocusOnSave()
        {
            this.SaveButton.Focus();
        }

        /// <summary>
        /// Target of Enter from the quantity or price box when the sum is editable.
        /// </summary>
        public void FocusOnSumm()
        {
            this.SumTotalTextbox.Focus();
            this.SumTotalTextbox.SelectAll();
        }

        /// <summary>
        /// Layout for a 240-pixel-wide screen. The binding source gets the IncomeItem type first,
        /// so bindings can resolve property names before any item is set. BeginInit and
        /// SuspendLayout are matched by EndInit and ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BarcodeTextBox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.QtyTextbox = new TextBox();
            this.MultiplierTextbox = new TextBox();
            this.MultipliedQuantityTextbox = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.PriceTextbox = new TextBox();
            this.SumTotalTextbox = new TextBox();
            this.VatTextbox = new TextBox();
            this.PriceTotalLabel = new Label();
            this.VatLabel = new Label();
            this.AssortmentNameTextbox = new TextBox();
            this.PriceLabel = new Label();
            this.label8 = new Label();
            this.AssortmentExtCodeLabel = new Label();
            this.label10 = new Label();
            this.TotalQuantityLabel = new Label();
            this.ChangeQuantityModeButton = new ButtonImg();
            this.BackButton = new ButtonImg();
            this.SaveButton = new ButtonImg();
            this.ChooseVatButton = new ButtonImg();
            this.ItemBindingSource = new BindingSource(this.components);
            this.displayNamePanel = new Panel();
            this.name3Rb = new RadioButton();
            this.name2Rb = new RadioButton();
            this.nameRb = new RadioButton();
            ((System.ComponentModel.ISupportInitialize)this.ItemBindingSource).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();

            // BarcodeTextBox
            this.BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BarcodeTextBox.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.BarcodeTextBox.Location = new Point(59, 7);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new Size(174, 29);
            this.BarcodeTextBox.TabIndex = 0;

            // label1
            this.label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label1.Location = new Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "ШК:";

            // label2
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label2.Location = new Point(4, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(175, 20);
            this.label2.Text = "Введите количество:";

            // QtyTextbox
            this.QtyTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.QtyTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.QtyTextbox.Location = new Point(8, 64);
            this.QtyTextbox.Name = "QtyTextbox";
            this.QtyTextbox.Size = new Size(52, 26);
            this.QtyTextbox.TabIndex = 2;

            // MultiplierTextbox
            this.MultiplierTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.MultiplierTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.MultiplierTextbox.Location = new Point(80, 64);
            this.MultiplierTextbox.Name = "MultiplierTextbox";
            this.MultiplierTextbox.ReadOnly = true;
            this.MultiplierTextbox.Size = new Size(52, 26);
            this.MultiplierTextbox.TabIndex = 6;

            // MultipliedQuantityTextbox
            this.MultipliedQuantityTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.MultipliedQuantityTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.MultipliedQuantityTextbox.Location = new Point(152, 64);
            this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            this.MultipliedQuantityTextbox.ReadOnly = true;
            this.MultipliedQuantityTextbox.Size = new Size(52, 26);
            this.MultipliedQuantityTextbox.TabIndex = 7;

            // label3
            this.label3.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.label3.Location = new Point(62, 70);
            this.label3.Name = "label3";
            this.label3.Size = new Size(22, 20);
            this.label3.Text = "*";

            // label4
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.label4.Location = new Point(133, 66);
            this.label4.Name = "label4";
            this.label4.Size = new Size(22, 20);
            this.label4.Text = "=";

            // PriceTextbox
            this.PriceTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.PriceTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.PriceTextbox.Location = new Point(8, 115);
            this.PriceTextbox.Name = "PriceTextbox";
            this.PriceTextbox.Size = new Size(64, 26);
            this.PriceTextbox.TabIndex = 3;

            // SumTotalTextbox
            this.SumTotalTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SumTotalTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.SumTotalTextbox.Location = new Point(81, 115);
            this.SumTotalTextbox.Name = "SumTotalTextbox";
            this.SumTotalTextbox.Size = new Size(64, 26);
            this.SumTotalTextbox.TabIndex = 4;

            // VatTextbox
            this.VatTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.VatTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.VatTextbox.Location = new Point(157, 115);
            this.VatTextbox.Name = "VatTextbox";
            this.VatTextbox.ReadOnly = true;
            this.VatTextbox.Size = new Size(48, 26);
            this.VatTextbox.TabIndex = 8;

            // PriceTotalLabel
            this.PriceTotalLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.PriceTotalLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.PriceTotalLabel.Location = new Point(82, 94);
            this.PriceTotalLabel.Name = "PriceTotalLabel";
            this.PriceTotalLabel.Size = new Size(63, 20);
            this.PriceTotalLabel.Text = "Сумма:";

            // VatLabel
            this.VatLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.VatLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.VatLabel.Location = new Point(157, 94);
            this.VatLabel.Name = "VatLabel";
            this.VatLabel.Size = new Size(59, 20);
            this.VatLabel.Text = "НДС:";

            // AssortmentNameTextbox
            this.AssortmentNameTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AssortmentNameTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.AssortmentNameTextbox.Location = new Point(7, 148);
            this.AssortmentNameTextbox.Multiline = true;
            this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            this.AssortmentNameTextbox.ReadOnly = true;
            this.AssortmentNameTextbox.ScrollBars = ScrollBars.Vertical;
            this.AssortmentNameTextbox.Size = new Size(194, 65);
            this.AssortmentNameTextbox.TabIndex = 5;
            this.AssortmentNameTextbox.TabStop = false;

            // PriceLabel
            this.PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.PriceLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.PriceLabel.Location = new Point(8, 94);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new Size(56, 20);
            this.PriceLabel.Text = "Цена:";

            // label8
            this.label8.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label8.Location = new Point(8, 218);
            this.label8.Name = "label8";
            this.label8.Size = new Size(57, 20);
            this.label8.Text = "Код:";

            // AssortmentExtCodeLabel
            this.AssortmentExtCodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AssortmentExtCodeLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.AssortmentExtCodeLabel.ForeColor = Color.Blue;
            this.AssortmentExtCodeLabel.Location = new Point(65, 218);
            this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            this.AssortmentExtCodeLabel.Size = new Size(168, 20);
            this.AssortmentExtCodeLabel.Text = "...";

            // label10
            this.label10.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label10.Location = new Point(8, 242);
            this.label10.Name = "label10";
            this.label10.Size = new Size(98, 20);
            this.label10.Text = "Количество:";

            // TotalQuantityLabel
            this.TotalQuantityLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TotalQuantityLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.TotalQuantityLabel.ForeColor = Color.Blue;
            this.TotalQuantityLabel.Location = new Point(112, 242);
            this.TotalQuantityLabel.Name = "TotalQuantityLabel";
            this.TotalQuantityLabel.Size = new Size(118, 20);
            this.TotalQuantityLabel.Text = "...";

            // ChangeQuantityModeButton
            this.ChangeQuantityModeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ChangeQuantityModeButton.ButtonTextTop = "...";
            this.ChangeQuantityModeButton.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.ChangeQuantityModeButton.Location = new Point(210, 63);
            this.ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            this.ChangeQuantityModeButton.Size = new Size(27, 27);
            this.ChangeQuantityModeButton.TabIndex = 9;
            this.ChangeQuantityModeButton.TextColorClicked = Color.White;
            this.ChangeQuantityModeButton.TextColorDefault = Color.Black;
            this.ChangeQuantityModeButton.TextColorFocused = Color.Black;

            // BackButton
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.BackButton.Location = new Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new Size(110, 27);
            this.BackButton.TabIndex = 11;
            this.BackButton.TextColorClicked = Color.White;
            this.BackButton.TextColorDefault = Color.Black;
            this.BackButton.TextColorFocused = Color.Black;

            // SaveButton
            this.SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SaveButton.ButtonTextTop = "Сохранить";
            this.SaveButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.SaveButton.Location = new Point(127, 270);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(110, 27);
            this.SaveButton.TabIndex = 1;
            this.SaveButton.TextColorClicked = Color.White;
            this.SaveButton.TextColorDefault = Color.Black;
            this.SaveButton.TextColorFocused = Color.Black;

            // ChooseVatButton
            this.ChooseVatButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ChooseVatButton.ButtonTextTop = "%";
            this.ChooseVatButton.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.ChooseVatButton.Location = new Point(210, 115);
            this.ChooseVatButton.Name = "ChooseVatButton";
            this.ChooseVatButton.Size = new Size(27, 27);
            this.ChooseVatButton.TabIndex = 10;
            this.ChooseVatButton.TextColorClicked = Color.White;
            this.ChooseVatButton.TextColorDefault = Color.Black;
            this.ChooseVatButton.TextColorFocused = Color.Black;

            // ItemBindingSource
            this.ItemBindingSource.DataSource = typeof(IncomeItem);

            // displayNamePanel
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Location = new Point(202, 148);
            this.displayNamePanel.Name = "displayNamePanel";
            this.displayNamePanel.Size = new Size(40, 65);

            // name3Rb
            this.name3Rb.Location = new Point(0, 42);
            this.name3Rb.Name = "name3Rb";
            this.name3Rb.Size = new Size(46, 20);
            this.name3Rb.TabIndex = 2;
            this.name3Rb.TabStop = false;
            this.name3Rb.Text = "Ц2";

            // name2Rb
            this.name2Rb.Location = new Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц1";

            // nameRb
            this.nameRb.Checked = true;
            this.nameRb.Location = new Point(0, 0);
            this.nameRb.Name = "nameRb";
            this.nameRb.Size = new Size(46, 20);
            this.nameRb.TabIndex = 0;
            this.nameRb.TabStop = false;
            this.nameRb.Text = "Н";

            // PageIncomeItem
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.ChooseVatButton);
            this.Controls.Add(this.ChangeQuantityModeButton);
            this.Controls.Add(this.TotalQuantityLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.AssortmentExtCodeLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.PriceLabel);
            this.Controls.Add(this.AssortmentNameTextbox);
            this.Controls.Add(this.VatLabel);
            this.Controls.Add(this.PriceTotalLabel);
            this.Controls.Add(this.VatTextbox);
            this.Controls.Add(this.SumTotalTextbox);
            this.Controls.Add(this.PriceTextbox);
            this.Controls.Add(this.MultipliedQuantityTextbox);
            this.Controls.Add(this.MultiplierTextbox);
            this.Controls.Add(this.QtyTextbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Name = "PageIncomeItem";
            this.Size = new Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)this.ItemBindingSource).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Вызвать событие BackEvent
        /// </summary>
        private void OnBackEvent()
        {
            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a null call; the other raisers use the same pattern.
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие BarcodeEntered
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // A null args object is refused because the KeyUp handler reads Handled and Barcode
            // from it after the call.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var handler = this.BarcodeEntered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Вызвать событие ChangeQuantityModeEvent
        /// </summary>
        private void OnChangeQuantityModeEvent()
        {
            var handler = this.ChangeQuantityModeEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие ChangeQuantityModeLongEvent
        /// </summary>
        private void OnChangeQuantityModeLongEvent()
        {
            var handler = this.ChangeQuantityModeLongEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие ChooseVatEvent
        /// </summary>
        private void OnChooseVatEvent()
        {
            var handler = this.ChooseVatEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие PriceChanged
        /// </summary>
        private void OnPriceChanged()
        {
            // Text written by SetPrice is not reported as a user change.
            if (this._priceChanging)
            {
                return;
            }

            var handler = this.PriceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие QtyChanged
        /// </summary>
        private void OnQtyChanged()
        {
            // Suppresses the echo of SetQty so a listener that recomputes on QtyChanged does not
            // loop on its own write.
            if (this._qtyChanging)
            {
                return;
            }

            var handler = this.QtyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие SaveEvent
        /// </summary>
        private void OnSaveEvent()
        {
            var handler = this.SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Вызвать событие SumChanged
        /// </summary>
        private void OnSumChanged()
        {
            // Same guard for SetSumm, so a listener that writes the sum in response to a price
            // change is not called again through SumChanged.
            if (this._sumChanging)
            {
                return;
            }

            var handler = this.SumChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Explicit IView members map to the control's own Show and Hide, which toggle the Visible
        /// flag cleared in the constructor.
        /// </summary>
        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// The four mode setters only change the mode button's caption; Refresh redraws it at once.
        /// Tracking which mode is current is left to the listener.
        /// </summary>
        public void SetAdditionMode()
        {
            this.ChangeQuantityModeButton.ButtonTextTop = "+";
            this.ChangeQuantityModeButton.Refresh();
        }

        public void SetContinuousSubstructionMode()
        {
            this.ChangeQuantityModeButton.ButtonTextTop = "--";
            this.ChangeQuantityModeButton.Refresh();
        }

        public void SetFocus()
        {
            this.FocusOnBarcode();
        }

        /// <summary>
        /// Labels and text boxes get the regular size; buttons and radio buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.label1.SetFont(regularFontSize);
            this.label2.SetFont(regularFontSize);
            this.label3.SetFont(regularFontSize);
            this.label4.SetFont(regularFontSize);
            this.PriceLabel.SetFont(regularFontSize);
            this.PriceTotalLabel.SetFont(regularFontSize);
            this.VatLabel.SetFont(regularFontSize);
            this.label8.SetFont(regularFontSize);
            this.label10.SetFont(regularFontSize);
            this.AssortmentExtCodeLabel.SetFont(regularFontSize);
            this.TotalQuantityLabel.SetFont(regularFontSize);
            this.BarcodeTextBox.SetFont(regularFontSize);
            this.QtyTextbox.SetFont(regularFontSize);
            this.MultiplierTextbox.SetFont(regularFontSize);
            this.MultipliedQuantityTextbox.SetFont(regularFontSize);
            this.PriceTextbox.SetFont(regularFontSize);
            this.SumTotalTextbox.SetFont(regularFontSize);
            this.VatTextbox.SetFont(regularFontSize);
            this.AssortmentNameTextbox.SetFont(regularFontSize);
            this.ChangeQuantityModeButton.SetFont(smallFontSize);
            this.ChooseVatButton.SetFont(smallFontSize);
            this.BackButton.SetFont(smallFontSize);
            this.SaveButton.SetFont(smallFontSize);
            this.nameRb.SetFont(smallFontSize);
            this.name2Rb.SetFont(smallFontSize);
            this.name3Rb.SetFont(smallFontSize);
        }

        /// <summary>
        /// All four image buttons use the big image set.
        /// </summary>
        private void SetImages()
        {
            this.ChangeQuantityModeButton.SetBigImages();
            this.ChooseVatButton.SetBigImages();
            this.BackButton.SetBigImages();
            this.SaveButton.SetBigImages();
        }

        /// <summary>
        /// Old bindings are removed before the data source changes, and new ones are added only for
        /// a non-null item. The name helper gets the item even when it is null.
        /// </summary>
        public void SetItem(IncomeItem incomeItem)
        {
            this.UnBindControls();

            this._currentIncomeItem = incomeItem;
            this.ItemBindingSource.DataSource = this._currentIncomeItem;
            if (this._currentIncomeItem != null)
            {
                this.BindControls();
            }

            this._displayNameHelper.SetItem(incomeItem);
        }

        public void SetMultiplier(decimal? multiplier)
        {
            // Formatted with the invariant culture, so 1.5m shows as "1.5"; null becomes an empty
            // string, which Multiplier reads back as null.
            this.MultiplierTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", multiplier);
        }

        public void SetPrice(decimal? price)
        {
            // The finally block clears the flag even if setting Text throws, so later typing still
            // raises PriceChanged.
            this._priceChanging = true;
            try
            {
                this.PriceTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", price);
            }
            finally
            {
                this._priceChanging = false;
            }
        }

        /// <summary>
        /// Locks price, sum and VAT and disables the VAT chooser, so Enter navigation skips price
        /// and sum.
        /// </summary>
        public void SetPriceDisabled()
        {
            this.PriceTextbox.ReadOnly = true;
            this.SumTotalTextbox.ReadOnly = true;
            this.VatTextbox.ReadOnly = true;
            this.ChooseVatButton.Enabled = false;
        }

        public void SetPriceEnabled()
        {
            this.PriceTextbox.ReadOnly = false;
            this.SumTotalTextbox.ReadOnly = false;
            // VAT stays read-only even when prices are editable; it changes only through the
            // chooser button's event and SetVat.
            this.VatTextbox.ReadOnly = true;
            this.ChooseVatButton.Enabled = true;
        }

        /// <summary>
        /// Hides the price, sum and VAT group; the boxes keep their text and read-only state.
        /// </summary>
        public void SetPriceInvisible()
        {
            this.PriceLabel.Visible = false;
            this.PriceTotalLabel.Visible = false;
            this.VatLabel.Visible = false;

            this.PriceTextbox.Visible = false;
            this.SumTotalTextbox.Visible = false;
            this.VatTextbox.Visible = false;

            this.ChooseVatButton.Visible = false;
        }

        public void SetPriceVisible()
        {
            this.PriceLabel.Visible = true;
            this.PriceTotalLabel.Visible = true;
            this.VatLabel.Visible = true;

            this.PriceTextbox.Visible = true;
            this.SumTotalTextbox.Visible = true;
            this.VatTextbox.Visible = true;

            this.ChooseVatButton.Visible = true;
        }

        public void SetQty(decimal? qty)
        {
            // Same guard pattern as SetPrice, so writing the quantity does not raise QtyChanged.
            this._qtyChanging = true;
            try
            {
                this.QtyTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
            }
            finally
            {
                this._qtyChanging = false;
            }
        }

        public void SetReplaceMode()
        {
            this.ChangeQuantityModeButton.ButtonTextTop = "З";
            this.ChangeQuantityModeButton.Refresh();
        }

        public void SetSize(Int32 width, Int32 height)
        {
            this.Width = width;
            this.Height = height;
        }

        public void SetSubstructionMode()
        {
            this.ChangeQuantityModeButton.ButtonTextTop = "-";
            this.ChangeQuantityModeButton.Refresh();
        }

        public void SetSumDisabled()
        {
            // Only the sum box is locked here; price editability stays as it is.
            this.SumTotalTextbox.ReadOnly = true;
        }

        public void SetSumEnabled()
        {
            this.SumTotalTextbox.ReadOnly = false;
        }

        public void SetSumm(decimal? sum)
        {
            // Flag set around the write so SumChanged is not raised for the code's own update.
            this._sumChanging = true;
            try
            {
                this.SumTotalTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", sum);
            }
            finally
            {
                this._sumChanging = false;
            }
        }

        public void SetSummQty(decimal? qty)
        {
            // Shown in the read-only product box and read back through SumQty.
            this.MultipliedQuantityTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetTotalQty(decimal? qty)
        {
            // Display only; nothing in this control reads the label back.
            this.TotalQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetVat(decimal vat)
        {
            // While an item is bound, the VAT binding from BindControls pushes this text into the
            // item's Vat.
            this.VatTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", vat);
        }

        private void UnBindControls()
        {
            // Runs before every rebind so bindings do not pile up on the two controls; with
            // nothing bound it does nothing.
            this.VatTextbox.DataBindings.Clear();
            this.AssortmentExtCodeLabel.DataBindings.Clear();
        }
    }
}
