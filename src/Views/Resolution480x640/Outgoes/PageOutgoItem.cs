/*
 * A WinForms page for one outgo item: a barcode field, a quantity field, a read-only multiplier
 * and product, the item's name in one of three variants, its external code and a total quantity.
 * User actions are not handled here; they are raised as events (back, save, barcode entered,
 * quantity changed, short or long press on the mode button), and results come back through the Set
 * methods. Barcode timing is shared state: `_barcodeStartEnter` is reset on focus, when the box
 * holds zero or one character, and after each Enter, so `BarcodeEntered` receives how long the
 * entry took. `SetItem` and `ClearView` first remove the external-code binding and then rebind or
 * reset it, while `DisplayNameHelper` fills the name box.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    public class PageOutgoItem : UserControl, IPageOutgoItemView
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOutgoItem));
        /// <summary>
        /// Built in the constructor from the three radio buttons, three `OutgoItem` name properties
        /// and the name box's `Text` property, and given every item passed to `SetItem`.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        /// <summary>
        /// The item currently used as the binding source; `ClearView` sets it to null.
        /// </summary>
        private OutgoItem _currentOutgoItem;
        /// <summary>
        /// `MouseDown` on the mode button stores this time, and `MouseUp` turns it into
        /// `_downPeriod` for `ChangeMode`.
        /// </summary>
        private DateTime _downDateTime;
        private TimeSpan _downPeriod;
        /// <summary>
        /// Start of the current barcode entry; Enter subtracts it from now to give the entry
        /// duration.
        /// </summary>
        private DateTime _barcodeStartEnter;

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
        private TextBox AssortmentNameTextbox;
        private Label label8;
        private Label AssortmentExtCodeLabel;
        private Label label10;
        private Label TotalQuantityLabel;
        private ButtonImg ChangeQuantityModeButton;
        private BindingSource ItemBindingSource;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;


        public PageOutgoItem()
        {
            InitializeComponent();
            _barcodeStartEnter =
                TimeProvider.Current.Now;
            // The page starts hidden and is shown through `IView.Show`.
            Visible = false;
            BindEvents();
            SetImages();

            // `GetProperty` returns null when no public property has that name, so these strings
            // must match `OutgoItem` and `TextBox` exactly.
            var itemType = typeof (OutgoItem);
            var tbType = typeof (TextBox);
            _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                itemType.GetProperty("AssortmentName"), itemType.GetProperty("AssortmentName2"),
                itemType.GetProperty("AssortmentName3"), AssortmentNameTextbox, tbType.GetProperty("Text"));
        }

        /// <summary>
        /// One-way, formatted binding of the external code; `DataSourceUpdateMode.Never` means the
        /// label never writes back into the item.
        /// </summary>
        private void BindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "AssortmentExtCode", true,
                    DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            BarcodeTextBox.KeyUp +=
                (s, e) =>
                {
                    // On the key-up after the first character the length is 1, so the duration is
                    // timed from the first character, not from focus. For example, with 13 scanned
                    // digits and then Enter, only the time from the first digit to Enter counts.
                    if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    {
                        _barcodeStartEnter =
                            TimeProvider.Current.Now;
                    }

                    // Only Enter completes an entry; other keys just accumulate text.
                    if (e.KeyCode != Keys.Enter) return;

                    var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter,
                        BarcodeTextBox.Text);
                    // Reset right away so the next entry is timed from a fresh start even if the
                    // text is kept.
                    _barcodeStartEnter = TimeProvider.Current.Now;
                    OnBarcodeEntered(args);
                    // A handler that sets `Handled` can leave text in the box, possibly rewritten
                    // through `args.Barcode`; otherwise the box is cleared for the next scan.
                    BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
                }
                ;
            SaveButton.Click += (s, e) => OnSaveEvent();
            ChangeQuantityModeButton.MouseDown += (s, e) => _downDateTime = TimeProvider.Current.Now;
            ChangeQuantityModeButton.MouseUp +=
                (s, e) =>
                {
                    _downPeriod = TimeProvider.Current.Now.Subtract(_downDateTime);
                    ChangeMode();
                }
                ;
            QtyTextbox.TextChanged += (s, e) => OnQtyChanged();
            // Enter in the quantity field only moves focus to Save; saving still needs the button.
            QtyTextbox.KeyUp +=
                (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        SaveButton.Focus();
                    }
                }
                ;
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        private void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", _downPeriod.TotalMilliseconds);
            // Presses longer than 700 ms count as long, so 850 ms raises the long event, while 300
            // ms or exactly 700 ms raises the short one.
            if (_downPeriod.TotalMilliseconds > 700)
            {
                OnChangeQuantityModeLongEvent();
            }
            else
                OnChangeQuantityModeEvent();
        }

        /// <summary>
        /// Removes the binding before nulling the data source, in the same order as `SetItem`, and
        /// then blanks every field, including the external-code label.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            _currentOutgoItem = null;
            ItemBindingSource.DataSource = null;
            BarcodeTextBox.Text = string.Empty;
            QtyTextbox.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            TotalQuantityLabel.Text = string.Empty;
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
            // Selecting the text lets the next scan overwrite it instead of appending to it.
            BarcodeTextBox.SelectAll();
        }

        public void FocusOnQty()
        {
            QtyTextbox.Focus();
            QtyTextbox.SelectAll();
        }

        public void FocusOnSave()
        {
            SaveButton.Focus();
        }

        /// <summary>
        /// Designer layout for a 240x300 page. The multiplier, product and name boxes are
        /// read-only, `nameRb` starts checked, and the binding source is typed to `OutgoItem` so
        /// bindings resolve before any item is set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            BarcodeTextBox = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            QtyTextbox = new System.Windows.Forms.TextBox();
            MultiplierTextbox = new System.Windows.Forms.TextBox();
            MultipliedQuantityTextbox = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            AssortmentNameTextbox = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            AssortmentExtCodeLabel = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            TotalQuantityLabel = new System.Windows.Forms.Label();
            ChangeQuantityModeButton = new ObmeMex.Helpers.ButtonImg();
            BackButton = new ObmeMex.Helpers.ButtonImg();
            SaveButton = new ObmeMex.Helpers.ButtonImg();
            ItemBindingSource = new System.Windows.Forms.BindingSource(components);
            displayNamePanel = new System.Windows.Forms.Panel();
            name3Rb = new System.Windows.Forms.RadioButton();
            name2Rb = new System.Windows.Forms.RadioButton();
            nameRb = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BarcodeTextBox.Location = new System.Drawing.Point(59, 7);
            this.BarcodeTextBox.Name = "BarcodeTextBox";
            this.BarcodeTextBox.Size = new System.Drawing.Size(174, 29);
            this.BarcodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "ШК:";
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
            // QtyTextbox
            // 
            this.QtyTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.QtyTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.QtyTextbox.Location = new System.Drawing.Point(8, 64);
            this.QtyTextbox.Name = "QtyTextbox";
            this.QtyTextbox.Size = new System.Drawing.Size(52, 26);
            this.QtyTextbox.TabIndex = 1;
            // 
            // MultiplierTextbox
            // 
            this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultiplierTextbox.Location = new System.Drawing.Point(80, 64);
            this.MultiplierTextbox.Name = "MultiplierTextbox";
            this.MultiplierTextbox.ReadOnly = true;
            this.MultiplierTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultiplierTextbox.TabIndex = 4;
            // 
            // MultipliedQuantityTextbox
            // 
            this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(152, 64);
            this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            this.MultipliedQuantityTextbox.ReadOnly = true;
            this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(52, 26);
            this.MultipliedQuantityTextbox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(62, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 20);
            this.label3.Text = "*";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(133, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 20);
            this.label4.Text = "=";
            // 
            // AssortmentNameTextbox
            // 
            this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AssortmentNameTextbox.Location = new System.Drawing.Point(7, 148);
            this.AssortmentNameTextbox.Multiline = true;
            this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            this.AssortmentNameTextbox.ReadOnly = true;
            this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AssortmentNameTextbox.Size = new System.Drawing.Size(194, 65);
            this.AssortmentNameTextbox.TabIndex = 7;
            this.AssortmentNameTextbox.TabStop = false;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(8, 218);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 20);
            this.label8.Text = "Код:";
            // 
            // AssortmentExtCodeLabel
            // 
            this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
            this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(65, 218);
            this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(168, 20);
            this.AssortmentExtCodeLabel.Text = "...";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(8, 242);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(98, 20);
            this.label10.Text = "Количество:";
            // 
            // TotalQuantityLabel
            // 
            this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalQuantityLabel.Location = new System.Drawing.Point(112, 242);
            this.TotalQuantityLabel.Name = "TotalQuantityLabel";
            this.TotalQuantityLabel.Size = new System.Drawing.Size(118, 20);
            this.TotalQuantityLabel.Text = "...";
            // 
            // ChangeQuantityModeButton
            // 
            this.ChangeQuantityModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeQuantityModeButton.ButtonTextTop = "...";
            this.ChangeQuantityModeButton.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ChangeQuantityModeButton.Location = new System.Drawing.Point(210, 63);
            this.ChangeQuantityModeButton.Name = "ChangeQuantityModeButton";
            this.ChangeQuantityModeButton.Size = new System.Drawing.Size(27, 27);
            this.ChangeQuantityModeButton.TabIndex = 6;
            this.ChangeQuantityModeButton.TextColorClicked = System.Drawing.Color.White;
            this.ChangeQuantityModeButton.TextColorDefault = System.Drawing.Color.Black;
            this.ChangeQuantityModeButton.TextColorFocused = System.Drawing.Color.Black;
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
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.ButtonTextTop = "Сохранить";
            this.SaveButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SaveButton.Location = new System.Drawing.Point(127, 270);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(110, 27);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.TextColorClicked = System.Drawing.Color.White;
            this.SaveButton.TextColorDefault = System.Drawing.Color.Black;
            this.SaveButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoItem);
            // 
            // displayNamePanel
            // 
            this.displayNamePanel.Controls.Add(this.name3Rb);
            this.displayNamePanel.Controls.Add(this.name2Rb);
            this.displayNamePanel.Controls.Add(this.nameRb);
            this.displayNamePanel.Location = new System.Drawing.Point(202, 148);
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
            // PageOutgoItem
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.displayNamePanel);
            this.Controls.Add(this.ChangeQuantityModeButton);
            this.Controls.Add(this.TotalQuantityLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.AssortmentExtCodeLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.AssortmentNameTextbox);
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
            this.Name = "PageOutgoItem";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.displayNamePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each raiser copies the event to a local first, so an unsubscribe between the null check
        /// and the call cannot cause a null call.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // A null argument throws before any handler runs.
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

        private void OnQtyChanged()
        {
            var handler = QtyChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region VisibleMacros

        /// <summary>
        /// Explicit `IView` members forward to the `Control` methods, so the presenter controls
        /// visibility only through the interface.
        /// </summary>
        void Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        void Ui.Logic.Abstract.IView.Hide()
        {
            // ReSharper disable once RedundantBaseQualifier
            base.Hide();
        }

        #endregion

        #region ModeMacros

        /// <summary>
        /// Each mode method only changes the button caption; `Refresh` repaints it at once instead
        /// of waiting for the next paint message.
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

        public void SetFastAdditionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "++";
            ChangeQuantityModeButton.Refresh();
        }

        public void SetReplaceMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "З";
            ChangeQuantityModeButton.Refresh();
        }

        public void SetSubstructionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "-";
            ChangeQuantityModeButton.Refresh();
        }

        #endregion

        #region IPageOutgoItemView

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Null when `DataConversion.TryConvert` cannot parse the read-only multiplier text.
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal value;
                if (DataConversion.TryConvert(MultiplierTextbox.Text, out value))
                {
                    return value;
                }
                return null;
            }
        }

        /// <summary>
        /// Parsed from the typed quantity text on each read; null when conversion fails.
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal value;
                if (DataConversion.TryConvert(QtyTextbox.Text, out value))
                {
                    return value;
                }
                return null;
            }
        }

        /// <summary>
        /// Invariant culture gives a dot separator whatever the device culture, so 2.5m shows as
        /// "2.5".
        /// </summary>
        public void SetTotalQty(decimal qty)
        {
            TotalQuantityLabel.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetSummQty(decimal qty)
        {
            MultipliedQuantityTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetMultiplier(decimal multiplier)
        {
            MultiplierTextbox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        public void SetQty(decimal qty)
        {
            QtyTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unbinds first so the label never holds two bindings, then binds only for a non-null
        /// item; the name helper is told about every item, null included.
        /// </summary>
        public void SetItem(OutgoItem outgoItem)
        {
            UnBindControls();
            _currentOutgoItem = outgoItem;
            ItemBindingSource.DataSource = _currentOutgoItem;
            if (_currentOutgoItem != null)
            {
                BindControls();
            }
            _displayNameHelper.SetItem(outgoItem);
        }

        public event EventHandler<EventArgs> BackEvent;

        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;

        public event EventHandler<EventArgs> QtyChanged;

        public event EventHandler<EventArgs> SaveEvent;

        /// <summary>
        /// Clears all of the label's bindings, which is only the one that `BindControls` adds.
        /// </summary>
        private void UnBindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Clear();
        }

        #endregion

        #region Uis

        /// <summary>
        /// The initial focus for the page is the barcode field, with its text selected.
        /// </summary>
        public void SetFocus()
        {
            FocusOnBarcode();
        }

        /// <summary>
        /// Labels and text boxes get the regular size, while buttons and radio buttons get the
        /// small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            label8.SetFont(regularFontSize);
            label10.SetFont(regularFontSize);
            AssortmentExtCodeLabel.SetFont(regularFontSize);
            TotalQuantityLabel.SetFont(regularFontSize);
            BarcodeTextBox.SetFont(regularFontSize);
            QtyTextbox.SetFont(regularFontSize);
            MultiplierTextbox.SetFont(regularFontSize);
            MultipliedQuantityTextbox.SetFont(regularFontSize);
            AssortmentNameTextbox.SetFont(regularFontSize);
            ChangeQuantityModeButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            SaveButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        /// <summary>
        /// Called once from the constructor, after `InitializeComponent` has created the buttons.
        /// </summary>
        private void SetImages()
        {
            ChangeQuantityModeButton.SetBigImages();
            BackButton.SetBigImages();
            SaveButton.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// `Control.Invoke` runs the delegate on the control's UI thread and returns its result,
        /// which lets callers on other threads update the page.
        /// </summary>
        object Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        #endregion
    }
}
