/*
 * A page for entering a barcode and a quantity for one item. It shows the item's code, type, price
 * and name, and raises events for a presenter to handle: back, add, change quantity mode, quantity
 * changed and barcode entered. The presenter drives the page through the setters. SetItem rebinds
 * the labels to the given Assortment and passes the item to the name helper. SetAutoQtyMode and
 * SetManualQtyMode switch between hiding and showing the quantity inputs and the Add button.
 * Barcode entry is timed from `_barcodeStartEnter`, which is reset on focus, when the field holds
 * at most one character, and after each Enter.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Views.Resolution480x640.QBuster
{
    public sealed partial class PagePayCheckItemAdd : UserControl, IPayCheckItemAddView
    {
        /// <summary>
        /// Built once in the constructor from the three radio buttons, the Assortment properties
        /// Name, Name2 and Name3, and the Text property of AssortmentNameTextbox; SetItem forwards
        /// every item to it, null included.
        /// </summary>
        private readonly DisplayNameHelper _displayNameHelper;

        /// <summary>
        /// Current item, kept in step with ItemBindingSource.DataSource; it is null after ClearView
        /// or SetItem(null).
        /// </summary>
        private Assortment _assortment;
        /// <summary>
        /// Moment the current barcode entry began; the Enter handler subtracts it from the current
        /// time to get the entry duration.
        /// </summary>
        private DateTime _barcodeStartEnter;

        public PagePayCheckItemAdd()
        {
            // Must run first, because every later statement uses controls that it creates.
            InitializeComponent();

            // Gives the first Enter a starting time even if GotFocus has not fired yet.
            _barcodeStartEnter = TimeProvider.Current.Now;

            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();

            // Type.GetProperty returns null for a name that does not exist, so these strings must
            // match the Assortment and TextBox property names exactly.
            var assortmentType = typeof(Assortment);
            var textBoxType = typeof(TextBox);

            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                assortmentType.GetProperty("Name"),
                assortmentType.GetProperty("Name2"),
                assortmentType.GetProperty("Name3"),
                AssortmentNameTextbox,
                textBoxType.GetProperty("Text"));
        }

        /// <summary>
        /// Binds the Text of three labels to Price, ExtCode and IsCountableStr of the bound item,
        /// with formatting enabled. It is called only from SetItem, after UnBindControls. WinForms
        /// rejects a second binding to the same control property, so a label must not already be
        /// bound when this runs.
        /// </summary>
        private void BindControls()
        {
            PriceLabel.DataBindings.Add("Text", ItemBindingSource, "Price", true,
                DataSourceUpdateMode.OnPropertyChanged);

            AssortmentExtCodeLabel.DataBindings.Add("Text", ItemBindingSource, "ExtCode", true,
                DataSourceUpdateMode.OnPropertyChanged);

            TypeLabel.DataBindings.Add("Text", ItemBindingSource, "IsCountableStr", true,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Called once, from the constructor; a second call would subscribe every handler again and
        /// raise each event twice.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();

            BarcodeTextBox.KeyUp += (s, e) =>
            {
                // An empty or one-character field means a new code has just started, so timing
                // restarts here. For example, a scanner typing "4" resets the start, and the Enter
                // that follows measures from that keystroke.
                if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                {
                    _barcodeStartEnter = TimeProvider.Current.Now;
                }

                // Only Enter completes an entry; any other key just keeps typing.
                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                // The arguments carry the time elapsed since the start of the entry and the raw
                // text.
                var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter,
                    BarcodeTextBox.Text);

                // Restarts timing so the next entry is measured on its own.
                _barcodeStartEnter = TimeProvider.Current.Now;

                OnBarcodeEntered(args);

                // If a handler marks the arguments as handled, the field shows the barcode taken
                // from them; otherwise the field is emptied for the next code.
                BarcodeTextBox.Text = args.Handled ? args.Barcode : string.Empty;
            };

            NextButton.Click += (s, e) => OnAddEvent();

            QtyModeButton.Click += (s, e) => OnChangeQuantityModeEvent();

            // TextChanged also fires on programmatic changes, so SetQty and ClearView raise
            // QtyChanged too.
            QtyTextbox.TextChanged += (s, e) => OnQtyChanged();

            QtyTextbox.KeyUp += (s, e) =>
            {
                // Enter in the quantity box only moves focus to the Add button; it does not raise
                // AddEvent itself.
                if (e.KeyCode == Keys.Enter)
                {
                    NextButton.Focus();
                }
            };

            BarcodeTextBox.GotFocus += (s, e) => _barcodeStartEnter = TimeProvider.Current.Now;
        }

        /// <summary>
        /// Unbinds before the data source becomes null, so the bindings stop reading from the item,
        /// then blanks every field. Blanking QtyTextbox raises QtyChanged.
        /// </summary>
        public void ClearView()
        {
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

        #region IView Members

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns this control and returns its
        /// result.
        /// </summary>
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
            Show();
        }

        #endregion

        #region IPayCheckItemAddView Members

        /// <summary>Покинуть представление.</summary>
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>Сменить способ указания количества.</summary>
        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        /// <summary>Добавить позицию.</summary>
        public event EventHandler<EventArgs> AddEvent;

        /// <summary>Изменено количество.</summary>
        public event EventHandler<EventArgs> QtyChanged;

        /// <summary>Введён штрих-код.</summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        /// <summary>Штрих-код.</summary>
        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            // Writing the text here does not raise BarcodeEntered; that event comes only from
            // Enter in the KeyUp handler.
            set { BarcodeTextBox.Text = value; }
        }

        /// <summary>Множитель.</summary>
        /// <value>
        ///    <para>Значение множителя либо null, если оно не указано или указано неправильно.</para>
        /// </value>
        public decimal? Multiplier
        {
            get
            {
                decimal result;

                // MultiplierTextbox is read-only, so its text comes only from SetMultiplier or
                // ClearView; empty or unparsable text yields null.
                if (DataConversion.TryConvert(MultiplierTextbox.Text, out result))
                {
                    return result;
                }

                return null;
            }
        }

        /// <summary>Количество.</summary>
        /// <value>
        ///    <para>Количество либо null, если оно не указано или указано неправильно.</para>
        /// </value>
        public decimal? Qty
        {
            get
            {
                decimal result;

                // The text can be typed by the user whenever QtyTextbox is not read-only, so null
                // is expected for partial or invalid input.
                if (DataConversion.TryConvert(QtyTextbox.Text, out result))
                {
                    return result;
                }

                return null;
            }
        }

        /// <summary>Разрешить редактирование количества.</summary>
        public void SetAllowQtyEdit()
        {
            QtyTextbox.ReadOnly = false;
        }

        /// <summary>Сделать количество определяемым автоматически.</summary>
        public void SetAutoQtyMode()
        {
            QtyModeButton.ButtonTextTop = "Авто";
            // Redraws the button at once so the new caption is shown.
            QtyModeButton.Refresh();
            QtyLabel.Text = "Последнее введённое кол-во:";

            // Auto mode hides the quantity box, the "*" and "=" signs, the multiplier and the Add
            // button. MultipliedQuantityTextbox stays visible.
            QtyTextbox.Visible = false;
            label6.Visible = false;
            MultiplierTextbox.Visible = false;
            label7.Visible = false;
            NextButton.Visible = false;
        }

        /// <summary>Запретить редактирование количества.</summary>
        public void SetDisallowQtyEdit()
        {
            QtyTextbox.ReadOnly = true;
        }

        /// <summary>Установить фокус элемента управления.</summary>
        public void SetFocus()
        {
            // Setting focus means focusing the barcode field and selecting its text.
            FocusOnBarcode();
        }

        /// <summary>Установить размер шрифта.</summary>
        /// <param name="titleFontSize">Размер шрифта для заголовка документа.</param>
        /// <param name="regularFontSize">Базовый размер шрифта.</param>
        /// <param name="smallFontSize">Маленький размер шрифта.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels and text boxes take the regular size; the three buttons and the name radio
            // buttons take the small size.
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

        private void SetImages()
        {
            QtyModeButton.SetBigImages();
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        /// <summary>Сделать количество определяемым вручную.</summary>
        public void SetManualQtyMode()
        {
            QtyModeButton.ButtonTextTop = "Ручн.";
            QtyModeButton.Refresh();
            QtyLabel.Text = "Введите количество:";

            // Reverses each visibility change made by SetAutoQtyMode.
            QtyTextbox.Visible = true;
            label6.Visible = true;
            MultiplierTextbox.Visible = true;
            label7.Visible = true;
            NextButton.Visible = true;
        }

        /// <summary>Указать множитель.</summary>
        public void SetMultiplier(decimal multiplier)
        {
            // The invariant culture always writes a dot as the decimal separator, whatever the
            // device culture; for example, 2.5 becomes "2.5".
            MultiplierTextbox.Text = multiplier.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Указать количество.</summary>
        public void SetQty(decimal qty)
        {
            QtyTextbox.Text = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Задать размеры представления.</summary>
        /// <param name="width">Ширина.</param>
        /// <param name="height">Высота.</param>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Указать произведение множителя и количества.</summary>
        /// <param name="qty">Произведение.</param>
        public void SetSummQty(decimal qty)
        {
            MultipliedQuantityTextbox.Text = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Указать суммарное количество подобных товаров в чеке.</summary>
        /// <param name="qty">Суммарное количество подобных товаров в чеке.</param>
        public void SetTotalQty(decimal? qty)
        {
            // A null total empties the label instead of showing a number.
            if (qty == null)
            {
                TotalQuantityLabel.Text = string.Empty;
            }
            else
            {
                TotalQuantityLabel.Text = qty.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        #endregion

        /// <summary>
        /// Removes every binding that BindControls added; it has no effect when nothing is bound.
        /// The labels keep the text they last showed.
        /// </summary>
        private void UnBindControls()
        {
            PriceLabel.DataBindings.Clear();
            AssortmentExtCodeLabel.DataBindings.Clear();
            TypeLabel.DataBindings.Clear();
        }

        #region IPayCheckItemAddView Members

        /// <summary>Отродить событие <see cref="BackEvent"/>.</summary>
        private void OnBackEvent()
        {
            if (BackEvent != null)
            {
                BackEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>Отродить событие <see cref="BarcodeEntered"/>.</summary>
        /// <param name="e">Аргументы события.</param>
        /// <exception cref="ArgumentNullException"><paramref name="e"/> равен null.</exception>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // Throws ArgumentNullException when the arguments are null; a null event is otherwise
            // simply skipped when there are no subscribers.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (BarcodeEntered != null)
            {
                BarcodeEntered(this, e);
            }
        }

        /// <summary>Отродить событие <see cref="ChangeQuantityModeEvent"/>.</summary>
        private void OnChangeQuantityModeEvent()
        {
            if (ChangeQuantityModeEvent != null)
            {
                ChangeQuantityModeEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>Отродить событие <see cref="AddEvent"/>.</summary>
        private void OnAddEvent()
        {
            if (AddEvent != null)
            {
                AddEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>Отродить событие <see cref="QtyChanged"/>.</summary>
        private void OnQtyChanged()
        {
            if (QtyChanged != null)
            {
                QtyChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IPayCheckItemAddView Members

        /// <summary>Установить фокус на кнопке "Добавить".</summary>
        public void FocusOnAdd()
        {
            NextButton.Focus();
        }

        /// <summary>Установить фокус на поле штрих-кода.</summary>
        public void FocusOnBarcode()
        {
            BarcodeTextBox.Focus();
            // Selecting the old code lets the next scan or keystroke replace it rather than append
            // to it.
            BarcodeTextBox.SelectAll();
        }

        /// <summary>Установить фокус на поле количества.</summary>
        public void FocusOnQty()
        {
            QtyTextbox.Focus();
            // Selecting the existing quantity lets new input overwrite it.
            QtyTextbox.SelectAll();
        }

        /// <summary>Товар.</summary>
        public void SetItem(Assortment assortment)
        {
            // Unbinding first keeps each label to a single binding when the item changes.
            UnBindControls();

            _assortment = assortment;
            ItemBindingSource.DataSource = _assortment;

            // With a null item the labels stay unbound and keep their previous text; ClearView is
            // what empties them.
            if (_assortment != null)
            {
                BindControls();
            }

            // The name helper receives the item even when it is null.
            _displayNameHelper.SetItem(assortment);
        }

        #endregion
    }
}
