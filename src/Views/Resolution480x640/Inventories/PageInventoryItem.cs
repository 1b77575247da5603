/*
 * Shows one InventoryItem on a WinForms page and passes what the user does back to a presenter,
 * which reaches it through IPageInventoryItemView. The presenter calls SetItem: old bindings and
 * text are cleared, the binding source is pointed at the new item, the four value labels are bound
 * again only when the item is not null, and DisplayNameHelper gets the same item. User actions
 * come back as events: BarcodeEntered, carrying how long the code took to type, QtyChanged,
 * NextEvent, BackEvent, and a short or long press on the mode button. The presenter reads Qty and
 * Multiplier, which are parsed from text, and writes quantities and the mode caption through the
 * Set methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
using System.Runtime.CompilerServices;

namespace ObmeMex.Views.Resolution480x640.Inventories
{
    public sealed class PageInventoryItem : UserControl, IPageInventoryItemView
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryItem));
        private readonly DisplayNameHelper _displayNameHelper;
        private InventoryItem _currentInventoryItem;
        /// <summary>
        /// The time of the last MouseDown on the mode button; MouseUp subtracts it to get
        /// _downPeriod.
        /// </summary>
        private DateTime _downDateTime;
        private TimeSpan _downPeriod;
        /// <summary>
        /// Start of the current barcode entry. It is reset on focus, while the box holds at most
        /// one character, and after each Enter.
        /// </summary>
        private DateTime _barcodeStartEnter;

        private System.ComponentModel.IContainer components;
        private ObmeMex.Helpers.ButtonImg NextButton;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private System.Windows.Forms.Label Title1Label;
        private System.Windows.Forms.TextBox BarcodeTextBox;
        private System.Windows.Forms.Label Title2Label;
        private System.Windows.Forms.Label Title3Label;
        private System.Windows.Forms.Label Title4Label;
        private System.Windows.Forms.Label Title5Label;
        private System.Windows.Forms.Label GoodsNameLongLabel;
        private System.Windows.Forms.Label CurrentQtyLabel;
        private System.Windows.Forms.Label ExpectQtyLabel;
        private System.Windows.Forms.Label PriceLabel;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.Label Title6Label;
        private System.Windows.Forms.TextBox QtyTextBox;
        private System.Windows.Forms.TextBox MultiplierTextBox;
        private System.Windows.Forms.TextBox SummQtyTextBox;
        private ObmeMex.Helpers.ButtonImg ChangeQuantityModeButton;
        private System.Windows.Forms.Label Title7Label;
        private System.Windows.Forms.Label Title8Label;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.Panel displayNamePanel;
        private System.Windows.Forms.RadioButton name3Rb;
        private System.Windows.Forms.RadioButton name2Rb;
        private System.Windows.Forms.RadioButton nameRb;

        public PageInventoryItem()
        {
            InitializeComponent();

            // Gives the elapsed-time calculation a real starting point even if Enter arrives
            // before any reset.
            _barcodeStartEnter = TimeProvider.Current.Now;
            // The page stays hidden until the presenter calls IView.Show.
            Visible = false;

            BindEvents();
            SetImages();

            var type = typeof(InventoryItem);
            // The three name properties are looked up by string, so renaming them on InventoryItem
            // makes GetProperty return null for that slot. Each radio button is passed in the same
            // order as its property, and the long label's Text is the target.
            _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                type.GetProperty("AssortmentName"), type.GetProperty("AssortmentName2"), type.GetProperty("AssortmentName3"),
                GoodsNameLongLabel, typeof(Label).GetProperty("Text"));
        }

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Returns null whenever DataConversion.TryConvert rejects the text, for example after
        /// ClearControls has emptied the box. It can only be written through SetMultiplier.
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal outValue;

                if (DataConversion.TryConvert(MultiplierTextBox.Text, out outValue))
                    return outValue;

                return null;
            }
        }

        /// <summary>
        /// Parsed from QtyTextBox in the same way as Multiplier, so empty or unparsable input gives
        /// null, not zero.
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal outValue;

                if (DataConversion.TryConvert(QtyTextBox.Text, out outValue))
                    return outValue;

                return null;
            }
        }


        /// <summary>
        /// The bindings are one-way (DataSourceUpdateMode.Never) with formatting on, so the labels
        /// never write back into the item. The members are named by string. SetItem calls this only
        /// after UnBindControls and only for a non-null item, so each label keeps a single Text
        /// binding.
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
            BackButton.Click += delegate { OnBackEvent(); };

            // Keeping the start time reset while the box is empty or holds one character makes the
            // measured time run from the first character to Enter. Example: first key at t=0 ms,
            // Enter at t=150 ms, so the event args get 150 ms and the barcode text.
            BarcodeTextBox.KeyUp += delegate(object s, KeyEventArgs e)
            {
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    _barcodeStartEnter = TimeProvider.Current.Now;

                if (e.KeyCode != Keys.Enter)
                    return;

                var barcodeEnteredEventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                _barcodeStartEnter = TimeProvider.Current.Now;

                OnBarcodeEntered(barcodeEnteredEventArgs);
                // When a handler marks the args Handled, the box shows the args' Barcode value;
                // otherwise the box is cleared for the next scan.
                BarcodeTextBox.Text = barcodeEnteredEventArgs.Handled ? barcodeEnteredEventArgs.Barcode : string.Empty;
            };

            NextButton.Click += delegate { OnNextEvent(); };
            ChangeQuantityModeButton.MouseDown += delegate { _downDateTime = TimeProvider.Current.Now; };
            // The press length is stored before ChangeMode reads it, so each release is classified
            // by its own down/up pair.
            ChangeQuantityModeButton.MouseUp += delegate { _downPeriod = TimeProvider.Current.Now.Subtract(_downDateTime); ChangeMode(); };

            QtyTextBox.TextChanged += delegate { OnQtyChanged(); };
            // Enter only moves focus to the save button; NextEvent is raised only when that button
            // is clicked.
            QtyTextBox.KeyUp += delegate(object s, KeyEventArgs e)  { if (e.KeyCode == Keys.Enter) NextButton.Focus(); };

            BarcodeTextBox.GotFocus += delegate { _barcodeStartEnter = TimeProvider.Current.Now; };
        }

        /// <summary>
        /// Presses longer than 700 ms raise the long event, and anything else raises the short one.
        /// So 700 ms counts as short and 701 ms as long.
        /// </summary>
        private void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", _downPeriod.TotalMilliseconds);
            
            if (_downPeriod.TotalMilliseconds > 700)
                OnChangeQuantityModeLongEvent();
            else
                OnChangeQuantityModeEvent();
        }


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

        /// <summary>
        /// Bindings are removed before the text is emptied so the labels are not left tied to the
        /// item being dropped. The binding source then has no item until SetItem is called again.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ClearControls();

            _currentInventoryItem = null;
            ItemBindingSource.DataSource = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Selecting all means the next scan or typed code replaces the old text instead of adding
        /// to it.
        /// </summary>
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

        #region Component Designer generated code

        /// <summary>
        /// Builds a 240×300 layout. The value labels start with sample text that SetItem and
        /// ClearControls replace. ItemBindingSource starts with the InventoryItem type as its
        /// source, which lets BindControls name the members before a real item is assigned. The
        /// multiplier and sum boxes are read-only and out of the tab order, so they change only
        /// through SetMultiplier and SetSummQty. The first name radio button starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.Title1Label = new System.Windows.Forms.Label();
            this.BarcodeTextBox = new System.Windows.Forms.TextBox();
            this.Title2Label = new System.Windows.Forms.Label();
            this.Title3Label = new System.Windows.Forms.Label();
            this.Title4Label = new System.Windows.Forms.Label();
            this.Title5Label = new System.Windows.Forms.Label();
            this.GoodsNameLongLabel = new System.Windows.Forms.Label();
            this.CurrentQtyLabel = new System.Windows.Forms.Label();
            this.ExpectQtyLabel = new System.Windows.Forms.Label();
            this.PriceLabel = new System.Windows.Forms.Label();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.Title6Label = new System.Windows.Forms.Label();
            this.QtyTextBox = new System.Windows.Forms.TextBox();
            this.MultiplierTextBox = new System.Windows.Forms.TextBox();
            this.SummQtyTextBox = new System.Windows.Forms.TextBox();
            this.ChangeQuantityModeButton = new ObmeMex.Helpers.ButtonImg();
            this.Title7Label = new System.Windows.Forms.Label();
            this.Title8Label = new System.Windows.Forms.Label();
            this.displayNamePanel = new System.Windows.Forms.Panel();
            this.name3Rb = new System.Windows.Forms.RadioButton();
            this.name2Rb = new System.Windows.Forms.RadioButton();
            this.nameRb = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Сохранить";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 26);
            this.NextButton.TabIndex = 5;
            this.NextButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 26);
            this.BackButton.TabIndex = 6;
            this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // Title1Label
            // 
            this.Title1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title1Label.Location = new System.Drawing.Point(3, 0);
            this.Title1Label.Name = "Title1Label";
            this.Title1Label.Size = new System.Drawing.Size(159, 20);
            this.Title1Label.Text = "Введите ШК:";
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(3, 23);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(234, 26);
            this.BarcodeTextBox.TabIndex = 0;
            // 
            // Title2Label
            // 
            this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title2Label.Location = new System.Drawing.Point(8, 52);
            this.Title2Label.Name = "Title2Label";
            this.Title2Label.Size = new System.Drawing.Size(87, 20);
            this.Title2Label.Text = "Код:";
            this.Title2Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Title3Label
            // 
            this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title3Label.Location = new System.Drawing.Point(8, 72);
            this.Title3Label.Name = "Title3Label";
            this.Title3Label.Size = new System.Drawing.Size(87, 20);
            this.Title3Label.Text = "Цена:";
            this.Title3Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Title4Label
            // 
            this.Title4Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title4Label.Location = new System.Drawing.Point(8, 92);
            this.Title4Label.Name = "Title4Label";
            this.Title4Label.Size = new System.Drawing.Size(87, 20);
            this.Title4Label.Text = "Надо:";
            this.Title4Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Title5Label
            // 
            this.Title5Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title5Label.Location = new System.Drawing.Point(8, 112);
            this.Title5Label.Name = "Title5Label";
            this.Title5Label.Size = new System.Drawing.Size(87, 20);
            this.Title5Label.Text = "Найдено:";
            this.Title5Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GoodsNameLongLabel
            // 
            this.GoodsNameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GoodsNameLongLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.GoodsNameLongLabel.ForeColor = System.Drawing.Color.Blue;
            this.GoodsNameLongLabel.Location = new System.Drawing.Point(3, 134);
            this.GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            this.GoodsNameLongLabel.Size = new System.Drawing.Size(199, 69);
            this.GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";
            // 
            // CurrentQtyLabel
            // 
            this.CurrentQtyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CurrentQtyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CurrentQtyLabel.ForeColor = System.Drawing.Color.Blue;
            this.CurrentQtyLabel.Location = new System.Drawing.Point(101, 112);
            this.CurrentQtyLabel.Name = "CurrentQtyLabel";
            this.CurrentQtyLabel.Size = new System.Drawing.Size(136, 20);
            this.CurrentQtyLabel.Text = "4";
            // 
            // ExpectQtyLabel
            // 
            this.ExpectQtyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExpectQtyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ExpectQtyLabel.ForeColor = System.Drawing.Color.Blue;
            this.ExpectQtyLabel.Location = new System.Drawing.Point(101, 92);
            this.ExpectQtyLabel.Name = "ExpectQtyLabel";
            this.ExpectQtyLabel.Size = new System.Drawing.Size(136, 20);
            this.ExpectQtyLabel.Text = "8";
            // 
            // PriceLabel
            // 
            this.PriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.PriceLabel.ForeColor = System.Drawing.Color.Blue;
            this.PriceLabel.Location = new System.Drawing.Point(101, 72);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new System.Drawing.Size(136, 20);
            this.PriceLabel.Text = "22.33";
            // 
            // CodeLabel
            // 
            this.CodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CodeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.CodeLabel.Location = new System.Drawing.Point(101, 52);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new System.Drawing.Size(136, 20);
            this.CodeLabel.Text = "12345";
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventoryItem);
            // 
            // Title6Label
            // 
            this.Title6Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Title6Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title6Label.Location = new System.Drawing.Point(3, 203);
            this.Title6Label.Name = "Title6Label";
            this.Title6Label.Size = new System.Drawing.Size(234, 20);
            this.Title6Label.Text = "Введите количество:";
            // 
            // QtyTextBox
            // 
            this.QtyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.QtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QtyTextBox.Location = new System.Drawing.Point(8, 224);
            this.QtyTextBox.Name = "QtyTextBox";
            this.QtyTextBox.Size = new System.Drawing.Size(52, 26);
            this.QtyTextBox.TabIndex = 1;
            // 
            // MultiplierTextBox
            // 
            this.MultiplierTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MultiplierTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultiplierTextBox.Location = new System.Drawing.Point(80, 224);
            this.MultiplierTextBox.Name = "MultiplierTextBox";
            this.MultiplierTextBox.ReadOnly = true;
            this.MultiplierTextBox.Size = new System.Drawing.Size(52, 26);
            this.MultiplierTextBox.TabIndex = 2;
            this.MultiplierTextBox.TabStop = false;
            // 
            // SummQtyTextBox
            // 
            this.SummQtyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SummQtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.SummQtyTextBox.Location = new System.Drawing.Point(152, 224);
            this.SummQtyTextBox.Name = "SummQtyTextBox";
            this.SummQtyTextBox.ReadOnly = true;
            this.SummQtyTextBox.Size = new System.Drawing.Size(52, 26);
            this.SummQtyTextBox.TabIndex = 3;
            this.SummQtyTextBox.TabStop = false;
            // 
            // ChangeQuantityModeButton
            // 
            this.ChangeQuantityModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeQuantityModeButton.ButtonTextTop = "+";
            this.ChangeQuantityModeButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ChangeQuantityModeButton.Location = new System.Drawing.Point(211, 224);
            this.ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            this.ChangeQuantityModeButton.Size = new System.Drawing.Size(26, 26);
            this.ChangeQuantityModeButton.TabIndex = 4;
            this.ChangeQuantityModeButton.TabStop = false;
            this.ChangeQuantityModeButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // Title7Label
            // 
            this.Title7Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Title7Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Title7Label.Location = new System.Drawing.Point(62, 230);
            this.Title7Label.Name = "Title7Label";
            this.Title7Label.Size = new System.Drawing.Size(22, 20);
            this.Title7Label.Text = "*";
            // 
            // Title8Label
            // 
            this.Title8Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Title8Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Title8Label.Location = new System.Drawing.Point(133, 226);
            this.Title8Label.Name = "Title8Label";
            this.Title8Label.Size = new System.Drawing.Size(22, 20);
            this.Title8Label.Text = "=";
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Location = new System.Drawing.Point(202, 132);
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
            this.name3Rb.Text = "А";
            // 
            // name2Rb
            // 
            this.name2Rb.Location = new System.Drawing.Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new System.Drawing.Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц";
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
            // PageInventoryItem
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.Title1Label);
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.Title2Label);
            this.Controls.Add(this.CodeLabel);
            this.Controls.Add(this.Title3Label);
            this.Controls.Add(this.PriceLabel);
            this.Controls.Add(this.Title4Label);
            this.Controls.Add(this.ExpectQtyLabel);
            this.Controls.Add(this.Title5Label);
            this.Controls.Add(this.CurrentQtyLabel);
            this.Controls.Add(this.GoodsNameLongLabel);
            this.Controls.Add(this.Title6Label);
            this.Controls.Add(this.QtyTextBox);
            this.Controls.Add(this.MultiplierTextBox);
            this.Controls.Add(this.SummQtyTextBox);
            this.Controls.Add(this.Title7Label);
            this.Controls.Add(this.Title8Label);
            this.Controls.Add(this.ChangeQuantityModeButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Name = "PageInventoryItem";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



        public event EventHandler<EventArgs> BackEvent;

        private void OnBackEvent()
        {
            if (BackEvent != null)
                BackEvent(this, EventArgs.Empty);
        }


        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        /// <summary>
        /// Null args are rejected before any subscriber runs. Like the other raisers, it does
        /// nothing when there are no subscribers.
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (BarcodeEntered != null)
                BarcodeEntered(this, e);
        }

        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        private void OnChangeQuantityModeEvent()
        {
            if (ChangeQuantityModeEvent != null)
                ChangeQuantityModeEvent(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;

        private void OnChangeQuantityModeLongEvent()
        {
            if (ChangeQuantityModeLongEvent != null)
                ChangeQuantityModeLongEvent(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> NextEvent;

        private void OnNextEvent()
        {
            if (NextEvent != null)
                NextEvent(this, EventArgs.Empty);
        }


        public event EventHandler<EventArgs> QtyChanged;

        private void OnQtyChanged()
        {
            if (QtyChanged != null)
                QtyChanged(this, EventArgs.Empty);
        }


        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns this
        /// control, so code on other threads can update the page.
        /// </summary>
        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, params object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            Show();
        }

        /// <summary>
        /// The mode setters only change the button caption and repaint it at once; the page keeps
        /// no mode state of its own.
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
        /// Labels and text boxes take the regular size, while the image buttons and name radio
        /// buttons take the small size.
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


        private void SetImages()
        {
            ChangeQuantityModeButton.SetBigImages();
            NextButton.SetBigImages();
            BackButton.SetBigImages();
        }

        /// <summary>
        /// The order matters: old bindings go first, then old text, then the new source. A null
        /// item leaves every value field empty with no bindings, but DisplayNameHelper still gets
        /// the null.
        /// </summary>
        public void SetItem(InventoryItem inventoryItem)
        {
            UnBindControls();
            ClearControls();

            _currentInventoryItem = inventoryItem;
            ItemBindingSource.DataSource = _currentInventoryItem;

            if (_currentInventoryItem != null)
                BindControls();

            _displayNameHelper.SetItem(inventoryItem);
        }

        /// <summary>
        /// Invariant culture always writes a period as the decimal separator, so 2.5 shows as "2.5"
        /// on any device locale.
        /// </summary>
        public void SetMultiplier(decimal multiplier)
        {
            MultiplierTextBox.Text =
               multiplier.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
            QtyTextBox.Text =
                qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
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

        /// <summary>
        /// Formatted like SetQty and SetMultiplier, and written into the read-only box after the
        /// "=" sign.
        /// </summary>
        public void SetSummQty(decimal qty)
        {
            SummQtyTextBox.Text =
                qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Undoes BindControls for the same four labels. It is safe to call when nothing is bound,
        /// because clearing an empty binding collection does nothing.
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
