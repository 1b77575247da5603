/*
 * A WinForms page for a single pay-check item. It shows the price, external code and type of the
 * item's assortment through a BindingSource, and an assortment name picked with three radio
 * buttons through DisplayNameHelper. It also has a barcode box and a quantity box that Qty parses
 * on demand. User actions go to listeners only through BackEvent, SaveEvent and BarcodeEntered.
 * SetItem rebinds the labels to the new assortment, and ClearView removes the bindings and blanks
 * every field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Views.Resolution480x640.QBuster
{
    // ReSharper disable LocalizableElement

    public sealed class PagePayCheckItem : UserControl, IPayCheckItemView
    {
        /// <summary>
        /// Pairs the three radio buttons with the Name, Name2 and Name3 properties of Assortment
        /// and with the name box's Text property; SetItem passes it the current assortment.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        public decimal? Qty
        {
            get
            {
                decimal val;
                // Gives null when DataConversion.TryConvert rejects the text, so a caller must
                // handle a missing quantity rather than expect zero.
                return DataConversion.TryConvert(QtyTextbox.Text, out val) ? val : new decimal?();
            }
        }

        private PayCheckItem _currentPayCheckItem;
        /// <summary>
        /// Marks when the current barcode entry started. It is reset on focus, while the box holds
        /// zero or one character, and after each Enter.
        /// </summary>
        private DateTime _barcodeStartEnter;

        private IContainer components;
        private ButtonImg BackButton;
        private ButtonImg SaveButton;
        private Label TypeLabel;
        private Label label10;
        private Label AssortmentExtCodeLabel;
        private Label label8;
        private Label PriceLabel;
        private Label label4;
        private TextBox AssortmentNameTextbox;
        private TextBox QtyTextbox;
        private Label label5;
        private BindingSource ItemBindingSource;
        private Panel displayNamePanel;
        private RadioButton name3Rb;
        private RadioButton name2Rb;
        private RadioButton nameRb;
        private TextBox BarcodeTextBox;
        private Label label1;

        public PagePayCheckItem()
        {
            InitializeComponent();
            // The page starts hidden; the presenter reveals it through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();

            var assortmentType = typeof (Domain.Data.Sprav.Assortment);
            var textBoxType = typeof (TextBox);

            // Must come after InitializeComponent, because the radio buttons and the name box are
            // only created there.
            _displayNameHelper = new DisplayNameHelper(this, nameRb, name2Rb, name3Rb,
                assortmentType.GetProperty("Name"),
                assortmentType.GetProperty("Name2"),
                assortmentType.GetProperty("Name3"),
                AssortmentNameTextbox, textBoxType.GetProperty("Text"));
        }

        /// <summary>
        /// The bindings are one-way (Never) and formatted, so the labels only display assortment
        /// data. Callers clear the old bindings first, because WinForms rejects a second binding on
        /// the same property.
        /// </summary>
        private void BindControls()
        {
            PriceLabel.DataBindings.Add(new Binding("Text",
                ItemBindingSource, "Price", true, DataSourceUpdateMode.Never));

            AssortmentExtCodeLabel.DataBindings.Add(new Binding("Text",
                ItemBindingSource, "ExtCode", true, DataSourceUpdateMode.Never));

            TypeLabel.DataBindings.Add(new Binding("Text",
                ItemBindingSource, "IsCountableStr", true, DataSourceUpdateMode.Never));
        }

        private void BindEvents()
        {
            // ReSharper disable AccessToDisposedClosure
            BackButton.Click += (s, e) => OnBackEvent();
            SaveButton.Click += (s, e) => OnSaveEvent();
            // Enter in the quantity box only moves focus to Save; saving still needs the Save
            // button.
            QtyTextbox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SaveButton.Focus();
                }
            };

            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // Restarting the clock while the text is empty or one character long makes the
                // duration run from the first typed character. For example, a first key at 0.000 s
                // and Enter at 0.150 s report 150 ms.
                if (String.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }

                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                var beArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                // Restarting here means an entry that reaches Enter without passing through one
                // character is still timed from the last Enter.
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(beArgs);
                // A handler that sets Handled keeps the box showing beArgs.Barcode, which it may
                // rewrite; otherwise the box is emptied for the next entry.
                BarcodeTextBox.Text = beArgs.Handled ? beArgs.Barcode : String.Empty;
            };

            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
            // ReSharper restore AccessToDisposedClosure
        }

        public void ClearView()
        {
            // Bindings go before the data source is nulled, so no label stays bound to the old
            // source.
            UnBindControls();
            _currentPayCheckItem = null;
            ItemBindingSource.DataSource = null;

            BarcodeTextBox.Text = String.Empty;
            QtyTextbox.Text = String.Empty;
            AssortmentNameTextbox.Text = String.Empty;
            AssortmentExtCodeLabel.Text = String.Empty;
            TypeLabel.Text = String.Empty;
            PriceLabel.Text = String.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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

        private void InitializeComponent()
        {
            components = new Container();
            BackButton = new ButtonImg();
            SaveButton = new ButtonImg();
            TypeLabel = new Label();
            label10 = new Label();
            AssortmentExtCodeLabel = new Label();
            label8 = new Label();
            PriceLabel = new Label();
            label4 = new Label();
            AssortmentNameTextbox = new TextBox();
            QtyTextbox = new TextBox();
            label5 = new Label();
            ItemBindingSource = new BindingSource(components);
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            BarcodeTextBox = new TextBox();
            label1 = new Label();
            ((ISupportInitialize) ItemBindingSource).BeginInit();
            displayNamePanel.SuspendLayout();
            SuspendLayout();
            //
            // BackButton
            //
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 5;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;
            //
            // SaveButton
            //
            SaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SaveButton.ButtonTextTop = "Сохранить";
            SaveButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            SaveButton.Location = new Point(127, 270);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(110, 27);
            SaveButton.TabIndex = 6;
            SaveButton.TextColorClicked = Color.White;
            SaveButton.TextColorDefault = Color.Black;
            SaveButton.TextColorFocused = Color.Black;
            //
            // TypeLabel
            //
            TypeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TypeLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            TypeLabel.ForeColor = Color.Blue;
            TypeLabel.Location = new Point(48, 70);
            TypeLabel.Name = "TypeLabel";
            TypeLabel.Size = new Size(123, 20);
            TypeLabel.Text = "...";
            //
            // label10
            //
            label10.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label10.Location = new Point(2, 70);
            label10.Name = "label10";
            label10.Size = new Size(50, 20);
            label10.Text = "Тип:";
            //
            // AssortmentExtCodeLabel
            //
            AssortmentExtCodeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AssortmentExtCodeLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            AssortmentExtCodeLabel.ForeColor = Color.Blue;
            AssortmentExtCodeLabel.Location = new Point(48, 48);
            AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
            AssortmentExtCodeLabel.Size = new Size(123, 20);
            AssortmentExtCodeLabel.Text = "...";
            //
            // label8
            //
            label8.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label8.Location = new Point(2, 48);
            label8.Name = "label8";
            label8.Size = new Size(50, 20);
            label8.Text = "Код:";
            //
            // PriceLabel
            //
            PriceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PriceLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            PriceLabel.ForeColor = Color.Blue;
            PriceLabel.Location = new Point(48, 92);
            PriceLabel.Name = "PriceLabel";
            PriceLabel.Size = new Size(123, 20);
            PriceLabel.Text = "...";
            //
            // label4
            //
            label4.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label4.Location = new Point(2, 92);
            label4.Name = "label4";
            label4.Size = new Size(50, 20);
            label4.Text = "Цена:";
            //
            // AssortmentNameTextbox
            //
            AssortmentNameTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AssortmentNameTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            AssortmentNameTextbox.Location = new Point(7, 115);
            AssortmentNameTextbox.Multiline = true;
            AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            AssortmentNameTextbox.ReadOnly = true;
            AssortmentNameTextbox.ScrollBars = ScrollBars.Vertical;
            AssortmentNameTextbox.Size = new Size(194, 89);
            AssortmentNameTextbox.TabIndex = 25;
            AssortmentNameTextbox.TabStop = false;
            //
            // QtyTextbox
            //
            QtyTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            QtyTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QtyTextbox.Location = new Point(157, 210);
            QtyTextbox.Name = "QtyTextbox";
            QtyTextbox.Size = new Size(76, 26);
            QtyTextbox.TabIndex = 29;
            //
            // label5
            //
            label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label5.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label5.Location = new Point(5, 216);
            label5.Name = "label5";
            label5.Size = new Size(175, 20);
            label5.Text = "Введите количество:";
            //
            // ItemBindingSource
            //
            ItemBindingSource.DataSource = typeof (PayCheckItem);
            //
            // displayNamePanel
            //
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            displayNamePanel.Location = new Point(202, 115);
            displayNamePanel.Name = "displayNamePanel";
            displayNamePanel.Size = new Size(40, 65);
            //
            // name3Rb
            //
            name3Rb.Location = new Point(0, 42);
            name3Rb.Name = "name3Rb";
            name3Rb.Size = new Size(46, 20);
            name3Rb.TabIndex = 2;
            name3Rb.TabStop = false;
            name3Rb.Text = "А";
            //
            // name2Rb
            //
            name2Rb.Location = new Point(0, 21);
            name2Rb.Name = "name2Rb";
            name2Rb.Size = new Size(46, 20);
            name2Rb.TabIndex = 1;
            name2Rb.TabStop = false;
            name2Rb.Text = "Ц";
            //
            // nameRb
            //
            nameRb.Checked = true;
            nameRb.Location = new Point(0, 0);
            nameRb.Name = "nameRb";
            nameRb.Size = new Size(46, 20);
            nameRb.TabIndex = 0;
            nameRb.TabStop = false;
            nameRb.Text = "Н";
            //
            // BarcodeTextBox
            //
            BarcodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BarcodeTextBox.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(59, 16);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(174, 29);
            BarcodeTextBox.TabIndex = 50;
            BarcodeTextBox.TabStop = false;
            //
            // label1
            //
            label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label1.Location = new Point(4, 21);
            label1.Name = "label1";
            label1.Size = new Size(60, 20);
            label1.Text = "ШК:";
            //
            // PagePayCheckItem
            //
            BackColor = SystemColors.Window;
            Controls.Add(BarcodeTextBox);
            Controls.Add(label1);
            Controls.Add(displayNamePanel);
            Controls.Add(QtyTextbox);
            Controls.Add(label5);
            Controls.Add(AssortmentNameTextbox);
            Controls.Add(PriceLabel);
            Controls.Add(label4);
            Controls.Add(TypeLabel);
            Controls.Add(label10);
            Controls.Add(AssortmentExtCodeLabel);
            Controls.Add(label8);
            Controls.Add(BackButton);
            Controls.Add(SaveButton);
            Name = "PagePayCheckItem";
            Size = new Size(240, 300);
            ((ISupportInitialize) ItemBindingSource).EndInit();
            displayNamePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            if (BackEvent != null)
            {
                BackEvent(this, EventArgs.Empty);
            }
        }

        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // The only caller always passes a new instance, so this guards against future callers.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            if (BarcodeEntered != null)
            {
                BarcodeEntered(this, e);
            }
        }

        private void OnSaveEvent()
        {
            if (SaveEvent != null)
            {
                SaveEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Explicit IView members forward to Control, so the presenter can show, hide and Invoke
        /// onto the control's UI thread without a WinForms reference.
        /// </summary>
        void Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        void Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            // Focus goes to the quantity with its text selected, so typing replaces the old value.
            FocusOnQty();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels and text boxes take the regular size; buttons and radio buttons take the
            // small one.
            PriceLabel.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            label5.SetFont(regularFontSize);
            label8.SetFont(regularFontSize);
            label10.SetFont(regularFontSize);
            AssortmentExtCodeLabel.SetFont(regularFontSize);
            QtyTextbox.SetFont(regularFontSize);
            AssortmentNameTextbox.SetFont(regularFontSize);
            TypeLabel.SetFont(regularFontSize);

            BackButton.SetFont(smallFontSize);
            SaveButton.SetFont(smallFontSize);
            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            SaveButton.SetBigImages();
        }

        /// <summary>
        /// A null item is accepted: the data source becomes null, the labels stay unbound, and the
        /// helper still receives null.
        /// </summary>
        public void SetItem(PayCheckItem payCheckItem)
        {
            UnBindControls();
            _currentPayCheckItem = payCheckItem;
            var assortment = _currentPayCheckItem == null ? null : _currentPayCheckItem.Assortment;
            ItemBindingSource.DataSource = assortment;

            if (_currentPayCheckItem != null)
            {
                BindControls();
            }

            _displayNameHelper.SetItem(assortment);
        }

        public void SetQty(decimal qty)
        {
            // Invariant culture always writes a dot separator, so 1.5 becomes "1.5" whatever the
            // device locale.
            QtyTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        private void UnBindControls()
        {
            // Clears all three bindings made by BindControls; it runs before every rebind and in
            // ClearView.
            PriceLabel.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
            TypeLabel.DataBindings.Clear();
        }

        /// <summary>
        /// Raised by the Back button with empty args.
        /// </summary>
        public event EventHandler<EventArgs> BackEvent;
        /// <summary>
        /// Listeners get the entered text and its duration, and can mark the args Handled to keep
        /// the text in the box.
        /// </summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        /// <summary>
        /// Raised by the Save button; listeners read Qty themselves.
        /// </summary>
        public event EventHandler<EventArgs> SaveEvent;
    }

    // ReSharper restore LocalizableElement
}
