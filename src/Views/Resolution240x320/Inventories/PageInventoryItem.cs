/*
 * A WinForms user control for a 240x320 screen that shows one inventory item and collects a
 * scanned barcode and a counted quantity. Callers fill it through its public setters and react to
 * the events it raises for back, save, barcode entry, quantity edits and short or long presses of
 * the quantity-mode button. SetItem binds four labels to the item through ItemBindingSource, while
 * _displayNameHelper handles the long-name label and the three name radio buttons. Barcode key-ups
 * time how long the barcode took to type, and the mode button times how long it was held; both
 * timings use TimeProvider.Current.Now.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
    public sealed class PageInventoryItem : UserControl, IPageInventoryItemView
    {
        /// <summary>
        /// Used only by ChangeMode, to log how long the mode button was held.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryItem));
        /// <summary>
        /// Built in the constructor from the three radio buttons, the three AssortmentName
        /// properties and GoodsNameLongLabel.Text, and handed each item in SetItem.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        /// <summary>
        /// The item now bound to the labels; null after ClearView or SetItem(null).
        /// </summary>
        private InventoryItem _currentInventoryItem;
        /// <summary>
        /// Stamped on MouseDown of the mode button; MouseUp subtracts it to get _downPeriod, which
        /// ChangeMode reads.
        /// </summary>
        private DateTime _downDateTime;
        private TimeSpan _downPeriod;
        /// <summary>
        /// Start of the current barcode entry. It is reset on focus, on a key-up when the box holds
        /// zero or one character, and after each Enter, so the duration sent with BarcodeEntered
        /// counts from about the first character.
        /// </summary>
        private DateTime _barcodeStartEnter;

        private IContainer components;
        private ButtonImg NextButton;
        private ButtonImg BackButton;
        private Label Title1Label;
        private TextBox BarcodeTextBox;
        private Label Title2Label;
        private Label Title3Label;
        private Label Title4Label;
        private Label Title5Label;
        private Label GoodsNameLongLabel;
        private Label CurrentQtyLabel;
        private Label ExpectQtyLabel;
        private Label PriceLabel;
        private Label CodeLabel;
        private Label Title6Label;
        private TextBox QtyTextBox;
        private TextBox MultiplierTextBox;
        private TextBox SummQtyTextBox;
        private ButtonImg ChangeQuantityModeButton;
        private Label Title7Label;
        private Label Title8Label;
        private BindingSource ItemBindingSource;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;

        public PageInventoryItem()
        {
            // Must run first, because every control field is null until InitializeComponent
            // creates it.
            InitializeComponent();

            _barcodeStartEnter = TimeProvider.Current.Now;

            Visible = false;

            BindEvents();
            SetImages();

            // GetProperty yields the PropertyInfo objects the helper uses to read the item's name
            // and write the label text by reflection.
            var type = typeof(InventoryItem);
            var labelType = typeof(Label);
            _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                type.GetProperty("AssortmentName"), type.GetProperty("AssortmentName2"), type.GetProperty("AssortmentName3"), 
                GoodsNameLongLabel, labelType.GetProperty("Text"));
        }
		
        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Parsed from the read-only box that SetMultiplier fills. The result is null whenever
        /// DataConversion.TryConvert reports failure.
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal outDecimal;
                if (DataConversion.TryConvert(MultiplierTextBox.Text, out outDecimal))
                    return outDecimal;
                return null;
            }
        }

        /// <summary>
        /// Parsed from the user's quantity box; null when TryConvert fails.
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal outDecimal;
                if (DataConversion.TryConvert(QtyTextBox.Text, out outDecimal))
                    return outDecimal;
                return null;
            }
        }

        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        public event EventHandler<EventArgs> ChangeQuantityModeEvent;
        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> QtyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null call.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Null arguments are rejected before any subscriber sees them.
            if (e == null) throw new ArgumentNullException("e");
            var handler = BarcodeEntered;
            if (handler != null)
                handler(this, e);
        }

        private void OnChangeQuantityModeEvent()
        {
            var handler = ChangeQuantityModeEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnChangeQuantityModeLongEvent()
        {
            var handler = ChangeQuantityModeLongEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var handler = NextEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnQtyChanged()
        {
            var handler = QtyChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bottom row reads QtyTextBox * MultiplierTextBox = SummQtyTextBox, followed by the
        /// mode button. Of those three boxes only QtyTextBox is editable; the other two are
        /// read-only and skipped by Tab.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            NextButton = new ButtonImg();
            BackButton = new ButtonImg();
            Title1Label = new Label();
            BarcodeTextBox = new TextBox();
            Title2Label = new Label();
            Title3Label = new Label();
            Title4Label = new Label();
            Title5Label = new Label();
            GoodsNameLongLabel = new Label();
            CurrentQtyLabel = new Label();
            ExpectQtyLabel = new Label();
            PriceLabel = new Label();
            CodeLabel = new Label();
            ItemBindingSource = new BindingSource(components);
            Title6Label = new Label();
            QtyTextBox = new TextBox();
            MultiplierTextBox = new TextBox();
            SummQtyTextBox = new TextBox();
            ChangeQuantityModeButton = new ButtonImg();
            Title7Label = new Label();
            Title8Label = new Label();
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            ((ISupportInitialize)ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            SuspendLayout();
            // 
            // NextButton
            // 
            NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NextButton.ButtonTextTop = "Сохранить";
            NextButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            NextButton.Location = new Point(127, 270);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(110, 26);
            NextButton.TabIndex = 5;
            NextButton.TextColorDefault = Color.Empty;
            // 
            // BackButton
            // 
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 26);
            BackButton.TabIndex = 6;
            BackButton.TextColorDefault = Color.Empty;
            // 
            // Title1Label
            // 
            Title1Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Title1Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title1Label.Location = new Point(3, 0);
            Title1Label.Name = "Title1Label";
            Title1Label.Size = new Size(159, 20);
            Title1Label.Text = "Введите ШК:";
            // 
            // BarcodeTextBox
            // 
            BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(3, 23);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(234, 26);
            BarcodeTextBox.TabIndex = 0;
            // 
            // Title2Label
            // 
            Title2Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title2Label.Location = new Point(8, 52);
            Title2Label.Name = "Title2Label";
            Title2Label.Size = new Size(87, 20);
            Title2Label.Text = "Код:";
            Title2Label.TextAlign = ContentAlignment.TopRight;
            // 
            // Title3Label
            // 
            Title3Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title3Label.Location = new Point(8, 72);
            Title3Label.Name = "Title3Label";
            Title3Label.Size = new Size(87, 20);
            Title3Label.Text = "Цена:";
            Title3Label.TextAlign = ContentAlignment.TopRight;
            // 
            // Title4Label
            // 
            Title4Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title4Label.Location = new Point(8, 92);
            Title4Label.Name = "Title4Label";
            Title4Label.Size = new Size(87, 20);
            Title4Label.Text = "Надо:";
            Title4Label.TextAlign = ContentAlignment.TopRight;
            // 
            // Title5Label
            // 
            Title5Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title5Label.Location = new Point(8, 112);
            Title5Label.Name = "Title5Label";
            Title5Label.Size = new Size(87, 20);
            Title5Label.Text = "Найдено:";
            Title5Label.TextAlign = ContentAlignment.TopRight;
            // 
            // GoodsNameLongLabel
            // 
            GoodsNameLongLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GoodsNameLongLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            GoodsNameLongLabel.ForeColor = Color.Blue;
            GoodsNameLongLabel.Location = new Point(3, 134);
            GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            GoodsNameLongLabel.Size = new Size(199, 69);
            GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";
            // 
            // CurrentQtyLabel
            // 
            CurrentQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CurrentQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            CurrentQtyLabel.ForeColor = Color.Blue;
            CurrentQtyLabel.Location = new Point(101, 112);
            CurrentQtyLabel.Name = "CurrentQtyLabel";
            CurrentQtyLabel.Size = new Size(136, 20);
            CurrentQtyLabel.Text = "4";
            // 
            // ExpectQtyLabel
            // 
            ExpectQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ExpectQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            ExpectQtyLabel.ForeColor = Color.Blue;
            ExpectQtyLabel.Location = new Point(101, 92);
            ExpectQtyLabel.Name = "ExpectQtyLabel";
            ExpectQtyLabel.Size = new Size(136, 20);
            ExpectQtyLabel.Text = "8";
            // 
            // PriceLabel
            // 
            PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceLabel.ForeColor = Color.Blue;
            PriceLabel.Location = new Point(101, 72);
            PriceLabel.Name = "PriceLabel";
            PriceLabel.Size = new Size(136, 20);
            PriceLabel.Text = "22.33";
            // 
            // CodeLabel
            // 
            CodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CodeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            CodeLabel.ForeColor = Color.Blue;
            CodeLabel.Location = new Point(101, 52);
            CodeLabel.Name = "CodeLabel";
            CodeLabel.Size = new Size(136, 20);
            CodeLabel.Text = "12345";
            // 
            // ItemBindingSource
            // 
            ItemBindingSource.DataSource = typeof(InventoryItem);
            // 
            // Title6Label
            // 
            Title6Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title6Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title6Label.Location = new Point(3, 203);
            Title6Label.Name = "Title6Label";
            Title6Label.Size = new Size(234, 20);
            Title6Label.Text = "Введите количество:";
            // 
            // QtyTextBox
            // 
            QtyTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            QtyTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QtyTextBox.Location = new Point(8, 224);
            QtyTextBox.Name = "QtyTextBox";
            QtyTextBox.Size = new Size(52, 26);
            QtyTextBox.TabIndex = 1;
            // 
            // MultiplierTextBox
            // 
            MultiplierTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            MultiplierTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultiplierTextBox.Location = new Point(80, 224);
            MultiplierTextBox.Name = "MultiplierTextBox";
            MultiplierTextBox.ReadOnly = true;
            MultiplierTextBox.Size = new Size(52, 26);
            MultiplierTextBox.TabIndex = 2;
            MultiplierTextBox.TabStop = false;
            // 
            // SummQtyTextBox
            // 
            SummQtyTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SummQtyTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            SummQtyTextBox.Location = new Point(152, 224);
            SummQtyTextBox.Name = "SummQtyTextBox";
            SummQtyTextBox.ReadOnly = true;
            SummQtyTextBox.Size = new Size(52, 26);
            SummQtyTextBox.TabIndex = 3;
            SummQtyTextBox.TabStop = false;
            // 
            // ChangeQuantityModeButton
            // 
            ChangeQuantityModeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ChangeQuantityModeButton.ButtonTextTop = "+";
            ChangeQuantityModeButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            ChangeQuantityModeButton.Location = new Point(211, 224);
            ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            ChangeQuantityModeButton.Size = new Size(26, 26);
            ChangeQuantityModeButton.TabIndex = 4;
            ChangeQuantityModeButton.TabStop = false;
            ChangeQuantityModeButton.TextColorDefault = Color.Empty;
            // 
            // Title7Label
            // 
            Title7Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title7Label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            Title7Label.Location = new Point(62, 230);
            Title7Label.Name = "Title7Label";
            Title7Label.Size = new Size(22, 20);
            Title7Label.Text = "*";
            // 
            // Title8Label
            // 
            Title8Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title8Label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            Title8Label.Location = new Point(133, 226);
            Title8Label.Name = "Title8Label";
            Title8Label.Size = new Size(22, 20);
            Title8Label.Text = "=";
            // 
            // displayNamePanel
            // 
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Location = new Point(202, 132);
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
            name3Rb.Text = "А";
            // 
            // name2Rb
            // 
            name2Rb.Location = new Point(0, 21);
            name2Rb.Name = "name2Rb";
            name2Rb.Size = new Size(46, 20);
            name2Rb.TabIndex = 1;
            name2Rb.TabStop = false;
            name2Rb.Text = "Ц";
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
            // PageInventoryItem
            // 
            BackColor = SystemColors.Window;
            Controls.Add(displayNamePanel);
            Controls.Add(Title1Label);
            Controls.Add(BarcodeTextBox);
            Controls.Add(Title2Label);
            Controls.Add(CodeLabel);
            Controls.Add(Title3Label);
            Controls.Add(PriceLabel);
            Controls.Add(Title4Label);
            Controls.Add(ExpectQtyLabel);
            Controls.Add(Title5Label);
            Controls.Add(CurrentQtyLabel);
            Controls.Add(GoodsNameLongLabel);
            Controls.Add(Title6Label);
            Controls.Add(QtyTextBox);
            Controls.Add(MultiplierTextBox);
            Controls.Add(SummQtyTextBox);
            Controls.Add(Title7Label);
            Controls.Add(Title8Label);
            Controls.Add(ChangeQuantityModeButton);
            Controls.Add(BackButton);
            Controls.Add(NextButton);
            Name = "PageInventoryItem";
            Size = new Size(240, 300);
            ((ISupportInitialize)ItemBindingSource).EndInit();
            displayNamePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns the control's handle, so
        /// callers on other threads can update the view.
        /// </summary>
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
        /// Unbinds before clearing, so bound labels are not refilled from the old item.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ClearControls();
            _currentInventoryItem = null;
            ItemBindingSource.DataSource = null;
        }

        public void SetFocus()
        {
            FocusOnBarcode();
        }
		
        public void FocusOnBarcode()
        {
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }
		
        public void FocusOnQty()
        {
            QtyTextBox.Focus();
            QtyTextBox.SelectAll();
        }

        public void FocusOnSave()
        {
            NextButton.Focus();
        }
        
		/// <summary>
		/// The mode button's caption shows the current mode: "+" here, "--", "-" and "З" in the
		/// sibling setters. Refresh repaints the button at once.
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

        /// <summary>
        /// Labels and text boxes get the regular size; buttons and radio buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            Title1Label.SetFont(regularFontSize);
            Title2Label.SetFont(regularFontSize);
            Title3Label.SetFont(regularFontSize);
            Title4Label.SetFont(regularFontSize);
            Title5Label.SetFont(regularFontSize);
            Title6Label.SetFont(regularFontSize);
            Title7Label.SetFont(regularFontSize);
            Title8Label.SetFont(regularFontSize);

            BarcodeTextBox.SetFont(regularFontSize);
            CodeLabel.SetFont(regularFontSize);
            PriceLabel.SetFont(regularFontSize);
            ExpectQtyLabel.SetFont(regularFontSize);
            CurrentQtyLabel.SetFont(regularFontSize);
            GoodsNameLongLabel.SetFont(regularFontSize);
            QtyTextBox.SetFont(regularFontSize);
            MultiplierTextBox.SetFont(regularFontSize);
            SummQtyTextBox.SetFont(regularFontSize);

            ChangeQuantityModeButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);

            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        /// <summary>
        /// UnBindControls must come before BindControls, because WinForms throws when a control
        /// property gets a second binding. With a null item the labels stay empty and unbound, but
        /// the helper is still given the null.
        /// </summary>
        public void SetItem(InventoryItem inventoryItem)
        {
            UnBindControls();
            ClearControls();
            _currentInventoryItem = inventoryItem;
            ItemBindingSource.DataSource = _currentInventoryItem;
            
            if (_currentInventoryItem != null)
            {
                BindControls();
            }

            _displayNameHelper.SetItem(inventoryItem);
        }
		
        public void SetMultiplier(decimal multiplier)
        {
            // InvariantCulture always writes a dot separator, so 1.5 shows as "1.5" whatever the
            // device locale.
            MultiplierTextBox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }
        
		public void SetPriceNotVisible()
        {
            Title3Label.Visible = false;
            PriceLabel.Visible = false;
        }
        
		public void SetPriceVisible()
        {
            Title3Label.Visible = true;
            PriceLabel.Visible = true;
        }
		
        public void SetQty(decimal qty)
        {
            QtyTextBox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetReplaceMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "З";
            ChangeQuantityModeButton.Refresh();
        }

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
		
        public void SetSummQty(decimal qty)
        {
            SummQtyTextBox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }
		
        
		/// <summary>
		/// These bindings are one-way display: formatting is on, and DataSourceUpdateMode.Never
		/// keeps the labels from writing back to the item.
		/// </summary>
		private void BindControls()
        {
            CodeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentExtCode", true, DataSourceUpdateMode.Never));
            PriceLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "Price", true, DataSourceUpdateMode.Never));
            ExpectQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "QtyNeed", true, DataSourceUpdateMode.Never));
            CurrentQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "QtyFact", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();

            // Example: the box gets focus at t=0, the first character arrives at 0.05 s and resets
            // the start, and Enter comes at 0.17 s, so the event carries 120 ms and the text. Keys
            // other than Enter only update the timer.
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    _barcodeStartEnter = TimeProvider.Current.Now;

                if (e.KeyCode != Keys.Enter) return;

                var eventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                // Reset before raising, so a scan started from a handler is timed afresh.
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(eventArgs);
                // A subscriber that sets Handled keeps, or replaces, the text through
                // eventArgs.Barcode; otherwise the box is emptied for the next scan.
                BarcodeTextBox.Text = eventArgs.Handled ? eventArgs.Barcode : string.Empty;
            };

            NextButton.Click += (s, e) => OnNextEvent();

            ChangeQuantityModeButton.MouseDown += (s, e) => _downDateTime = TimeProvider.Current.Now;
            // Example: held 900 ms, so the long event is raised; held 300 ms, so the short event
            // is raised.
            ChangeQuantityModeButton.MouseUp += (s, e) =>
            {
                _downPeriod = TimeProvider.Current.Now.Subtract(_downDateTime);
                ChangeMode();
            };

            // TextChanged also fires on programmatic changes, so SetQty and ClearControls raise
            // QtyChanged too, not only typing.
            QtyTextBox.TextChanged += (s, e) => OnQtyChanged();

            // Enter only moves focus to the save button and does not press it, so saving still
            // needs a separate click.
            QtyTextBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    NextButton.Focus();
                }
            };

            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        private void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", _downPeriod.TotalMilliseconds);
            // A press of exactly 700 ms still counts as short, since the test is strictly greater
            // than.
            const int longClickMoreThanMs = 700; // more than 0.7 sec
            if (_downPeriod.TotalMilliseconds > longClickMoreThanMs)
            {
                OnChangeQuantityModeLongEvent();
            }
            else OnChangeQuantityModeEvent();
        }

        /// <summary>
        /// Only text is cleared; bindings and the bound item are managed by the callers, ClearView
        /// and SetItem.
        /// </summary>
        private void ClearControls()
        {
            CodeLabel.Text = string.Empty;
            CurrentQtyLabel.Text = string.Empty;
            ExpectQtyLabel.Text = string.Empty;
            GoodsNameLongLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
		
			BarcodeTextBox.Text = string.Empty;
            QtyTextBox.Text = string.Empty;
            MultiplierTextBox.Text = string.Empty;
            SummQtyTextBox.Text = string.Empty;
        }

        private void SetImages()
        {
            ChangeQuantityModeButton.SetBigImages();
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// Removes the bindings that BindControls added, so it can add them again for the next
        /// item.
        /// </summary>
        private void UnBindControls()
        {
            CodeLabel.DataBindings.Clear();
            PriceLabel.DataBindings.Clear();
            ExpectQtyLabel.DataBindings.Clear();
            CurrentQtyLabel.DataBindings.Clear();
        }
    }
}
