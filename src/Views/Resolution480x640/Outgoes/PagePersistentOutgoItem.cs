/*
 * A WinForms user control that shows one outgo item on a 240x300 layout and turns user actions
 * into events: barcode entry, quantity edits, back, replace and subtract. The constructor builds
 * the designer controls and wraps the quantity box in a behaviour object resolved from the UI
 * logic container. It then wires the handlers and creates a helper that fills the name textbox
 * from one of three OutgoItem name properties. Callers push state in through SetItem, SetQty,
 * SetMultiplier and the other setters, and read Qty and Multiplier back as parsed nullable
 * decimals. Barcode typing is timed, so BarcodeEntered carries both the text and how long entry
 * took.
 */
namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    using Ambient;

    using Domain.Data.Outgoes;

    using Dtos.Conversion;

    using Extensions;

    using Helpers;

    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views.Outgoes;

    /// <summary>
    /// Starts hidden and becomes visible only through IView.Show; all view operations are expected
    /// on the control's UI thread, except the delayed select-all, which marshals back itself.
    /// </summary>
    public class PagePersistentOutgoItem : UserControl, IPagePersistentOutgoItemView
    {
        /// <summary>
        /// Built once in the constructor from the three radio buttons and three OutgoItem name
        /// properties; SetItem hands each new item to it so the chosen name is shown.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        /// <summary>
        /// All quantity text reads and writes go through this wrapper rather than QtyTextBox.Text;
        /// its TextChanged becomes QtyChanged and its Barcode event becomes BarcodeEntered. It is
        /// set to null in Dispose, so it must not be used afterwards.
        /// </summary>
        private TextBoxBehaviour _qtyTextBoxBehavior;

        /// <summary>
        /// The item the binding source points at; null after ClearView or after SetItem(null).
        /// </summary>
        private OutgoItem _currentOutgoItem;

        /// <summary>
        /// Start of the current barcode entry. It is reset when the barcode box gains focus, when
        /// its text is empty or one character long, and right after each entry is raised.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// True only while FocusOnQty is running, so the GotFocus handler can tell programmatic
        /// focus from focus arriving any other way.
        /// </summary>
        private bool _focusQtyNormally;
        
        /// <summary>
        /// Formatting is enabled and the update mode is Never, so the label shows the item's
        /// AssortmentExtCode but never writes back to it; called only for a non-null item.
        /// </summary>
        private void BindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "AssortmentExtCode", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => this.OnBackEvent();
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // KeyUp runs after the key is applied, so after the first character the length is
                // 1 and the start time moves to that keystroke. Example: first key at 10.00 s,
                // Enter at 10.15 s gives a duration of 0.15 s.
                if (String.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }
                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }
                // Enter on an empty barcode box raises no event and just moves the user on to the
                // quantity.
                if (String.IsNullOrEmpty(BarcodeTextBox.Text))
                {
                    FocusOnQty();
                }
                else
                {
                    var eventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                    // Restarting the clock here makes a following entry measure from this point,
                    // not from the previous start.
                    _barcodeStartEnter = TimeProvider.Current.Now;

                    this.OnBarcodeEntered(eventArgs);
                }
            };
            this.SubstructButton.Click += (s, e) => this.OnSubstructEvent();
            this.ReplaceButton.Click += (s, e) => this.OnReplaceEvent();
            QtyTextBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }
                // Enter in the quantity box sends focus back to the barcode field for the next
                // scan.
                FocusOnSearchField();
            };
            QtyTextBox.GotFocus += (s, e) =>
                {
                    // For focus not coming from FocusOnQty, select-all is queued on a pool thread,
                    // delayed 250 ms and marshalled back through InvokeIfRequired. The selection
                    // is therefore applied after this focus event has returned, not inside it.
                    if (!_focusQtyNormally)
                    {
                        ThreadPool.QueueUserWorkItem(state =>
                            {
                                Thread.Sleep(250);

                                QtyTextBox.InvokeIfRequired(() => QtyTextBox.SelectAll());
                            });
                    }
                };
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
            // Both subscriptions are removed again in Dispose before the behaviour is disposed.
            _qtyTextBoxBehavior.TextChanged += QtyTextBoxBehaviorTextChanged;
            _qtyTextBoxBehavior.Barcode += this.SuspectedBarcode;
        }

        private void ClearControls()
        {
            this.BarcodeTextBox.Text = String.Empty;
            // Cleared through the behaviour so its text stays in step with what Qty reads.
            this._qtyTextBoxBehavior.Text = String.Empty;
            this.MultiplierTextbox.Text = String.Empty;
            this.MultipliedQuantityTextbox.Text = String.Empty;
            this.AssortmentNameTextbox.Text = String.Empty;
            this.AssortmentExtCodeLabel.Text = String.Empty;
            this.TotalQuantityLabel.Text = String.Empty;
        }

        /// <inheritdoc />
        public void ClearSearchField()
        {
            this.BarcodeTextBox.Text = String.Empty;
        }

        /// <inheritdoc />
        public void ClearView()
        {
            // Bindings are dropped first so the label text cleared next is no longer tied to the
            // old item; the binding source is emptied last.
            UnBindControls();
            ClearControls();
            _currentOutgoItem = null;
            ItemBindingSource.DataSource = null;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true. It unsubscribes, disposes and nulls the
            // behaviour, so a second Dispose call skips this block.
            if (_qtyTextBoxBehavior != null)
            {
                _qtyTextBoxBehavior.TextChanged -= QtyTextBoxBehaviorTextChanged;
                _qtyTextBoxBehavior.Barcode -= this.SuspectedBarcode;
                _qtyTextBoxBehavior.Dispose();
                _qtyTextBoxBehavior = null;
            }
            
            base.Dispose(disposing);
        }
        
        /// <inheritdoc />
        public void FocusOnQty()
        {
            // GotFocus raised during Focus() sees the flag as true and skips the delayed
            // select-all. The finally block resets the flag even if Focus or SelectAll throws.
            try
            {
                _focusQtyNormally = true;
                this.QtyTextBox.Focus();
                this.QtyTextBox.SelectAll();
            }
            finally 
            {
                _focusQtyNormally = false;
            }
        }

        /// <inheritdoc />
        public void FocusOnSearchField()
        {
            this.BarcodeTextBox.Focus();
            this.BarcodeTextBox.SelectAll();
        }

        /// <inheritdoc />
        public void FocusOnSubstruction()
        {
            this.SubstructButton.Focus();
        }

        private TextBox BarcodeTextBox;
        private Label label1;
        private Label label2;
        private TextBox QtyTextBox;
        private TextBox MultiplierTextbox;
        private TextBox MultipliedQuantityTextbox;
        private Label label3;
        private Label label4;
        private TextBox AssortmentNameTextbox;
        /// <summary>
        /// The designer sets its DataSource to the OutgoItem type; SetItem later replaces it with
        /// an instance or null.
        /// </summary>
        private BindingSource ItemBindingSource;
        private ButtonImg ReplaceButton;
        private Label BarcodeLabel;
        private Label BarcodeTitleLabel;
        private Label PositionQuantityLabel;
        private Label label5;
        private Label TotalQuantityLabel;
        private Label label10;
        private Label AssortmentExtCodeLabel;
        private Label label8;
        /// <summary>
        /// Holds the three name radio buttons so they act as one group; nameRb starts checked.
        /// </summary>
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;
        ButtonImg BackButton;
        ButtonImg SubstructButton;

        /// <inheritdoc />
        public String Barcode
        {
            get
            {
                return this.BarcodeLabel.Text;
            }
            set
            {
                this.BarcodeLabel.Text = value;
            }
        }

        /// <inheritdoc />
        public decimal? Multiplier
        {
            get
            {
                decimal multiplier;
                // Null when the read-only multiplier text is empty or TryConvert cannot parse it;
                // the text normally comes from SetMultiplier.
                return MultiplierTextbox.Text.TryConvert(out multiplier) ? multiplier : (decimal?)null; 
            }
        }

        /// <inheritdoc />
        public decimal? Qty
        {
            get
            {
                decimal qty;
                // Parsed from the behaviour's text; empty or unparseable input gives null rather
                // than zero.
                return _qtyTextBoxBehavior.Text.TryConvert(out qty) ? qty : (decimal?)null; 
            }
        }
        
        /// <inheritdoc />
        public PagePersistentOutgoItem()
        {
            // Must run first, because the behaviour, the event wiring and the display-name helper
            // all use controls created here.
            InitializeComponent();
            var uiLogicContainer = Domain.ContainerKernel.GetContainer<IUiLogicContainer>();
            // Created before BindEvents, which subscribes to this behaviour's events.
            this._qtyTextBoxBehavior = uiLogicContainer.ResolveTextBoxBehaviourFactory().Create(this.QtyTextBox);
            this._barcodeStartEnter = TimeProvider.Current.Now;
            this._focusQtyNormally = false;
            this.Visible = false;

            this.BindEvents();
            this.SetImages();

            // The helper receives PropertyInfo objects found by name; renaming those OutgoItem
            // properties or TextBox.Text would make GetProperty return null.
            var outgoItemType = typeof(OutgoItem);
            var textBoxType = typeof(TextBox);
            this._displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                                                            outgoItemType.GetProperty("AssortmentName"),
                                                            outgoItemType.GetProperty("AssortmentName2"),
                                                            outgoItemType.GetProperty("AssortmentName3"),
                                                            AssortmentNameTextbox, textBoxType.GetProperty("Text"));
        }

        /// <inheritdoc />
        void IView.Show()
        {
            // Explicit interface members forward to the Control implementations so the interface
            // and the control share one visibility and invoke path.
            base.Show();
        }
        /// <inheritdoc />
        object IView.Invoke(Delegate method) => base.Invoke(method);
        /// <inheritdoc />
        object IView.Invoke(Delegate method, object[] args) => base.Invoke(method, args);

        /// <inheritdoc />
        void IView.Hide()
        {
            base.Hide();
        }

        /// <inheritdoc />
        public void SetFocus()
        {
            this.FocusOnSearchField();
        }

        /// <inheritdoc />
        public void SetFontSize(Single titleFontSize, Single regularFontSize, Single smallFontSize)
        {
            // Captions, inputs and read-only boxes take the regular size; the barcode value, the
            // buttons and the name radio buttons take the small size.
            this.label1.SetFont(regularFontSize);
            this.label2.SetFont(regularFontSize);
            this.label3.SetFont(regularFontSize);
            this.label4.SetFont(regularFontSize);
            this.label5.SetFont(regularFontSize);
            this.PositionQuantityLabel.SetFont(regularFontSize);
            this.label8.SetFont(regularFontSize);
            this.label10.SetFont(regularFontSize);
            this.AssortmentExtCodeLabel.SetFont(regularFontSize);
            this.TotalQuantityLabel.SetFont(regularFontSize);

            this.BarcodeTextBox.SetFont(regularFontSize);
            this.QtyTextBox.SetFont(regularFontSize);
            this.BarcodeTitleLabel.SetFont(regularFontSize);
            this.MultiplierTextbox.SetFont(regularFontSize);
            this.MultipliedQuantityTextbox.SetFont(regularFontSize);
            this.AssortmentNameTextbox.SetFont(regularFontSize);
            this.BarcodeLabel.SetFont(smallFontSize);
            this.ReplaceButton.SetFont(smallFontSize);
            this.BackButton.SetFont(smallFontSize);
            this.SubstructButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }
        void SetImages()
        {
            ReplaceButton.SetBigImages();

            BackButton.SetBigImages();

            SubstructButton.SetBigImages();
        }

        /// <inheritdoc />
        public void SetItem(OutgoItem outgoItem)
        {
            // Bindings are cleared before rebinding because adding a second Text binding to the
            // same label throws. A null item leaves the label unbound, but it is still passed to
            // the helper.
            UnBindControls();
            this._currentOutgoItem = outgoItem;
            this.ItemBindingSource.DataSource = this._currentOutgoItem;
            if (this._currentOutgoItem != null)
            {
                BindControls();
            }

            _displayNameHelper.SetItem(outgoItem);
        }

        /// <inheritdoc />
        public void SetMultiplier(decimal multiplier)
        {
            // Invariant culture always gives a '.' decimal separator, e.g. 12.5 becomes "12.5".
            this.MultiplierTextbox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public void SetPositionQty(decimal? qty)
        {
            // A null qty formats as an empty string, so the label goes blank instead of showing
            // zero.
            this.PositionQuantityLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <inheritdoc />
        public void SetPositionQtyInvisible()
        {
            // The caption label5 is hidden along with the value so no orphan caption remains.
            this.PositionQuantityLabel.Visible = false;
            this.label5.Visible = false;
        }

        /// <inheritdoc />
        public void SetPositionQtyVisible()
        {
            this.PositionQuantityLabel.Visible = true;
            this.label5.Visible = true;
        }

        /// <inheritdoc />
        public void SetQty(decimal? qty)
        {
            // Written through the behaviour; null yields an empty box, which Qty then reads back
            // as null.
            this._qtyTextBoxBehavior.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <inheritdoc />
        public void SetQtyWarningOff()
        {
            this.QtyTextBox.BackColor = System.Drawing.Color.White;
            this.QtyTextBox.ForeColor = System.Drawing.Color.Black;
        }
        
        /// <inheritdoc />
        public void SetQtyWarningOn()
        {
            // Inverts the box colours; SetQtyWarningOff restores white background and black text.
            this.QtyTextBox.BackColor = System.Drawing.Color.Black;
            this.QtyTextBox.ForeColor = System.Drawing.Color.White;
        }

        /// <inheritdoc />
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <inheritdoc />
        public void SetSummQty(decimal? qty)
        {
            this.MultipliedQuantityTextbox.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <inheritdoc />
        public void SetTotalQty(decimal? qty)
        {
            this.TotalQuantityLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <inheritdoc />
        public event EventHandler<EventArgs> BackEvent;
        /// <inheritdoc />
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        /// <inheritdoc />
        public event EventHandler<EventArgs> QtyChanged;
        /// <inheritdoc />
        public event EventHandler<EventArgs> Replace;
        /// <inheritdoc />
        public event EventHandler<EventArgs> Substruct;

        private void OnBackEvent()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation; the same pattern is used by every
            // raiser here.
            var h = this.BackEvent;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Both callers always build fresh arguments, so this check only guards against future
            // misuse of the raiser.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var h = this.BarcodeEntered;
            if (h != null)
            {
                h(this, e);
            }
        }

        private void OnQtyChanged()
        {
            var h = this.QtyChanged;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        private void OnReplaceEvent()
        {
            var h = this.Replace;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        private void OnSubstructEvent()
        {
            var h = this.Substruct;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
        {
            this.OnQtyChanged();
        }

        private void SuspectedBarcode(object sender, BarcodeEventArgs e)
        {
            // A barcode detected through the quantity box has no measured typing time, so it is
            // raised with a zero duration.
            this.OnBarcodeEntered(new BarcodeEnteredEventArgs(TimeSpan.FromSeconds(0), e.Barcode));
        }

        private void UnBindControls()
        {
            // Only AssortmentExtCodeLabel is data-bound, so clearing its bindings removes every
            // binding this control makes.
            AssortmentExtCodeLabel.DataBindings.Clear();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SubstructButton = new ObmeMex.Helpers.ButtonImg();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ReplaceButton = new ObmeMex.Helpers.ButtonImg();
            this.BarcodeLabel = new System.Windows.Forms.Label();
            this.BarcodeTitleLabel = new System.Windows.Forms.Label();
            this.PositionQuantityLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.TotalQuantityLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.AssortmentExtCodeLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.displayNamePanel = new System.Windows.Forms.Panel();
            this.name3Rb = new System.Windows.Forms.RadioButton();
            this.name2Rb = new System.Windows.Forms.RadioButton();
            this.nameRb = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(65, 7);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(168, 29);
            this.BarcodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "ШК/ЛК:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 20);
            this.label2.Text = "Введите количество:";
            // 
            // QtyTextBox
            // 
            this.QtyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.QtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QtyTextBox.Location = new System.Drawing.Point(37, 64);
            this.QtyTextBox.Name = "QtyTextBox";
            this.QtyTextBox.Size = new System.Drawing.Size(52, 26);
            this.QtyTextBox.TabIndex = 1;
            // 
            // MultiplierTextbox
            // 
            this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultiplierTextbox.Location = new System.Drawing.Point(109, 64);
            this.MultiplierTextbox.Name = "MultiplierTextbox";
            this.MultiplierTextbox.ReadOnly = true;
            this.MultiplierTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultiplierTextbox.TabIndex = 4;
            // 
            // MultipliedQuantityTextbox
            // 
            this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(181, 64);
            this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            this.MultipliedQuantityTextbox.ReadOnly = true;
            this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultipliedQuantityTextbox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(91, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 20);
            this.label3.Text = "*";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(162, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 20);
            this.label4.Text = "=";
            // 
            // AssortmentNameTextbox
            // 
            this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AssortmentNameTextbox.Location = new System.Drawing.Point(8, 127);
            this.AssortmentNameTextbox.Multiline = true;
            this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            this.AssortmentNameTextbox.ReadOnly = true;
            this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AssortmentNameTextbox.Size = new System.Drawing.Size(192, 65);
            this.AssortmentNameTextbox.TabIndex = 7;
            this.AssortmentNameTextbox.TabStop = false;
            // 
            // BackButton
            // 
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 3;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // SubstructButton
            // 
            this.SubstructButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubstructButton.ButtonTextTop = "Вычесть";
            this.SubstructButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SubstructButton.Location = new System.Drawing.Point(127, 270);
            this.SubstructButton.Name = "SubstructButton";
            this.SubstructButton.Size = new System.Drawing.Size(110, 27);
            this.SubstructButton.TabIndex = 2;
            this.SubstructButton.TextColorClicked = System.Drawing.Color.White;
            this.SubstructButton.TextColorDefault = System.Drawing.Color.Black;
            this.SubstructButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoItem);
            // 
            // ReplaceButton
            // 
            this.ReplaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReplaceButton.ButtonTextTop = "Заменить";
            this.ReplaceButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ReplaceButton.Location = new System.Drawing.Point(127, 237);
            this.ReplaceButton.Name = "ReplaceButton";
            this.ReplaceButton.Size = new System.Drawing.Size(110, 27);
            this.ReplaceButton.TabIndex = 39;
            this.ReplaceButton.TextColorClicked = System.Drawing.Color.White;
            this.ReplaceButton.TextColorDefault = System.Drawing.Color.Black;
            this.ReplaceButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BarcodeLabel
            // 
            this.BarcodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BarcodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.BarcodeLabel.Location = new System.Drawing.Point(137, 203);
            this.BarcodeLabel.Name = "BarcodeLabel";
            this.BarcodeLabel.Size = new System.Drawing.Size(106, 20);
            this.BarcodeLabel.Text = "0123456789012";
            // 
            // BarcodeTitleLabel
            // 
            this.BarcodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BarcodeTitleLabel.Location = new System.Drawing.Point(107, 202);
            this.BarcodeTitleLabel.Name = "BarcodeTitleLabel";
            this.BarcodeTitleLabel.Size = new System.Drawing.Size(57, 20);
            this.BarcodeTitleLabel.Text = "ШК:";
            // 
            // PositionQuantityLabel
            // 
            this.PositionQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PositionQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PositionQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.PositionQuantityLabel.Location = new System.Drawing.Point(49, 222);
            this.PositionQuantityLabel.Name = "PositionQuantityLabel";
            this.PositionQuantityLabel.Size = new System.Drawing.Size(82, 20);
            this.PositionQuantityLabel.Text = "...";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(1, 222);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 20);
            this.label5.Text = "Поз.:";
            // 
            // TotalQuantityLabel
            // 
            this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalQuantityLabel.Location = new System.Drawing.Point(49, 242);
            this.TotalQuantityLabel.Name = "TotalQuantityLabel";
            this.TotalQuantityLabel.Size = new System.Drawing.Size(82, 20);
            this.TotalQuantityLabel.Text = "...";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(1, 242);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 20);
            this.label10.Text = "Всего:";
            // 
            // AssortmentExtCodeLabel
            // 
            this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(49, 202);
            this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(52, 20);
            this.AssortmentExtCodeLabel.Text = "...";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(1, 202);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 20);
            this.label8.Text = "Код:";
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.displayNamePanel.Location = new System.Drawing.Point(202, 127);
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
            // PagePersistentOutgoItem
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.ReplaceButton);
            this.Controls.Add(this.BarcodeLabel);
            this.Controls.Add(this.BarcodeTitleLabel);
            this.Controls.Add(this.PositionQuantityLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TotalQuantityLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.AssortmentExtCodeLabel);
            this.Controls.Add(this.label8);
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
            this.Name = "PagePersistentOutgoItem";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
    }
}
