/*
 * A touch-screen view for one outgo item: it shows the item's external code and names, takes a
 * quantity and a scanned or typed code, and reports user actions to a presenter through events.
 * The three buttons, the Enter key in the search field and the quantity text box behaviour object
 * are each turned into BackEvent, Substruct, Replace, BarcodeEntered or QtyChanged. The presenter
 * pushes values in through the Set* methods and reads Qty, Multiplier and Barcode back. SetItem
 * and ClearView manage the single data binding on the code label. A flag separates focus given by
 * FocusOnQty from other focus changes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Domain;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    public partial class PagePersistentOutgoItem : UserControl, IPagePersistentOutgoItemView
    {

        #region Fields

        /// <summary>
        /// Gets the three radio buttons, three OutgoItem name properties and the name box's Text
        /// property in the constructor; SetItem hands it each new item.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        /// <summary>
        /// Wraps QtyTextBox; Qty, SetQty and ClearControls read and write the quantity through it,
        /// and Dispose unsubscribes it, disposes it and sets it to null.
        /// </summary>
        private TextBoxBehaviour _qtyTextBoxBehavior;
        private OutgoItem _currentOutgoItem;
        /// <summary>
        /// Time the current search-field entry began; it is reset on focus, when the text is empty
        /// or one character long, and after each Enter, and the elapsed span goes into
        /// BarcodeEnteredEventArgs.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// True only while FocusOnQty runs, so the QtyTextBox GotFocus handler raised during that
        /// Focus call skips its delayed select-all.
        /// </summary>
        private bool _focusQtyNormally;

        /// <summary>
        /// Null whenever TryConvert reports failure on the behaviour's text.
        /// </summary>
        public Decimal? Qty
        {
            get
            {
                Decimal qty;

                if (_qtyTextBoxBehavior.Text.TryConvert(out qty))
                {
                    return qty;
                }

                return null;
            }
        }

        /// <summary>
        /// Parses the read-only multiplier box, which SetMultiplier fills with invariant-culture
        /// text such as "12".
        /// </summary>
        public Decimal? Multiplier
        {
            get
            {
                Decimal multiplier;

                if (MultiplierTextbox.Text.TryConvert(out multiplier))
                {
                    return multiplier;
                }

                return null;
            }
        }

        /// <summary>
        /// Maps to the code label under the name box, not to the text typed in BarcodeTextBox.
        /// </summary>
        public string Barcode
        {
            get
            {
                return BarcodeLabel.Text;
            }

            set
            {
                BarcodeLabel.Text = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because the behaviour wraps QtyTextBox. BindEvents
        /// must follow the behaviour's creation because it subscribes to the behaviour's events.
        /// </summary>
        public PagePersistentOutgoItem()
        {
            InitializeComponent();

            var container = ContainerKernel.GetContainer<IUiLogicContainer>();

            _qtyTextBoxBehavior = container.ResolveTextBoxBehaviourFactory().Create(QtyTextBox);
            _barcodeStartEnter = TimeProvider.Current.Now;
            _focusQtyNormally = false;

            Visible = false;
            BindEvents();
            SetImages();

            // Properties are looked up by name, so renaming them in OutgoItem makes GetProperty
            // return null here.
            var itemType = typeof(OutgoItem);
            var textBoxType = typeof(TextBox);

            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                itemType.GetProperty("AssortmentName"),
                itemType.GetProperty("AssortmentName2"),
                itemType.GetProperty("AssortmentName3"),
                AssortmentNameTextbox,
                textBoxType.GetProperty("Text"));
        }

        #endregion

        #region Methods

        #region Public Methods

        public void ClearSearchField()
        {
            BarcodeTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Removes the binding before emptying the controls, so the code label is no longer tied to
        /// the old item, and then drops the item and the data source.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            ClearControls();

            _currentOutgoItem = null;
            ItemBindingSource.DataSource = null;
        }

        /// <summary>
        /// The finally block resets the flag even if Focus or SelectAll throws, so later focus
        /// changes get the delayed select-all again.
        /// </summary>
        public void FocusOnQty()
        {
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
        /// Clears the old binding before rebinding, because adding a second binding for the same
        /// Text property throws. A null item leaves the label unbound, but the display-name helper
        /// still receives the null.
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

        public void SetMultiplier(Decimal multiplier)
        {
            MultiplierTextbox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A null qty formats to an empty string; 2.5m formats to "2.5" whatever the device culture
        /// is.
        /// </summary>
        public void SetPositionQty(decimal? qty)
        {
            PositionQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        /// <summary>
        /// Hides the caption label5 together with the value so no empty caption remains.
        /// </summary>
        public void SetPositionQtyInvisible()
        {
            PositionQuantityLabel.Visible = false;
            label5.Visible = false;
        }

        public void SetPositionQtyVisible()
        {
            PositionQuantityLabel.Visible = true;
            label5.Visible = true;
        }

        public void SetQty(decimal? qty)
        {
            _qtyTextBoxBehavior.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        public void SetQtyWarningOff()
        {
            QtyTextBox.BackColor = Color.White;
            QtyTextBox.ForeColor = Color.Black;
        }

        /// <summary>
        /// Inverts the colours to mark the quantity; SetQtyWarningOff restores white on black.
        /// </summary>
        public void SetQtyWarningOn()
        {
            QtyTextBox.BackColor = Color.Black;
            QtyTextBox.ForeColor = Color.White;
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSummQty(decimal? qty)
        {
            MultipliedQuantityTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }
        
        public void SetTotalQty(decimal? qty)
        {
            TotalQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Formatting is enabled, and DataSourceUpdateMode.Never keeps the label from ever writing
        /// back to the item.
        /// </summary>
        private void BindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Add("Text", ItemBindingSource, "AssortmentExtCode", true, DataSourceUpdateMode.Never);
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            // The timer restarts while the field holds zero or one character, so it measures from
            // the first character. For example, pressing Enter 0.3 s after the first digit sends a
            // 0.3 s span with the text.
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) ||
                    (BarcodeTextBox.Text.Length == 1))
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }

                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                // Enter on an empty search field moves to the quantity box instead of raising
                // BarcodeEntered.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text))
                {
                    FocusOnQty();
                }
                else
                {
                    var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                    _barcodeStartEnter = TimeProvider.Current.Now;

                    OnBarcodeEntered(args);
                }
            };

            SubstructButton.Click += (s, e) => OnSubstructEvent();
            ReplaceButton.Click += (s, e) => OnReplaceEvent();

            QtyTextBox.KeyUp += (s, e) =>
                {
                    if (e.KeyCode != Keys.Enter)
                    {
                        return;
                    }

                    FocusOnSearchField();
                };

            // When focus arrives by tap or tab rather than through FocusOnQty, select-all runs 250
            // ms later on a thread-pool thread and goes back to the control through
            // InvokeIfRequired.
            QtyTextBox.GotFocus += (s, e) =>
                {
                    if (!_focusQtyNormally)
                    {
                        ThreadPool.QueueUserWorkItem(
                           state =>
                           {
                               Thread.Sleep(250);
                               QtyTextBox.InvokeIfRequired(() => QtyTextBox.SelectAll());
                           });
                    }
                };

            BarcodeTextBox.GotFocus += (s, e) =>
            {
                _barcodeStartEnter = TimeProvider.Current.Now;
            };

            // Both subscriptions are removed again in Dispose before the behaviour is disposed.
            _qtyTextBoxBehavior.TextChanged += QtyTextBoxBehaviorTextChanged;
            _qtyTextBoxBehavior.Barcode += SuspectedBarcode;
        }

        /// <summary>
        /// BarcodeLabel and PositionQuantityLabel keep their text; only the controls listed here
        /// are emptied.
        /// </summary>
        private void ClearControls()
        {
            BarcodeTextBox.Text = string.Empty;
            _qtyTextBoxBehavior.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            TotalQuantityLabel.Text = string.Empty;
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation; the other On* methods follow the same
            // pattern.
            var handler = BarcodeEntered;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnQtyChanged()
        {
            var handler = QtyChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnReplaceEvent()
        {
            var handler = Replace;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSubstructEvent()
        {
            var handler = Substruct;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
        {
            OnQtyChanged();
        }

        private void SetImages()
        {
            ReplaceButton.SetBigImages();
            BackButton.SetBigImages();
            SubstructButton.SetBigImages();
        }

        /// <summary>
        /// A code detected in the quantity box is reported with a zero entry span, because no start
        /// time is kept for that box.
        /// </summary>
        private void SuspectedBarcode(object sender, BarcodeEventArgs e)
        {
            OnBarcodeEntered(new BarcodeEnteredEventArgs(TimeSpan.FromSeconds(0), e.Barcode));
        }

        private void UnBindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Clear();
        }

        #endregion

        #endregion

        #region Implementation of IPagePersistentOutgoItemView

        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        public event EventHandler<EventArgs> QtyChanged;
        public event EventHandler<EventArgs> Replace;
        public event EventHandler<EventArgs> Substruct;

        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// The search field is the view's default focus target.
        /// </summary>
        public void SetFocus()
        {
            FocusOnSearchField();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels and text boxes get the regular size; the code label, buttons and radio
            // buttons get the small size.
            ControlHelper.SetFont(this.label1, regularFontSize);
            ControlHelper.SetFont(this.label2, regularFontSize);
            ControlHelper.SetFont(this.label3, regularFontSize);
            ControlHelper.SetFont(this.label4, regularFontSize);
            ControlHelper.SetFont(this.label5, regularFontSize);
            ControlHelper.SetFont(this.PositionQuantityLabel, regularFontSize);
            ControlHelper.SetFont(this.label8, regularFontSize);
            ControlHelper.SetFont(this.label10, regularFontSize);
            ControlHelper.SetFont(this.AssortmentExtCodeLabel, regularFontSize);
            ControlHelper.SetFont(this.TotalQuantityLabel, regularFontSize);
            ControlHelper.SetFont(this.BarcodeTextBox, regularFontSize);
            ControlHelper.SetFont(this.QtyTextBox, regularFontSize);
            ControlHelper.SetFont(this.BarcodeTitleLabel, regularFontSize);
            ControlHelper.SetFont(this.MultiplierTextbox, regularFontSize);
            ControlHelper.SetFont(this.MultipliedQuantityTextbox, regularFontSize);
            ControlHelper.SetFont(this.AssortmentNameTextbox, regularFontSize);

            ControlHelper.SetFont(this.BarcodeLabel, smallFontSize);
            ControlHelper.SetFont(this.ReplaceButton, smallFontSize);
            ControlHelper.SetFont(this.BackButton, smallFontSize);
            ControlHelper.SetFont(this.SubstructButton, smallFontSize);
            ControlHelper.SetFont(this.nameRb, smallFontSize);
            ControlHelper.SetFont(this.name2Rb, smallFontSize);
            ControlHelper.SetFont(this.name3Rb, smallFontSize);
        }

        #endregion

        #region Implementation of IView

        /// <summary>
        /// Control.Invoke runs the delegate on the control's UI thread and blocks the caller until
        /// it returns.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return this.Invoke(method);
        }

        object IView.Invoke(Delegate method, System.Object[] args)
        {
            return this.Invoke(method, args);
        }

        #endregion
    }
}
