/*
 * Implements a settings screen for checking price tags, sized for a 240x320 display, that shows a
 * barcode prefix, two day counts and two manual-input flags. The presenter reads and writes these
 * through string and bool properties that go straight to the controls, with no cached copy and no
 * parsing here. The Back and Save buttons raise BackEvent and SaveEvent with this view as sender.
 * The constructor builds the controls, starts the view hidden, wires the button clicks and sets
 * the button images, in that order.
 */
namespace ObmeMex.Views.Resolution240x320.Settings
{
    using System;
    using System.Windows.Forms;

    using ObmeMex.Helpers;

    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views.Settings;

    /// <summary>
    /// Представление Настройки проверки ценников.
    /// </summary>
    public class PageSettingsCheckPrices : UserControl, IPageSettingsCheckPricesView
    {
        private System.ComponentModel.IContainer components = null;

        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private Label PriceTicketPrefixLabel;
        private TextBox PriceTicketPrefixTextBox;
        private Label PriceTicketMaxDaysLabel;
        private Label PriceTicketWarnDaysLabel;
        private TextBox PriceTicketMaxDaysTextBox;
        private TextBox PriceTicketWarnDaysTextBox;
        
        
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        
        /// <summary>
        /// Событие. Нажатие кнопки Назад.
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// Событие. Нажатие кнопки Сохранить.
        /// </summary>
        public event EventHandler SaveEvent;

        /// <summary>
        /// Reads and writes the checkbox state directly, so the value is always what the screen
        /// currently shows.
        /// </summary>
        public bool AllowManualInputBarcode
        {
            get { return this.checkBoxManualInputBarcode.Checked; }
            set { this.checkBoxManualInputBarcode.Checked = value; }
        }

        public bool AllowManualInputExtCode
        {
            get { return this.checkBoxManualInputExtCode.Checked; }
            set { this.checkBoxManualInputExtCode.Checked = value; }
        }

        /// <summary>
        /// Returns the text as typed, up to four characters because of MaxLength. An empty or
        /// non-numeric string reaches the caller unchanged, because nothing here converts it.
        /// </summary>
        public string PriceTicketMaxDays
        {
            get { return PriceTicketMaxDaysTextBox.Text; }
            set { PriceTicketMaxDaysTextBox.Text = value; }
        }

        /// <summary>
        /// The text box limits typed input to two characters, and the text is passed through as is.
        /// </summary>
        public string PriceTicketPrefix
        {
            get { return PriceTicketPrefixTextBox.Text; }
            set { PriceTicketPrefixTextBox.Text = value; }
        }

        public string PriceTicketWarnDays
        {
            get { return PriceTicketWarnDaysTextBox.Text; }
            set { PriceTicketWarnDaysTextBox.Text = value; }
        }



        /// <summary>
        /// Конструктор представления.
        /// </summary>
        public PageSettingsCheckPrices()
        {
            // Must run first, because BindEvents and SetImages use the buttons created here, and
            // those fields are null before it.
            this.InitializeComponent();

            // The view starts hidden and becomes visible only through IView.Show.
            this.Visible = false;

            this.BindEvents();

            this.SetImages();
        }

        /// <summary>
        /// Привязка событий.
        /// </summary>
        private void BindEvents()
        {
            // The lambdas ignore the button's sender and arguments, so subscribers receive this
            // view as sender.
            this.buttonSave.Click += (s, e) => this.OnSaveEvent();
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
        }

        /// <summary>
        /// Очистка представления.
        /// </summary>
        public void ClearView()
        {
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBack = new ButtonImg();
            this.buttonSave = new ButtonImg();
            this.PriceTicketPrefixLabel = new Label();
            this.PriceTicketPrefixTextBox = new TextBox();
            this.PriceTicketMaxDaysLabel = new Label();
            this.PriceTicketWarnDaysLabel = new Label();
            this.PriceTicketMaxDaysTextBox = new TextBox();
            this.PriceTicketWarnDaysTextBox = new TextBox();
            this.checkBoxManualInputBarcode = new CheckBox();
            this.checkBoxManualInputExtCode = new CheckBox();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 5;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PriceTicketPrefixLabel
            // 
            this.PriceTicketPrefixLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketPrefixLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PriceTicketPrefixLabel.Location = new System.Drawing.Point(0, 0);
            this.PriceTicketPrefixLabel.Name = "PriceTicketPrefixLabel";
            this.PriceTicketPrefixLabel.Size = new System.Drawing.Size(182, 20);
            this.PriceTicketPrefixLabel.Text = "Префикс ШК ценников:";
            // 
            // PriceTicketPrefixTextBox
            // 
            this.PriceTicketPrefixTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketPrefixTextBox.Location = new System.Drawing.Point(185, 27);
            this.PriceTicketPrefixTextBox.MaxLength = 2;
            this.PriceTicketPrefixTextBox.Name = "PriceTicketPrefixTextBox";
            this.PriceTicketPrefixTextBox.Size = new System.Drawing.Size(52, 21);
            this.PriceTicketPrefixTextBox.TabIndex = 0;
            this.PriceTicketPrefixTextBox.WordWrap = false;
            // 
            // PriceTicketMaxDaysLabel
            // 
            this.PriceTicketMaxDaysLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketMaxDaysLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PriceTicketMaxDaysLabel.Location = new System.Drawing.Point(3, 52);
            this.PriceTicketMaxDaysLabel.Name = "PriceTicketMaxDaysLabel";
            this.PriceTicketMaxDaysLabel.Size = new System.Drawing.Size(234, 20);
            this.PriceTicketMaxDaysLabel.Text = "Срок действия ценника (дни):";
            // 
            // PriceTicketWarnDaysLabel
            // 
            this.PriceTicketWarnDaysLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketWarnDaysLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PriceTicketWarnDaysLabel.Location = new System.Drawing.Point(3, 99);
            this.PriceTicketWarnDaysLabel.Name = "PriceTicketWarnDaysLabel";
            this.PriceTicketWarnDaysLabel.Size = new System.Drawing.Size(234, 57);
            this.PriceTicketWarnDaysLabel.Text = "Количество дней, за которое предупреждать об окончании срока действия ценника:";
            // 
            // PriceTicketMaxDaysTextBox
            // 
            this.PriceTicketMaxDaysTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketMaxDaysTextBox.Location = new System.Drawing.Point(133, 75);
            this.PriceTicketMaxDaysTextBox.MaxLength = 4;
            this.PriceTicketMaxDaysTextBox.Name = "PriceTicketMaxDaysTextBox";
            this.PriceTicketMaxDaysTextBox.Size = new System.Drawing.Size(104, 21);
            this.PriceTicketMaxDaysTextBox.TabIndex = 1;
            this.PriceTicketMaxDaysTextBox.WordWrap = false;
            // 
            // PriceTicketWarnDaysTextBox
            // 
            this.PriceTicketWarnDaysTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PriceTicketWarnDaysTextBox.Location = new System.Drawing.Point(133, 159);
            this.PriceTicketWarnDaysTextBox.MaxLength = 4;
            this.PriceTicketWarnDaysTextBox.Name = "PriceTicketWarnDaysTextBox";
            this.PriceTicketWarnDaysTextBox.Size = new System.Drawing.Size(104, 21);
            this.PriceTicketWarnDaysTextBox.TabIndex = 2;
            this.PriceTicketWarnDaysTextBox.WordWrap = false;
            // 
            // checkBoxManualInputBarcode
            // 
            this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 186);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(234, 20);
            this.checkBoxManualInputBarcode.TabIndex = 3;
            this.checkBoxManualInputBarcode.Text = "Разрешить ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 211);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(234, 20);
            this.checkBoxManualInputExtCode.TabIndex = 4;
            this.checkBoxManualInputExtCode.Text = "Разрешить ручной ввод л. к.";
            // 
            // PageSettingsCheckPrices
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.checkBoxManualInputBarcode);
            this.Controls.Add(this.checkBoxManualInputExtCode);
            this.Controls.Add(this.PriceTicketPrefixTextBox);
            this.Controls.Add(this.PriceTicketMaxDaysTextBox);
            this.Controls.Add(this.PriceTicketWarnDaysTextBox);
            this.Controls.Add(this.PriceTicketWarnDaysLabel);
            this.Controls.Add(this.PriceTicketMaxDaysLabel);
            this.Controls.Add(this.PriceTicketPrefixLabel);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsCheckPrices";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Обрабатывает событие. Кнопка Назад.
        /// </summary>
        private void OnBackEvent()
        {
            // Copying the delegate to a local before the null check means an unsubscribe between
            // the check and the call cannot leave it null. With no subscribers, a click does
            // nothing.
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обрабатывает событие. Кнопка Сохранить.
        /// </summary>
        private void OnSaveEvent()
        {
            var handler = this.SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Настраивает размер.
        /// </summary>
        /// <param name="width">Ширина в пикселях.</param>
        /// <param name="height">Высота в пикселях.</param>
        public void SetSize(int width, int height)
        {
            // Only the control's own size changes, and the children then move according to their
            // Anchor. For example, widening from 240 to 480 moves the Save button and the
            // right-anchored text boxes 240 pixels right and stretches the labels and checkboxes.
            // The Back button keeps its position.
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Настраивает размер шрифта.
        /// </summary>
        /// <param name="titleFontSize">Размер для заголовков.</param>
        /// <param name="regularFontSize">Размер обычный для содержимого окна.</param>
        /// <param name="smallFontSize">Размер мелкий для подсказок и второстепенных объектов.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels, text boxes and checkboxes get the regular size, and the two buttons get the
            // small size.
            this.PriceTicketPrefixLabel.SetFont(regularFontSize);
            this.PriceTicketPrefixTextBox.SetFont(regularFontSize);
            this.PriceTicketMaxDaysLabel.SetFont(regularFontSize);
            this.PriceTicketMaxDaysTextBox.SetFont(regularFontSize);
            this.PriceTicketWarnDaysLabel.SetFont(regularFontSize);
            this.PriceTicketWarnDaysTextBox.SetFont(regularFontSize);
            this.checkBoxManualInputBarcode.SetFont(regularFontSize);
            this.checkBoxManualInputExtCode.SetFont(regularFontSize);
            
            this.buttonBack.SetFont(smallFontSize);
            this.buttonSave.SetFont(smallFontSize);
        }

        /// <summary>
        /// Настройка изображений на кнопках
        /// </summary>
        private void SetImages()
        {
            this.buttonSave.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        /// <summary>
        /// Explicit interface implementations forward to the control's own Show and Hide, so
        /// callers holding only IView can toggle visibility.
        /// </summary>
        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Установить фокус на первый контрол.
        /// </summary>
        public void SetFocus()
        {
            // Focus goes to the Save button rather than to any input field.
            this.buttonSave.Focus();
        }
    }
}
