/*
 * Runs the barcode input step of a price-ticket check. It shows the found assortment's fields and
 * reads the number of tickets to print. Each Enter in the barcode box raises BarcodeEntered with
 * the typed text and the time since its first character. The handler decides whether the text
 * stays in the box, and is expected to call SetItem with the found assortment and ticket date.
 * SetItem rebinds the field labels through ItemBindingSource and hands the assortment to
 * DisplayNameHelper, which uses three radio buttons to fill the long-name label. The Next, Back
 * and report buttons only raise AddEvent, BackEvent and SelectReportEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.CheckPrice;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Views.Resolution480x640.CheckPrices
{
    public sealed class PageCheckPricesInput : UserControl, IPageCheckPricesInputView
    {
        /// <summary>
        /// Gets the three radio buttons, the Assortment properties Name, Name2 and Name3 in the
        /// same order, and GoodsNameLongLabel.Text as its target. SetItem passes each assortment on
        /// to it.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        private Assortment _currentAssortment;
        /// <summary>
        /// Reset on key-up while the box is empty or holds one character, and again after each
        /// Enter, so it marks where the current entry began.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// Stored together with _currentAssortment in SetItem and cleared with it in ClearView.
        /// </summary>
        private DateTime? _ticketDate;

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
        private Label ReportNameLabel;
        private TextBox QuantityToPrintTextBox;
        private ButtonImg BackButton;
        private ButtonImg NextButton;
        private Label PricesReadTotalLabel;
        private Label label11;
        private Label GoodsNameLongLabel;
        private BindingSource ItemBindingSource;
        private Label PriceTicketDateLabel;
        private Label label7;
        private ButtonImg SelectReportButton;
        private Label label6;
        private Label PriceDiscountLabel;
        private Label label9;
        private Label RestQtyLabel;
        private Label label12;
        private Label InTransitQtyLabel;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Returns null when TryConvert cannot parse the text, such as when it is empty. Setting
        /// null writes an empty string, because Convert.ToString of a null object returns
        /// String.Empty.
        /// </summary>
        public int? QtyToPrint
        {
            get
            {
                return QuantityToPrintTextBox.Text.TryConvert<int>(out int toPrint) ? (int?)toPrint : null;
            }
            set { QuantityToPrintTextBox.Text = Convert.ToString(value); }
        }

        public string ReportName
        {
            get { return ReportNameLabel.Text; }
            set { ReportNameLabel.Text = value; }
        }

        /// <summary>
        /// The helper is built after InitializeComponent, because it needs the radio buttons and
        /// the label to exist.
        /// </summary>
        public PageCheckPricesInput()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();

            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                typeof(Assortment).GetProperty("Name"),
                typeof(Assortment).GetProperty("Name2"),
                typeof(Assortment).GetProperty("Name3"),
                GoodsNameLongLabel,
                typeof(Label).GetProperty("Text"));
        }

        /// <summary>
        /// Called only when SetItem has a non-null assortment, so every bound property has an
        /// object to read.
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
            SelectReportButton.Click += (s, e) => OnSelectReportEvent();
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // This runs on every key-up. While the text has at most one character the clock
                // restarts, so a 13-digit code followed by Enter measures only from its first
                // digit.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    _barcodeStartEnter = TimeProvider.Current.Now;

                if (e.KeyCode != Keys.Enter)
                    return;

                // The clock restarts right after the time is taken, so the next entry is not
                // measured from this one.
                var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(args);
                // An unhandled entry clears the box for the next scan. A handled entry shows
                // args.Barcode, which the handler may have changed.
                BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
            };
            // Selecting everything on focus lets the next scan or typing replace the old text
            // instead of appending to it.
            BarcodeTextBox.GotFocus += (s, e) => BarcodeTextBox.SelectAll();

            // Enter in the quantity box moves focus to Next without raising AddEvent.
            QuantityToPrintTextBox.KeyUp += (s, e) => { if (e.KeyCode == Keys.Enter) NextButton.Focus(); };
            QuantityToPrintTextBox.GotFocus += (s, e) => QuantityToPrintTextBox.SelectAll();
        }

        /// <summary>
        /// Resets the fields, the bound source and the three text areas. The display-name helper is
        /// not called here.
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
        /// Disposes components, which owns ItemBindingSource, only on an explicit dispose, never
        /// from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// SelectAll runs after Focus, so any text left in the box is replaced by the next input.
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

        /// <summary>
        /// Lays out the 240x300 page in code. ItemBindingSource is initialized between BeginInit
        /// and EndInit, and layout is suspended until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.BarcodeTextBox = new TextBox();
            this.CodeLabel = new Label();
            this.GoodTypeLabel = new Label();
            this.PriceLabel = new Label();
            this.MeasureNameShortLabel = new Label();
            this.ReportNameLabel = new Label();
            this.QuantityToPrintTextBox = new TextBox();
            this.PricesReadTotalLabel = new Label();
            this.label11 = new Label();
            this.GoodsNameLongLabel = new Label();
            this.ItemBindingSource = new BindingSource(this.components);
            this.PriceTicketDateLabel = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.PriceDiscountLabel = new Label();
            this.label9 = new Label();
            this.RestQtyLabel = new Label();
            this.label12 = new Label();
            this.InTransitQtyLabel = new Label();
            this.displayNamePanel = new Panel();
            this.name3Rb = new RadioButton();
            this.name2Rb = new RadioButton();
            this.nameRb = new RadioButton();
            this.SelectReportButton = new ButtonImg();
            this.BackButton = new ButtonImg();
            this.NextButton = new ButtonImg();
            ((ISupportInitialize)this.ItemBindingSource).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 20);
            this.label1.Text = "Введите ШК:";
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label2.Location = new Point(2, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 20);
            this.label2.Text = "Код:";
            this.label2.TextAlign = ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label3.Location = new Point(-2, 68);
            this.label3.Name = "label3";
            this.label3.Size = new Size(97, 20);
            this.label3.Text = "Тип товара:";
            this.label3.TextAlign = ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label4.Location = new Point(-2, 88);
            this.label4.Name = "label4";
            this.label4.Size = new Size(50, 20);
            this.label4.Text = "Цена:";
            this.label4.TextAlign = ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label5.Location = new Point(130, 48);
            this.label5.Name = "label5";
            this.label5.Size = new Size(40, 20);
            this.label5.Text = "Е.и.:";
            this.label5.TextAlign = ContentAlignment.TopRight;
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BarcodeTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.BarcodeTextBox.Location = new Point(3, 21);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new Size(234, 26);
            this.BarcodeTextBox.TabIndex = 1;
            // 
            // CodeLabel
            // 
            this.CodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CodeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.CodeLabel.ForeColor = Color.Blue;
            this.CodeLabel.Location = new Point(48, 48);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new Size(85, 20);
            this.CodeLabel.Text = "12345";
            // 
            // GoodTypeLabel
            // 
            this.GoodTypeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.GoodTypeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.GoodTypeLabel.ForeColor = Color.Blue;
            this.GoodTypeLabel.Location = new Point(101, 68);
            this.GoodTypeLabel.Name = "GoodTypeLabel";
            this.GoodTypeLabel.Size = new Size(136, 20);
            this.GoodTypeLabel.Text = "штучный";
            // 
            // PriceLabel
            // 
            this.PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.PriceLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.PriceLabel.ForeColor = Color.Blue;
            this.PriceLabel.Location = new Point(54, 88);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new Size(70, 20);
            this.PriceLabel.Text = "22,33";
            // 
            // MeasureNameShortLabel
            // 
            this.MeasureNameShortLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.MeasureNameShortLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.MeasureNameShortLabel.ForeColor = Color.Blue;
            this.MeasureNameShortLabel.Location = new Point(176, 48);
            this.MeasureNameShortLabel.Name = "MeasureNameShortLabel";
            this.MeasureNameShortLabel.Size = new Size(60, 20);
            this.MeasureNameShortLabel.Text = "шт.";
            // 
            // ReportNameLabel
            // 
            this.ReportNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ReportNameLabel.Location = new Point(4, 206);
            this.ReportNameLabel.Name = "ReportNameLabel";
            this.ReportNameLabel.Size = new Size(233, 20);
            this.ReportNameLabel.Text = "Название отчёта";
            // 
            // QuantityToPrintTextBox
            // 
            this.QuantityToPrintTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.QuantityToPrintTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.QuantityToPrintTextBox.Location = new Point(127, 224);
            this.QuantityToPrintTextBox.Name = "QuantityToPrintTextBox";
            this.QuantityToPrintTextBox.Size = new Size(105, 26);
            this.QuantityToPrintTextBox.TabIndex = 2;
            // 
            // PricesReadTotalLabel
            // 
            this.PricesReadTotalLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.PricesReadTotalLabel.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.PricesReadTotalLabel.ForeColor = Color.Blue;
            this.PricesReadTotalLabel.Location = new Point(156, 250);
            this.PricesReadTotalLabel.Name = "PricesReadTotalLabel";
            this.PricesReadTotalLabel.Size = new Size(81, 20);
            this.PricesReadTotalLabel.Text = "123";
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label11.Location = new Point(4, 250);
            this.label11.Name = "label11";
            this.label11.Size = new Size(158, 20);
            this.label11.Text = "Всего считано ценников:";
            // 
            // GoodsNameLongLabel
            // 
            this.GoodsNameLongLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.GoodsNameLongLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.GoodsNameLongLabel.ForeColor = Color.Blue;
            this.GoodsNameLongLabel.Location = new Point(3, 147);
            this.GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            this.GoodsNameLongLabel.Size = new Size(196, 58);
            this.GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";
            // 
            // PriceTicketDateLabel
            // 
            this.PriceTicketDateLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.PriceTicketDateLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.PriceTicketDateLabel.ForeColor = Color.Blue;
            this.PriceTicketDateLabel.Location = new Point(101, 127);
            this.PriceTicketDateLabel.Name = "PriceTicketDateLabel";
            this.PriceTicketDateLabel.Size = new Size(136, 20);
            this.PriceTicketDateLabel.Text = "14 август 2014";
            // 
            // label7
            // 
            this.label7.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label7.Location = new Point(-12, 127);
            this.label7.Name = "label7";
            this.label7.Size = new Size(107, 20);
            this.label7.Text = "Дата ценн.:";
            this.label7.TextAlign = ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label6.Location = new Point(130, 88);
            this.label6.Name = "label6";
            this.label6.Size = new Size(40, 20);
            this.label6.Text = "Ск.:";
            this.label6.TextAlign = ContentAlignment.TopRight;
            // 
            // PriceDiscountLabel
            // 
            this.PriceDiscountLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.PriceDiscountLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.PriceDiscountLabel.ForeColor = Color.Blue;
            this.PriceDiscountLabel.Location = new Point(170, 88);
            this.PriceDiscountLabel.Name = "PriceDiscountLabel";
            this.PriceDiscountLabel.Size = new Size(70, 20);
            this.PriceDiscountLabel.Text = "22,33";
            // 
            // label9
            // 
            this.label9.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label9.Location = new Point(2, 108);
            this.label9.Name = "label9";
            this.label9.Size = new Size(45, 20);
            this.label9.Text = "Ост.:";
            this.label9.TextAlign = ContentAlignment.TopRight;
            // 
            // RestQtyLabel
            // 
            this.RestQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.RestQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.RestQtyLabel.ForeColor = Color.Blue;
            this.RestQtyLabel.Location = new Point(54, 108);
            this.RestQtyLabel.Name = "RestQtyLabel";
            this.RestQtyLabel.Size = new Size(70, 20);
            this.RestQtyLabel.Text = "22,33";
            // 
            // label12
            // 
            this.label12.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.label12.Location = new Point(126, 108);
            this.label12.Name = "label12";
            this.label12.Size = new Size(45, 20);
            this.label12.Text = "Пут.:";
            this.label12.TextAlign = ContentAlignment.TopRight;
            // 
            // InTransitQtyLabel
            // 
            this.InTransitQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.InTransitQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.InTransitQtyLabel.ForeColor = Color.Blue;
            this.InTransitQtyLabel.Location = new Point(170, 107);
            this.InTransitQtyLabel.Name = "InTransitQtyLabel";
            this.InTransitQtyLabel.Size = new Size(70, 20);
            this.InTransitQtyLabel.Text = "22,33";
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.displayNamePanel.Location = new Point(200, 145);
            this.displayNamePanel.Name = "displayNamePanel";
            this.displayNamePanel.Size = new Size(40, 65);
            // 
            // name3Rb
            // 
            this.name3Rb.Location = new Point(0, 42);
            this.name3Rb.Name = "name3Rb";
            this.name3Rb.Size = new Size(46, 20);
            this.name3Rb.TabIndex = 2;
            this.name3Rb.TabStop = false;
            this.name3Rb.Text = "Ц2";
            // 
            // name2Rb
            // 
            this.name2Rb.Location = new Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц1";
            // 
            // nameRb
            // 
            this.nameRb.Checked = true;
            this.nameRb.Location = new Point(0, 0);
            this.nameRb.Name = "nameRb";
            this.nameRb.Size = new Size(46, 20);
            this.nameRb.TabIndex = 0;
            this.nameRb.TabStop = false;
            this.nameRb.Text = "Н";
            // 
            // SelectReportButton
            // 
            this.SelectReportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.SelectReportButton.ButtonTextTop = "Ценник";
            this.SelectReportButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.SelectReportButton.Location = new Point(4, 223);
            this.SelectReportButton.Name = "SelectReportButton";
            this.SelectReportButton.Size = new Size(110, 26);
            this.SelectReportButton.TabIndex = 16;
            this.SelectReportButton.TextColorClicked = Color.White;
            this.SelectReportButton.TextColorDefault = Color.Black;
            this.SelectReportButton.TextColorFocused = Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.BackButton.Location = new Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new Size(110, 26);
            this.BackButton.TabIndex = 4;
            this.BackButton.TextColorClicked = Color.White;
            this.BackButton.TextColorDefault = Color.Black;
            this.BackButton.TextColorFocused = Color.Black;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.NextButton.ButtonTextTop = "Добавить";
            this.NextButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.NextButton.Location = new Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new Size(110, 26);
            this.NextButton.TabIndex = 3;
            this.NextButton.TextColorClicked = Color.White;
            this.NextButton.TextColorDefault = Color.Black;
            this.NextButton.TextColorFocused = Color.Black;
            // 
            // PageCheckPricesInput
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.InTransitQtyLabel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.RestQtyLabel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PriceDiscountLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.SelectReportButton);
            this.Controls.Add(this.PriceTicketDateLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.GoodsNameLongLabel);
            this.Controls.Add(this.PricesReadTotalLabel);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.QuantityToPrintTextBox);
            this.Controls.Add(this.ReportNameLabel);
            this.Controls.Add(this.MeasureNameShortLabel);
            this.Controls.Add(this.PriceLabel);
            this.Controls.Add(this.GoodTypeLabel);
            this.Controls.Add(this.CodeLabel);
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.displayNamePanel);
            this.Name = "PageCheckPricesInput";
            this.Size = new Size(240, 300);
            ((ISupportInitialize)this.ItemBindingSource).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The handler is copied to a local so it cannot turn null between the check and the call.
        /// </summary>
        private void OnAddEvent()
        {
            var handler = AddEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null argument throws. The handler may set Handled and Barcode on the same object,
        /// which the KeyUp code reads after this returns.
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            var handler = BarcodeEntered;
            if (handler != null) handler(this, e);
        }

        private void OnSelectReportEvent()
        {
            var handler = SelectReportEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            Show();
        }

        /// <summary>
        /// Focus starts in the barcode box with its text selected.
        /// </summary>
        public void SetFocus()
        {
            FocusOnBarcode();
        }

        /// <summary>
        /// The field labels and text boxes use the regular size. The bottom row, the buttons and
        /// the radio buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            BarcodeTextBox.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            CodeLabel.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            GoodTypeLabel.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            PriceLabel.SetFont(regularFontSize);
            label5.SetFont(regularFontSize);
            MeasureNameShortLabel.SetFont(regularFontSize);
            GoodsNameLongLabel.SetFont(regularFontSize);
            QuantityToPrintTextBox.SetFont(regularFontSize);
            label7.SetFont(regularFontSize);
            PriceTicketDateLabel.SetFont(regularFontSize);
            PriceDiscountLabel.SetFont(regularFontSize);
            label9.SetFont(regularFontSize);
            RestQtyLabel.SetFont(regularFontSize);
            label12.SetFont(regularFontSize);
            InTransitQtyLabel.SetFont(regularFontSize);
            ReportNameLabel.SetFont(smallFontSize);
            label11.SetFont(smallFontSize);
            PricesReadTotalLabel.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);
            SelectReportButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            NextButton.SetBigImages();
            SelectReportButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// A null assortment leaves every field blank, because UnBindControls has already emptied
        /// them. The helper still receives it. A null ticketDate shows an empty date label.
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
                // The date uses the current culture with a full month name.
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
        /// The invariant culture keeps the count free of culture-dependent formatting.
        /// </summary>
        public void SetTotalPricesRead(int val)
        {
            PricesReadTotalLabel.Text = val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Clears the field labels, including the date label and the long-name label, which are
        /// filled by SetItem and by the display-name helper.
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
            GoodsNameLongLabel.DataBindings.Clear();

            CodeLabel.Text = string.Empty;
            GoodTypeLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
            MeasureNameShortLabel.Text = string.Empty;
            GoodsNameLongLabel.Text = string.Empty;
            PriceTicketDateLabel.Text = string.Empty;
            PriceDiscountLabel.Text = string.Empty;
            RestQtyLabel.Text = string.Empty;
            InTransitQtyLabel.Text = string.Empty;
            GoodsNameLongLabel.Text = string.Empty;
        }

        /// <summary>
        /// AddEvent is raised only by NextButton. Pressing Enter in the quantity box just moves
        /// focus to that button.
        /// </summary>
        public event EventHandler<EventArgs> AddEvent;
        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        public event EventHandler<EventArgs> SelectReportEvent;
    }
}
