/*
 * A price-check input page: the user scans or types a barcode, and on Enter the page raises
 * BarcodeEntered with the text and the time spent entering it. The host then passes the resolved
 * assortment and ticket date to SetItem, and the page shows them through one-way bindings on
 * ItemBindingSource. Every SetItem and ClearView call runs UnBindControls first, so bindings never
 * pile up and labels from the previous item start blank. Enter in the barcode box hands off to the
 * host, and Enter in the quantity box moves focus to the Add button. The Back and Add buttons
 * raise BackEvent and AddEvent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.CheckPrice;
using ObmeMex.Dtos.Conversion;
using Keys = System.Windows.Forms.Keys;

namespace ObmeMex.Views.Resolution480x640.CheckPrices
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules",
                     "SA1005:SingleLineCommentsMustBeginWithSingleSpace")]
    public sealed class PageCheckMobilePricesInput : UserControl, IPageCheckMobilePricesInputView, IView
    {
        #region Private fields

        /// <summary>
        /// Switches the name label between the Name, Name2 and Name3 properties of Assortment
        /// according to the three radio buttons. It is built after InitializeComponent because it
        /// needs the controls to exist.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        private Assortment _currentAssortment;
        /// <summary>
        /// Moment the current barcode entry began. It is restarted while the box holds zero or one
        /// character and again after each Enter, so the duration sent with BarcodeEntered covers
        /// only the current entry.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// Ticket date of the shown item; null leaves PriceTicketDateLabel empty.
        /// </summary>
        private DateTime? _ticketDate;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox BarcodeTextBox;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.Label GoodTypeLabel;
        private System.Windows.Forms.Label PriceLabel;
        private System.Windows.Forms.Label MeasureNameShortLabel;
        private System.Windows.Forms.TextBox QuantityToPrintTextBox;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg NextButton;
        private System.Windows.Forms.Label PricesReadTotalLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label GoodsNameLongLabel;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.Label PriceTicketDateLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel displayNamePanel;
        private System.Windows.Forms.RadioButton name3Rb;
        private System.Windows.Forms.RadioButton name2Rb;
        private System.Windows.Forms.RadioButton nameRb;
        private System.Windows.Forms.Label InTransitQtyLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label RestQtyLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label PriceDiscountLabel;
        private System.Windows.Forms.Label label6;

        #endregion

        #region Constructor

        public PageCheckMobilePricesInput()
        {
            InitializeComponent();
            // Stays hidden until the host calls IView.Show.
            Visible = false; // Hide by default

            // Both calls use controls created by InitializeComponent, so they must run after it.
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

        #endregion

        #region Private methods

        /// <summary>
        /// DataSourceUpdateMode.Never makes the labels display-only: nothing is written back into
        /// the Assortment. Adding a second Text binding to the same label fails, so this must only
        /// run after UnBindControls has cleared the old ones, as SetItem does.
        /// </summary>
        private void BindControls()
        {
            CodeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "ExtCode", true, DataSourceUpdateMode.Never));
            GoodTypeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "IsCountableStr", true, DataSourceUpdateMode.Never));
            PriceLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "Price", true, DataSourceUpdateMode.Never));
            MeasureNameShortLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "MeasureName", true, DataSourceUpdateMode.Never));
            PriceDiscountLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "PriceDiscount", true, DataSourceUpdateMode.Never));
            RestQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "RestQty", true, DataSourceUpdateMode.Never));
            InTransitQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "InTransitQty", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnAddEvent();
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // After the first key the box holds one character, so the clock starts at the
                // first keystroke. A scanner that sends 13 digits in 50 ms followed by Enter
                // reports about 50 ms; typing by hand gives seconds.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }

                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                // The duration runs from the first key to Enter, and the clock restarts for the
                // next entry.
                var enteredEventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                _barcodeStartEnter = TimeProvider.Current.Now;

                OnBarcodeEntered(enteredEventArgs);
                // If a handler sets Handled, its Barcode value stays in the box; otherwise the box
                // is emptied for the next scan.
                BarcodeTextBox.Text = enteredEventArgs.Handled ? enteredEventArgs.Barcode : string.Empty;
            };
            // Selecting all the text on focus lets the next scan replace it instead of appending
            // to it.
            BarcodeTextBox.GotFocus += (s, e) => BarcodeTextBox.SelectAll();

            QuantityToPrintTextBox.KeyUp += (s, e) =>
            {
                // Enter only moves focus to Add; the user still has to press it to raise AddEvent.
                if (e.KeyCode == Keys.Enter)
                {
                    NextButton.Focus();
                }
            };
            QuantityToPrintTextBox.GotFocus += (s, e) => QuantityToPrintTextBox.SelectAll();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the page to an empty state. It leaves the name radio choice and the total label
        /// untouched.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.BarcodeTextBox = new System.Windows.Forms.TextBox();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.GoodTypeLabel = new System.Windows.Forms.Label();
            this.PriceLabel = new System.Windows.Forms.Label();
            this.MeasureNameShortLabel = new System.Windows.Forms.Label();
            this.QuantityToPrintTextBox = new System.Windows.Forms.TextBox();
            this.PricesReadTotalLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.GoodsNameLongLabel = new System.Windows.Forms.Label();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PriceTicketDateLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.displayNamePanel = new System.Windows.Forms.Panel();
            this.name3Rb = new System.Windows.Forms.RadioButton();
            this.name2Rb = new System.Windows.Forms.RadioButton();
            this.nameRb = new System.Windows.Forms.RadioButton();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.InTransitQtyLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.RestQtyLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.PriceDiscountLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Введите ШК:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(2, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.Text = "Код:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(-2, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 20);
            this.label3.Text = "Тип товара:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(-2, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 20);
            this.label4.Text = "Цена:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(130, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 20);
            this.label5.Text = "Е.и.:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(3, 21);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(234, 26);
            this.BarcodeTextBox.TabIndex = 1;
            // 
            // CodeLabel
            // 
            this.CodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CodeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.CodeLabel.Location = new System.Drawing.Point(48, 48);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new System.Drawing.Size(85, 20);
            this.CodeLabel.Text = "12345";
            // 
            // GoodTypeLabel
            // 
            this.GoodTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GoodTypeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.GoodTypeLabel.ForeColor = System.Drawing.Color.Blue;
            this.GoodTypeLabel.Location = new System.Drawing.Point(101, 68);
            this.GoodTypeLabel.Name = "GoodTypeLabel";
            this.GoodTypeLabel.Size = new System.Drawing.Size(136, 20);
            this.GoodTypeLabel.Text = "штучный";
            // 
            // PriceLabel
            // 
            this.PriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.PriceLabel.ForeColor = System.Drawing.Color.Blue;
            this.PriceLabel.Location = new System.Drawing.Point(54, 88);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new System.Drawing.Size(70, 20);
            this.PriceLabel.Text = "22,33";
            // 
            // MeasureNameShortLabel
            // 
            this.MeasureNameShortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MeasureNameShortLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MeasureNameShortLabel.ForeColor = System.Drawing.Color.Blue;
            this.MeasureNameShortLabel.Location = new System.Drawing.Point(176, 48);
            this.MeasureNameShortLabel.Name = "MeasureNameShortLabel";
            this.MeasureNameShortLabel.Size = new System.Drawing.Size(60, 20);
            this.MeasureNameShortLabel.Text = "шт.";
            // 
            // QuantityToPrintTextBox
            // 
            this.QuantityToPrintTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.QuantityToPrintTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QuantityToPrintTextBox.Location = new System.Drawing.Point(127, 224);
            this.QuantityToPrintTextBox.Name = "QuantityToPrintTextBox";
            this.QuantityToPrintTextBox.Size = new System.Drawing.Size(105, 26);
            this.QuantityToPrintTextBox.TabIndex = 2;
            // 
            // PricesReadTotalLabel
            // 
            this.PricesReadTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PricesReadTotalLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.PricesReadTotalLabel.ForeColor = System.Drawing.Color.Blue;
            this.PricesReadTotalLabel.Location = new System.Drawing.Point(156, 250);
            this.PricesReadTotalLabel.Name = "PricesReadTotalLabel";
            this.PricesReadTotalLabel.Size = new System.Drawing.Size(81, 20);
            this.PricesReadTotalLabel.Text = "123";
            this.PricesReadTotalLabel.Visible = false;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.Location = new System.Drawing.Point(4, 250);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(158, 20);
            this.label11.Text = "Всего считано ценников:";
            this.label11.Visible = false;
            // 
            // GoodsNameLongLabel
            // 
            this.GoodsNameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GoodsNameLongLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.GoodsNameLongLabel.ForeColor = System.Drawing.Color.Blue;
            this.GoodsNameLongLabel.Location = new System.Drawing.Point(3, 147);
            this.GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            this.GoodsNameLongLabel.Size = new System.Drawing.Size(196, 58);
            this.GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";
            // 
            // PriceTicketDateLabel
            // 
            this.PriceTicketDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketDateLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.PriceTicketDateLabel.ForeColor = System.Drawing.Color.Blue;
            this.PriceTicketDateLabel.Location = new System.Drawing.Point(101, 127);
            this.PriceTicketDateLabel.Name = "PriceTicketDateLabel";
            this.PriceTicketDateLabel.Size = new System.Drawing.Size(136, 20);
            this.PriceTicketDateLabel.Text = "14 август 2014";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(-12, 127);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(107, 20);
            this.label7.Text = "Дата ценн.:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.displayNamePanel.Location = new System.Drawing.Point(200, 145);
            this.displayNamePanel.Name = "displayNamePanel";
            this.displayNamePanel.Size = new System.Drawing.Size(40, 65);
            // 
            // name3Rb
            // 
            this.name3Rb.Location = new System.Drawing.Point(0, 42);
            this.name3Rb.Name = "name3Rb";
            this.name3Rb.Size = new System.Drawing.Size(46, 20);
            this.name3Rb.TabIndex = 2;
            this.name3Rb.TabStop = false;
            this.name3Rb.Text = "Ц2";
            // 
            // name2Rb
            // 
            this.name2Rb.Location = new System.Drawing.Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new System.Drawing.Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц1";
            // 
            // nameRb
            // 
            this.nameRb.Checked = true;
            this.nameRb.Location = new System.Drawing.Point(0, 0);
            this.nameRb.Name = "nameRb";
            this.nameRb.Size = new System.Drawing.Size(46, 20);
            this.nameRb.TabIndex = 0;
            this.nameRb.TabStop = false;
            this.nameRb.Text = "Н";
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 26);
            this.BackButton.TabIndex = 4;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Добавить";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 26);
            this.NextButton.TabIndex = 3;
            this.NextButton.TextColorClicked = System.Drawing.Color.White;
            this.NextButton.TextColorDefault = System.Drawing.Color.Black;
            this.NextButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // InTransitQtyLabel
            // 
            this.InTransitQtyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InTransitQtyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InTransitQtyLabel.ForeColor = System.Drawing.Color.Blue;
            this.InTransitQtyLabel.Location = new System.Drawing.Point(170, 107);
            this.InTransitQtyLabel.Name = "InTransitQtyLabel";
            this.InTransitQtyLabel.Size = new System.Drawing.Size(70, 20);
            this.InTransitQtyLabel.Text = "22,33";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label12.Location = new System.Drawing.Point(126, 108);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 20);
            this.label12.Text = "Пут.:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RestQtyLabel
            // 
            this.RestQtyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RestQtyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.RestQtyLabel.ForeColor = System.Drawing.Color.Blue;
            this.RestQtyLabel.Location = new System.Drawing.Point(54, 108);
            this.RestQtyLabel.Name = "RestQtyLabel";
            this.RestQtyLabel.Size = new System.Drawing.Size(70, 20);
            this.RestQtyLabel.Text = "22,33";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(2, 108);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 20);
            this.label9.Text = "Ост.:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PriceDiscountLabel
            // 
            this.PriceDiscountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceDiscountLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.PriceDiscountLabel.ForeColor = System.Drawing.Color.Blue;
            this.PriceDiscountLabel.Location = new System.Drawing.Point(170, 88);
            this.PriceDiscountLabel.Name = "PriceDiscountLabel";
            this.PriceDiscountLabel.Size = new System.Drawing.Size(70, 20);
            this.PriceDiscountLabel.Text = "22,33";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(130, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 20);
            this.label6.Text = "Ск.:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PageCheckMobilePricesInput
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.InTransitQtyLabel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.RestQtyLabel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PriceDiscountLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.PriceTicketDateLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.GoodsNameLongLabel);
            this.Controls.Add(this.PricesReadTotalLabel);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.QuantityToPrintTextBox);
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
            this.Name = "PageCheckMobilePricesInput";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Copying the event to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnAddEvent()
        {
            EventHandler<EventArgs> handler = AddEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnBackEvent()
        {
            EventHandler<EventArgs> handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers receive the same args object, so any Handled and Barcode values they set are
        /// read back by the KeyUp handler.
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            EventHandler<BarcodeEnteredEventArgs> handler = BarcodeEntered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The explicit IView members forward to Control, so the host works only through the
        /// interface.
        /// </summary>
        void IView.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns this control and returns its
        /// result.
        /// </summary>
        object IView.Invoke(System.Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object IView.Invoke(System.Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            base.Show();
        }

        public void SetFocus()
        {
            FocusOnBarcode();
        }

        /// <summary>
        /// Inputs and data labels use the regular size; the total, the buttons and the name radio
        /// buttons use the small size.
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
            label6.SetFont(regularFontSize);
            PriceDiscountLabel.SetFont(regularFontSize);
            label9.SetFont(regularFontSize);
            RestQtyLabel.SetFont(regularFontSize);
            label12.SetFont(regularFontSize);
            InTransitQtyLabel.SetFont(regularFontSize);

            label11.SetFont(smallFontSize);
            PricesReadTotalLabel.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// The order matters: unbind first, then set the DataSource, then bind only for a non-null
        /// item. For a null item the labels stay blank.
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
                // The "dd MMMM yyyy" pattern writes the month name in the current culture.
                PriceTicketDateLabel.Text = _ticketDate.HasValue ? _ticketDate.Value.ToString("dd MMMM yyyy") : string.Empty;
            }

            // The helper also gets null, so the long name label follows the item even when it is
            // cleared.
            _displayNameHelper.SetItem(assortment);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Invariant culture keeps the count as plain digits whatever the device culture is.
        /// </summary>
        public void SetTotalPricesRead(int val)
        {
            PricesReadTotalLabel.Text = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Detaches the DataSource before clearing the bindings, then blanks every value label,
        /// including the long name label that the display helper fills.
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

        #region Public properties

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Returns null whenever the text does not convert, for example when it is empty, so
        /// callers must check for a missing quantity.
        /// </summary>
        public decimal? QtyToPrint
        {
            get
            {
                decimal qtyToPrint;
                if (DataConversion.TryConvert<decimal>(QuantityToPrintTextBox.Text, out qtyToPrint))
                {
                    return qtyToPrint;
                }

                return null;
            }
            // Convert.ToString of a null value yields an empty string, so setting null clears the
            // box.
            set { QuantityToPrintTextBox.Text = Convert.ToString(value); }
        }

        #endregion

        #region IPageCheckMobilePricesView Members

        /// <summary>
        /// Raised by the Add button.
        /// </summary>
        public event EventHandler<EventArgs> AddEvent;

        /// <summary>
        /// Raised by the Back button.
        /// </summary>
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// Raised on Enter in the barcode box; handlers may set Handled to keep their Barcode in
        /// the box.
        /// </summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        #endregion
    }
}
