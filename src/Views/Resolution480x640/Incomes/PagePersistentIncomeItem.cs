/*
 * Shows and edits one income item in a 240x300 control: a barcode search box, quantity, price, sum
 * and VAT fields, name and code displays, and position, total and plan quantities. The control
 * does no arithmetic of its own. It parses its boxes into nullable decimals and raises events when
 * the user types, presses Enter on a barcode or clicks a button. It also exposes setters and
 * colour switches that a subscriber calls to push results back. Three TextBoxBehaviour wrappers
 * over the quantity, price and sum boxes report text changes and detected barcodes, which are
 * forwarded as the control's own events. The bound IncomeItem is swapped only through SetItem or
 * ClearView, which both drop the old bindings and blank the controls first.
 */
namespace ObmeMex.Views.Resolution480x640.Incomes
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;

	using ObmeMex.Ambient;
	using ObmeMex.Domain;
	using ObmeMex.Domain.Data.Incomes;
	using ObmeMex.Dtos.Conversion;
	using ObmeMex.Extensions;
	using ObmeMex.Helpers;
	using ObmeMex.Ui.Logic;
	using ObmeMex.Ui.Logic.Abstract;
	using ObmeMex.Ui.Logic.Views.Incomes;

	/// <summary>
	/// Implements IPagePersistentIncomeItemView for the caller that drives it and IView for show,
	/// hide and UI-thread invoke; the explicit IView members forward to the Control base.
	/// </summary>
	public class PagePersistentIncomeItem : UserControl, IPagePersistentIncomeItemView, IView
	{
		#region Fields

		// this class contains all logic to switch among several name columns (display textbox and radio buttons)
		private readonly DisplayNameHelper _displayNameHelper;

		// these are enhanced textboxes containg smart logic to handle barcodes and other features
		private TextBoxBehaviour _qtyTextBoxBehavior;
		private TextBoxBehaviour _priceTextBoxBehavior;
		private TextBoxBehaviour _sumTotalTextBoxBehavior;

		// currently displayed data (via binding)
		private IncomeItem _currentIncomeItem;

		// used only to detect barcodes in the barcode field
		private DateTime _barcodeStartEnter;

		// used to handle "click-in" qty field event
		private bool _focusQtyNormally;

		#endregion

		#region Constructor
		
		/// <summary>
		/// Order matters: the designer controls must exist before the factory wraps them, and the
		/// wrappers must exist before BindEvents subscribes to their events.
		/// </summary>
		public PagePersistentIncomeItem()
		{
			// see Visual Studio help
			this.InitializeComponent();

			// get factory to create enhanced textboxes
			var factory = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveTextBoxBehaviourFactory();

			// create enhanced textboxes
			_qtyTextBoxBehavior = factory.Create(this.QtyTextBox);
			_priceTextBoxBehavior = factory.Create(this.PriceTextbox);
			_sumTotalTextBoxBehavior = factory.Create(this.SumTotalTextbox);

			// initial time (during Open barcode should not be ignored)
			_barcodeStartEnter = TimeProvider.Current.Now;

			// otherwise, on built-in device, textbox get selected object when view are just about to be opened
			_focusQtyNormally = false;

			// hide by default (needs after creation)
			this.Visible = false;

			// all bind events
			this.BindEvents();

			// set images on the buttons
			this.SetImages();
			
			// Need to draw a border for price and set its width
			PriceBorderedPanel.BorderWidth = 2;

			// create a specific displayname helper to handle all column with name (display textbox and radio buttons)
			var itemType = typeof(IncomeItem);
			var textboxType = typeof(TextBox);

			// The helper gets the three name radio buttons, the matching IncomeItem properties
			// found by reflection, and the Text property of the name box it writes into;
			// GetProperty returns null for a name the type lacks.
			_displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
				itemType.GetProperty("AssortmentName"), itemType.GetProperty("AssortmentName2"), itemType.GetProperty("AssortmentName3"), AssortmentNameTextbox, textboxType.GetProperty("Text"));

			// A fourth radio button is added separately and mapped to the veDateBirth property.
			_displayNameHelper.Add4Param(name4Rb, itemType.GetProperty("veDateBirth"));
		}

		#endregion

		#region Events

		// backward to the list
		public event EventHandler<EventArgs> BackEvent;

		// barcode is entered and enter key is pressed
		public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

		// change vat
		public event EventHandler<EventArgs> ChooseVatEvent;

		// user change price
		public event EventHandler<EventArgs> PriceChanged;

		// user change qty
		public event EventHandler<EventArgs> QtyChanged;

		// when replace button is pressed
		public event EventHandler<EventArgs> Replace;

		// when substruct button is pressed
		public event EventHandler<EventArgs> Substruct;

		// user change sum
		public event EventHandler<EventArgs> SumChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Reads and writes the label that shows the item barcode, not the search box being typed
		/// into.
		/// </summary>
		public string Barcode
		{
			get { return BarcodeLabel.Text; }
			set { BarcodeLabel.Text = value; }
		}

		/// <summary>
		/// Each numeric getter reparses its box on every read and gives null when DataConversion
		/// cannot convert the text, so callers must handle null.
		/// </summary>
		public decimal? Multiplier
		{
			get
			{
				decimal result;
				return DataConversion.TryConvert(this.MultiplierTextbox.Text, out result) ? result : (decimal?)null;
			}
		}

		public decimal? Price
		{
			get
			{
				decimal result;
				// Price, Qty and Sum read through their wrappers rather than the raw text boxes.
				return DataConversion.TryConvert(_priceTextBoxBehavior.Text, out result) ? result : (decimal?)null;
			}
		}

		public decimal? Qty
		{
			get
			{
				decimal result;
				return DataConversion.TryConvert(_qtyTextBoxBehavior.Text, out result) ? result : (decimal?)null;
			}
		}

		public decimal? Sum
		{
			get
			{
				decimal result;
				return DataConversion.TryConvert(_sumTotalTextBoxBehavior.Text, out result) ? result : (decimal?)null;
			}
		}

		public decimal? SumQty
		{
			get
			{
				decimal result;
				return DataConversion.TryConvert(this.MultipliedQuantityTextbox.Text, out result) ? result : (decimal?)null;
			}
		}

		/// <summary>
		/// Unlike the other getters, unconvertible VAT text falls back to 0, so a caller cannot
		/// tell an unreadable VAT box from a zero rate.
		/// </summary>
		public decimal Vat
		{
			get
			{
				decimal result;
				return DataConversion.TryConvert(this.VatTextbox.Text, out result) ? result : 0;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called only from SetItem, only for a non-null item and always after UnBindControls, so
		/// each control holds one Text binding; adding a second binding for the same property would
		/// throw.
		/// </summary>
		private void BindControls()
		{
			// create all bindings
			// (this form of Add: on Mono a Binding made with its update mode stays hooked to the box once removed)
			VatTextbox.DataBindings.Add("Text", ItemBindingSource, "VatFact", true, DataSourceUpdateMode.OnPropertyChanged);

			// With update mode Never the label only displays the code and never writes back to the
			// item.
			this.AssortmentExtCodeLabel.DataBindings.Add(
				/* propertyName */ "Text",
				/* dataSource */ ItemBindingSource,
				/* dataMember */ "AssortmentExtCode",
				/* formattingEnabled */ true,
				/* updateMode */ DataSourceUpdateMode.Never);
		}

		/// <summary>
		/// Called once from the constructor. The lambda handlers cannot be detached one by one,
		/// while the wrapper subscriptions use named methods so Dispose can remove them.
		/// </summary>
		private void BindEvents()
		{
			this.BackButton.Click += (s, e) => this.OnBackEvent();

			// Example: the first character leaves the text one character long at 10.00 s and
			// resets the start; Enter at 10.20 s then raises BarcodeEntered carrying 0.20 s and
			// the full text.
			this.BarcodeTextBox.KeyUp += (s, e) =>
				{
					// starts new barcode scanning sequence
					if (string.IsNullOrEmpty(this.BarcodeTextBox.Text) || this.BarcodeTextBox.Text.Length == 1)
					{
						// very important !!
						_barcodeStartEnter = TimeProvider.Current.Now;
					}

					// Handled on KeyUp, so the text already holds every typed character; an empty
					// box on Enter means "go to quantity", not a barcode.
					if (e.KeyCode == Keys.Enter)
					{
						// special: enter with empty barcode field moves focus to qty
						if (string.IsNullOrEmpty(this.BarcodeTextBox.Text))
						{
							this.FocusOnQty();
						}
						else
						{
							// actual processing of barcode
							var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, this.BarcodeTextBox.Text);

							// reset
							_barcodeStartEnter = TimeProvider.Current.Now;

							// publish
							OnBarcodeEntered(args);
						}
					}
				};

			this.SubstructButton.Click += (s, e) => this.OnSubstructEvent();

			this.ReplaceButton.Click += (s, e) => this.OnReplaceEvent();

			this.ChooseVatButton.Click += (s, e) => this.OnChooseVatEvent();

			// Enter in price moves to the sum box when it is editable, otherwise back to the
			// search box for the next barcode.
			this.PriceTextbox.KeyUp += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter)
					{
						if (!this.SumTotalTextbox.ReadOnly)
						{
							this.FocusOnSumm();
						}
						else
						{
							this.FocusOnSearchField();
						}
					}
				};

			// Enter in quantity moves to the first editable box in the order price, sum, search
			// box.
			this.QtyTextBox.KeyUp += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter)
					{
						if (!this.PriceTextbox.ReadOnly)
						{
							this.FocusOnPrice();
						}
						else if (!this.SumTotalTextbox.ReadOnly)
						{
							this.FocusOnSumm();
						}
						else
						{
							this.FocusOnSearchField();
						}
					}
				};

			// On a tap or tab into quantity, SelectAll waits 250 ms on a pool thread and is
			// marshalled back through InvokeIfRequired, so it runs after this handler has
			// returned; FocusOnQty selects directly and skips this.
			this.QtyTextBox.GotFocus += (s, e) =>
				{
					// select all text programmatically
					if (!_focusQtyNormally)
					{
						ThreadPool.QueueUserWorkItem(state =>
						{
							// use some delay
							Thread.Sleep(250);

							// manipulated via UI thread
							this.QtyTextBox.InvokeIfRequired(() => this.QtyTextBox.SelectAll());
						});
					}
				};

			// Sum is the last box in the Enter chain, so Enter here always returns to the search
			// box.
			this.SumTotalTextbox.KeyUp += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter)
					{
						this.FocusOnSearchField();
					}
				};

			// do not collect barcodes from gotfocus
			this.BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;

			// registers direct events
			_priceTextBoxBehavior.TextChanged += this.PriceTextBoxBehaviorTextChanged;
			// All three wrappers share SuspectedBarcode, so a code scanned into quantity, price or
			// sum still raises BarcodeEntered.
			_priceTextBoxBehavior.Barcode += this.SuspectedBarcode;

			_qtyTextBoxBehavior.TextChanged += this.QtyTextBoxBehaviorTextChanged;
			_qtyTextBoxBehavior.Barcode += this.SuspectedBarcode;

			_sumTotalTextBoxBehavior.TextChanged += this.SumTotalTextBoxBehaviorTextChanged;
			_sumTotalTextBoxBehavior.Barcode += this.SuspectedBarcode;
		}

		/// <summary>
		/// Blanks every displayed value but leaves read-only, visibility and colour states as they
		/// are; the wrapped boxes are cleared through their wrappers.
		/// </summary>
		private void ClearControls()
		{
			this.BarcodeTextBox.Text = string.Empty;
			_qtyTextBoxBehavior.Text = string.Empty;
			this.MultiplierTextbox.Text = string.Empty;
			this.MultipliedQuantityTextbox.Text = string.Empty;
			_priceTextBoxBehavior.Text = string.Empty;
			_sumTotalTextBoxBehavior.Text = string.Empty;
			this.VatTextbox.Text = string.Empty;
			this.AssortmentNameTextbox.Text = string.Empty;
			this.AssortmentExtCodeLabel.Text = string.Empty;
			this.BarcodeLabel.Text = string.Empty;
			this.PositionQuantityLabel.Text = string.Empty;
			this.TotalQuantityLabel.Text = string.Empty;
		}

		/// <summary>
		/// Only the search box is cleared; the item fields and barcode label stay.
		/// </summary>
		public void ClearSearchField()
		{
			this.BarcodeTextBox.Text = string.Empty;
		}

		/// <summary>
		/// Same steps as SetItem with null, except the name helper is not told. Bindings go first,
		/// so blanking the VAT box does not push empty text into the old item through its
		/// OnPropertyChanged binding.
		/// </summary>
		public void ClearView()
		{
			this.UnBindControls();

			this.ClearControls();

			_currentIncomeItem = null;

			ItemBindingSource.DataSource = null;
		}

		/// <summary>
		/// The wrappers are unhooked, disposed and nulled whether or not disposing is true; nulling
		/// them makes a second call skip them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			if (_priceTextBoxBehavior != null)
			{
				_priceTextBoxBehavior.TextChanged -= this.PriceTextBoxBehaviorTextChanged;
				_priceTextBoxBehavior.Barcode -= this.SuspectedBarcode;
				_priceTextBoxBehavior.Dispose();
				_priceTextBoxBehavior = null;
			}

			if (_qtyTextBoxBehavior != null)
			{
				_qtyTextBoxBehavior.TextChanged -= this.QtyTextBoxBehaviorTextChanged;
				_qtyTextBoxBehavior.Barcode -= this.SuspectedBarcode;
				_qtyTextBoxBehavior.Dispose();
				_qtyTextBoxBehavior = null;
			}

			if (_sumTotalTextBoxBehavior != null)
			{
				_sumTotalTextBoxBehavior.TextChanged -= this.SumTotalTextBoxBehaviorTextChanged;
				_sumTotalTextBoxBehavior.Barcode -= this.SuspectedBarcode;
				_sumTotalTextBoxBehavior.Dispose();
				_sumTotalTextBoxBehavior = null;
			}

			base.Dispose(disposing);
		}

		public void FocusOnPrice()
		{
			this.PriceTextbox.Focus();
			this.PriceTextbox.SelectAll();
		}

		/// <summary>
		/// The flag is raised only around Focus and SelectAll and reset in finally, so an exception
		/// cannot leave the delayed select-all switched off.
		/// </summary>
		public void FocusOnQty()
		{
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

		public void FocusOnSearchField()
		{
			this.BarcodeTextBox.Focus();
			this.BarcodeTextBox.SelectAll();
		}

		public void FocusOnSubstruction()
		{
			this.SubstructButton.Focus();
		}

		public void FocusOnSumm()
		{
			this.SumTotalTextbox.Focus();
			this.SumTotalTextbox.SelectAll();
		}
		
		/// <summary>
		/// Builds the fixed layout. ItemBindingSource starts with the IncomeItem type as its
		/// DataSource, so bindings can resolve property names before a real item is assigned. The
		/// four name radio buttons share displayNamePanel and so form one exclusive group.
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
			this.PriceTextbox = new System.Windows.Forms.TextBox();
			this.SumTotalTextbox = new System.Windows.Forms.TextBox();
			this.VatTextbox = new System.Windows.Forms.TextBox();
			this.PriceTotalLabel = new System.Windows.Forms.Label();
			this.VatLabel = new System.Windows.Forms.Label();
			this.AssortmentNameTextbox = new System.Windows.Forms.TextBox();
			this.PriceLabel = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.AssortmentExtCodeLabel = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.TotalQuantityLabel = new System.Windows.Forms.Label();
			this.PositionQuantityLabel = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.BarcodeTitleLabel = new System.Windows.Forms.Label();
			this.BarcodeLabel = new System.Windows.Forms.Label();
			this.ExpectedPriceLabel = new System.Windows.Forms.Label();
			this.displayNamePanel = new System.Windows.Forms.Panel();
			this.name4Rb = new System.Windows.Forms.RadioButton();
			this.name3Rb = new System.Windows.Forms.RadioButton();
			this.name2Rb = new System.Windows.Forms.RadioButton();
			this.nameRb = new System.Windows.Forms.RadioButton();
			this.NeedQtyLabel = new System.Windows.Forms.Label();
			this.NeedQtyTitleLabel = new System.Windows.Forms.Label();
			this.PriceBorderedPanel = new ObmeMex.Helpers.BorderedPanel();
			this.ReplaceButton = new ObmeMex.Helpers.ButtonImg();
			this.ChooseVatButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.SubstructButton = new ObmeMex.Helpers.ButtonImg();
			this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.displayNamePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// BarcodeTextBox
			// 
			this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.BarcodeTextBox.Location = new System.Drawing.Point(65, 7);
			this.BarcodeTextBox.Name = "BarcodeTextBox";
			this.BarcodeTextBox.Size = new System.Drawing.Size(173, 29);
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
			this.label2.Location = new System.Drawing.Point(1, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "К-во:";
			// 
			// QtyTextBox
			// 
			this.QtyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.QtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.QtyTextBox.Location = new System.Drawing.Point(46, 38);
			this.QtyTextBox.Name = "QtyTextBox";
			this.QtyTextBox.Size = new System.Drawing.Size(52, 26);
			this.QtyTextBox.TabIndex = 2;
			// 
			// MultiplierTextbox
			// 
			this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.MultiplierTextbox.Location = new System.Drawing.Point(118, 38);
			this.MultiplierTextbox.Name = "MultiplierTextbox";
			this.MultiplierTextbox.ReadOnly = true;
			this.MultiplierTextbox.Size = new System.Drawing.Size(52, 26);
			this.MultiplierTextbox.TabIndex = 6;
			// 
			// MultipliedQuantityTextbox
			// 
			this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(186, 38);
			this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
			this.MultipliedQuantityTextbox.ReadOnly = true;
			this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(52, 26);
			this.MultipliedQuantityTextbox.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(100, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(22, 20);
			this.label3.Text = "*";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(169, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(22, 20);
			this.label4.Text = "=";
			// 
			// PriceTextbox
			// 
			this.PriceTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PriceTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.PriceTextbox.Location = new System.Drawing.Point(8, 88);
			this.PriceTextbox.Name = "PriceTextbox";
			this.PriceTextbox.Size = new System.Drawing.Size(64, 26);
			this.PriceTextbox.TabIndex = 3;
			// 
			// SumTotalTextbox
			// 
			this.SumTotalTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SumTotalTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.SumTotalTextbox.Location = new System.Drawing.Point(81, 88);
			this.SumTotalTextbox.Name = "SumTotalTextbox";
			this.SumTotalTextbox.Size = new System.Drawing.Size(64, 26);
			this.SumTotalTextbox.TabIndex = 4;
			// 
			// VatTextbox
			// 
			this.VatTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.VatTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.VatTextbox.Location = new System.Drawing.Point(157, 88);
			this.VatTextbox.Name = "VatTextbox";
			this.VatTextbox.ReadOnly = true;
			this.VatTextbox.Size = new System.Drawing.Size(48, 26);
			this.VatTextbox.TabIndex = 8;
			// 
			// PriceTotalLabel
			// 
			this.PriceTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PriceTotalLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.PriceTotalLabel.Location = new System.Drawing.Point(82, 65);
			this.PriceTotalLabel.Name = "PriceTotalLabel";
			this.PriceTotalLabel.Size = new System.Drawing.Size(63, 20);
			this.PriceTotalLabel.Text = "Сумма:";
			// 
			// VatLabel
			// 
			this.VatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.VatLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.VatLabel.Location = new System.Drawing.Point(157, 65);
			this.VatLabel.Name = "VatLabel";
			this.VatLabel.Size = new System.Drawing.Size(59, 20);
			this.VatLabel.Text = "НДС:";
			// 
			// AssortmentNameTextbox
			// 
			this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.AssortmentNameTextbox.Location = new System.Drawing.Point(4, 140);
			this.AssortmentNameTextbox.Multiline = true;
			this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
			this.AssortmentNameTextbox.ReadOnly = true;
			this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.AssortmentNameTextbox.Size = new System.Drawing.Size(194, 59);
			this.AssortmentNameTextbox.TabIndex = 5;
			this.AssortmentNameTextbox.TabStop = false;
			// 
			// PriceLabel
			// 
			this.PriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PriceLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.PriceLabel.Location = new System.Drawing.Point(8, 65);
			this.PriceLabel.Name = "PriceLabel";
			this.PriceLabel.Size = new System.Drawing.Size(56, 20);
			this.PriceLabel.Text = "Цена:";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label8.Location = new System.Drawing.Point(76, 117);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(57, 20);
			this.label8.Text = "Код:";
			// 
			// AssortmentExtCodeLabel
			// 
			this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
			this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(124, 117);
			this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
			this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(52, 20);
			this.AssortmentExtCodeLabel.Text = "...";
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label10.Location = new System.Drawing.Point(1, 223);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(57, 20);
			this.label10.Text = "Всего:";
			// 
			// TotalQuantityLabel
			// 
			this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
			this.TotalQuantityLabel.Location = new System.Drawing.Point(49, 223);
			this.TotalQuantityLabel.Name = "TotalQuantityLabel";
			this.TotalQuantityLabel.Size = new System.Drawing.Size(82, 20);
			this.TotalQuantityLabel.Text = "...";
			// 
			// PositionQuantityLabel
			// 
			this.PositionQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PositionQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.PositionQuantityLabel.ForeColor = System.Drawing.Color.Blue;
			this.PositionQuantityLabel.Location = new System.Drawing.Point(49, 203);
			this.PositionQuantityLabel.Name = "PositionQuantityLabel";
			this.PositionQuantityLabel.Size = new System.Drawing.Size(82, 20);
			this.PositionQuantityLabel.Text = "...";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(1, 203);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 20);
			this.label5.Text = "Поз.:";
			// 
			// BarcodeTitleLabel
			// 
			this.BarcodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.BarcodeTitleLabel.Location = new System.Drawing.Point(107, 202);
			this.BarcodeTitleLabel.Name = "BarcodeTitleLabel";
			this.BarcodeTitleLabel.Size = new System.Drawing.Size(57, 20);
			this.BarcodeTitleLabel.Text = "ШК:";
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
			// ExpectedPriceLabel
			// 
			this.ExpectedPriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ExpectedPriceLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.ExpectedPriceLabel.ForeColor = System.Drawing.Color.Blue;
			this.ExpectedPriceLabel.Location = new System.Drawing.Point(8, 117);
			this.ExpectedPriceLabel.Name = "ExpectedPriceLabel";
			this.ExpectedPriceLabel.Size = new System.Drawing.Size(62, 20);
			this.ExpectedPriceLabel.Text = "...";
			this.ExpectedPriceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// displayNamePanel
			// 
			this.displayNamePanel.Controls.Add(this.name4Rb);
			this.displayNamePanel.Controls.Add(this.name3Rb);
			this.displayNamePanel.Controls.Add(this.name2Rb);
			this.displayNamePanel.Controls.Add(this.nameRb);
			this.displayNamePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.displayNamePanel.Location = new System.Drawing.Point(200, 132);
			this.displayNamePanel.Name = "displayNamePanel";
			this.displayNamePanel.Size = new System.Drawing.Size(40, 68);
			// 
			// name4Rb
			// 
			this.name4Rb.Location = new System.Drawing.Point(0, 50);
			this.name4Rb.Name = "name4Rb";
			this.name4Rb.Size = new System.Drawing.Size(46, 20);
			this.name4Rb.TabIndex = 3;
			this.name4Rb.TabStop = false;
			this.name4Rb.Text = "ДП";
			// 
			// name3Rb
			// 
			this.name3Rb.Location = new System.Drawing.Point(0, 33);
			this.name3Rb.Name = "name3Rb";
			this.name3Rb.Size = new System.Drawing.Size(46, 20);
			this.name3Rb.TabIndex = 2;
			this.name3Rb.TabStop = false;
			this.name3Rb.Text = "Ц2";
			// 
			// name2Rb
			// 
			this.name2Rb.Location = new System.Drawing.Point(0, 16);
			this.name2Rb.Name = "name2Rb";
			this.name2Rb.Size = new System.Drawing.Size(46, 20);
			this.name2Rb.TabIndex = 1;
			this.name2Rb.TabStop = false;
			this.name2Rb.Text = "Ц1";
			// 
			// nameRb
			// 
			this.nameRb.Checked = true;
			this.nameRb.Location = new System.Drawing.Point(0, -1);
			this.nameRb.Name = "nameRb";
			this.nameRb.Size = new System.Drawing.Size(46, 20);
			this.nameRb.TabIndex = 0;
			this.nameRb.TabStop = false;
			this.nameRb.Text = "Н";
			// 
			// NeedQtyLabel
			// 
			this.NeedQtyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.NeedQtyLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.NeedQtyLabel.ForeColor = System.Drawing.Color.Blue;
			this.NeedQtyLabel.Location = new System.Drawing.Point(49, 243);
			this.NeedQtyLabel.Name = "NeedQtyLabel";
			this.NeedQtyLabel.Size = new System.Drawing.Size(82, 20);
			this.NeedQtyLabel.Text = "...";
			// 
			// NeedQtyTitleLabel
			// 
			this.NeedQtyTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.NeedQtyTitleLabel.Location = new System.Drawing.Point(1, 243);
			this.NeedQtyTitleLabel.Name = "NeedQtyTitleLabel";
			this.NeedQtyTitleLabel.Size = new System.Drawing.Size(57, 20);
			this.NeedQtyTitleLabel.Text = "План:";
			// 
			// PriceBorderedPanel
			// 
			this.PriceBorderedPanel.BorderColor = System.Drawing.Color.Black;
			this.PriceBorderedPanel.BorderWidth = 2;
			this.PriceBorderedPanel.Location = new System.Drawing.Point(5, 85);
			this.PriceBorderedPanel.Name = "PriceBorderedPanel";
			this.PriceBorderedPanel.Size = new System.Drawing.Size(70, 32);
			// 
			// ReplaceButton
			// 
			this.ReplaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReplaceButton.ButtonTextTop = "Заменить";
			this.ReplaceButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ReplaceButton.Location = new System.Drawing.Point(127, 237);
			this.ReplaceButton.Name = "ReplaceButton";
			this.ReplaceButton.Size = new System.Drawing.Size(110, 27);
			this.ReplaceButton.TabIndex = 30;
			this.ReplaceButton.TextColorClicked = System.Drawing.Color.White;
			this.ReplaceButton.TextColorDefault = System.Drawing.Color.Black;
			this.ReplaceButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// ChooseVatButton
			// 
			this.ChooseVatButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ChooseVatButton.ButtonTextTop = "%";
			this.ChooseVatButton.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.ChooseVatButton.Location = new System.Drawing.Point(210, 88);
			this.ChooseVatButton.Name = "ChooseVatButton";
			this.ChooseVatButton.Size = new System.Drawing.Size(27, 27);
			this.ChooseVatButton.TabIndex = 10;
			this.ChooseVatButton.TextColorClicked = System.Drawing.Color.White;
			this.ChooseVatButton.TextColorDefault = System.Drawing.Color.Black;
			this.ChooseVatButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// BackButton
			// 
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 11;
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
			this.SubstructButton.TabIndex = 1;
			this.SubstructButton.TextColorClicked = System.Drawing.Color.White;
			this.SubstructButton.TextColorDefault = System.Drawing.Color.Black;
			this.SubstructButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// ItemBindingSource
			// 
			this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.IncomeItem);
			// 
			// PagePersistentIncomeItem
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.PriceTextbox);
			this.Controls.Add(this.PriceBorderedPanel);
			this.Controls.Add(this.displayNamePanel);
			this.Controls.Add(this.ExpectedPriceLabel);
			this.Controls.Add(this.ReplaceButton);
			this.Controls.Add(this.BarcodeLabel);
			this.Controls.Add(this.BarcodeTitleLabel);
			this.Controls.Add(this.PositionQuantityLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ChooseVatButton);
			this.Controls.Add(this.TotalQuantityLabel);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.AssortmentExtCodeLabel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.PriceLabel);
			this.Controls.Add(this.AssortmentNameTextbox);
			this.Controls.Add(this.VatLabel);
			this.Controls.Add(this.PriceTotalLabel);
			this.Controls.Add(this.VatTextbox);
			this.Controls.Add(this.SumTotalTextbox);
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
			this.Controls.Add(this.NeedQtyLabel);
			this.Controls.Add(this.NeedQtyTitleLabel);
			this.Name = "PagePersistentIncomeItem";
			this.Size = new System.Drawing.Size(240, 300);
			this.displayNamePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Each raiser copies the delegate to a local before the null check, so a handler removed
		/// between the check and the call cannot cause a NullReferenceException; with no
		/// subscribers nothing happens.
		/// </summary>
		private void OnBackEvent()
		{
			var backEvent = this.BackEvent;
			if (backEvent != null)
			{
				backEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Unlike the other raisers it rejects null args; both callers here pass a new instance.
		/// </summary>
		private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			var barcodeEntered = this.BarcodeEntered;
			if (barcodeEntered != null)
			{
				barcodeEntered(this, e);
			}
		}

		private void OnChooseVatEvent()
		{
			var chooseVatEvent = this.ChooseVatEvent;
			if (chooseVatEvent != null)
			{
				chooseVatEvent(this, EventArgs.Empty);
			}
		}

		private void OnPriceChanged()
		{
			var priceChanged = this.PriceChanged;
			if (priceChanged != null)
			{
				priceChanged(this, EventArgs.Empty);
			}
		}

		private void OnQtyChanged()
		{
			var qtyChanged = this.QtyChanged;
			if (qtyChanged != null)
			{
				qtyChanged(this, EventArgs.Empty);
			}
		}

		private void OnReplaceEvent()
		{
			var replace = this.Replace;
			if (replace != null)
			{
				replace(this, EventArgs.Empty);
			}
		}

		private void OnSubstructEvent()
		{
			var substruct = this.Substruct;
			if (substruct != null)
			{
				substruct(this, EventArgs.Empty);
			}
		}

		private void OnSumChanged()
		{
			var sumChanged = this.SumChanged;
			if (sumChanged != null)
			{
				sumChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The three TextChanged handlers re-raise the change with empty args, so subscribers must
		/// read the matching Price, Qty or Sum property for the value.
		/// </summary>
		private void PriceTextBoxBehaviorTextChanged(object sender, EventArgs e)
		{
			this.OnPriceChanged();
		}

		private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
		{
			this.OnQtyChanged();
		}

		/// <summary>
		/// The explicit IView Show and Hide do the same as the Control members.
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
		/// With the invariant culture, '# ##0.00##' prints two to four decimals with '.' as the
		/// separator and a literal space inside the integer part; a null price prints as empty
		/// text.
		/// </summary>
		public void SetExpectedPrice(decimal? price)
		{
			this.ExpectedPriceLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:# ##0.00##}", price);
		}

		/// <summary>
		/// Bigger, Equals and Smaller only restyle the border around the price box: green border,
		/// no border, red border; the caller decides which one applies.
		/// </summary>
		public void SetExpectedPriceBigger()
		{
			PriceBorderedPanel.HasBorder = true;
			PriceBorderedPanel.BorderColor = System.Drawing.Color.DarkGreen;
		}

		public void SetExpectedPriceEquals()
		{
			PriceBorderedPanel.HasBorder = false;
		}

		public void SetExpectedPriceSmaller()
		{
			PriceBorderedPanel.HasBorder = true;
			PriceBorderedPanel.BorderColor = System.Drawing.Color.Red;
		}

		public void SetFocus()
		{
			this.FocusOnSearchField();
		}

		/// <summary>
		/// Regular size goes to labels and edit boxes; small size goes to the barcode label,
		/// buttons and the first three name radio buttons; titleFontSize is not used. BorderSizeAdj
		/// runs last, after the price box has its new font.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			ControlHelper.SetFont(this.label1, regularFontSize);
			ControlHelper.SetFont(this.label2, regularFontSize);
			ControlHelper.SetFont(this.label3, regularFontSize);
			ControlHelper.SetFont(this.label4, regularFontSize);
			ControlHelper.SetFont(this.label5, regularFontSize);

			ControlHelper.SetFont(this.BarcodeTitleLabel, regularFontSize);
			ControlHelper.SetFont(this.PriceLabel, regularFontSize);
			ControlHelper.SetFont(this.PriceTotalLabel, regularFontSize);
			ControlHelper.SetFont(this.VatLabel, regularFontSize);
			ControlHelper.SetFont(this.label8, regularFontSize);
			ControlHelper.SetFont(this.label10, regularFontSize);

			ControlHelper.SetFont(this.AssortmentExtCodeLabel, regularFontSize);
			ControlHelper.SetFont(this.TotalQuantityLabel, regularFontSize);
			ControlHelper.SetFont(this.PositionQuantityLabel, regularFontSize);

			ControlHelper.SetFont(this.BarcodeTextBox, regularFontSize);
			ControlHelper.SetFont(this.QtyTextBox, regularFontSize);
			ControlHelper.SetFont(this.MultiplierTextbox, regularFontSize);
			ControlHelper.SetFont(this.MultipliedQuantityTextbox, regularFontSize);
			ControlHelper.SetFont(this.PriceTextbox, regularFontSize);
			ControlHelper.SetFont(this.SumTotalTextbox, regularFontSize);
			ControlHelper.SetFont(this.VatTextbox, regularFontSize);
			ControlHelper.SetFont(this.AssortmentNameTextbox, regularFontSize);

			ControlHelper.SetFont(this.ExpectedPriceLabel, regularFontSize);
			ControlHelper.SetFont(this.NeedQtyLabel, regularFontSize);
			ControlHelper.SetFont(this.NeedQtyTitleLabel, regularFontSize);

			ControlHelper.SetFont(this.BarcodeLabel, smallFontSize);

			ControlHelper.SetFont(this.ReplaceButton, smallFontSize);
			ControlHelper.SetFont(this.ChooseVatButton, smallFontSize);
			ControlHelper.SetFont(this.BackButton, smallFontSize);
			ControlHelper.SetFont(this.SubstructButton, smallFontSize);

			ControlHelper.SetFont(this.nameRb, smallFontSize);
			ControlHelper.SetFont(this.name2Rb, smallFontSize);
			ControlHelper.SetFont(this.name3Rb, smallFontSize);

			PaintHelper.BorderSizeAdj(this.PriceTextbox, this.PriceBorderedPanel);
		}

		/// <summary>
		/// Runs once from the constructor.
		/// </summary>
		private void SetImages()
		{
			this.ReplaceButton.SetBigImages();
			this.ChooseVatButton.SetBigImages();
			this.BackButton.SetBigImages();
			this.SubstructButton.SetBigImages();
		}

		/// <summary>
		/// Old bindings are dropped before the controls are blanked. The new item then becomes the
		/// binding source, and bindings are recreated only for a non-null item. The name helper is
		/// updated last, and also for null.
		/// </summary>
		public void SetItem(IncomeItem incomeItem)
		{
			this.UnBindControls();

			this.ClearControls();

			_currentIncomeItem = incomeItem;

			ItemBindingSource.DataSource = _currentIncomeItem;

			if (_currentIncomeItem != null)
			{
				this.BindControls();
			}

			// always do it out of normal control binding routine!
			_displayNameHelper.SetItem(incomeItem);
		}

		/// <summary>
		/// '{0}' with the invariant culture prints the decimal as stored: 2.50m gives "2.50" and
		/// null gives empty text.
		/// </summary>
		public void SetMultiplier(decimal? multiplier)
		{
			this.MultiplierTextbox.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", multiplier);
		}

		public void SetPositionQty(decimal? qty)
		{
			this.PositionQuantityLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", qty);
		}

		/// <summary>
		/// Hides both the value label and its caption label5.
		/// </summary>
		public void SetPositionQtyInvisible()
		{
			this.PositionQuantityLabel.Visible = false;
			this.label5.Visible = false;
		}

		public void SetPositionQtyVisible()
		{
			this.PositionQuantityLabel.Visible = true;
			this.label5.Visible = true;
		}

		public void SetPrice(decimal? price)
		{
			_priceTextBoxBehavior.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", price);
		}

		/// <summary>
		/// Locks price and sum and disables the VAT button. SetPriceEnabled unlocks price and sum
		/// but keeps the VAT box read-only, so the user changes VAT through the button rather than
		/// by typing.
		/// </summary>
		public void SetPriceDisabled()
		{
			this.PriceTextbox.ReadOnly = true;
			this.SumTotalTextbox.ReadOnly = true;
			this.VatTextbox.ReadOnly = true;
			this.ChooseVatButton.Enabled = false;
		}

		public void SetPriceEnabled()
		{
			this.PriceTextbox.ReadOnly = false;
			this.SumTotalTextbox.ReadOnly = false;
			this.VatTextbox.ReadOnly = true;
			this.ChooseVatButton.Enabled = true;
		}

		/// <summary>
		/// Hides price, sum and VAT with their captions; the expected-price label and the border
		/// panel stay visible.
		/// </summary>
		public void SetPriceInvisible()
		{
			this.PriceLabel.Visible = false;
			this.PriceTotalLabel.Visible = false;
			this.VatLabel.Visible = false;
			this.PriceTextbox.Visible = false;
			this.SumTotalTextbox.Visible = false;
			this.VatTextbox.Visible = false;
			this.ChooseVatButton.Visible = false;
		}

		public void SetPriceVisible()
		{
			this.PriceLabel.Visible = true;
			this.PriceTotalLabel.Visible = true;
			this.VatLabel.Visible = true;
			this.PriceTextbox.Visible = true;
			this.SumTotalTextbox.Visible = true;
			this.VatTextbox.Visible = true;
			this.ChooseVatButton.Visible = true;
		}

		public void SetQty(decimal? qty)
		{
			_qtyTextBoxBehavior.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", qty);
		}

		/// <summary>
		/// Same format as SetExpectedPrice, applied to the plan quantity label.
		/// </summary>
		public void SetQtyNeed(decimal? price)
		{
			this.NeedQtyLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:# ##0.00##}", price);
		}

		public void SetQtyWarningOff()
		{
			this.QtyTextBox.BackColor = Color.White;
			this.QtyTextBox.ForeColor = Color.Black;
		}

		/// <summary>
		/// Inverted colours mark the quantity box; SetQtyWarningOff restores black text on white.
		/// </summary>
		public void SetQtyWarningOn()
		{
			this.QtyTextBox.BackColor = Color.Black;
			this.QtyTextBox.ForeColor = Color.White;
		}

		public void SetSize(int width, int height)
		{
			base.Width = width;
			base.Height = height;
		}

		/// <summary>
		/// Touches only the sum box, unlike SetPriceDisabled; it also changes where Enter in price
		/// and quantity leads.
		/// </summary>
		public void SetSumDisabled()
		{
			this.SumTotalTextbox.ReadOnly = true;
		}

		public void SetSumEnabled()
		{
			this.SumTotalTextbox.ReadOnly = false;
		}

		public void SetSumm(decimal? sum)
		{
			_sumTotalTextBoxBehavior.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", sum);
		}

		public void SetSummQty(decimal? qty)
		{
			this.MultipliedQuantityTextbox.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", qty);
		}

		public void SetTotalQty(decimal? qty)
		{
			this.TotalQuantityLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", qty);
		}

		/// <summary>
		/// Background colours flag how the total compares; Equals reuses the search box background
		/// as the neutral colour.
		/// </summary>
		public void SetTotalQtyBigger()
		{
			this.TotalQuantityLabel.BackColor = Color.GreenYellow;
		}

		public void SetTotalQtyEquals()
		{
			this.TotalQuantityLabel.BackColor = this.BarcodeTextBox.BackColor;
		}

		public void SetTotalQtySmaller()
		{
			this.TotalQuantityLabel.BackColor = Color.OrangeRed;
		}

		public void SetVat(decimal vat)
		{
			this.VatTextbox.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", vat);
		}

		private void SumTotalTextBoxBehaviorTextChanged(object sender, EventArgs e)
		{
			this.OnSumChanged();
		}

		/// <summary>
		/// A barcode spotted by a wrapper is reported with zero elapsed time, unlike codes from the
		/// search box, which carry the measured span.
		/// </summary>
		private void SuspectedBarcode(object sender, BarcodeEventArgs e)
		{
			// a barcode was detected in one of the enhanced textboxes
			this.OnBarcodeEntered(new BarcodeEnteredEventArgs(TimeSpan.FromSeconds(0), e.Barcode));
		}

		/// <summary>
		/// Removes every binding on the two bound controls; with none present there is simply
		/// nothing to remove.
		/// </summary>
		private void UnBindControls()
		{
			this.VatTextbox.DataBindings.Clear();
			this.AssortmentExtCodeLabel.DataBindings.Clear();
		}

		#endregion

		#region Explicit interface implementation

		/// <summary>
		/// Control.Invoke runs the delegate on the UI thread and waits for it, so these let other
		/// threads reach the control through IView.
		/// </summary>
		object IView.Invoke(Delegate method)
		{
			return base.Invoke(method);
		}

		object IView.Invoke(Delegate method, object[] args)
		{
			return base.Invoke(method, args);
		}

		#region Auto-generated fields, properties and methods

		/// <summary>
		/// Designer-created controls; components owns ItemBindingSource and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		private Helpers.ButtonImg BackButton;
		private Helpers.ButtonImg SubstructButton;
		private TextBox BarcodeTextBox;
		private Label label1;
		private Label label2;
		private TextBox QtyTextBox;
		private TextBox MultiplierTextbox;
		private TextBox MultipliedQuantityTextbox;
		private Label label3;
		private Label label4;
		private TextBox PriceTextbox;
		private TextBox SumTotalTextbox;
		private TextBox VatTextbox;
		private Label PriceTotalLabel;
		private Label VatLabel;
		private TextBox AssortmentNameTextbox;
		private Label PriceLabel;
		private Label label8;
		private Label AssortmentExtCodeLabel;
		private Label label10;
		private Label TotalQuantityLabel;
		private Helpers.ButtonImg ChooseVatButton;
		private BindingSource ItemBindingSource;
		private Label PositionQuantityLabel;
		private Label label5;
		private Label BarcodeTitleLabel;
		private Label BarcodeLabel;
		private Helpers.ButtonImg ReplaceButton;
		private Label ExpectedPriceLabel;
		private System.Windows.Forms.Panel displayNamePanel;
		private System.Windows.Forms.RadioButton name4Rb;
		private System.Windows.Forms.RadioButton name3Rb;
		private System.Windows.Forms.RadioButton name2Rb;
		private System.Windows.Forms.RadioButton nameRb;
		private System.Windows.Forms.Label NeedQtyLabel;
		private System.Windows.Forms.Label NeedQtyTitleLabel;
		private BorderedPanel PriceBorderedPanel;

		#endregion

		#endregion
	}
}
