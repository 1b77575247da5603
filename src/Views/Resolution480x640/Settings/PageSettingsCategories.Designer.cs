namespace ObmeMex.Views.Resolution480x640.Settings
{
    using System;
    using System.Windows.Forms;
    using Helpers;
    using Ui.Logic.Views.Settings;

    /// <summary>Страница с категориями настроек.</summary>
    public sealed class PageSettingsCategories : UserControl, IPageSettingsCategoriesView
    {

        #region Поля формы.
        /// <summary>Обязательная переменная конструктора.</summary>
        private System.ComponentModel.IContainer components;

        private ButtonImg CommonButton;
        private ButtonImg TemplatesButton;
        private ButtonImg WorkButton;
        private ButtonImg RestrictionsButton;
        private ButtonImg BackButton;
        private ButtonImg ScannerButton;
        #endregion

        #region Конструкторы.
        /// <summary>Общий конструктор класса.</summary>
        public PageSettingsCategories()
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
            this.CommonButton.Click += (s, e) => OnSettingsCommonEvent();
            this.TemplatesButton.Click += (s, e) => OnSettingsTemplatesEvent();
            this.WorkButton.Click += (s, e) => OnSettingsWorkEvent();
            this.RestrictionsButton.Click += (s, e) => OnSettingsRestrictionsEvent();
            this.ScannerButton.Click += (s, e) => OnSettingsScannersEvent();
            this.BackButton.Click += (s, e) => OnBackEvent();
        }

        /// <summary>Задаём картинки кнопкам.</summary>
        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(this.CommonButton);
            ImgButtonExtension.SetBigImages(this.TemplatesButton);
            ImgButtonExtension.SetBigImages(this.WorkButton);
            ImgButtonExtension.SetBigImages(this.RestrictionsButton);
            ImgButtonExtension.SetBigImages(this.BackButton);
            ImgButtonExtension.SetBigImages(this.ScannerButton);
        }
        #endregion

        #region Реализация IPageSettingsCategoriesView.

        #region Свойства.
        /// <summary>Фокус устанавливается на кнопку[общие]</summary>
        public void SetFocus()
        {
            this.CommonButton.Focus();
        }

        #endregion

        #region Поля.
        /// <summary>Событие закрытия страницы с категориями настроек.</summary>
        public event EventHandler BackEvent;

        /// <summary>Событие начала работы со страницей [Общие]</summary>
        public event EventHandler SettingsCommonEvent;

        /// <summary>Событие начала работы со страницей [Ограничения]</summary>
        public event EventHandler SettingsRestrictionsEvent;

        /// <summary>Событие начала работы со страницей [Сканеры]</summary>
        public event EventHandler SettingsScannersEvent;

        /// <summary>Событие начала работы со страницей [Шаблоны ШК]</summary>
        public event EventHandler SettingsTemplatesEvent;

        /// <summary>Событие начала работы со страницей [Режим работы]</summary>
        public event EventHandler SettingsWorkEvent;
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
            this.CommonButton.SetFont(titleFontSize);
            this.TemplatesButton.SetFont(titleFontSize);
            this.WorkButton.SetFont(titleFontSize);
            this.RestrictionsButton.SetFont(titleFontSize);
            this.ScannerButton.SetFont(titleFontSize);
            this.BackButton.SetFont(titleFontSize);
        }

        /// <summary>Очищаем фильтры поиска на странице.</summary>
        public void ClearView()
        {
        }
        #endregion

        #region ObmeMex.Ui.Logic.Abstract.IView Members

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

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            this.Show();
        }

        #endregion
        #endregion

        #region Обработчики визуальных событий.
        /// <summary>Cобытие закрытия страницы с категориями настроек.</summary>
        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие начала работы со страницей [Общие]</summary>
        private void OnSettingsCommonEvent()
        {
            var handler = this.SettingsCommonEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие начала работы со страницей [Ограничения]</summary>
        private void OnSettingsRestrictionsEvent()
        {
            var handler = this.SettingsRestrictionsEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие начала работы со страницей [Сканеры]</summary>
        private void OnSettingsScannersEvent()
        {
            var handler = this.SettingsScannersEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие начала работы со страницей [Шаблоны ШК]</summary>
        private void OnSettingsTemplatesEvent()
        {
            var handler = this.SettingsTemplatesEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Cобытие начала работы со страницей [Режим работы]</summary>
        private void OnSettingsWorkEvent()
        {
            var handler = this.SettingsWorkEvent;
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
            this.CommonButton = new ButtonImg();
            this.TemplatesButton = new ButtonImg();
            this.WorkButton = new ButtonImg();
            this.RestrictionsButton = new ButtonImg();
            this.ScannerButton = new ButtonImg();
            this.BackButton = new ButtonImg();
            this.SuspendLayout();
            // 
            // CommonButton - кнопка [общие]
			// 
            this.CommonButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.CommonButton.ButtonTextTop = "1. Общие";
            this.CommonButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.CommonButton.Location = new System.Drawing.Point(38, 16);
            this.CommonButton.Name = "CommonButton";
            this.CommonButton.Size = new System.Drawing.Size(405, 75);
            this.CommonButton.TabIndex = 0;
            this.CommonButton.TextColorClicked = System.Drawing.Color.White;
            this.CommonButton.TextColorDefault = System.Drawing.Color.Black;
            this.CommonButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // TemplatesButton - кнопка [шаблоны ШК]
			// 
            this.TemplatesButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.TemplatesButton.ButtonTextTop = "2. Шаблоны ШК";
            this.TemplatesButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.TemplatesButton.Location = new System.Drawing.Point(38, 97);
            this.TemplatesButton.Name = "TemplatesButton";
            this.TemplatesButton.Size = new System.Drawing.Size(405, 75);
            this.TemplatesButton.TabIndex = 1;
            this.TemplatesButton.TextColorClicked = System.Drawing.Color.White;
            this.TemplatesButton.TextColorDefault = System.Drawing.Color.Black;
            this.TemplatesButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // WorkButton - кнопка [режим работы]
			// 
            this.WorkButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.WorkButton.ButtonTextTop = "3. Режим работы";
            this.WorkButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.WorkButton.Location = new System.Drawing.Point(38, 178);
            this.WorkButton.Name = "WorkButton";
            this.WorkButton.Size = new System.Drawing.Size(405, 75);
            this.WorkButton.TabIndex = 2;
            this.WorkButton.TextColorClicked = System.Drawing.Color.White;
            this.WorkButton.TextColorDefault = System.Drawing.Color.Black;
            this.WorkButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // RestrictionsButton - кнопка [ограничения]
			// 
            this.RestrictionsButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.RestrictionsButton.ButtonTextTop = "4. Ограничения";
            this.RestrictionsButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.RestrictionsButton.Location = new System.Drawing.Point(38, 259);
            this.RestrictionsButton.Name = "RestrictionsButton";
            this.RestrictionsButton.Size = new System.Drawing.Size(405, 75);
            this.RestrictionsButton.TabIndex = 3;
            this.RestrictionsButton.TextColorClicked = System.Drawing.Color.White;
            this.RestrictionsButton.TextColorDefault = System.Drawing.Color.Black;
            this.RestrictionsButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ScannerButton - кнопка [сканеры]
			// 
            this.ScannerButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ScannerButton.ButtonTextTop = "5. Сканеры";
            this.ScannerButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.ScannerButton.Location = new System.Drawing.Point(38, 340);
            this.ScannerButton.Name = "ScannerButton";
            this.ScannerButton.Size = new System.Drawing.Size(405, 75);
            this.ScannerButton.TabIndex = 4;
            this.ScannerButton.TextColorClicked = System.Drawing.Color.White;
            this.ScannerButton.TextColorDefault = System.Drawing.Color.Black;
            this.ScannerButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton - кнопка [назад]
			// 
            this.BackButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.BackButton.ButtonTextTop = "6. Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(38, 421);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(405, 75);
            this.BackButton.TabIndex = 5;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsCategories - контейнер формы.
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.CommonButton);
            this.Controls.Add(this.TemplatesButton);
            this.Controls.Add(this.WorkButton);
            this.Controls.Add(this.RestrictionsButton);
            this.Controls.Add(this.ScannerButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageSettingsCategories";
            this.Size = new System.Drawing.Size(480, 640);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
