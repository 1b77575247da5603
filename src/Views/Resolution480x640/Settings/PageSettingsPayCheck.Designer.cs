namespace ObmeMex.Views.Resolution480x640.Settings
{
    using System;
    using System.Windows.Forms;
    using Helpers;
    using ObmeMex.Ui.Logic.Views.Settings;
    
    /// <summary>Страница с настройками вывода уведомлений о методе оплаты "Оплата по сопроводительном листу".</summary>
    public class PageSettingsPayCheck : UserControl, IPageSettingsPayCheckView
    {
        #region Поля формы.
        /// <summary>Обязательная переменная конструктора.</summary>
        private System.ComponentModel.IContainer components;

        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;

        /// <summary>Check box for notification about barcode before pay check.</summary>
        private CheckBox AskPayCheckBarcodeCheckBox;

        #endregion

        #region Свойства.
        /// <summary>Разрешить ручной ввод ШК по клавиатуре терминала.</summary>
        public bool AllowManualInputBarcode { get => this.checkBoxManualInputBarcode.Checked; set => this.checkBoxManualInputBarcode.Checked = value; }

        /// <summary>Разрешить ручной ввод номера лицевого счёта по клавиатуре терминала.</summary>
        public bool AllowManualInputExtCode { get => this.checkBoxManualInputExtCode.Checked; set => this.checkBoxManualInputExtCode.Checked = value; }

        /// <summary>Get or set a value that indicates does the application should notify about the barcode before pay check.</summary>
        public bool AskPayCheckBarcode { get => this.AskPayCheckBarcodeCheckBox.Checked; set => this.AskPayCheckBarcodeCheckBox.Checked = value; }
        #endregion

        #region Конструктор.
        /// <summary>Общий конструктор класса.</summary>
        public PageSettingsPayCheck()
        {
            // Инизиализируем компоненты.
            this.InitializeComponent();

            // Скрываем страницу.
            this.Visible = false;

            // Связываем события с их обработчиками.
            this.BindEvents();

            // Задаём картинки.
            this.SetImages();
        }
        #endregion

        #region Методы.
        /// <summary>Связываем события с их обработчиками.</summary>
        private void BindEvents()
        {
            this.buttonSave.Click += (s, e) => OnSaveEvent();
            this.buttonBack.Click += (s, e) => OnBackEvent();
        }

        /// <summary>Задаём картинки кнопкам.</summary>
        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(this.buttonSave);
            ImgButtonExtension.SetBigImages(this.buttonBack);
        }
        #endregion

        #region Реализация IPageSettingsPayCheckView.

        #region Свойства.
        /// <summary>Фокус устанавливается на кнопку[сохранить]</summary>
        public void SetFocus()
        {
            this.buttonSave.Focus();
        }
        #endregion

        #region Поля.
        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;
        #endregion

        #region Методы.
        /// <summary>Устанавливает заданный размер неспользуемой клиентской области страницы.</summary>
        /// <param name="width">Ширина.</param>
        /// <param name="height">Высота.</param>
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>Задаём размер шрифта на странице.</summary>
        /// <param name="titleFontSize">Размер шрифта для титульных элементов.</param>
        /// <param name="regularFontSize">Размер шрифта для обычных элементов.</param>
        /// <param name="smallFontSize">Размер шрифта для маленьких элементов.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.checkBoxManualInputBarcode.SetFont(regularFontSize);
            this.checkBoxManualInputExtCode.SetFont(regularFontSize);
            this.AskPayCheckBarcodeCheckBox.SetFont(regularFontSize);
            this.buttonBack.SetFont(smallFontSize);
            this.buttonSave.SetFont(smallFontSize);
        }

        /// <summary>Очищаем фильтры поиска на странице.</summary>
        public void ClearView()
        {
        }
        #endregion

        #region ObmeMex.Ui.Logic.Abstract.IView Members

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            this.Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            this.Hide();
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(System.Delegate @delegate)
        {
            return this.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(System.Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }

        #endregion
        #endregion

        #region Обработчики визуальных событий.
        /// <summary>Cобытие закрытия страницы по нажатию кнопки [назад]</summary>
        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие сохранения настроек по нажатию кнопки [сохранить]</summary>
        private void OnSaveEvent()
        {
            var handler = this.SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Дизайнер форм.
        /// <summary>Освобождает все используемые ресурсы.</summary>
        /// <param name="disposing">Истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.</summary>
        private void InitializeComponent()
        {
            this.buttonBack = new ButtonImg();
            this.buttonSave = new ButtonImg();
            this.checkBoxManualInputBarcode = new CheckBox();
            this.checkBoxManualInputExtCode = new CheckBox();
            this.AskPayCheckBarcodeCheckBox = new CheckBox();
            this.SuspendLayout();

            // 
            // buttonBack - кнопка [Назад]
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave - кнопка [Сохранить]
			// 
            this.buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // checkBoxManualInputBarcode - датчик [РАЗРЕШИТЬ РУЧНОЙ ВВОД ШК]
			// 
            this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(0, 3);
            this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(234, 20);
            this.checkBoxManualInputBarcode.TabIndex = 0;
            this.checkBoxManualInputBarcode.Text = "Разрешить ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode - датчик [РАЗРЕШИТЬ РУЧНОЙ ВВОД Л.С.]
			// 
            this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(0, 28);
            this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(234, 20);
            this.checkBoxManualInputExtCode.TabIndex = 1;
            this.checkBoxManualInputExtCode.Text = "Разрешить ручной ввод л. к.";
            // 
            // AskPayCheckBarcodeCheckBox - датчик [Запрашивать ШК для квитанции]
			// 
            this.AskPayCheckBarcodeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AskPayCheckBarcodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.AskPayCheckBarcodeCheckBox.Location = new System.Drawing.Point(0, 54);
            this.AskPayCheckBarcodeCheckBox.Name = "AskPayCheckBarcodeCheckBox";
            this.AskPayCheckBarcodeCheckBox.Size = new System.Drawing.Size(234, 20);
            this.AskPayCheckBarcodeCheckBox.TabIndex = 5;
            this.AskPayCheckBarcodeCheckBox.Text = "Запрашивать ШК для чека";
            // 
            // PageSettingsPayCheck - контейнер формы.
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.AskPayCheckBarcodeCheckBox);
            this.Controls.Add(this.checkBoxManualInputBarcode);
            this.Controls.Add(this.checkBoxManualInputExtCode);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsPayCheck";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
