/*
 * Shows one pay-check item for editing. The item's Assortment is bound to ItemBindingSource, which
 * feeds the price, code and type labels. The name box shows whichever name the three radio buttons
 * pick through DisplayNameHelper. The user types a quantity and scans or types a barcode. Input
 * goes out only as events (Back, Save and BarcodeEntered, which carries how long the barcode took
 * to enter), and callers read the quantity back through Qty.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Views.Resolution240x320.QBuster
{
    public sealed partial class PagePayCheckItem : UserControl, IPayCheckItemView
    {
        #region members

        private readonly DisplayNameHelper _displayNameHelper;

        private PayCheckItem _currentPayCheckItem;
        /// <summary>
        /// Marks when barcode entry is taken to have started. It is reset on focus, on any key
        /// release while the box holds zero or one characters, and after each Enter.
        /// </summary>
        private DateTime _barcodeStartEnter;

        #endregion

        public PagePayCheckItem()
        {
            InitializeComponent();
            // Stays hidden until IView.Show is called.
            Visible = false;
            BindEvents();
            SetImages();
            Type assortmentType = typeof (Assortment);
            Type textboxType = typeof (TextBox);
            // Passes the three radio buttons together with the Assortment properties Name, Name2
            // and Name3 in matching order, and passes the name textbox with its Text property as
            // the target.
            _displayNameHelper = new DisplayNameHelper(
                    this, 
                    nameRb, 
                    name2Rb, 
                    name3Rb, 
                    assortmentType.GetProperty("Name"), 
                    assortmentType.GetProperty("Name2"), 
                    assortmentType.GetProperty("Name3"), 
                    AssortmentNameTextbox, 
                    textboxType.GetProperty("Text"));
        }

        #region IPayCheckItemView Members

        public event EventHandler<EventArgs> BackEvent;

        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> SaveEvent;

        public decimal? Qty
        {
            get
            {
                decimal convQty;
                // Yields null, not zero, when DataConversion.TryConvert fails, so callers can tell
                // a missing quantity from 0.
                return DataConversion.TryConvert(QtyTextbox.Text, out convQty) ? convQty : (decimal?)null;
            }
        }


        public void ClearView()
        {
            // Bindings are dropped before the data source is nulled, and the label texts are then
            // blanked by hand.
            UnBindControls();
            _currentPayCheckItem = null;
            ItemBindingSource.DataSource = null;
            BarcodeTextBox.Text = string.Empty;
            QtyTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            TypeLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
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

        public void SetItem(PayCheckItem payCheckItem)
        {
            // Without this, each call would add a second Binding on the same Text property, which
            // WinForms rejects with an ArgumentException.
            UnBindControls();
            _currentPayCheckItem = payCheckItem;
            Assortment assortment = _currentPayCheckItem != null ? _currentPayCheckItem.Assortment : null;
            
            // The source is the Assortment, not the PayCheckItem, so the member names Price,
            // ExtCode and IsCountableStr in BindControls refer to Assortment properties.
            ItemBindingSource.DataSource = assortment;

            // With a null item the labels stay unbound and keep whatever text they already had.
            if (_currentPayCheckItem != null)
            {
                BindControls();
            }

            // The helper is called even when the assortment is null.
            _displayNameHelper.SetItem(assortment);
        }

        public void SetQty(decimal qty)
        {
            // Uses invariant culture, so 2.5 is written as "2.5" whatever the device locale is.
            QtyTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Labels and textboxes get the regular size, and buttons and radio buttons get the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            PriceLabel.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            label5.SetFont(regularFontSize);
            label8.SetFont(regularFontSize);
            label10.SetFont(regularFontSize);

            AssortmentExtCodeLabel.SetFont(regularFontSize);
            QtyTextbox.SetFont(regularFontSize);
            AssortmentNameTextbox.SetFont(regularFontSize);

            TypeLabel.SetFont(regularFontSize);

            //buttons
            BackButton.SetFont(smallFontSize);
            SaveButton.SetFont(smallFontSize);

            //radiobuttons
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        #endregion

        #region Private methods

        private void UnBindControls()
        {
            PriceLabel.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
            TypeLabel.DataBindings.Clear();
        }

        private void BindControls()
        {
            // Formatting is on and updates are Never, so the labels display values but never write
            // back to the Assortment.
            PriceLabel
                .DataBindings
                .Add(
                    new Binding("Text",
                                ItemBindingSource,
                                "Price",
                                true,
                                DataSourceUpdateMode.Never));
            AssortmentExtCodeLabel
                .DataBindings
                .Add(
                    new Binding("Text",
                                ItemBindingSource,
                                "ExtCode",
                                true,
                                DataSourceUpdateMode.Never));
            TypeLabel
                .DataBindings
                .Add(
                    new Binding("Text",
                                ItemBindingSource,
                                "IsCountableStr",
                                true,
                                DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            SaveButton.Click += (s, e) => OnSaveEvent();
            // Enter in the quantity box only moves focus to Save; SaveEvent fires only when Save
            // is clicked.
            QtyTextbox.KeyUp += (s, e) =>
                                    {
                                        if (e.KeyCode == Keys.Enter)
                                        {
                                            SaveButton.Focus();
                                        }
                                    };
            BarcodeTextBox.KeyUp += (s, e) =>
                {
                    // Keeps restarting the timer while the box holds at most one character, so
                    // timing counts from the first keystroke of a new code. For example, if the
                    // first character is released at 0 s and Enter at 0.3 s, the reported duration
                    // is about 0.3 s.
                    if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    {
                        _barcodeStartEnter = TimeProvider.Current.Now;
                    }

                    if (e.KeyCode == Keys.Enter)
                    {
                        var args = new BarcodeEnteredEventArgs(
                            TimeProvider.Current.Now - _barcodeStartEnter,
                            BarcodeTextBox.Text);
                        // Restarts timing for the next entry, since the box may keep its text.
                        _barcodeStartEnter = TimeProvider.Current.Now;
                        OnBarcodeEntered(args);
                        // A handler that sets Handled keeps args.Barcode in the box; otherwise the
                        // box is emptied for the next scan.
                        BarcodeTextBox.Text = args.Handled ? args.Barcode : String.Empty;
                    }
                };
            // Focusing the box starts a fresh timing.
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        private void OnBackEvent()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            EventHandler<EventArgs> handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            if (e == null)
            {
                // Guards the event contract; the only caller always passes a new args object.
                throw new ArgumentNullException("e");
            }
            EventHandler<BarcodeEnteredEventArgs> handler = BarcodeEntered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnSaveEvent()
        {
            EventHandler<EventArgs> handler = SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The IView members are implemented explicitly and forward to the matching Control
        /// methods.
        /// </summary>
        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, Object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Focuses the quantity box and selects its text, so typing replaces the old value.
        /// </summary>
        public void SetFocus()
        {
            this.FocusOnQty();
        }

        private void SetImages()
        {
            // back
            BackButton.SetBigImages();

            // save
            SaveButton.SetBigImages();
        }

        #endregion
    }
}
