/*
 * A WinForms user control for a 240x320 screen where a barcode is scanned or typed, details of the
 * found assortment item are shown, and a quantity to print is entered. The control holds no lookup
 * logic: it raises BarcodeEntered, AddEvent and BackEvent, and an outside handler answers by
 * calling SetItem, ClearView, SetTotalPricesRead or the focus methods. SetItem and ClearView share
 * one cycle: unbind and blank the labels, replace the current item and ticket date, then rebind
 * through ItemBindingSource only when an item is present. Which name appears in the long-name
 * label is left to a DisplayNameHelper wired to three radio buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using ObmeMex.Ambient;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.CheckPrice;

namespace ObmeMex.Views.Resolution240x320.CheckPrices
{
    public sealed class PageCheckMobilePricesInput : UserControl, IPageCheckMobilePricesInputView, IView
    {
        #region Fields
        /// <summary>
        /// Built once in the constructor and given every item passed to SetItem, including null.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        /// <summary>
        /// Current item and the data source of ItemBindingSource; null after ClearView or
        /// SetItem(null).
        /// </summary>
        private Assortment _currentAssortment;
        /// <summary>
        /// Moment the current barcode entry began; subtracted from the Enter time to give the entry
        /// duration.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// Date shown in PriceTicketDateLabel; null means the label stays blank.
        /// </summary>
        private DateTime? _ticketDate;
        #endregion

        #region Properties
        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Yields null when the text does not convert, for example when it is empty; setting null
        /// writes an empty string, because Convert.ToString(object) returns String.Empty for null.
        /// </summary>
        public decimal? QtyToPrint
        {
            get
            {
                decimal qty;
                return QuantityToPrintTextBox.Text.TryConvert(out qty)
                        ? qty
                        : (decimal?)null;
            }
            set { QuantityToPrintTextBox.Text = Convert.ToString(value); }
        }
        #endregion

        public PageCheckMobilePricesInput()
        {
            // Must run before BindEvents and SetImages, which touch the controls it creates; the
            // control then stays hidden until IView.Show.
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();

            var assortmentType = typeof(Assortment);
            var labelType = typeof(Label);
             // Properties are looked up by name string, so renaming Name, Name2, Name3 on
             // Assortment, or Text on Label, gives the helper null PropertyInfo values without a
             // compile error.
             _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                                                        assortmentType.GetProperty("Name"),
                                                        assortmentType.GetProperty("Name2"),
                                                        assortmentType.GetProperty("Name3"),
                                                        GoodsNameLongLabel, labelType.GetProperty("Text"));
        }

        #region Methods
        /// <summary>
        /// Formatting is enabled and updates follow property changes. Called only after
        /// UnBindControls, since a second binding on the same Text property throws
        /// ArgumentException. The ticket date label is not bound; SetItem fills it by hand.
        /// </summary>
        private void BindControls()
        {
            CodeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "ExtCode", true, DataSourceUpdateMode.OnPropertyChanged));
            GoodTypeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "IsCountableStr", true, DataSourceUpdateMode.OnPropertyChanged));
            PriceLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "Price", true, DataSourceUpdateMode.OnPropertyChanged));
            MeasureNameShortLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "MeasureName", true, DataSourceUpdateMode.OnPropertyChanged));
            PriceDiscountLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "PriceDiscount", true, DataSourceUpdateMode.OnPropertyChanged));
            RestQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "RestQty", true, DataSourceUpdateMode.OnPropertyChanged));
            InTransitQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "InTransitQty", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnAddEvent();
            // A scan is timed from its first character: while the box is empty or holds one
            // character, each key-up resets the start. For a 13-digit scan, timing starts after
            // digit 1 and ends at Enter, so the event carries the time spent on the rest.
            BarcodeTextBox.KeyUp += (s, e) =>
                                        {
                                            if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                                            {
                                                _barcodeStartEnter = TimeProvider.Current.Now;
                                            }
                                            if (e.KeyCode != Keys.Enter)
                                            {
                                                return;
                                            }
                                            var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                                            // Reset so the next entry does not reuse this start
                                            // time.
                                            _barcodeStartEnter = TimeProvider.Current.Now;
                                            OnBarcodeEntered(args);
                                            // A handler that marks the entry handled decides what
                                            // stays in the box through args.Barcode; otherwise the
                                            // box is cleared for the next scan.
                                            BarcodeTextBox.Text = args.Handled
                                                ? args.Barcode
                                                : string.Empty;
                                        };
            BarcodeTextBox.GotFocus += (s, e) => BarcodeTextBox.SelectAll();
           
            // Enter here only moves focus to the Add button; adding still needs that button to be
            // clicked.
            QuantityToPrintTextBox.KeyUp += (s,e) =>
                                                {
                                                    if (e.KeyCode == Keys.Enter)
                                                    {
                                                        NextButton.Focus();
                                                    }
                                                };
            QuantityToPrintTextBox.GotFocus += (s, e) => QuantityToPrintTextBox.SelectAll();
        }

        /// <summary>
        /// Unbinds before the data source is nulled so no binding writes into the blanked labels;
        /// also empties the two input boxes.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();

            _currentAssortment = null;
            _ticketDate = null;
            ItemBindingSource.DataSource = null;

            BarcodeTextBox.Text = string.Empty;
            QuantityToPrintTextBox.Text = string.Empty;
            PriceTicketDateLabel.Text = string.Empty;
        }

        /// <summary>
        /// The container is disposed only on an explicit dispose, not from a finalizer; it owns
        /// ItemBindingSource.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Selecting the whole text lets the next scan or keystroke replace the old value.
        /// </summary>
        public void FocusOnBarcode()
        {
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }

        public void FocusOnQuantity()
        {
            QuantityToPrintTextBox.Focus();
            QuantityToPrintTextBox.SelectAll();
        }

        public void FocusOnSave()
        {
            NextButton.Focus();
        }

        private void OnAddEvent()
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if a handler unsubscribes meanwhile.
            EventHandler<EventArgs> handler = AddEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            EventHandler<EventArgs> handler = BackEvent;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rejects null arguments before any handler runs, so handlers can always read Handled and
        /// Barcode.
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            EventHandler<BarcodeEnteredEventArgs> handler = BarcodeEntered;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Explicit IView members forward to the Control methods; Invoke runs the delegate on the
        /// control's UI thread and returns its result.
        /// </summary>
        void IView.Hide()
        {
            base.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, params object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }
        
        void IView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Focus for the page always starts at the barcode box.
        /// </summary>
        public void SetFocus()
        {
            FocusOnBarcode();
        }

        /// <summary>
        /// Captions, values and input boxes take the regular size; the counter row, buttons and
        /// name radio buttons take the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(label1, regularFontSize);
            ControlHelper.SetFont(BarcodeTextBox, regularFontSize);
            ControlHelper.SetFont(label2, regularFontSize);
            ControlHelper.SetFont(CodeLabel, regularFontSize);
            ControlHelper.SetFont(label3, regularFontSize);
            ControlHelper.SetFont(GoodTypeLabel, regularFontSize);
            ControlHelper.SetFont(label4, regularFontSize);
            ControlHelper.SetFont(PriceLabel, regularFontSize);
            ControlHelper.SetFont(label5, regularFontSize);
            ControlHelper.SetFont(MeasureNameShortLabel, regularFontSize);
            ControlHelper.SetFont(GoodsNameLongLabel, regularFontSize);
            ControlHelper.SetFont(QuantityToPrintTextBox, regularFontSize);
            ControlHelper.SetFont(label7, regularFontSize);
            ControlHelper.SetFont(PriceTicketDateLabel, regularFontSize);
            ControlHelper.SetFont(label6, regularFontSize);
            ControlHelper.SetFont(PriceDiscountLabel, regularFontSize);
            ControlHelper.SetFont(label9, regularFontSize);
            ControlHelper.SetFont(RestQtyLabel, regularFontSize);
            ControlHelper.SetFont(label12, regularFontSize);
            ControlHelper.SetFont(InTransitQtyLabel, regularFontSize);

            ControlHelper.SetFont(label11, smallFontSize);
            ControlHelper.SetFont(PricesReadTotalLabel, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(NextButton, smallFontSize);

            ControlHelper.SetFont(nameRb, smallFontSize);
            ControlHelper.SetFont(name2Rb, smallFontSize);
            ControlHelper.SetFont(name3Rb, smallFontSize);
        }

        private void SetImages()
        {
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Order matters: old bindings go first, then the new item becomes the data source, and
        /// labels are rebound only for a non-null item. The date uses the current culture, so 14
        /// August 2014 shows as "14 August 2014" in an English culture. With a null item every
        /// label stays blank from UnBindControls.
        /// </summary>
        public void SetItem(Assortment assortment, DateTime? ticketDate)
        {
            UnBindControls();

            _currentAssortment = assortment;
            _ticketDate = ticketDate;
            ItemBindingSource.DataSource = _currentAssortment;

            if (_currentAssortment != null)
            {
                BindControls();
                PriceTicketDateLabel.Text = _ticketDate.HasValue ? _ticketDate.Value.ToString("dd MMMM yyyy") : string.Empty;
            }

            _displayNameHelper.SetItem(assortment);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Invariant culture keeps the count as plain digits regardless of device settings.
        /// </summary>
        public void SetTotalPricesRead(int val)
        {
            PricesReadTotalLabel.Text = val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The ticket date and long-name labels are blanked here too, though neither is bound by
        /// BindControls.
        /// </summary>
        private void UnBindControls()
        {
            ItemBindingSource.DataSource = null; // Mono keeps cleared bindings: they must not write the texts below back
            CodeLabel.DataBindings.Clear();
            GoodTypeLabel.DataBindings.Clear();
            PriceLabel.DataBindings.Clear();
            MeasureNameShortLabel.DataBindings.Clear();
            PriceTicketDateLabel.DataBindings.Clear();
            PriceDiscountLabel.DataBindings.Clear();
            RestQtyLabel.DataBindings.Clear();
            InTransitQtyLabel.DataBindings.Clear();

            CodeLabel.Text = string.Empty;
            GoodTypeLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
            MeasureNameShortLabel.Text = string.Empty;
            GoodsNameLongLabel.Text = string.Empty;
            PriceTicketDateLabel.Text = string.Empty;
            PriceDiscountLabel.Text = string.Empty;
            RestQtyLabel.Text = string.Empty;
            InTransitQtyLabel.Text = string.Empty;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised by the Add button.
        /// </summary>
        public event EventHandler<EventArgs> AddEvent;

        /// <summary>
        /// Raised by the Back button.
        /// </summary>
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// Raised on Enter in the barcode box; handlers may set Handled and Barcode to control what
        /// the box shows afterwards.
        /// </summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        #endregion

        #region Designer
        /// <summary>
        /// Container whose disposal also disposes ItemBindingSource.
        /// </summary>
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox BarcodeTextBox;
        private Label CodeLabel;
        private Label GoodTypeLabel;
        private Label PriceLabel;
        private Label MeasureNameShortLabel;
        private TextBox QuantityToPrintTextBox;
        private ButtonImg BackButton;
        private ButtonImg NextButton;
        private Label PricesReadTotalLabel;
        private Label label11;
        private Label GoodsNameLongLabel;
        private BindingSource ItemBindingSource;
        private Label PriceTicketDateLabel;
        private Label label7;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;
        private Label InTransitQtyLabel;
        private Label label12;
        private Label RestQtyLabel;
        private Label label9;
        private Label PriceDiscountLabel;
        private Label label6;

        /// <summary>
        /// BeginInit and the layout suspends are paired with EndInit and ResumeLayout at the end;
        /// texts set here show until ClearView or SetItem replaces them. The counter and its
        /// caption start hidden, and the radio buttons have no tab stop, so Tab runs barcode,
        /// quantity, Add, Back.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            BarcodeTextBox = new TextBox();
            CodeLabel = new Label();
            GoodTypeLabel = new Label();
            PriceLabel = new Label();
            MeasureNameShortLabel = new Label();
            QuantityToPrintTextBox = new TextBox();
            PricesReadTotalLabel = new Label();
            label11 = new Label();
            GoodsNameLongLabel = new Label();
            ItemBindingSource = new BindingSource(components);
            PriceTicketDateLabel = new Label();
            label7 = new Label();
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            BackButton = new ButtonImg();
            NextButton = new ButtonImg();
            InTransitQtyLabel = new Label();
            label12 = new Label();
            RestQtyLabel = new Label();
            label9 = new Label();
            PriceDiscountLabel = new Label();
            label6 = new Label();
            ((ISupportInitialize)ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            SuspendLayout();

            // label1
            label1.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(100, 20);
            label1.Text = "Введите ШК:";

            // label2
            label2.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label2.Location = new Point(2, 48);
            label2.Name = "label2";
            label2.Size = new Size(40, 20);
            label2.Text = "Код:";
            label2.TextAlign = ContentAlignment.TopRight;

            // label3
            label3.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label3.Location = new Point(-2, 68);
            label3.Name = "label3";
            label3.Size = new Size(97, 20);
            label3.Text = "Тип товара:";
            label3.TextAlign = ContentAlignment.TopRight;

            // label4
            label4.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label4.Location = new Point(-2, 88);
            label4.Name = "label4";
            label4.Size = new Size(50, 20);
            label4.Text = "Цена:";
            label4.TextAlign = ContentAlignment.TopRight;

            // label5
            label5.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label5.Location = new Point(130, 48);
            label5.Name = "label5";
            label5.Size = new Size(40, 20);
            label5.Text = "Е.и.:";
            label5.TextAlign = ContentAlignment.TopRight;

            // BarcodeTextBox
            BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(3, 21);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(234, 26);
            BarcodeTextBox.TabIndex = 1;

            // CodeLabel
            CodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CodeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            CodeLabel.ForeColor = Color.Blue;
            CodeLabel.Location = new Point(48, 48);
            CodeLabel.Name = "CodeLabel";
            CodeLabel.Size = new Size(85, 20);
            CodeLabel.Text = "12345";

            // GoodTypeLabel
            GoodTypeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GoodTypeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            GoodTypeLabel.ForeColor = Color.Blue;
            GoodTypeLabel.Location = new Point(101, 68);
            GoodTypeLabel.Name = "GoodTypeLabel";
            GoodTypeLabel.Size = new Size(136, 20);
            GoodTypeLabel.Text = "штучный";

            // PriceLabel
            PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceLabel.ForeColor = Color.Blue;
            PriceLabel.Location = new Point(54, 88);
            PriceLabel.Name = "PriceLabel";
            PriceLabel.Size = new Size(70, 20);
            PriceLabel.Text = "22,33";

            // MeasureNameShortLabel
            MeasureNameShortLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            MeasureNameShortLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MeasureNameShortLabel.ForeColor = Color.Blue;
            MeasureNameShortLabel.Location = new Point(176, 48);
            MeasureNameShortLabel.Name = "MeasureNameShortLabel";
            MeasureNameShortLabel.Size = new Size(60, 20);
            MeasureNameShortLabel.Text = "шт.";

            // QuantityToPrintTextBox
            QuantityToPrintTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            QuantityToPrintTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QuantityToPrintTextBox.Location = new Point(127, 224);
            QuantityToPrintTextBox.Name = "QuantityToPrintTextBox";
            QuantityToPrintTextBox.Size = new Size(105, 26);
            QuantityToPrintTextBox.TabIndex = 2;

            // PricesReadTotalLabel
            PricesReadTotalLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PricesReadTotalLabel.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            PricesReadTotalLabel.ForeColor = Color.Blue;
            PricesReadTotalLabel.Location = new Point(156, 250);
            PricesReadTotalLabel.Name = "PricesReadTotalLabel";
            PricesReadTotalLabel.Size = new Size(81, 20);
            PricesReadTotalLabel.Text = "123";
            PricesReadTotalLabel.Visible = false;

            // label11
            label11.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label11.Location = new Point(4, 250);
            label11.Name = "label11";
            label11.Size = new Size(158, 20);
            label11.Text = "Всего считано ценников:";
            label11.Visible = false;

            // GoodsNameLongLabel
            GoodsNameLongLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GoodsNameLongLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            GoodsNameLongLabel.ForeColor = Color.Blue;
            GoodsNameLongLabel.Location = new Point(3, 147);
            GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            GoodsNameLongLabel.Size = new Size(196, 58);
            GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";

            // PriceTicketDateLabel
            PriceTicketDateLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceTicketDateLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceTicketDateLabel.ForeColor = Color.Blue;
            PriceTicketDateLabel.Location = new Point(101, 127);
            PriceTicketDateLabel.Name = "PriceTicketDateLabel";
            PriceTicketDateLabel.Size = new Size(136, 20);
            PriceTicketDateLabel.Text = "14 август 2014";

            // label7
            label7.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label7.Location = new Point(-12, 127);
            label7.Name = "label7";
            label7.Size = new Size(107, 20);
            label7.Text = "Дата ценн.:";
            label7.TextAlign = ContentAlignment.TopRight;

            // displayNamePanel
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Location = new Point(200, 145);
            displayNamePanel.Name = "displayNamePanel";
            displayNamePanel.Size = new Size(40, 65);

            // name3Rb
            name3Rb.Location = new Point(0, 42);
            name3Rb.Name = "name3Rb";
            name3Rb.Size = new Size(46, 20);
            name3Rb.TabIndex = 2;
            name3Rb.TabStop = false;
            name3Rb.Text = "Ц2";

            // name2Rb
            name2Rb.Location = new Point(0, 21);
            name2Rb.Name = "name2Rb";
            name2Rb.Size = new Size(46, 20);
            name2Rb.TabIndex = 1;
            name2Rb.TabStop = false;
            name2Rb.Text = "Ц1";

            // nameRb
            nameRb.Checked = true;
            nameRb.Location = new Point(0, 0);
            nameRb.Name = "nameRb";
            nameRb.Size = new Size(46, 20);
            nameRb.TabIndex = 0;
            nameRb.TabStop = false;
            nameRb.Text = "Н";

            // BackButton
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 26);
            BackButton.TabIndex = 4;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;

            // NextButton
            NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NextButton.ButtonTextTop = "Добавить";
            NextButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            NextButton.Location = new Point(127, 270);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(110, 26);
            NextButton.TabIndex = 3;
            NextButton.TextColorClicked = Color.White;
            NextButton.TextColorDefault = Color.Black;
            NextButton.TextColorFocused = Color.Black;

            // InTransitQtyLabel
            InTransitQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            InTransitQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            InTransitQtyLabel.ForeColor = Color.Blue;
            InTransitQtyLabel.Location = new Point(170, 107);
            InTransitQtyLabel.Name = "InTransitQtyLabel";
            InTransitQtyLabel.Size = new Size(70, 20);
            InTransitQtyLabel.Text = "22,33";

            // label12
            label12.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label12.Location = new Point(126, 108);
            label12.Name = "label12";
            label12.Size = new Size(45, 20);
            label12.Text = "Пут.:";
            label12.TextAlign = ContentAlignment.TopRight;

            // RestQtyLabel
            RestQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            RestQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            RestQtyLabel.ForeColor = Color.Blue;
            RestQtyLabel.Location = new Point(54, 108);
            RestQtyLabel.Name = "RestQtyLabel";
            RestQtyLabel.Size = new Size(70, 20);
            RestQtyLabel.Text = "22,33";

            // label9
            label9.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label9.Location = new Point(2, 108);
            label9.Name = "label9";
            label9.Size = new Size(45, 20);
            label9.Text = "Ост.:";
            label9.TextAlign = ContentAlignment.TopRight;

            // PriceDiscountLabel
            PriceDiscountLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceDiscountLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceDiscountLabel.ForeColor = Color.Blue;
            PriceDiscountLabel.Location = new Point(170, 88);
            PriceDiscountLabel.Name = "PriceDiscountLabel";
            PriceDiscountLabel.Size = new Size(70, 20);
            PriceDiscountLabel.Text = "22,33";

            // label6
            label6.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label6.Location = new Point(130, 88);
            label6.Name = "label6";
            label6.Size = new Size(40, 20);
            label6.Text = "Ск.:";
            label6.TextAlign = ContentAlignment.TopRight;

            // PageCheckMobilePricesInput
            BackColor = SystemColors.Window;
            Controls.Add(InTransitQtyLabel);
            Controls.Add(label12);
            Controls.Add(RestQtyLabel);
            Controls.Add(label9);
            Controls.Add(PriceDiscountLabel);
            Controls.Add(label6);
            Controls.Add(PriceTicketDateLabel);
            Controls.Add(label7);
            Controls.Add(GoodsNameLongLabel);
            Controls.Add(PricesReadTotalLabel);
            Controls.Add(label11);
            Controls.Add(BackButton);
            Controls.Add(NextButton);
            Controls.Add(QuantityToPrintTextBox);
            Controls.Add(MeasureNameShortLabel);
            Controls.Add(PriceLabel);
            Controls.Add(GoodTypeLabel);
            Controls.Add(CodeLabel);
            Controls.Add(BarcodeTextBox);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(displayNamePanel);
            Name = "PageCheckMobilePricesInput";
            Size = new Size(240, 300);
            ((ISupportInitialize)ItemBindingSource).EndInit();
            displayNamePanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
