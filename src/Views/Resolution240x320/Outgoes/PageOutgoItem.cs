/*
 * Shows one outgo item on a 240-pixel-wide screen: a barcode field, quantity times a read-only
 * multiplier equals a read-only sum, the assortment name with three switchable name variants, the
 * external code and a total quantity. The control does no arithmetic itself. It raises events for
 * whoever subscribes: barcode entered (with typing time), save, back, quantity text changed, and a
 * short or long press of the mode button. That subscriber pushes values back through SetQty,
 * SetMultiplier, SetSummQty, SetTotalQty and the mode setters. SetItem and ClearView both remove
 * the external-code binding before touching ItemBindingSource, so item changes should go through
 * them.
 */
namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;
    using Ambient;
    using log4net;
    using ObmeMex.Domain.Data.Outgoes;
    using ObmeMex.Dtos.Conversion;
    using ObmeMex.Helpers;
    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views.Outgoes;

    public partial class PageOutgoItem : UserControl, IPageOutgoItemView
    {
        #region Fields

        /// <summary>Логгер.</summary>
        static readonly ILog Log = LogManager.GetLogger(typeof(PageOutgoItem));

        /// <summary>ПОмощник по переключению отображений наименоваия отгрузки.</summary>
        readonly DisplayNameHelper _displayNameHelper;

        /// <summary>Текущая отгрузка.</summary>
        OutgoItem _currentOutgoItem;

        /// <summary>Время нажатия на кнопку сохранения.</summary>
        DateTime _downDateTime;

        /// <summary>Продолжительность удержания кнопки сохранения.</summary>
        TimeSpan _downPeriod;

        /// <summary>Начало отсчета времени ввода штрих-кода.</summary>
        DateTime _barcodeStartEnter;

        /// <summary>Событие нажатия на кнопку выхода.</summary>
        public event EventHandler<EventArgs> BackEvent;
        
        /// <summary>Событие ввода штрих-кода.</summary>
        public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
        
        /// <summary>Событие нажатия на кнопку режима работы с количеством.</summary>
        public event EventHandler<EventArgs> ChangeQuantityModeEvent;

        /// <summary>Событие нажатия на кнопку режима работы с количеством с удержанием.</summary>
        public event EventHandler<EventArgs> ChangeQuantityModeLongEvent;
        
        /// <summary>Событие нажатия на кнопку сохранения количества.</summary>
        public event EventHandler<EventArgs> SaveEvent;

        /// <summary>Событие изменения количества.</summary>
        public event EventHandler<EventArgs> QtyChanged;
       
        #endregion

        /// <summary>Конструктор, инициализирующий отображение.
        /// </summary>
        public PageOutgoItem()
        {
            // InitializeComponent must run first: BindEvents, SetImages and the DisplayNameHelper
            // all use the controls it creates.
            InitializeComponent();

            // Start point for measuring how long a barcode takes to enter; KeyUp and GotFocus
            // reset it later.
            _barcodeStartEnter = TimeProvider.Current.Now;
            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();

            // The helper is given the three radio buttons, the three matching OutgoItem name
            // properties found by reflection, and the Text property of the name box as the target.
            // Type.GetProperty returns null if a property is renamed, so these strings must match
            // OutgoItem.
            var outgoItemType = typeof (OutgoItem);
            var textBoxType = typeof (System.Windows.Forms.TextBox);
            _displayNameHelper = new DisplayNameHelper(
                this,
                nameRb,
                name2Rb,
                name3Rb,
                outgoItemType.GetProperty("AssortmentName"),
                outgoItemType.GetProperty("AssortmentName2"),
                outgoItemType.GetProperty("AssortmentName3"),
                AssortmentNameTextbox,
                textBoxType.GetProperty("Text"));
        }

        #region IPageOutgoItemView Implementation

        /// <summary>Получить или установить значение штрих-кода.
        /// </summary>
        public string Barcode
        {
            get { return BarcodeTextBox.Text; }
            set { BarcodeTextBox.Text = value; }
        }
        
        /// <summary>Получить значение множителя для количества из соответсвующего текстового поля.
        /// </summary>
        public decimal? Multiplier
        {
            get
            {
                decimal multiplier;
                // Returns null when TryConvert fails, for example on the empty text left by
                // ClearView. The box is read-only, so its text normally comes only from
                // SetMultiplier.
                return DataConversion.TryConvert(MultiplierTextbox.Text, out multiplier) 
                    ? (decimal?)multiplier
                    : null;
            }
        }
 
        /// <summary>Получить значение количества из соответсвующего текстового поля.
        /// </summary>
        public decimal? Qty
        {
            get
            {
                decimal qty;
                // The user types this text, so any non-numeric entry yields null rather than an
                // exception.
                return DataConversion.TryConvert(QtyTextbox.Text, out qty)
                    ? (decimal?) qty
                    : null;
            }
        }

        #endregion

        #region Publich Methods

        /// <summary> Очистить вид.
        /// </summary>
        public void ClearView()
        {
            // The label binding is dropped before the source is set to null, so the label no
            // longer follows ItemBindingSource when its text is cleared below.
            UnBindControls();

            _currentOutgoItem = null;

            ItemBindingSource.DataSource = null;

            BarcodeTextBox.Text = string.Empty;
            // Changing QtyTextbox.Text raises TextChanged, so clearing a non-empty quantity also
            // raises QtyChanged.
            QtyTextbox.Text = string.Empty;
            MultiplierTextbox.Text = string.Empty;
            MultipliedQuantityTextbox.Text = string.Empty;
            AssortmentNameTextbox.Text = string.Empty;
            AssortmentExtCodeLabel.Text = string.Empty;
            TotalQuantityLabel.Text = string.Empty;
        }
        
        /// <summary>Установить фокус на поле ввода штрих-кода.
        /// </summary>
        public void FocusOnBarcode()
        {
            // SelectAll makes the next scan or keystroke replace the old barcode instead of
            // appending to it.
            BarcodeTextBox.Focus();
            BarcodeTextBox.SelectAll();
        }
        
        /// <summary>Установить фокус на кол-во
        /// </summary>
        public void FocusOnQty()
        {
            QtyTextbox.Focus();
            QtyTextbox.SelectAll();
        }

        /// <summary>Установить фокус на кнопку сохранения.
        /// </summary>
        public void FocusOnSave()
        {
            SaveButton.Focus();
        }

        /// <summary>Установить вид в режим дополнения.
        /// </summary>
        public void SetAdditionMode()
        {
            // Mode setters only change the button caption; the actual mode is kept by the handler
            // of ChangeQuantityModeEvent. Refresh shows the new caption at once.
            ChangeQuantityModeButton.ButtonTextTop = "+";
            ChangeQuantityModeButton.Refresh();
        }
        
        /// <summary>Установить вид в режим непрерывного вычитания.
        /// </summary>
        public void SetContinuousSubstructionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "--";
            ChangeQuantityModeButton.Refresh();
        }

        /// <summary>Установить вид в режим быстрого дополнения.
        /// </summary>
        public void SetFastAdditionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "++";
            ChangeQuantityModeButton.Refresh();
        }
        
        /// <summary> Установить фокус
        /// </summary>
        public void SetFocus()
        {
            // Initial focus always goes to barcode entry.
            FocusOnBarcode();
        }

        /// <summary>Установить размер шрифта отображения.
        /// </summary>
        /// <param name="titleFontSize">Размер шрифта заголовка.</param>
        /// <param name="regularFontSize">Размер обычного шрифта.</param>
        /// <param name="smallFontSize">Размер мелкого шрифта.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels and text boxes get the regular size; buttons and radio buttons get the small
            // size below.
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

        /// <summary>Установить отгрузку в отображение.
        /// </summary>
        /// <param name="outgoItem">Отгрузка.</param>
        public void SetItem(OutgoItem outgoItem)
        {
            // Unbinding first matters: DataBindings.Add throws if a binding for "Text" already
            // exists on the label, which would happen on the second SetItem.
            UnBindControls();

            _currentOutgoItem = outgoItem;
            ItemBindingSource.DataSource = _currentOutgoItem;

            // For a null item the label stays unbound and keeps its current text.
            if (_currentOutgoItem != null)
            {
                BindControls();
            }
            // The helper receives the item even when it is null, so it can update the name box for
            // the new item.
            _displayNameHelper.SetItem(outgoItem);
        }

        /// <summary>Установить множитель.
        /// </summary>
        public void SetMultiplier(decimal multiplier)
        {
            // InvariantCulture gives a fixed decimal point, so 2.5m becomes "2.5" whatever the
            // device culture is.
            MultiplierTextbox.Text = multiplier.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Установить кол-во.
        /// </summary>
        public void SetQty(decimal qty)
        {
            // Writing QtyTextbox raises QtyChanged through TextChanged. A QtyChanged handler that
            // calls SetQty with a different value will therefore be called again.
            QtyTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Установит вид  в режим подмены
        /// </summary>
        public void SetReplaceMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "З";
            ChangeQuantityModeButton.Refresh();
        }

        /// <summary>Установить размер отображения.
        /// </summary>
        /// <param name="width">Ширина.</param>
        /// <param name="height">Высота.</param>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Установить вид в режим вычитания.
        /// </summary>
        public void SetSubstructionMode()
        {
            ChangeQuantityModeButton.ButtonTextTop = "-";
            ChangeQuantityModeButton.Refresh();
        }

        /// <summary>Установить сумму кол-ва
        /// </summary>
        public void SetSummQty(decimal qty)
        {
            // Fills the read-only field to the right of "=".
            MultipliedQuantityTextbox.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Установить кол-во
        /// </summary>
        public void SetTotalQty(decimal qty)
        {
            TotalQuantityLabel.Text = qty.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Private Methods

        /// <summary>Биндить контролы.
        /// </summary>
        private void BindControls()
        {
            // Formatting is enabled and the mode is Never, so the label only displays
            // AssortmentExtCode and never writes back to the item.
            AssortmentExtCodeLabel.DataBindings.Add(
                    "Text",
                    ItemBindingSource,
                    "AssortmentExtCode",
                    true,
                    DataSourceUpdateMode.Never);
        }

        /// <summary>Назначить обработчики событий элементам управления.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            BarcodeTextBox.KeyUp +=
                (s, e) =>
                    {
                        // The start time is reset while the box holds at most one character, so
                        // the measured time runs from the first character. Example: the first
                        // character arrives at 0 ms and Enter at 120 ms, giving an elapsed time of
                        // 120 ms.
                        if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
                        {
                            _barcodeStartEnter = TimeProvider.Current.Now;
                        }

                        // Every key other than Enter only updates the timing.
                        if (e.KeyCode != Keys.Enter)
                        {
                            return;
                        }

                        var barcodeEnteredEventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
                        // The timer is reset right after measuring, so the next barcode gets its
                        // own elapsed time.
                        _barcodeStartEnter = TimeProvider.Current.Now;

                        OnBarcodeEntered(barcodeEnteredEventArgs);
                        // If a handler marked the event handled, the box keeps the Barcode value
                        // from the args; otherwise it is emptied for the next scan.
                        BarcodeTextBox.Text = barcodeEnteredEventArgs.Handled
                            ? barcodeEnteredEventArgs.Barcode
                            : string.Empty;
                    };

            SaveButton.Click += (s, e) => OnSaveEvent();

            // MouseDown records when the press started; MouseUp turns that into a hold duration
            // and lets ChangeMode pick the event.
            ChangeQuantityModeButton.MouseDown += (s, e) => _downDateTime = TimeProvider.Current.Now;

            ChangeQuantityModeButton.MouseUp +=
                (s, e) =>
                    {
                        _downPeriod = TimeProvider.Current.Now.Subtract(_downDateTime);
                        ChangeMode();
                    };

            // Every text change raises QtyChanged, including changes made by SetQty and ClearView,
            // not just typing.
            QtyTextbox.TextChanged += (s, e) => OnQtyChanged();
            QtyTextbox.KeyUp +=
                (s, e) =>
                        {
                            // Enter only moves focus to Save. Saving still requires the Save
                            // button.
                            if (e.KeyCode == Keys.Enter)
                            {
                                SaveButton.Focus();
                            }
                        };

            // Resetting on focus keeps time spent elsewhere out of the next barcode's elapsed
            // time.
            BarcodeTextBox.GotFocus += (s, e) => 
            {
                _barcodeStartEnter = TimeProvider.Current.Now;
            };          
        }

        /// <summary>Сменить режим.
        /// </summary>
        private void ChangeMode()
        {
            Log.DebugFormat("MouseDown: {0}ms", _downPeriod.TotalMilliseconds);
            // A hold of 700 ms or less counts as a short press: 650 ms raises
            // ChangeQuantityModeEvent, 701 ms raises ChangeQuantityModeLongEvent.
            if (_downPeriod.TotalMilliseconds <= 700)
            {
                OnChangeQuantityModeEvent();
            }
            else
            {
                OnChangeQuantityModeLongEvent();
            }
        }

        /// <summary>Обработчик нажатия на кнопку Назад.
        /// </summary>
        private void OnBackEvent()
        {
            // The delegate is copied to a local variable so an unsubscribe between the null check
            // and the call cannot leave a null handler to invoke.
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Вызвать событие ввода штрих-кода.
        /// </summary>
        /// <param name="e">Данные события.</param>
        private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
        {
            // A null argument is rejected before any subscriber sees it; the KeyUp handler always
            // passes a new instance.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var handler = BarcodeEntered;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Вызвать событие нажатия на кнопку Изменения режима работы с кол-вом.
        /// </summary>
        private void OnChangeQuantityModeEvent()
        {
            var handler = ChangeQuantityModeEvent;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Вызвать событие нажатия на кнопку изменения режима(долгое удержание).
        /// </summary>
        private void OnChangeQuantityModeLongEvent()
        {
            var handler = ChangeQuantityModeLongEvent;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Вызвать событие изменения кол-ва.
        /// </summary>
        private void OnQtyChanged()
        {
            var handler = QtyChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Вызвать событие нажатия на кнопку сохранения количества.
        /// </summary>
        private void OnSaveEvent()
        {
            var handler = SaveEvent;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        
        /// <summary>Установить картинки кнопок.
        /// </summary>
        private void SetImages()
        {
            // Gives all three image buttons the same large image set.
            ChangeQuantityModeButton.SetBigImages();
            BackButton.SetBigImages();
            SaveButton.SetBigImages();
        }

        /// <summary>Отменить бинденг с контролов.
        /// </summary>
        private void UnBindControls()
        {
            AssortmentExtCodeLabel.DataBindings.Clear();
        }

        #endregion

        /// <summary>
        /// The explicit IView members forward to the Control methods, so callers that hold only the
        /// interface can show, hide and marshal work onto the control's UI thread through Invoke.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }
    }
}
