/*
 * A WinForms panel for one order line: the user scans or types a barcode, enters a quantity and
 * can subtract, replace or go back. SetItem data-binds an OrderItem through ItemBindingSource to
 * the info labels and passes it to DisplayNameHelper. Any quantities that need computing are
 * pushed in as text through the Set* methods and read back by parsing that text in the nullable
 * properties. User actions do no work here; each is raised as an event for the
 * IPagePersistentOrderItemView consumer. SetItem and ClearView always remove the old bindings
 * before clearing or rebinding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Views.Resolution480x640.Orders
{
    public class PagePersistentOrderItem : UserControl, IPagePersistentOrderItemView
    {
        /// <summary>
        /// Switches AssortmentNameTextbox between the three assortment names according to the
        /// checked radio button; built once in the constructor.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        /// <summary>
        /// Wraps QtyTextBox; quantity text is read and written through it, and it reports text
        /// changes and barcodes it detects in the quantity box.
        /// </summary>
        private TextBoxBehaviour _qtyTextBoxBehavior;
        private OrderItem _currentOrderItem;
        /// <summary>
        /// Moment the current barcode entry started; used to compute the elapsed time carried by
        /// BarcodeEnteredEventArgs.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// Соосбственное поле Barcode - Label
        /// </summary>
        public string Barcode
        {
            get { return BarcodeLabel.Text; }
            set { BarcodeLabel.Text = value; }
        }

        /// <summary>
        /// Parses the read-only multiplier box; gives null when the text cannot be converted, for
        /// example the empty text left by ClearControls.
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal result;
                return DataConversion.TryConvert(MultiplierTextbox.Text, out result) ? result : (decimal?)null;
            }
        }

        public decimal? Qty
        {
            get
            {
                decimal result;
                // Reads through the behaviour wrapper rather than QtyTextBox directly, matching
                // how SetQty writes the value.
                return DataConversion.TryConvert(_qtyTextBoxBehavior.Text, out result) ? result : (decimal?)null;
            }
        }
        
        public decimal? RealQty
        {
            get
            {
                decimal result;
                return DataConversion.TryConvert(RealQuantityLabel.Text, out result) ? result : (decimal?)null;
            }
        }

        /// <summary>
        /// Parses the read-only result box filled by SetSummQty; null when it is empty or
        /// unparseable.
        /// </summary>
        public decimal? SumQty
        {
            get
            {
                decimal result;
                return DataConversion.TryConvert(MultipliedQuantityTextbox.Text, out result) ? result : (decimal?)null;
            }
        }
        
        public PagePersistentOrderItem()
        {
            InitializeComponent();
            var uiLogicContainer = ContainerKernel.GetContainer<IUiLogicContainer>();
            // Must be created before BindEvents, which subscribes to this wrapper's events;
            // swapping the order would dereference a null field.
            _qtyTextBoxBehavior = uiLogicContainer.ResolveTextBoxBehaviourFactory().Create(QtyTextBox);
            _barcodeStartEnter = TimeProvider.Current.Now;
            _focusQtyNormally = false;
            // Stays hidden until IView.Show is called.
            Visible = false;

            BindEvents();
            SetImages();

            var itemType = typeof(OrderItem);
            var textBoxType = typeof(TextBox);
            // The property names are looked up by reflection and must match OrderItem's members
            // exactly; after a rename GetProperty returns null instead of failing to compile.
            _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                                                       itemType.GetProperty("AssortmentName"),
                                                       itemType.GetProperty("AssortmentName2"),
                                                       itemType.GetProperty("AssortmentName3"),
                                                       AssortmentNameTextbox, textBoxType.GetProperty("Text")
                                            );

        }

        /// <summary>
        /// Runs only for a non-null item and only after UnBindControls, because adding a second
        /// binding for the same Text property of a control throws.
        /// </summary>
        private void BindControls()
        {
            SaleSpeedLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "SaleSpeed"));
            MeasureNameLabel.DataBindings.Add(BindHelper.CreateStringBinding("Text", ItemBindingSource, "MeasureName"));
            PriceLabel.DataBindings.Add(BindHelper.CreateMoneyBinding("Text", ItemBindingSource, "Price"));
            MppLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "Mpp"));
            QtyNeedLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "QtyNeed"));
            AssortmentExtCodeLabel.DataBindings.Add(BindHelper.CreateStringBinding("Text", ItemBindingSource, "AssortmentExtCode"));
            ReminderLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "Reminder"));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            SubstructButton.Click += (s, e) => OnSubstructEvent();
            ReplaceButton.Click += (s, e) => OnReplaceEvent();

            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // Restarts the timer while the box is empty or holds its first character, so the
                // measured time starts at the first keystroke. Example: first character at 10.0 s,
                // Enter at 10.4 s gives 0.4 s.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }

                if (e.KeyCode != Keys.Enter)
                    return;

                // Enter on an empty barcode box only moves on to the quantity box; no event is
                // raised.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text))
                {
                    FocusOnQty();
                    return;
                }

                var barcodeEntered = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                // Resets the timer so the next entry is measured from here even if the box is not
                // emptied.
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(barcodeEntered);
            };

            QtyTextBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                // Enter in the quantity box sends focus back to the barcode box for the next scan.
                FocusOnSearchField();
            };

            QtyTextBox.GotFocus += (s, e) =>
            {
                // When focus arrives other than through FocusOnQty, the text is selected 250 ms
                // later on a pool thread, after this handler has returned; InvokeIfRequired
                // carries SelectAll back to the control's thread.
                if (!_focusQtyNormally)
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        Thread.Sleep(250);
                        QtyTextBox.InvokeIfRequired(QtyTextBox.SelectAll);
                    });
            };

            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
            _qtyTextBoxBehavior.TextChanged += QtyTextBoxBehaviorTextChanged;
            _qtyTextBoxBehavior.Barcode += SuspectedBarcode;
            RealQuantityLabel.Click += (s, e) => OnRealQtyClicked();
            QtyNeedLabel.Click += (s, e) => OnNeedQtyClicked();
        }

        /// <summary>
        /// Blanks every displayed value except RealQuantityLabel; call it after UnBindControls so
        /// bound labels are not refilled from the old item.
        /// </summary>
        private void ClearControls()
        {
            BarcodeTextBox.Text = string.Empty;
            _qtyTextBoxBehavior.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            BarcodeLabel.Text = string.Empty;
            PositionQuantityLabel.Text = string.Empty;
            TotalQuantityLabel.Text = string.Empty;

            SaleSpeedLabel.Text = string.Empty;
            MeasureNameLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
            MppLabel.Text = string.Empty;
            QtyNeedLabel.Text = string.Empty;
            ReminderLabel.Text = string.Empty;
        }

        public void ClearSearchField()
        {
            BarcodeTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Unbinds first, then blanks the controls, then drops the item and the binding source's
        /// data.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ClearControls();

            _currentOrderItem = null;
            ItemBindingSource.DataSource = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribes the handlers before disposing the wrapper, and nulls the field so a
            // repeated Dispose call skips this block.
            if (_qtyTextBoxBehavior != null)
            {
                _qtyTextBoxBehavior.TextChanged -= QtyTextBoxBehaviorTextChanged;
                _qtyTextBoxBehavior.Barcode -= SuspectedBarcode;
                _qtyTextBoxBehavior.Dispose();
                _qtyTextBoxBehavior = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// True only during FocusOnQty; tells the GotFocus handler that selection is already done
        /// synchronously.
        /// </summary>
        private bool _focusQtyNormally;
        
        public void FocusOnQty()
        {
            // The finally block resets the flag even if Focus or SelectAll throws, so later
            // ordinary focus changes still get the delayed selection.
            try
            {
                _focusQtyNormally = true;
                QtyTextBox.Focus();
                QtyTextBox.SelectAll();
            }
            finally
            {
                _focusQtyNormally = false;
            }
        }

        public void FocusOnSearchField()
        {
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }

        public void FocusOnSubstruction()
        {
            SubstructButton.Focus();
        }

        /// <summary>
        /// Fired when [back event].
        /// </summary>
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// Fired when [barcode entered].
        /// </summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        /// <summary>
        /// Нажатие на заявленнное количество
        /// </summary>
        public event EventHandler<EventArgs> NeedQtyClicked;
        
        /// <summary>
        /// Fired when [qty changed].
        /// </summary>
        public event EventHandler<EventArgs> QtyChanged;

        /// <summary>
        /// Нажатие на миновое количество
        /// </summary>
        public event EventHandler<EventArgs> RealQtyClicked;

        /// <summary>
        /// Fired when [replace].
        /// </summary>
        public event EventHandler<EventArgs> Replace;

        /// <summary>
        /// Fired when [substruct].
        /// </summary>
        public event EventHandler<EventArgs> Substruct;
        
        /// <summary>
        /// Lays out the 240x300 control. The multiplier and result boxes are read-only, so their
        /// values come only from SetMultiplier and SetSummQty. The name radio button starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BarcodeTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.QtyTextBox = new System.Windows.Forms.TextBox();
            this.MultiplierTextbox = new System.Windows.Forms.TextBox();
            this.MultipliedQuantityTextbox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.AssortmentNameTextbox = new System.Windows.Forms.TextBox();
            this.AssortmentExtCodeTitleLabel = new System.Windows.Forms.Label();
            this.AssortmentExtCodeLabel = new System.Windows.Forms.Label();
            this.TotalQuantityTitleLabel = new System.Windows.Forms.Label();
            this.TotalQuantityLabel = new System.Windows.Forms.Label();
            this.BarcodeLabel = new System.Windows.Forms.Label();
            this.BarcodeTitleLabel = new System.Windows.Forms.Label();
            this.PositionQuantityTitleLabel = new System.Windows.Forms.Label();
            this.PositionQuantityLabel = new System.Windows.Forms.Label();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.displayNamePanel = new System.Windows.Forms.Panel();
            this.name3Rb = new System.Windows.Forms.RadioButton();
            this.name2Rb = new System.Windows.Forms.RadioButton();
            this.nameRb = new System.Windows.Forms.RadioButton();
            this.QtyNeedTitleLabel = new System.Windows.Forms.Label();
            this.PriceLabel = new System.Windows.Forms.Label();
            this.PriceTitleLabel = new System.Windows.Forms.Label();
            this.MppLabel = new System.Windows.Forms.Label();
            this.MppTitleLabel = new System.Windows.Forms.Label();
            this.MeasureNameLabel = new System.Windows.Forms.Label();
            this.MeasureNameTitleLabel = new System.Windows.Forms.Label();
            this.SaleSpeedLabel = new System.Windows.Forms.Label();
            this.SaleSpeedTitleLabel = new System.Windows.Forms.Label();
            this.ReminderTitleLabel = new System.Windows.Forms.Label();
            this.ReminderLabel = new System.Windows.Forms.Label();
            this.ReplaceButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SubstructButton = new ObmeMex.Helpers.ButtonImg();
            this.RealQuantityLabel = new System.Windows.Forms.LinkLabel();
            this.QtyNeedLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(88, 7);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(145, 29);
            this.BarcodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 20);
            this.label1.Text = "ШК/ЛК:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(0, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 20);
            this.label2.Text = "К-во:";
            // 
            // QtyTextBox
            // 
            this.QtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QtyTextBox.Location = new System.Drawing.Point(17, 38);
            this.QtyTextBox.Name = "QtyTextBox";
            this.QtyTextBox.Size = new System.Drawing.Size(46, 26);
            this.QtyTextBox.TabIndex = 3;
            // 
            // MultiplierTextbox
            // 
            this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultiplierTextbox.Location = new System.Drawing.Point(125, 38);
            this.MultiplierTextbox.Name = "MultiplierTextbox";
            this.MultiplierTextbox.ReadOnly = true;
            this.MultiplierTextbox.Size = new System.Drawing.Size(46, 26);
            this.MultiplierTextbox.TabIndex = 4;
            // 
            // MultipliedQuantityTextbox
            // 
            this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(191, 38);
            this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            this.MultipliedQuantityTextbox.ReadOnly = true;
            this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(46, 26);
            this.MultipliedQuantityTextbox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(107, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 20);
            this.label3.Text = "*";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(172, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 20);
            this.label4.Text = "=";
            // 
            // AssortmentNameTextbox
            // 
            this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AssortmentNameTextbox.Location = new System.Drawing.Point(7, 134);
            this.AssortmentNameTextbox.Multiline = true;
            this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            this.AssortmentNameTextbox.ReadOnly = true;
            this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AssortmentNameTextbox.Size = new System.Drawing.Size(184, 61);
            this.AssortmentNameTextbox.TabIndex = 9;
            this.AssortmentNameTextbox.TabStop = false;
            // 
            // AssortmentExtCodeTitleLabel
            // 
            this.AssortmentExtCodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AssortmentExtCodeTitleLabel.Location = new System.Drawing.Point(3, 198);
            this.AssortmentExtCodeTitleLabel.Name = "AssortmentExtCodeTitleLabel";
            this.AssortmentExtCodeTitleLabel.Size = new System.Drawing.Size(40, 20);
            this.AssortmentExtCodeTitleLabel.Text = "Код:";
            // 
            // AssortmentExtCodeLabel
            // 
            this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(40, 196);
            this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(61, 20);
            this.AssortmentExtCodeLabel.Text = "...";
            // 
            // TotalQuantityTitleLabel
            // 
            this.TotalQuantityTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TotalQuantityTitleLabel.Location = new System.Drawing.Point(3, 242);
            this.TotalQuantityTitleLabel.Name = "TotalQuantityTitleLabel";
            this.TotalQuantityTitleLabel.Size = new System.Drawing.Size(50, 20);
            this.TotalQuantityTitleLabel.Text = "Всего:";
            // 
            // TotalQuantityLabel
            // 
            this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalQuantityLabel.Location = new System.Drawing.Point(53, 240);
            this.TotalQuantityLabel.Name = "TotalQuantityLabel";
            this.TotalQuantityLabel.Size = new System.Drawing.Size(67, 20);
            this.TotalQuantityLabel.Text = "...";
            // 
            // BarcodeLabel
            // 
            this.BarcodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BarcodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.BarcodeLabel.Location = new System.Drawing.Point(133, 200);
            this.BarcodeLabel.Name = "BarcodeLabel";
            this.BarcodeLabel.Size = new System.Drawing.Size(102, 20);
            this.BarcodeLabel.Text = "0123456789123";
            // 
            // BarcodeTitleLabel
            // 
            this.BarcodeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BarcodeTitleLabel.Location = new System.Drawing.Point(103, 198);
            this.BarcodeTitleLabel.Name = "BarcodeTitleLabel";
            this.BarcodeTitleLabel.Size = new System.Drawing.Size(36, 20);
            this.BarcodeTitleLabel.Text = "ШК:";
            // 
            // PositionQuantityTitleLabel
            // 
            this.PositionQuantityTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PositionQuantityTitleLabel.Location = new System.Drawing.Point(3, 220);
            this.PositionQuantityTitleLabel.Name = "PositionQuantityTitleLabel";
            this.PositionQuantityTitleLabel.Size = new System.Drawing.Size(42, 20);
            this.PositionQuantityTitleLabel.Text = "Поз.:";
            // 
            // PositionQuantityLabel
            // 
            this.PositionQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PositionQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PositionQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.PositionQuantityLabel.Location = new System.Drawing.Point(53, 220);
            this.PositionQuantityLabel.Name = "PositionQuantityLabel";
            this.PositionQuantityLabel.Size = new System.Drawing.Size(67, 20);
            this.PositionQuantityLabel.Text = "...";
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.IncomeItem);
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Location = new System.Drawing.Point(197, 130);
            this.displayNamePanel.Name = "displayNamePanel";
            this.displayNamePanel.Size = new System.Drawing.Size(40, 65);
            // 
            // name3Rb
            // 
            this.name3Rb.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.name3Rb.Location = new System.Drawing.Point(0, 42);
            this.name3Rb.Name = "name3Rb";
            this.name3Rb.Size = new System.Drawing.Size(46, 20);
            this.name3Rb.TabIndex = 2;
            this.name3Rb.TabStop = false;
            this.name3Rb.Text = "Ц2";
            // 
            // name2Rb
            // 
            this.name2Rb.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.name2Rb.Location = new System.Drawing.Point(0, 21);
            this.name2Rb.Name = "name2Rb";
            this.name2Rb.Size = new System.Drawing.Size(46, 20);
            this.name2Rb.TabIndex = 1;
            this.name2Rb.TabStop = false;
            this.name2Rb.Text = "Ц1";
            // 
            // nameRb
            // 
            this.nameRb.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nameRb.Checked = true;
            this.nameRb.Location = new System.Drawing.Point(0, 0);
            this.nameRb.Name = "nameRb";
            this.nameRb.Size = new System.Drawing.Size(46, 20);
            this.nameRb.TabIndex = 0;
            this.nameRb.TabStop = false;
            this.nameRb.Text = "Н";
            // 
            // QtyNeedTitleLabel
            // 
            this.QtyNeedTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.QtyNeedTitleLabel.Location = new System.Drawing.Point(3, 67);
            this.QtyNeedTitleLabel.Name = "QtyNeedTitleLabel";
            this.QtyNeedTitleLabel.Size = new System.Drawing.Size(98, 20);
            this.QtyNeedTitleLabel.Text = "К-во заяв.:";
            // 
            // PriceLabel
            // 
            this.PriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PriceLabel.ForeColor = System.Drawing.Color.Blue;
            this.PriceLabel.Location = new System.Drawing.Point(83, 89);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new System.Drawing.Size(0, 20);
            this.PriceLabel.Text = "...";
            // 
            // PriceTitleLabel
            // 
            this.PriceTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PriceTitleLabel.Location = new System.Drawing.Point(3, 89);
            this.PriceTitleLabel.Name = "PriceTitleLabel";
            this.PriceTitleLabel.Size = new System.Drawing.Size(84, 20);
            this.PriceTitleLabel.Text = "Цена пр.:";
            // 
            // MppLabel
            // 
            this.MppLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MppLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MppLabel.ForeColor = System.Drawing.Color.Blue;
            this.MppLabel.Location = new System.Drawing.Point(189, 67);
            this.MppLabel.Name = "MppLabel";
            this.MppLabel.Size = new System.Drawing.Size(47, 20);
            this.MppLabel.Text = "...";
            // 
            // MppTitleLabel
            // 
            this.MppTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MppTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MppTitleLabel.Location = new System.Drawing.Point(151, 67);
            this.MppTitleLabel.Name = "MppTitleLabel";
            this.MppTitleLabel.Size = new System.Drawing.Size(50, 20);
            this.MppTitleLabel.Text = "МПП:";
            // 
            // MeasureNameLabel
            // 
            this.MeasureNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MeasureNameLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MeasureNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.MeasureNameLabel.Location = new System.Drawing.Point(69, 111);
            this.MeasureNameLabel.Name = "MeasureNameLabel";
            this.MeasureNameLabel.Size = new System.Drawing.Size(0, 20);
            this.MeasureNameLabel.Text = "...";
            // 
            // MeasureNameTitleLabel
            // 
            this.MeasureNameTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MeasureNameTitleLabel.Location = new System.Drawing.Point(3, 111);
            this.MeasureNameTitleLabel.Name = "MeasureNameTitleLabel";
            this.MeasureNameTitleLabel.Size = new System.Drawing.Size(74, 20);
            this.MeasureNameTitleLabel.Text = "Ед. изм.:";
            // 
            // SaleSpeedLabel
            // 
            this.SaleSpeedLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaleSpeedLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.SaleSpeedLabel.ForeColor = System.Drawing.Color.Blue;
            this.SaleSpeedLabel.Location = new System.Drawing.Point(164, 111);
            this.SaleSpeedLabel.Name = "SaleSpeedLabel";
            this.SaleSpeedLabel.Size = new System.Drawing.Size(73, 20);
            this.SaleSpeedLabel.Text = "...";
            // 
            // SaleSpeedTitleLabel
            // 
            this.SaleSpeedTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaleSpeedTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.SaleSpeedTitleLabel.Location = new System.Drawing.Point(89, 111);
            this.SaleSpeedTitleLabel.Name = "SaleSpeedTitleLabel";
            this.SaleSpeedTitleLabel.Size = new System.Drawing.Size(89, 20);
            this.SaleSpeedTitleLabel.Text = "Ср. скор.:";
            // 
            // ReminderTitleLabel
            // 
            this.ReminderTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReminderTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ReminderTitleLabel.Location = new System.Drawing.Point(99, 89);
            this.ReminderTitleLabel.Name = "ReminderTitleLabel";
            this.ReminderTitleLabel.Size = new System.Drawing.Size(89, 20);
            this.ReminderTitleLabel.Text = "Остаток:";
            // 
            // ReminderLabel
            // 
            this.ReminderLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReminderLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ReminderLabel.ForeColor = System.Drawing.Color.Blue;
            this.ReminderLabel.Location = new System.Drawing.Point(164, 89);
            this.ReminderLabel.Name = "ReminderLabel";
            this.ReminderLabel.Size = new System.Drawing.Size(73, 20);
            this.ReminderLabel.Text = "...";
            // 
            // ReplaceButton
            // 
            this.ReplaceButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReplaceButton.ButtonTextTop = "Заменить";
            this.ReplaceButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ReplaceButton.Location = new System.Drawing.Point(127, 237);
            this.ReplaceButton.Name = "ReplaceButton";
            this.ReplaceButton.Size = new System.Drawing.Size(110, 27);
            this.ReplaceButton.TabIndex = 23;
            this.ReplaceButton.TextColorClicked = System.Drawing.Color.White;
            this.ReplaceButton.TextColorDefault = System.Drawing.Color.Black;
            this.ReplaceButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // SubstructButton
            // 
            this.SubstructButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubstructButton.ButtonTextTop = "Вычесть";
            this.SubstructButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SubstructButton.Location = new System.Drawing.Point(127, 270);
            this.SubstructButton.Name = "SubstructButton";
            this.SubstructButton.Size = new System.Drawing.Size(110, 27);
            this.SubstructButton.TabIndex = 1;
            this.SubstructButton.TextColorClicked = System.Drawing.Color.White;
            this.SubstructButton.TextColorDefault = System.Drawing.Color.Black;
            this.SubstructButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // RealQuantityLabel
            // 
            this.RealQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RealQuantityLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.RealQuantityLabel.Location = new System.Drawing.Point(64, 37);
            this.RealQuantityLabel.Name = "RealQuantityLabel";
            this.RealQuantityLabel.Size = new System.Drawing.Size(47, 27);
            this.RealQuantityLabel.TabIndex = 34;
            this.RealQuantityLabel.Text = "...";
            this.RealQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // QtyNeedLabel
            // 
            this.QtyNeedLabel.Location = new System.Drawing.Point(83, 69);
            this.QtyNeedLabel.Name = "QtyNeedLabel";
            this.QtyNeedLabel.Size = new System.Drawing.Size(57, 20);
            this.QtyNeedLabel.TabIndex = 35;
            this.QtyNeedLabel.Text = "...";
            // 
            // PagePersistentOrderItem
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.QtyNeedLabel);
            this.Controls.Add(this.RealQuantityLabel);
            this.Controls.Add(this.ReminderLabel);
            this.Controls.Add(this.ReminderTitleLabel);
            this.Controls.Add(this.MeasureNameLabel);
            this.Controls.Add(this.MeasureNameTitleLabel);
            this.Controls.Add(this.MppLabel);
            this.Controls.Add(this.MppTitleLabel);
            this.Controls.Add(this.PriceLabel);
            this.Controls.Add(this.PriceTitleLabel);
            this.Controls.Add(this.QtyNeedTitleLabel);
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.PositionQuantityLabel);
            this.Controls.Add(this.PositionQuantityTitleLabel);
            this.Controls.Add(this.BarcodeLabel);
            this.Controls.Add(this.BarcodeTitleLabel);
            this.Controls.Add(this.ReplaceButton);
            this.Controls.Add(this.TotalQuantityLabel);
            this.Controls.Add(this.TotalQuantityTitleLabel);
            this.Controls.Add(this.AssortmentExtCodeLabel);
            this.Controls.Add(this.AssortmentExtCodeTitleLabel);
            this.Controls.Add(this.AssortmentNameTextbox);
            this.Controls.Add(this.MultipliedQuantityTextbox);
            this.Controls.Add(this.MultiplierTextbox);
            this.Controls.Add(this.QtyTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SubstructButton);
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SaleSpeedLabel);
            this.Controls.Add(this.SaleSpeedTitleLabel);
            this.Name = "PagePersistentOrderItem";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    
        private void OnBackEvent()
        {
            // Copies the handler into a local so a subscriber removed between the null check and
            // the call cannot leave a null delegate to invoke; each On* method below does the
            // same.
            var eh = BackEvent;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Both callers always pass a new instance, so this throw guards only future callers.
            if (e == null) throw new ArgumentNullException("e");
            var eh = BarcodeEntered;
            if (eh != null) eh(this, e);
        }

        private void OnNeedQtyClicked()
        {
            var eh = NeedQtyClicked;
            if (eh != null) eh(this, EventArgs.Empty);
        }
        
        private void OnQtyChanged()
        {
            var eh = QtyChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void OnRealQtyClicked()
        {
            var eh = RealQtyClicked;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void OnReplaceEvent()
        {
            var eh = Replace;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void OnSubstructEvent()
        {
            var eh = Substruct;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
        {
            // Any text change in the quantity box, typed or written by SetQty, is raised as
            // QtyChanged.
            OnQtyChanged();
        }
        
        private void SuspectedBarcode(object sender, BarcodeEventArgs e)
        {
            // A barcode detected by the quantity box wrapper goes out through the same
            // BarcodeEntered event, with a zero elapsed time because no start moment was tracked
            // for it.
            OnBarcodeEntered(new BarcodeEnteredEventArgs(new TimeSpan(), e.Barcode));
        }

        /// <summary>
        /// Explicit IView members forward to Control.Show and Control.Hide, so callers holding the
        /// interface drive this control's visibility.
        /// </summary>
        void IView.Show()
        {
            base.Show();
        }

        void IView.Hide()
        {
            base.Hide();
        }
        
        /// <summary>
        /// The barcode box is the default focus target for the view.
        /// </summary>
        public void SetFocus()
        {
            FocusOnSearchField();
        }

        /// <summary>
        /// Text labels and input boxes get regularFontSize. BarcodeLabel, the buttons and the name
        /// radio buttons get smallFontSize.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            PositionQuantityTitleLabel.SetFont(regularFontSize);
            BarcodeTitleLabel.SetFont(regularFontSize);
            AssortmentExtCodeTitleLabel.SetFont(regularFontSize);
            TotalQuantityTitleLabel.SetFont(regularFontSize);

            AssortmentExtCodeLabel.SetFont(regularFontSize);
            TotalQuantityLabel.SetFont(regularFontSize);
            PositionQuantityLabel.SetFont(regularFontSize);

            BarcodeTextBox.SetFont(regularFontSize);
            QtyTextBox.SetFont(regularFontSize);
            MultiplierTextbox.SetFont(regularFontSize);
            MultipliedQuantityTextbox.SetFont(regularFontSize);
            AssortmentNameTextbox.SetFont(regularFontSize);
            QtyNeedTitleLabel.SetFont(regularFontSize);
            QtyNeedLabel.SetFont(regularFontSize);
            MppTitleLabel.SetFont(regularFontSize);
            MppLabel.SetFont(regularFontSize);
            PriceTitleLabel.SetFont(regularFontSize);
            PriceLabel.SetFont(regularFontSize);
            PositionQuantityTitleLabel.SetFont(regularFontSize);
            SaleSpeedTitleLabel.SetFont(regularFontSize);
            SaleSpeedLabel.SetFont(regularFontSize);
            MeasureNameTitleLabel.SetFont(regularFontSize);
            MeasureNameLabel.SetFont(regularFontSize);
            ReminderTitleLabel.SetFont(regularFontSize);
            ReminderLabel.SetFont(regularFontSize);
            BarcodeLabel.SetFont(smallFontSize);

            ReplaceButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            SubstructButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }
        
        /// <summary>
        /// Gives the three image buttons the large image set once, at construction.
        /// </summary>
        private void SetImages()
        {
            ReplaceButton.SetBigImages();
            BackButton.SetBigImages();
            SubstructButton.SetBigImages();
        }


        /// <summary>
        /// Установить параметры строки
        /// </summary>
        /// <param name="orderItem">Строка заказа</param>
        public void SetItem(OrderItem orderItem)
        {
            // Old bindings must be removed before ClearControls and before rebinding to the new
            // item; otherwise BindControls would add duplicate bindings.
            UnBindControls();
            ClearControls();
            _currentOrderItem = orderItem;
            ItemBindingSource.DataSource = _currentOrderItem;

            // With a null item the labels stay empty and unbound, but DisplayNameHelper still
            // receives the null.
            if (_currentOrderItem != null)
                BindControls();

            _displayNameHelper.SetItem(orderItem);
        }

        public void SetMultiplier(decimal? multiplier)
        {
            // Formatting a null decimal? with "{0}" yields an empty string, which makes Multiplier
            // return null; 2.5 gives "2.5" in any locale because of the invariant culture. The
            // other Set* quantity methods below work the same way.
            MultiplierTextbox.Text = String.Format(CultureInfo.InvariantCulture, "{0}", multiplier);
        }

        public void SetPositionQty(decimal? qty)
        {
            PositionQuantityLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetQty(decimal? qty)
        {
            // Writes through the wrapper, so its TextChanged handling and the resulting QtyChanged
            // event follow this call.
            _qtyTextBoxBehavior.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetQtyWarningOff()
        {
            // Restores the normal black-on-white colours that SetQtyWarningOn inverts.
            QtyTextBox.BackColor = Color.White;
            QtyTextBox.ForeColor = Color.Black;
        }

        public void SetQtyWarningOn()
        {
            // Highlights the quantity box by inverting its colours to white text on black.
            QtyTextBox.BackColor = Color.Black;
            QtyTextBox.ForeColor = Color.White;
        }

        public void SetRealQty(decimal? realQty)
        {
            RealQuantityLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}", realQty);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSummQty(decimal? qty)
        {
            MultipliedQuantityTextbox.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetTotalQty(decimal? qty)
        {
            TotalQuantityLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }
        
        /// <summary>
        /// Clears exactly the seven bindings created by BindControls; keep the two lists in step
        /// when adding a bound label.
        /// </summary>
        private void UnBindControls()
        {
            SaleSpeedLabel.DataBindings.Clear();
            MeasureNameLabel.DataBindings.Clear();
            PriceLabel.DataBindings.Clear();
            MppLabel.DataBindings.Clear();
            QtyNeedLabel.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
            ReminderLabel.DataBindings.Clear();
        }

        #region Element declarations

        /// <summary>
        /// Owns ItemBindingSource and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg SubstructButton;
        private System.Windows.Forms.TextBox BarcodeTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox QtyTextBox;
        private System.Windows.Forms.TextBox MultiplierTextbox;
        private System.Windows.Forms.TextBox MultipliedQuantityTextbox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox AssortmentNameTextbox;
        private System.Windows.Forms.Label AssortmentExtCodeTitleLabel;
        private System.Windows.Forms.Label AssortmentExtCodeLabel;
        private System.Windows.Forms.Label TotalQuantityTitleLabel;
        private System.Windows.Forms.Label TotalQuantityLabel;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private ObmeMex.Helpers.ButtonImg ReplaceButton;
        private System.Windows.Forms.Label BarcodeLabel;
        private System.Windows.Forms.Label BarcodeTitleLabel;
        private System.Windows.Forms.Label PositionQuantityTitleLabel;
        private System.Windows.Forms.Label PositionQuantityLabel;
        private System.Windows.Forms.Panel displayNamePanel;
        private System.Windows.Forms.RadioButton name3Rb;
        private System.Windows.Forms.RadioButton name2Rb;
        private System.Windows.Forms.RadioButton nameRb;
        private System.Windows.Forms.Label QtyNeedTitleLabel;
        private System.Windows.Forms.Label PriceLabel;
        private System.Windows.Forms.Label PriceTitleLabel;
        private System.Windows.Forms.Label MppLabel;
        private System.Windows.Forms.Label MppTitleLabel;
        private System.Windows.Forms.Label MeasureNameLabel;
        private System.Windows.Forms.Label MeasureNameTitleLabel;
        private System.Windows.Forms.Label SaleSpeedLabel;
        private System.Windows.Forms.Label SaleSpeedTitleLabel;
        private System.Windows.Forms.Label ReminderTitleLabel;
        private System.Windows.Forms.Label ReminderLabel;
        private System.Windows.Forms.LinkLabel RealQuantityLabel;
        private System.Windows.Forms.LinkLabel QtyNeedLabel;

        #endregion

        /// <summary>
        /// Runs the delegate on the control's thread through Control.Invoke and waits for its
        /// return value.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }
    }
}
