/*
 * Provides the 480x640 trusted acceptance screen: a barcode box plus Back and Transmit buttons.
 * Button clicks are re-raised as BackEvent and TransmitEvent. Pressing Enter in the box raises
 * BarcodeEntered with the text and the time spent entering it, measured from _barcodeStartEnter.
 * That start time is reset on construction, on focus, when the box holds zero or one character,
 * and after each submission. The control starts hidden, and its IView members forward to the base
 * Control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.TrustedAcceptance;
using log4net;

namespace ObmeMex.Views.Resolution480x640.TrustedAcceptance
{
	public sealed class PageTrustedAcceptance : UserControl, ITrustedAcceptanceView
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PageTrustedAcceptance));
		/// <summary>
		/// Start of the current barcode entry; at Enter, now minus this value becomes the elapsed
		/// time in the event args.
		/// </summary>
		private DateTime _barcodeStartEnter;
		private IContainer components;
		private ButtonImg BackButton;
		private ButtonImg TransmitButton;
		private TextBox BarcodeTextBox;
		private Label label1;
		
		public string Barcode
		{
			get { return BarcodeTextBox.Text; }
			set { BarcodeTextBox.Text = value; }
		}

		public PageTrustedAcceptance()
		{
			InitializeComponent();
			_barcodeStartEnter = TimeProvider.Current.Now;
			
			Visible = false;
			BindEvents();
			SetImages();
		}
		
		public event EventHandler<EventArgs> BackEvent;

		private void BindControls()
		{
		
		}

		private void BindEvents()
		{
			BackButton.Click += (s, e) => OnBackEvent();
			TransmitButton.Click += (s, e) => OnTransmitEvent();
			BarcodeTextBox.KeyUp += (s, e) =>
			{
				// KeyUp runs after the key has changed the text, so a length of 0 or 1 means a new
				// barcode has just begun. Typing "4" into an empty box restarts the clock, and
				// later characters leave it alone.
				if (String.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
				{
					_barcodeStartEnter = TimeProvider.Current.Now;
				}

			    if (e.KeyCode != Keys.Enter)
			        return;

			    // Example: if entry started at t=2.0 s and Enter comes at t=2.3 s, the args carry
			    // 0.3 s with the current text.
			    var eventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter,
			                                                BarcodeTextBox.Text);
			    // Reset before raising the event so the next barcode is timed from this point.
			    _barcodeStartEnter = TimeProvider.Current.Now;
			    OnBarcodeEntered(eventArgs);

			    // If a subscriber marks the args handled, the box shows the args' Barcode;
			    // otherwise it is cleared for the next entry.
			    BarcodeTextBox.Text = eventArgs.Handled ? eventArgs.Barcode : string.Empty;
			};


			BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
		}

		public void ClearView()
		{
			UnBindControls();
			BarcodeTextBox.Text = string.Empty;
		}
		public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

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
			this.BackButton = new ButtonImg();
			this.TransmitButton = new ButtonImg();
			this.SuspendLayout();
			// 
			// BarcodeTextBox
			// 
			this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
																				| System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.BarcodeTextBox.Location = new System.Drawing.Point(59, 7);
			this.BarcodeTextBox.Name = "BarcodeTextBox";
			this.BarcodeTextBox.Size = new System.Drawing.Size(414, 32);
			this.BarcodeTextBox.TabIndex = 0;
			this.BarcodeTextBox.Text = "234234";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(4, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 32);
			this.label1.Text = "ШК:";
			// 
			// BackButton
			// 
			this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(4, 523);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(142, 74);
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
			this.TransmitButton.Location = new System.Drawing.Point(335, 523);
			this.TransmitButton.Name = "TransmitButton";
			this.TransmitButton.Size = new System.Drawing.Size(142, 74);
			this.TransmitButton.TabIndex = 2;
			this.TransmitButton.TextColorClicked = System.Drawing.Color.White;
			this.TransmitButton.TextColorDefault = System.Drawing.Color.Black;
			this.TransmitButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// PageTrustedAcceptance
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.BarcodeTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.TransmitButton);
			this.Name = "PageTrustedAcceptance";
			this.Size = new System.Drawing.Size(480, 600);
			this.ResumeLayout(false);
		}
		private void OnBackEvent()
		{
			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot make the call hit null.
			var handler = BackEvent;
			if (null != handler)
			{
				handler.Invoke(this, EventArgs.Empty);
			}
		}

		private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");
			var handler = BarcodeEntered;
			if (null != handler)
			{
				handler.Invoke(this, e);
			}
		}

		private void OnTransmitEvent()
		{
			var handler = TransmitEvent;
			if (null != handler)
			{
				handler.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The explicit IView members forward to the Control's own Hide, Show and Invoke.
		/// </summary>
		void IView.Hide()
		{
			base.Hide();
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
			base.Show();
		}

		public void SetFocus()
		{
			FocusOnBarcode();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			// The label and barcode box use the regular size, and both buttons use the small size.
			label1.SetFont(regularFontSize);
			BarcodeTextBox.SetFont(regularFontSize);

			BackButton.SetFont(smallFontSize);
			TransmitButton.SetFont(smallFontSize);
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
		
		public event EventHandler<EventArgs> TransmitEvent;
	}
}
