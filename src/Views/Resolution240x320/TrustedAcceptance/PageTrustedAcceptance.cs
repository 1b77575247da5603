/*
 * A Windows Forms page that implements ITrustedAcceptanceView, turning input from a barcode text
 * box and two image buttons into events for subscribers. Clicks on the buttons raise BackEvent and
 * TransmitEvent. Pressing Enter in the text box raises BarcodeEntered with the text and the time
 * the entry took. That time is measured with TimeProvider.Current against the shared
 * _barcodeStartEnter field, which is reset on focus, on the first typed character and after each
 * Enter. The constructor builds the controls before it binds events and sets images, and leaves
 * the page hidden until it is shown through IView.
 */
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.TrustedAcceptance;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution240x320.TrustedAcceptance
{
    public sealed class PageTrustedAcceptance : UserControl, ITrustedAcceptanceView
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageTrustedAcceptance));

        /// <summary>
        /// Moment the current barcode entry began; the duration passed in BarcodeEnteredEventArgs
        /// is the current time minus this value.
        /// </summary>
        private DateTime _barcodeStartEnter;
        private IContainer components;
        private ButtonImg BackButton;
        private ButtonImg TransmitButton;
        private TextBox BarcodeTextBox;
        private Label label1;

        public event EventHandler<EventArgs> BackEvent;

        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> TransmitEvent;

        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        public PageTrustedAcceptance()
        {
            InitializeComponent();
            _barcodeStartEnter = TimeProvider.Current.Now;
            // Starts hidden, so the page appears only when IView.Show is called.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindControls()
        {
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            TransmitButton.Click += (s, e) => OnTransmitEvent();
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // KeyUp fires after the character lands, so a length of 1 means the first key was
                // just typed; for example, first key at t=0 and Enter at t=0.3s give a 0.3s
                // duration.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    _barcodeStartEnter = TimeProvider.Current.Now;
                if (e.KeyCode != Keys.Enter)
                    return;
                var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                // Resets the start time so the next scan is timed from this point rather than from
                // the earlier entry.
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(args);
                // The text box keeps args.Barcode only when a subscriber marks the args as
                // handled; otherwise it is emptied for the next scan.
                BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
            };
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        public void ClearView()
        {
            UnBindControls();
            BarcodeTextBox.Text = string.Empty;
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

        private void InitializeComponent()
        {
            this.BarcodeTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.TransmitButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // BarcodeTextBox
            // 
            this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 1;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // TransmitButton
            // 
            this.TransmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TransmitButton.ButtonTextTop = "Перед. и провести";
            this.TransmitButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.TransmitButton.Location = new System.Drawing.Point(127, 270);
            this.TransmitButton.Name = "TransmitButton";
            this.TransmitButton.Size = new System.Drawing.Size(110, 27);
            this.TransmitButton.TabIndex = 2;
            this.TransmitButton.TextColorClicked = System.Drawing.Color.White;
            this.TransmitButton.TextColorDefault = System.Drawing.Color.Black;
            this.TransmitButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageTrustedAcceptance
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.BarcodeTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.TransmitButton);
            this.Name = "PageTrustedAcceptance";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            // The handler is copied to a local so that a subscriber detaching between the null
            // check and the call cannot cause a null invocation.
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Unlike the other raisers, this one requires non-null args and throws otherwise.
            if (e == null)
                throw new ArgumentNullException("e");
            var handler = BarcodeEntered;
            if (handler != null)
                handler(this, e);
        }

        private void OnTransmitEvent()
        {
            var handler = TransmitEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// These explicit IView members forward to the Control methods, so Invoke runs the delegate
        /// on the control's UI thread.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            this.Hide();
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return this.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            ((Control)this).Show();
        }

        public void SetFocus()
        {
            FocusOnBarcode();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The label and text box take the regular size and both buttons take the small size.
            ControlHelper.SetFont(label1, regularFontSize);
            ControlHelper.SetFont(BarcodeTextBox, regularFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(TransmitButton, smallFontSize);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            TransmitButton.SetBigImages();
        }


        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }


        private void UnBindControls()
        {
        }
    }
}
