/*
 * A WinForms user control for a single inventory item. It shows the item's code, price, expected
 * and found quantities and name, takes barcode and quantity input, and reports each user action to
 * its presenter through events. The presenter drives it through IPagePersistentInventoryItemView:
 * SetItem swaps the bound InventoryItem, and the other Set methods write quantities, the
 * multiplier, visibility and the +1/+0 emphasis. A barcode can arrive in two ways: from
 * BarcodeTextBox when Return is pressed, carrying the time spent typing it, or from the quantity
 * box's behaviour object, carrying a zero duration. Return moves focus between the barcode box and
 * the quantity box, and _focusQtyNormally tells the quantity box's focus handler which path
 * brought focus there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
using Action = System.Action;

namespace ObmeMex.Views.Resolution240x320.Inventories {
    public sealed class PagePersistentInventoryItem : UserControl, IPagePersistentInventoryItemView {
        /// <summary>
        /// Built with the three radio buttons, the three assortment name properties of
        /// InventoryItem and the Text property of GoodsNameLongLabel. SetItem passes every new
        /// item, including null, to it.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;
        /// <summary>
        /// Wraps QtyTextBox. Quantity text is read and written through this object rather than
        /// through QtyTextBox.Text, and its TextChanged and Barcode events feed QtyChanged and
        /// BarcodeEntered.
        /// </summary>
        private readonly TextBoxBehaviour _qtyTextBoxBehavior;
        /// <summary>
        /// The item currently bound, or null when nothing is shown. Before it is replaced, its
        /// PropertyChanged subscription must be removed, which UnBindControls does.
        /// </summary>
        private InventoryItem _currentInventoryItem;
        /// <summary>
        /// The moment barcode typing began. It is reset when the barcode box gains focus, when its
        /// text is empty or one character long, and after each submitted barcode.
        /// </summary>
        private DateTime _barcodeStartEnter;
        /// <summary>
        /// True only while FocusOnQty runs, so the QtyTextBox GotFocus handler can tell a
        /// programmatic focus from any other.
        /// </summary>
        private bool _focusQtyNormally;

        private IContainer components;
        private ButtonImg SubstructButton;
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
        private Label Title7Label;
        private Label Title8Label;
        private BindingSource ItemBindingSource;
        private Label BarcodeTitleLabel;
        private Label BarcodeLabel;
        private ButtonImg ReplaceButton;
        private ButtonImg InputModeButton;
        private ButtonImg PlusOneButton;
        private ButtonImg PlusZeroButton;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;

        public PagePersistentInventoryItem() {
            InitializeComponent();
            var uiLogicContainer = ContainerKernel.GetContainer<IUiLogicContainer>();
            // Must run after InitializeComponent, which creates QtyTextBox, and before BindEvents,
            // which subscribes to this object's events.
            _qtyTextBoxBehavior = uiLogicContainer.ResolveTextBoxBehaviourFactory().Create(QtyTextBox);

            _barcodeStartEnter = TimeProvider.Current.Now;
            _focusQtyNormally = false;
            // The control starts hidden; IView.Show makes it visible.
            Visible = false;
            BindEvents();
            SetImages();
            var itemType = typeof(InventoryItem);
            var labelType = typeof(Label);
            // The properties are looked up by name through reflection. GetProperty returns null if
            // InventoryItem or Label has no property with that name.
            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                itemType.GetProperty("AssortmentName"),
                itemType.GetProperty("AssortmentName2"),
                itemType.GetProperty("AssortmentName3"), 
                GoodsNameLongLabel,
                labelType.GetProperty("Text"));            
        }

        public string Barcode {
            get {
                return BarcodeLabel.Text;
            }
            set {
                BarcodeLabel.Text = value;
            }
        }

        public decimal? Multiplier {
            get {
                decimal val;
                // Null when the text does not convert, for example while the box is empty after
                // ClearControls.
                return DataConversion.TryConvert(MultiplierTextBox.Text,out val) ? (decimal?)val : null;

            }
        }

        public decimal? Qty {
            get {
                decimal val;
                // Reads through the behaviour object, so it sees the same text that SetQty and
                // ClearControls write.
                return DataConversion.TryConvert(_qtyTextBoxBehavior.Text,out val) ? (decimal?)val : null;
            }
        }

        private void BindControls()
        {
            // Removed again in UnBindControls, so alternating SetItem calls leave at most one
            // subscription on the current item.
            _currentInventoryItem.PropertyChanged += OnItemPropertyChanged;
            // All four bindings are one-way and formatted, because the labels only display item
            // values and never write back.
            CodeLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentExtCode", true,
                DataSourceUpdateMode.Never));
            PriceLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "Price", true,
                DataSourceUpdateMode.Never));
            ExpectQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "QtyNeed", true,
                DataSourceUpdateMode.Never));
            CurrentQtyLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "QtyFact", true,
                DataSourceUpdateMode.Never));
        }
        
        private void BindEvents() {
            BackButton.Click += (s, e) => OnBackEvent();
            
            BarcodeTextBox.KeyUp += (s, e) => 
                {
                    // This runs on KeyUp, after the key has changed the text, so the first typed
                    // character restarts the clock. For example, if the first character arrives at
                    // 0.0 s and Return at 0.3 s, the event carries a 0.3 s duration.
                    if (string.IsNullOrEmpty(BarcodeTextBox.Text) || (BarcodeTextBox.Text.Length == 1))
                    {
                        _barcodeStartEnter = TimeProvider.Current.Now;
                    }

                    if (e.KeyCode == Keys.Return)
                    {
                        // Return in an empty barcode box moves to quantity entry instead of
                        // raising BarcodeEntered.
                        if (string.IsNullOrEmpty(BarcodeTextBox.Text))
                        {
                            FocusOnQty();
                        }
                        else
                        {
                            var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);

                            // The clock restarts before the event is raised, so the next barcode
                            // is timed from this point. The text is left in the box;
                            // ClearSearchField empties it.
                            _barcodeStartEnter = TimeProvider.Current.Now;
                            OnBarcodeEntered(args);
                        }
                    }
                };

            SubstructButton.Click += (s, e) => OnSubstruct();
            ReplaceButton.Click += (s, e) => OnReplace();   
            QtyTextBox.KeyUp += (s,e) => 
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        FocusOnSearchField();
                    }
                };

            QtyTextBox.GotFocus += (s, e) => 
                {
                    // Focus that did not come through FocusOnQty has its select-all done 250 ms
                    // later. The delay runs on a pool thread, and InvokeIfRequired moves the
                    // SelectAll call back onto the control's thread. FocusOnQty does its own
                    // selection at once.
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

            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;

            _qtyTextBoxBehavior.TextChanged += QtyTextBoxBehaviorTextChanged;
            _qtyTextBoxBehavior.Barcode += SuspectedBarcode;

            InputModeButton.Click += (s, e) => OnInputModeChanged();
            PlusOneButton.Click += (s, e) => OnPlusOneMode();
            PlusZeroButton.Click += (s, e) => OnPlusZeroMode();
        }

        private void ClearControls()
        {
            CodeLabel.Text = string.Empty;
            CurrentQtyLabel.Text = string.Empty;
            ExpectQtyLabel.Text = string.Empty;
            GoodsNameLongLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
            BarcodeTextBox.Text = string.Empty;
            _qtyTextBoxBehavior.Text = string.Empty;
            MultiplierTextBox.Text = string.Empty;
            SummQtyTextBox.Text = string.Empty;
            BarcodeLabel.Text = string.Empty;
        }

        public void ClearSearchField()
        {
            BarcodeTextBox.Text = string.Empty; 
        }

        public void ClearView()
        {
            // The control unbinds before dropping the reference, so the old item no longer holds
            // this control's handler.
            UnBindControls();
            ClearControls();
            _currentInventoryItem = null;
            ItemBindingSource.DataSource = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes ItemBindingSource, which InitializeComponent
            // registered with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        public void FocusOnQty() {
            try {
                // The flag is cleared in finally, so an exception in Focus cannot leave it stuck
                // at true. Only a GotFocus raised during Focus() sees the flag as true.
                _focusQtyNormally = true;                
                QtyTextBox.Focus();
                QtyTextBox.SelectAll();
            } finally {
                _focusQtyNormally = false;
            }
        }

        public void FocusOnSearchField() {
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }
   
        public event EventHandler<EventArgs> BackEvent;
    
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        public event EventHandler<EventArgs> InputModeChanged;

        private void OnBackEvent() 
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot make the call hit null. The other On methods follow the same
            // pattern.
            var handler = BackEvent;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e) 
        {
            if (e == null) {
                // Both callers always build new arguments, so this guards only against future
                // callers.
                throw new ArgumentNullException("e");
            }

            var handler = BarcodeEntered;

            if (null != handler)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgs> PlusOneMode;
        public event EventHandler<EventArgs> PlusZeroMode;

        private void OnInputModeChanged() {
            var handler = InputModeChanged;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnPlusOneMode()
        {
            var handler = PlusOneMode;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnPlusZeroMode()
        {
            var handler = PlusZeroMode;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> QtyChanged;

        private void OnQtyChanged()
        {
            var handler = QtyChanged;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> Replace;

        private void OnReplace()
        {
            var handler = Replace;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> Substruct;

        private void OnSubstruct() {
            var handler = Substruct;

            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
        {
            // Any change to the quantity text, whether typed or set through SetQty or
            // ClearControls, is forwarded as QtyChanged.
            OnQtyChanged();
        }

        void IView.Hide() {
            base.Hide();
        }

        object IView.Invoke(Delegate @delegate) {
            // Lets the presenter marshal calls onto the control's UI thread through the IView
            // interface.
            return base.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray) {
            return base.Invoke(@delegate, objArray);
        }

        void IView.Show() {
            base.Show();
        }

        public void SetFocus() {
            FocusOnSearchField();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize) {
            // Titles, values, input boxes and the mode button use the regular size. The barcode
            // label, the action buttons and the name radio buttons use the small size.
            Title1Label.SetFont(regularFontSize);
            Title2Label.SetFont(regularFontSize); Title3Label.SetFont(regularFontSize);
            Title4Label.SetFont(regularFontSize); Title5Label.SetFont(regularFontSize);
            Title6Label.SetFont(regularFontSize); Title7Label.SetFont(regularFontSize);
            Title8Label.SetFont(regularFontSize); 
            BarcodeTitleLabel.SetFont(regularFontSize);
            BarcodeTextBox.SetFont(regularFontSize); CodeLabel.SetFont(regularFontSize);
            PriceLabel.SetFont(regularFontSize); ExpectQtyLabel.SetFont(regularFontSize);
            CurrentQtyLabel.SetFont(regularFontSize); GoodsNameLongLabel.SetFont(regularFontSize);
            QtyTextBox.SetFont(regularFontSize); MultiplierTextBox.SetFont(regularFontSize);
            SummQtyTextBox.SetFont(regularFontSize);
            
            InputModeButton.SetFont(regularFontSize);
            BarcodeLabel.SetFont(smallFontSize); BackButton.SetFont(smallFontSize);
            SubstructButton.SetFont(smallFontSize); ReplaceButton.SetFont(smallFontSize);
            PlusZeroButton.SetFont(smallFontSize); PlusOneButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);  name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize); 
        }

        private void SetImages() {
            SubstructButton.SetBigImages();
            BackButton.SetBigImages();
            ReplaceButton.SetBigImages();
        }

        public void SetInputModeText(string text)
        {
            InputModeButton.ButtonTextBottom = text;
            // The button is redrawn explicitly so the new bottom text appears at once.
            InputModeButton.Refresh();
        }

        public void SetInputNotVisible() {
            // Hides the whole quantity row (quantity × multiplier = sum) together with the four
            // action buttons that act on it. The price, name and Back button stay visible.
            Title6Label.Visible = false; QtyTextBox.Visible = false;
            Title7Label.Visible = false; MultiplierTextBox.Visible = false;
            Title8Label.Visible = false; SummQtyTextBox.Visible = false;
            ReplaceButton.Visible = false; SubstructButton.Visible = false;
            PlusZeroButton.Visible = false;  PlusOneButton.Visible = false;
        }

        public void SetInputVisible() {
            Title6Label.Visible = true; QtyTextBox.Visible = true;
            Title7Label.Visible = true; MultiplierTextBox.Visible = true;
            Title8Label.Visible = true; SummQtyTextBox.Visible = true;
            ReplaceButton.Visible = true;  SubstructButton.Visible = true;
            PlusZeroButton.Visible = true;  PlusOneButton.Visible = true;
        }

        public void SetItem(InventoryItem inventoryItem) {
            // The order matters. The old item is unbound before the reference is replaced, the
            // controls are cleared, and bindings are added only for a non-null item. With null,
            // the view stays blank and unbound.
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

        public void SetMultiplier(decimal multiplier) {
            // Uses the invariant culture, so 1.5 is always written as "1.5", whatever the device
            // locale is.
            MultiplierTextBox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        public void SetPlusOne() {
            // Bold marks the active mode; the other button returns to regular. SetPlusZero does
            // the reverse.
            PlusZeroButton.Font = new Font(PlusOneButton.Font.Name, PlusZeroButton.Font.Size, FontStyle.Regular);
            PlusZeroButton.Refresh();
            PlusOneButton.Font = new Font(PlusOneButton.Font.Name, PlusOneButton.Font.Size, FontStyle.Bold);
            PlusOneButton.Refresh();
        }

        public void SetPlusZero() {
            PlusZeroButton.Font = new Font(PlusOneButton.Font.Name, PlusZeroButton.Font.Size, FontStyle.Bold);
            PlusZeroButton.Refresh();
            PlusOneButton.Font = new Font(PlusOneButton.Font.Name, PlusOneButton.Font.Size, FontStyle.Regular);
            PlusOneButton.Refresh();
        }

        public void SetPriceNotVisible() { 
            Title3Label.Visible = false; PriceLabel.Visible = false;
        }

        public void SetPriceVisible() {
            Title3Label.Visible = true; PriceLabel.Visible = true;
        }

        public void SetQty(decimal qty) {
           // Written through the behaviour object, so this raises QtyChanged through the
           // TextChanged handler just as typing does.
           _qtyTextBoxBehavior.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetSize(int width, int height) {
            Width = width;
            Height = height;
        }

        public void SetSummQty(decimal qty) {
            SummQtyTextBox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        private void SuspectedBarcode(object sender, BarcodeEventArgs e) 
        {
            // A barcode detected inside the quantity box has no measured typing time, so the
            // duration is zero.
            OnBarcodeEntered(new BarcodeEnteredEventArgs(TimeSpan.FromSeconds(0), e.Barcode));
        }
        
        // Mono's bindings don't follow INotifyPropertyChanged: the found quantity is re-read when the item changes.
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passing false means only the values changed, not the item's property schema, so
            // every bound label re-reads its value.
            ItemBindingSource.ResetBindings(false);
        }

        private void UnBindControls()
        {
            // The null check covers the first SetItem call and calls made after ClearView, when no
            // item is bound.
            if (_currentInventoryItem != null) _currentInventoryItem.PropertyChanged -= OnItemPropertyChanged;
            CodeLabel.DataBindings.Clear();
            PriceLabel.DataBindings.Clear();
            ExpectQtyLabel.DataBindings.Clear();
            CurrentQtyLabel.DataBindings.Clear();
        }

        /// <summary>
        /// Builds the fixed 240×300 layout. The binding source starts typed as InventoryItem, so
        /// its bindings have a schema before any item is set. The sample label texts are replaced
        /// by ClearControls or by the bindings. The barcode box has TabIndex 0 and the quantity box
        /// 1, while the multiplier and sum boxes are read-only and skipped by Tab.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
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
            Title7Label = new Label();
            Title8Label = new Label();
            BarcodeTitleLabel = new Label();
            BarcodeLabel = new Label();
            ReplaceButton = new ButtonImg();
            BackButton = new ButtonImg();
            SubstructButton = new ButtonImg();
            InputModeButton = new ButtonImg();
            PlusOneButton = new ButtonImg();
            PlusZeroButton = new ButtonImg();
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            ((ISupportInitialize)ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            SuspendLayout();

            // Title1Label
            Title1Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Title1Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title1Label.Location = new Point(3, 4);
            Title1Label.Name = "Title1Label";
            Title1Label.Size = new Size(69, 20);
            Title1Label.Text = "ШК/ЛК:";

            // BarcodeTextBox
            BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(80, 3);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(157, 26);
            BarcodeTextBox.TabIndex = 0;

            // Title2Label
            Title2Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title2Label.Location = new Point(8, 52);
            Title2Label.Name = "Title2Label";
            Title2Label.Size = new Size(87, 20);
            Title2Label.Text = "Код:";
            Title2Label.TextAlign = ContentAlignment.TopRight;

            // Title3Label
            Title3Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title3Label.Location = new Point(8, 72);
            Title3Label.Name = "Title3Label";
            Title3Label.Size = new Size(87, 20);
            Title3Label.Text = "Цена:";
            Title3Label.TextAlign = ContentAlignment.TopRight;

            // Title4Label
            Title4Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title4Label.Location = new Point(8, 92);
            Title4Label.Name = "Title4Label";
            Title4Label.Size = new Size(87, 20);
            Title4Label.Text = "Надо:";
            Title4Label.TextAlign = ContentAlignment.TopRight;

            // Title5Label
            Title5Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title5Label.Location = new Point(8, 112);
            Title5Label.Name = "Title5Label";
            Title5Label.Size = new Size(87, 20);
            Title5Label.Text = "Найдено:";
            Title5Label.TextAlign = ContentAlignment.TopRight;

            // GoodsNameLongLabel
            GoodsNameLongLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GoodsNameLongLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            GoodsNameLongLabel.ForeColor = Color.Blue;
            GoodsNameLongLabel.Location = new Point(3, 130);
            GoodsNameLongLabel.Name = "GoodsNameLongLabel";
            GoodsNameLongLabel.Size = new Size(199, 60);
            GoodsNameLongLabel.Text = "Полное наименование товара на несколько строк контрола чтобы точно влезло";

            // CurrentQtyLabel
            CurrentQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CurrentQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            CurrentQtyLabel.ForeColor = Color.Blue;
            CurrentQtyLabel.Location = new Point(101, 112);
            CurrentQtyLabel.Name = "CurrentQtyLabel";
            CurrentQtyLabel.Size = new Size(136, 20);
            CurrentQtyLabel.Text = "4";

            // ExpectQtyLabel
            ExpectQtyLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ExpectQtyLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            ExpectQtyLabel.ForeColor = Color.Blue;
            ExpectQtyLabel.Location = new Point(101, 92);
            ExpectQtyLabel.Name = "ExpectQtyLabel";
            ExpectQtyLabel.Size = new Size(136, 20);
            ExpectQtyLabel.Text = "8";

            // PriceLabel
            PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            PriceLabel.ForeColor = Color.Blue;
            PriceLabel.Location = new Point(101, 72);
            PriceLabel.Name = "PriceLabel";
            PriceLabel.Size = new Size(136, 20);
            PriceLabel.Text = "22.33";

            // CodeLabel
            CodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            CodeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            CodeLabel.ForeColor = Color.Blue;
            CodeLabel.Location = new Point(101, 52);
            CodeLabel.Name = "CodeLabel";
            CodeLabel.Size = new Size(136, 20);
            CodeLabel.Text = "12345";

            // ItemBindingSource
            ItemBindingSource.DataSource = typeof(InventoryItem);

            // Title6Label
            Title6Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title6Label.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            Title6Label.Location = new Point(64, 184);
            Title6Label.Name = "Title6Label";
            Title6Label.Size = new Size(167, 20);
            Title6Label.Text = "Введите количество:";

            // QtyTextBox
            QtyTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            QtyTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QtyTextBox.Location = new Point(66, 207);
            QtyTextBox.Name = "QtyTextBox";
            QtyTextBox.Size = new Size(44, 26);
            QtyTextBox.TabIndex = 1;

            // MultiplierTextBox
            MultiplierTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            MultiplierTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultiplierTextBox.Location = new Point(130, 207);
            MultiplierTextBox.Name = "MultiplierTextBox";
            MultiplierTextBox.ReadOnly = true;
            MultiplierTextBox.Size = new Size(44, 26);
            MultiplierTextBox.TabIndex = 2;
            MultiplierTextBox.TabStop = false;

            // SummQtyTextBox
            SummQtyTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SummQtyTextBox.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            SummQtyTextBox.Location = new Point(193, 207);
            SummQtyTextBox.Name = "SummQtyTextBox";
            SummQtyTextBox.ReadOnly = true;
            SummQtyTextBox.Size = new Size(44, 26);
            SummQtyTextBox.TabIndex = 3;
            SummQtyTextBox.TabStop = false;

            // Title7Label
            Title7Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title7Label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            Title7Label.Location = new Point(112, 213);
            Title7Label.Name = "Title7Label";
            Title7Label.Size = new Size(22, 20);
            Title7Label.Text = "*";

            // Title8Label
            Title8Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Title8Label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            Title8Label.Location = new Point(175, 209);
            Title8Label.Name = "Title8Label";
            Title8Label.Size = new Size(22, 20);
            Title8Label.Text = "=";

            // BarcodeTitleLabel
            BarcodeTitleLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            BarcodeTitleLabel.Location = new Point(8, 32);
            BarcodeTitleLabel.Name = "BarcodeTitleLabel";
            BarcodeTitleLabel.Size = new Size(87, 20);
            BarcodeTitleLabel.Text = "ШК:";
            BarcodeTitleLabel.TextAlign = ContentAlignment.TopRight;

            // BarcodeLabel
            BarcodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeLabel.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            BarcodeLabel.ForeColor = Color.Blue;
            BarcodeLabel.Location = new Point(101, 32);
            BarcodeLabel.Name = "BarcodeLabel";
            BarcodeLabel.Size = new Size(136, 20);
            BarcodeLabel.Text = "0123456789012";

            // ReplaceButton
            ReplaceButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ReplaceButton.ButtonTextTop = "Заменить";
            ReplaceButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            ReplaceButton.Location = new Point(127, 237);
            ReplaceButton.Name = "ReplaceButton";
            ReplaceButton.Size = new Size(110, 26);
            ReplaceButton.TabIndex = 15;
            ReplaceButton.TextColorDefault = Color.Empty;

            // BackButton
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 26);
            BackButton.TabIndex = 6;
            BackButton.TextColorDefault = Color.Empty;

            // SubstructButton
            SubstructButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SubstructButton.ButtonTextTop = "Вычесть";
            SubstructButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            SubstructButton.Location = new Point(127, 270);
            SubstructButton.Name = "SubstructButton";
            SubstructButton.Size = new Size(110, 26);
            SubstructButton.TabIndex = 5;
            SubstructButton.TextColorDefault = Color.Empty;

            // InputModeButton
            InputModeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            InputModeButton.ButtonTextBottom = "ввод";
            InputModeButton.ButtonTextTop = "Режим:";
            InputModeButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            InputModeButton.Location = new Point(3, 191);
            InputModeButton.Name = "InputModeButton";
            InputModeButton.Size = new Size(59, 49);
            InputModeButton.TabIndex = 31;
            InputModeButton.TextColorDefault = Color.Empty;

            // PlusOneButton
            PlusOneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PlusOneButton.ButtonTextBottom = "";
            PlusOneButton.ButtonTextTop = "+1";
            PlusOneButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            PlusOneButton.Location = new Point(54, 241);
            PlusOneButton.Name = "PlusOneButton";
            PlusOneButton.Size = new Size(45, 22);
            PlusOneButton.TabIndex = 48;
            PlusOneButton.TabStop = false;
            PlusOneButton.TextColorDefault = Color.Empty;

            // PlusZeroButton
            PlusZeroButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PlusZeroButton.ButtonTextBottom = "";
            PlusZeroButton.ButtonTextTop = "+0";
            PlusZeroButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            PlusZeroButton.Location = new Point(3, 241);
            PlusZeroButton.Name = "PlusZeroButton";
            PlusZeroButton.Size = new Size(45, 22);
            PlusZeroButton.TabIndex = 47;
            PlusZeroButton.TabStop = false;
            PlusZeroButton.TextColorDefault = Color.Empty;

            // displayNamePanel
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Location = new Point(202, 123);
            displayNamePanel.Name = "displayNamePanel";
            displayNamePanel.Size = new Size(40, 65);

            // name3Rb
            name3Rb.Location = new Point(0, 42);
            name3Rb.Name = "name3Rb";
            name3Rb.Size = new Size(46, 20);
            name3Rb.TabIndex = 2;
            name3Rb.TabStop = false;
            name3Rb.Text = "А";

            // name2Rb
            name2Rb.Location = new Point(0, 21);
            name2Rb.Name = "name2Rb";
            name2Rb.Size = new Size(46, 20);
            name2Rb.TabIndex = 1;
            name2Rb.TabStop = false;
            name2Rb.Text = "Ц";

            // nameRb
            nameRb.Checked = true;
            nameRb.Location = new Point(0, 0);
            nameRb.Name = "nameRb";
            nameRb.Size = new Size(46, 20);
            nameRb.TabIndex = 0;
            nameRb.TabStop = false;
            nameRb.Text = "Н";

            // PagePersistentInventoryItem
            BackColor = SystemColors.Window;
            Controls.Add(displayNamePanel);
            Controls.Add(PlusOneButton);
            Controls.Add(PlusZeroButton);
            Controls.Add(InputModeButton);
            Controls.Add(ReplaceButton);
            Controls.Add(BarcodeLabel);
            Controls.Add(BarcodeTitleLabel);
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
            Controls.Add(BackButton);
            Controls.Add(SubstructButton);
            Name = "PagePersistentInventoryItem";
            Size = new Size(240, 300);
            ((ISupportInitialize)ItemBindingSource).EndInit();
            displayNamePanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
