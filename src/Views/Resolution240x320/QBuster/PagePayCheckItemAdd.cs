/*
 * Shows one assortment item while it is being picked into a check, and turns the user's actions
 * into events for outside logic to handle. The outside logic pushes state back through the public
 * Set*, Focus* and ClearView methods. The code, type and price labels are bound one-way to the
 * current Assortment through ItemBindingSource. The item name is handled by DisplayNameHelper
 * together with three radio buttons. Quantity, pack multiplier and their product are shown side by
 * side. The constructor must call InitializeComponent before BindEvents, SetImages and the helper,
 * because all three use the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Views.Resolution240x320.QBuster
{
    /// <summary>
    /// Содержит элементы для подбора товара в чек
    /// </summary>
    public sealed class PagePayCheckItemAdd : UserControl, IPayCheckItemAddView, IView
    {
        /// <summary>
        /// Помощник отображения имени
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        /// <summary>
        /// Ассортимент
        /// </summary>
        private Assortment _assortment;

        /// <summary>
        /// Время начала ввода штрихкода
        /// </summary>
        private DateTime _barcodeStartEnter;

        /// <summary>
        /// Контейнер компонентов
        /// </summary>
        private IContainer components;

        /// <summary>
        /// label
        /// </summary>
        private Label TotalQuantityLabel;

        /// <summary>
        /// label
        /// </summary>
        private Label label2;

        /// <summary>
        /// textbox на форме
        /// </summary>
        private TextBox MultipliedQuantityTextbox;

        /// <summary>
        /// textbox на форме
        /// </summary>
        private TextBox MultiplierTextbox;

        /// <summary>
        /// textbox на форме
        /// </summary>
        private TextBox QtyTextbox;

        /// <summary>
        /// label
        /// </summary>
        private Label QtyLabel;

        /// <summary>
        /// label
        /// </summary>
        private Label label6;

        /// <summary>
        /// label
        /// </summary>
        private Label label7;

        /// <summary>
        /// textbox на форме
        /// </summary>
        private TextBox AssortmentNameTextbox;

        /// <summary>
        /// label
        /// </summary>
        private Label PriceLabel;

        /// <summary>
        /// label
        /// </summary>
        private Label label4;

        /// <summary>
        /// label
        /// </summary>
        private Label TypeLabel;

        /// <summary>
        /// label
        /// </summary>
        private Label label10;

        /// <summary>
        /// label
        /// </summary>
        private Label AssortmentExtCodeLabel;

        /// <summary>
        /// label
        /// </summary>
        private Label label8;

        /// <summary>
        /// textbox на форме
        /// </summary>
        private TextBox BarcodeTextBox;

        /// <summary>
        /// label
        /// </summary>
        private Label label1;

        /// <summary>
        /// button на форме
        /// </summary>
        private ButtonImg QtyModeButton;

        /// <summary>
        /// label
        /// </summary>
        private Label label3;

        /// <summary>
        /// button на форме
        /// </summary>
        private ButtonImg BackButton;

        /// <summary>
        /// button на форме
        /// </summary>
        private ButtonImg NextButton;

        /// <summary>
        /// BindingSource
        /// </summary>
        private BindingSource ItemBindingSource;

        /// <summary>
        /// panel на форме
        /// </summary>
        private Panel displayNamePanel;

        /// <summary>
        /// radiobutton на форме
        /// </summary>
        private RadioButton name3Rb;

        /// <summary>
        /// radiobutton на форме
        /// </summary>
        private RadioButton name2Rb;

        /// <summary>
        /// radiobutton на форме
        /// </summary>
        private RadioButton nameRb;

        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode
        {
            // Setting the text does not raise BarcodeEntered, which fires only on an Enter key-up
            // in the box.
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>
        /// Количество в упаковке
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal result;
                // Returns null whenever the text does not convert, for example the empty text left
                // by ClearView. The box is read-only and filled only through SetMultiplier.
                return DataConversion.TryConvert(MultiplierTextbox.Text, out result) ? (decimal?)result : null;
            }
        }

        /// <summary>
        /// Количество
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal result;
                // The box can be typed into after SetAllowQtyEdit, so any non-numeric input comes
                // back as null rather than throwing.
                return DataConversion.TryConvert(QtyTextbox.Text, out result) ? (decimal?)result : null;
            }
        }

        /// <summary>
        /// конструктор пустой
        /// </summary>
        public PagePayCheckItemAdd()
        {
            InitializeComponent();
            // Initial value only. The timer is reset again when the barcode box gets focus and
            // when typing starts.
            _barcodeStartEnter = TimeProvider.Current.Now;
            // The page stays hidden until IView.Show is called.
            Visible = false;
            BindEvents();
            SetImages();

            // The helper receives PropertyInfo objects looked up by name strings. If Name, Name2,
            // Name3 on Assortment or Text on TextBox were renamed, GetProperty would return null
            // for that name.
            var assortmentType = typeof(Assortment);
            var textBoxType = typeof(TextBox);
            _displayNameHelper = new DisplayNameHelper(
                this, nameRb, name2Rb, name3Rb, assortmentType.GetProperty("Name"), 
                assortmentType.GetProperty("Name2"), assortmentType.GetProperty("Name3"),
                AssortmentNameTextbox, textBoxType.GetProperty("Text"));
        }

        /// <summary>
        /// Связать элементы формы
        /// </summary>
        private void BindControls()
        {
            // Bindings use formatting and DataSourceUpdateMode.Never, so the labels only display
            // values and never write back to the item. WinForms rejects a second binding to the
            // same control property, so UnBindControls must run before any repeat call. Call this
            // only while the data source is a real item, as SetItem ensures.
            PriceLabel.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "Price", true, DataSourceUpdateMode.Never));
            AssortmentExtCodeLabel.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "ExtCode", true, DataSourceUpdateMode.Never));
            TypeLabel.DataBindings.Add(
                new Binding("Text", ItemBindingSource, "IsCountableStr", true,
                            DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// Привязать события элементов формы к обработчикам
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();

            // Measures how long a barcode took to enter. The start time is reset while the box is
            // empty or holds one character, so timing starts from the first character. For
            // example, 13 digits typed before Enter give the span from the first digit to the
            // Enter key-up.
            BarcodeTextBox.KeyUp += (s, e) =>
            {
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                    _barcodeStartEnter = TimeProvider.Current.Now;
                // Any key other than Enter only updates the start time.
                if (e.KeyCode != Keys.Enter)
                    return;

                // вычисляем время с момента ввода первого символа штрихкода
                var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter,
                                                       BarcodeTextBox.Text);
                // Restarts the timer so the next barcode is timed on its own.
                _barcodeStartEnter = TimeProvider.Current.Now;
                OnBarcodeEntered(args);

                // Runs after all BarcodeEntered subscribers have returned. If one set Handled, the
                // box shows whatever Barcode it left in the args. Otherwise the box is cleared for
                // the next scan.
                BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
            };
            NextButton.Click += (s, e) => OnAddEvent();
            QtyModeButton.Click += (s, e) => OnChangeQuantityModeEvent();
            QtyTextbox.TextChanged += (s, e) => OnQtyChanged();
            // Enter in the quantity box moves focus to the Add button.
            QtyTextbox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    NextButton.Focus();
            };
            // Time spent before the box gets focus is not counted toward the entry duration.
            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        /// <summary>
        /// Очистить вью
        /// </summary>
        public void ClearView()
        {
            // Bindings are removed before the data source is set to null, so no label stays bound
            // to a missing item. The texts are then emptied by hand, because nothing bound is left
            // to reset them. The name box is cleared directly here rather than through the helper.
            UnBindControls();
            _assortment = null;
            ItemBindingSource.DataSource = null;

            BarcodeTextBox.Text = string.Empty;
            QtyTextbox.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            TypeLabel.Text = string.Empty;
            TotalQuantityLabel.Text = string.Empty;
            PriceLabel.Text = string.Empty;
        }

        /// <summary>
        /// Подчищенка после отображения
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns ItemBindingSource, which was created with it in InitializeComponent.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Фокус на кнопку добавления
        /// </summary>
        public void FocusOnAdd()
        {
            NextButton.Focus();
        }

        /// <summary>
        /// Фокус на ввод ШК
        /// </summary>
        public void FocusOnBarcode()
        {
            // Selecting all the text lets the next scan or keystroke replace the old barcode
            // instead of appending to it.
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }

        /// <summary>
        /// Фокус на кнопку ввода количества
        /// </summary>
        public void FocusOnQty()
        {
            // Same selection as for the barcode, so a typed value replaces the previous quantity.
            QtyTextbox.Focus();
            QtyTextbox.SelectAll();
        }

        /// <summary>
        /// Создать
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            TotalQuantityLabel = new Label();
            label2 = new Label();
            MultipliedQuantityTextbox = new TextBox();
            MultiplierTextbox = new TextBox();
            QtyTextbox = new TextBox();
            QtyLabel = new Label();
            label6 = new Label();
            label7 = new Label();
            AssortmentNameTextbox = new TextBox();
            PriceLabel = new Label();
            label4 = new Label();
            TypeLabel = new Label();
            label10 = new Label();
            AssortmentExtCodeLabel = new Label();
            label8 = new Label();
            BarcodeTextBox = new TextBox();
            label1 = new Label();
            label3 = new Label();
            displayNamePanel = new Panel();
            name3Rb = new RadioButton();
            name2Rb = new RadioButton();
            nameRb = new RadioButton();
            QtyModeButton = new ButtonImg();
            BackButton = new ButtonImg();
            NextButton = new ButtonImg();
            ItemBindingSource = new BindingSource(components);
            displayNamePanel.SuspendLayout();
            ((ISupportInitialize)(ItemBindingSource)).BeginInit();
            SuspendLayout();
            //
            // TotalQuantityLabel
            //
            TotalQuantityLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                         | AnchorStyles.Right)));
            TotalQuantityLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            TotalQuantityLabel.ForeColor = Color.Blue;
            TotalQuantityLabel.Location = new Point(167, 116);
            TotalQuantityLabel.Name = "TotalQuantityLabel";
            TotalQuantityLabel.Size = new Size(70, 20);
            TotalQuantityLabel.Text = "...";
            //
            // label2
            //
            label2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label2.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label2.Location = new Point(2, 116);
            label2.Name = "label2";
            label2.Size = new Size(178, 20);
            label2.Text = "Общее кол-во в чеке:";
            //
            // MultipliedQuantityTextbox
            //
            MultipliedQuantityTextbox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            MultipliedQuantityTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultipliedQuantityTextbox.Location = new Point(155, 230);
            MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
            MultipliedQuantityTextbox.ReadOnly = true;
            MultipliedQuantityTextbox.Size = new Size(78, 26);
            MultipliedQuantityTextbox.TabIndex = 52;
            //
            // MultiplierTextbox
            //
            MultiplierTextbox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            MultiplierTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            MultiplierTextbox.Location = new Point(83, 230);
            MultiplierTextbox.Name = "MultiplierTextbox";
            MultiplierTextbox.ReadOnly = true;
            MultiplierTextbox.Size = new Size(52, 26);
            MultiplierTextbox.TabIndex = 51;
            //
            // QtyTextbox
            //
            QtyTextbox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            QtyTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            QtyTextbox.Location = new Point(11, 230);
            QtyTextbox.Name = "QtyTextbox";
            QtyTextbox.Size = new Size(52, 26);
            QtyTextbox.TabIndex = 50;
            //
            // QtyLabel
            //
            QtyLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            QtyLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            QtyLabel.Location = new Point(7, 207);
            QtyLabel.Name = "QtyLabel";
            QtyLabel.Size = new Size(226, 20);
            QtyLabel.Text = "Введите количество:";
            //
            // label6
            //
            label6.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label6.Location = new Point(65, 236);
            label6.Name = "label6";
            label6.Size = new Size(22, 20);
            label6.Text = "*";
            //
            // label7
            //
            label7.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label7.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label7.Location = new Point(136, 232);
            label7.Name = "label7";
            label7.Size = new Size(22, 20);
            label7.Text = "=";
            //
            // AssortmentNameTextbox
            //
            AssortmentNameTextbox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                            | AnchorStyles.Right)));
            AssortmentNameTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            AssortmentNameTextbox.Location = new Point(7, 139);
            AssortmentNameTextbox.Multiline = true;
            AssortmentNameTextbox.Name = "AssortmentNameTextbox";
            AssortmentNameTextbox.ReadOnly = true;
            AssortmentNameTextbox.ScrollBars = ScrollBars.Vertical;
            AssortmentNameTextbox.Size = new Size(194, 65);
            AssortmentNameTextbox.TabIndex = 49;
            AssortmentNameTextbox.TabStop = false;
            //
            // PriceLabel
            //
            PriceLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                 | AnchorStyles.Right)));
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
            // TypeLabel
            //
            TypeLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                | AnchorStyles.Right)));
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
            AssortmentExtCodeLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                             | AnchorStyles.Right)));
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
            // BarcodeTextBox
            //
            BarcodeTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                     | AnchorStyles.Right)));
            BarcodeTextBox.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            BarcodeTextBox.Location = new Point(59, 7);
            BarcodeTextBox.Name = "BarcodeTextBox";
            BarcodeTextBox.Size = new Size(174, 29);
            BarcodeTextBox.TabIndex = 48;
            //
            // label1
            //
            label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label1.Location = new Point(4, 12);
            label1.Name = "label1";
            label1.Size = new Size(60, 20);
            label1.Text = "ШК:";
            //
            // label3
            //
            label3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            label3.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label3.Location = new Point(167, 48);
            label3.Name = "label3";
            label3.Size = new Size(70, 20);
            label3.Text = "Кол-во:";
            label3.TextAlign = ContentAlignment.TopRight;
            //
            // displayNamePanel
            //
            displayNamePanel.Controls.Add(name3Rb);
            displayNamePanel.Controls.Add(name2Rb);
            displayNamePanel.Controls.Add(nameRb);
            displayNamePanel.Location = new Point(202, 139);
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
            // QtyModeButton
            //
            QtyModeButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            QtyModeButton.BorderStyle = BorderStyle.FixedSingle;
            QtyModeButton.ButtonTextTop = "Авто";
            QtyModeButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            QtyModeButton.Location = new Point(177, 71);
            QtyModeButton.Name = "QtyModeButton";
            QtyModeButton.Size = new Size(60, 17);
            QtyModeButton.TabIndex = 47;
            QtyModeButton.TextColorClicked = Color.White;
            QtyModeButton.TextColorDefault = Color.Black;
            QtyModeButton.TextColorFocused = Color.Black;
            //
            // BackButton
            //
            BackButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            BackButton.BackColor = SystemColors.ControlDark;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 45;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;
            //
            // NextButton
            //
            NextButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            NextButton.BackColor = SystemColors.ControlDark;
            NextButton.ButtonTextTop = "Добавить";
            NextButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            NextButton.Location = new Point(127, 270);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(110, 27);
            NextButton.TabIndex = 46;
            NextButton.TextColorClicked = Color.White;
            NextButton.TextColorDefault = Color.Black;
            NextButton.TextColorFocused = Color.Black;
            //
            // ItemBindingSource
            //
            ItemBindingSource.DataSource = typeof(Assortment);
            //
            // PagePayCheckItemAdd
            //
            BackColor = SystemColors.Window;
            Controls.Add(displayNamePanel);
            Controls.Add(TotalQuantityLabel);
            Controls.Add(label2);
            Controls.Add(MultipliedQuantityTextbox);
            Controls.Add(MultiplierTextbox);
            Controls.Add(QtyTextbox);
            Controls.Add(QtyLabel);
            Controls.Add(label6);
            Controls.Add(label7);
            Controls.Add(AssortmentNameTextbox);
            Controls.Add(PriceLabel);
            Controls.Add(label4);
            Controls.Add(TypeLabel);
            Controls.Add(label10);
            Controls.Add(AssortmentExtCodeLabel);
            Controls.Add(label8);
            Controls.Add(BarcodeTextBox);
            Controls.Add(label1);
            Controls.Add(QtyModeButton);
            Controls.Add(label3);
            Controls.Add(BackButton);
            Controls.Add(NextButton);
            Name = "PagePayCheckItemAdd";
            Size = new Size(240, 300);
            displayNamePanel.ResumeLayout(false);
            ((ISupportInitialize)(ItemBindingSource)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Raised when NextButton is clicked. The page itself reads no quantity; subscribers read
        /// Qty and Multiplier themselves.
        /// </summary>
        public event EventHandler<EventArgs> AddEvent;

        /// <summary>
        /// Поднять событие "Добавить"
        /// </summary>
        private void OnAddEvent()
        {
            // Copying to a local means a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            var handler = AddEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// Поднять событие "Назад"
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        /// <summary>
        /// Поднять событие "Введён штрихкод"
        /// </summary>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Only the Enter handler calls this, and it always passes a new args object.
            if (e == null)
                throw new ArgumentNullException("e");
            // Subscribers may set Handled and Barcode on the args; the caller reads both after
            // this returns.
            var handler = BarcodeEntered;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raised by QtyModeButton. The page does not switch modes itself; it waits for
        /// SetAutoQtyMode or SetManualQtyMode.
        /// </summary>
        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        /// <summary>
        /// Поднять событие "Изменить режим ввода количества"
        /// </summary>
        private void OnChangeQuantityModeEvent()
        {
            var handler = ChangeQuantityModeEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires on every text change of the quantity box, including changes made through SetQty
        /// and ClearView.
        /// </summary>
        public event EventHandler<EventArgs> QtyChanged;

        /// <summary>
        /// Поднять событие "Изменилось кол-во"
        /// </summary>
        private void OnQtyChanged()
        {
            var handler = QtyChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Прятать
        /// </summary>
        void IView.Hide()
        {
            // The IView members forward to the base Control methods. Invoke runs the delegate on
            // the thread that owns the control.
            base.Hide();
        }

        /// <summary>
        /// Вызвать
        /// </summary>
        object IView.Invoke(Delegate @delegate)
        {
            return base.Invoke(@delegate);
        }

        /// <summary>
        /// Вызвать
        /// </summary>
        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }

        /// <summary>
        /// Показывать
        /// </summary>
        void IView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Задать разрешение на изменение кол-ва
        /// </summary>
        public void SetAllowQtyEdit()
        {
            // Only the ReadOnly flag changes; visibility is handled separately by the mode
            // methods.
            QtyTextbox.ReadOnly = false;
        }

        /// <summary>
        /// Задать режим ввода количества "авто"
        /// </summary>
        public void SetAutoQtyMode()
        {
            // Auto mode hides the quantity input, the multiplication signs, the multiplier and the
            // Add button. The product box stays visible, and the label now describes it as the
            // last entered quantity. Refresh redraws the image button with its new caption.
            QtyModeButton.ButtonTextTop = "Авто";
            QtyModeButton.Refresh();
            QtyLabel.Text = "Последнее введённое кол-во:";
            QtyTextbox.Visible = false;
            label6.Visible = false;
            MultiplierTextbox.Visible = false;
            label7.Visible = false;
            NextButton.Visible = false;
        }

        /// <summary>
        /// Задать запрет на изменение кол-ва
        /// </summary>
        public void SetDisallowQtyEdit()
        {
            QtyTextbox.ReadOnly = true;
        }

        /// <summary>
        /// Задать фокус
        /// </summary>
        public void SetFocus()
        {
            // Initial focus always goes to barcode entry.
            FocusOnBarcode();
        }

        /// <summary>
        /// Задать размер шрифтов
        /// </summary>
        /// <param name="titleFontSize">Для заголовков</param>
        /// <param name="regularFontSize">Обычного</param>
        /// <param name="smallFontSize">Маленького</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels and text boxes take the regular size. Buttons and the name radio buttons take
            // the small size.
            label1.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            PriceLabel.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            label8.SetFont(regularFontSize);
            label10.SetFont(regularFontSize);
            QtyLabel.SetFont(regularFontSize);
            AssortmentExtCodeLabel.SetFont(regularFontSize);
            TotalQuantityLabel.SetFont(regularFontSize);

            BarcodeTextBox.SetFont(regularFontSize);
            QtyTextbox.SetFont(regularFontSize);
            MultiplierTextbox.SetFont(regularFontSize);
            MultipliedQuantityTextbox.SetFont(regularFontSize);
            AssortmentNameTextbox.SetFont(regularFontSize);
            TypeLabel.SetFont(regularFontSize);
            label6.SetFont(regularFontSize);
            label7.SetFont(regularFontSize);

            QtyModeButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);

            nameRb.SetFont(smallFontSize);
            name2Rb.SetFont(smallFontSize);
            name3Rb.SetFont(smallFontSize);
        }

        /// <summary>
        /// Задать картинки для кнопок
        /// </summary>
        private void SetImages()
        {
            QtyModeButton.SetBigImages();
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        /// <summary>
        /// Задать ассортимент
        /// </summary>
        /// <param name="assortment">Ассортимент</param>
        public void SetItem(Assortment assortment)
        {
            // Old bindings are cleared before the data source changes, so each item gets exactly
            // one binding set. For a null item the source becomes null and nothing is rebound.
            UnBindControls();
            _assortment = assortment;
            ItemBindingSource.DataSource = _assortment;
            if (_assortment != null)
                BindControls();

            // The helper is always passed the item, null included, so the name box follows the
            // same item as the labels.
            _displayNameHelper.SetItem(assortment);
        }

        /// <summary>
        /// Задать режим ввода количества "ручной"
        /// </summary>
        public void SetManualQtyMode()
        {
            // Manual mode restores every control that auto mode hid, and renames the button and
            // label to match.
            QtyModeButton.ButtonTextTop = "Ручн.";
            QtyModeButton.Refresh();
            QtyLabel.Text = "Введите количество:";
            QtyTextbox.Visible = true;
            label6.Visible = true;
            MultiplierTextbox.Visible = true;
            label7.Visible = true;
            NextButton.Visible = true;
        }

        /// <summary>
        /// Задать кол-во в упаковке
        /// </summary>
        /// <param name="multiplier">Кол-во в упаковке</param>
        public void SetMultiplier(decimal multiplier)
        {
            // Invariant culture keeps the decimal point fixed, so 1.5 is shown as "1.5" whatever
            // the device locale is.
            MultiplierTextbox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Задать кол-во
        /// </summary>
        /// <param name="qty">кол-во</param>
        public void SetQty(decimal qty)
        {
            QtyTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Задать размер
        /// </summary>
        /// <param name="width">Ширина</param>
        /// <param name="height">Высота</param>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Задать кол-во
        /// </summary>
        /// <param name="qty">кол-во</param>
        public void SetSummQty(decimal qty)
        {
            // Fills the read-only product box to the right of the equals sign; the value is
            // computed by the caller.
            MultipliedQuantityTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Показать общее количество артикула
        /// </summary>
        /// <param name="qty">Количество</param>
        public void SetTotalQty(decimal? qty)
        {
            // A null total clears the label instead of showing a value.
            if (qty == null)
                TotalQuantityLabel.Text = string.Empty;
            else
                TotalQuantityLabel.Text = qty.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Отвязать элементы формы
        /// </summary>
        private void UnBindControls()
        {
            // Removes exactly the three bindings that BindControls adds, so the pair can be
            // repeated for each new item.
            PriceLabel.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
            TypeLabel.DataBindings.Clear();

        }
    }
}
