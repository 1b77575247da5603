/*
 * Implements the scanner settings view as a WinForms user control. Whoever drives it through
 * IPageSettingsScannersView reads and sets the selected scanner definition, the selected timeout
 * and a use-scanner flag, and gets BackEvent and SaveEvent when the two buttons are clicked. Lists
 * arrive through SetScanners and SetTimeouts, which replace the data sources of two BindingSources
 * that feed the combo boxes. The read-only note box is bound to the Note property of the current
 * scanner item. That binding is created only in BindControls, which only SetScanners calls, so the
 * note box stays unbound until scanners have been supplied.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    /// <summary>
    /// Страничка для настройки сканнеров
    /// </summary>
    public partial class PageSettingsScanners : System.Windows.Forms.UserControl, IPageSettingsScannersView
    {
        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;

        #region Inplementation of IPageSettingsScannersView

        /// <summary>
        /// Данные о текущем сканнере для работы с учетом
        /// </summary>
        public ScannerDefinition CurrentScannerDefinition
        {
            // Current is null when the list is empty or has no position, and the as cast also
            // gives null for items of another type.
            get { return DriverTypeBindingSource.Current as ScannerDefinition; }
            set
            {
                if (value == null)
                {
                    // A null value requests position -1 directly and skips the IndexOf lookup.
                    DriverTypeBindingSource.Position = -1;
                    return;
                }

                // IndexOf compares items using the list's equality, so a definition not in the
                // current list gives -1, the same request as a null value.
                DriverTypeBindingSource.Position = DriverTypeBindingSource.IndexOf(value);
            }
        }

        /// <summary>
        /// Данные о текущем таймауте для сканнера для работы со сканнером
        /// </summary>
        public TimeoutDefinition CurrentTimeoutDefinition
        {
            get { return TimeoutBindingSource.Current as TimeoutDefinition; }
            set
            {
                if (value == null)
                {
                    TimeoutBindingSource.Position = -1;
                    return;
                }

                TimeoutBindingSource.Position = TimeoutBindingSource.IndexOf(value);
            }
        }

        /// <summary>
        /// Использовать сканнер
        /// </summary>
        public bool UseScanner
        {
            get { return UseScannerCheckBox.Checked; }
            set { UseScannerCheckBox.Checked = value; }
        }

        #endregion

        public PageSettingsScanners()
        {
            InitializeComponent();
            // The page starts hidden and becomes visible only through IView.Show.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindControls()
        {
            // As the scanner position moves, Text follows the current item's Note. Formatting is
            // enabled and updates are OnPropertyChanged, though the box itself is read-only.
            NoteTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DriverTypeBindingSource,
                                                                          "Note", true,
                                                                          System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Подключение обработчиков событий
        /// </summary>
        private void BindEvents()
        {
            // Subscribed once in the constructor; the lambdas drop the button's sender and
            // arguments and raise the page's own events with this page as sender.
            SaveButton.Click += (s, e) => OnSaveEvent();
            BackButton.Click += (s, e) => OnBackEvent();
        }

        /// <summary>
        /// Очистить представление
        /// </summary>
        public void ClearView()
        {
        }

        #region Implementation of IView

        /// <summary>
        /// Отображает представление
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        /// <summary>
        /// Скрывает представление
        /// </summary>
        void IView.Hide()
        {
            Hide();
        }

        #endregion
        

        private void OnBackEvent()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null dereference.
            EventHandler handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            EventHandler handler = SaveEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Установка фокуса
        /// </summary>
        public void SetFocus()
        {
            SaveButton.Focus();
        }

        /// <summary>
        /// Установка размера шрифта элементов отображения
        /// </summary>
        /// <param name="titleFontSize">Размер шрифта для заголовков</param>
        /// <param name="regularFontSize">Размер шрифта для обычного текста</param>
        /// <param name="smallFontSize">Размер шрифта для маленьких кнопок</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // titleFontSize is not applied here; inputs and labels take the regular size and the
            // two buttons the small size.
            UseScannerCheckBox.SetFont(regularFontSize);
            ScannerLabel.SetFont(regularFontSize);
            DriverTypeComboBox.SetFont(regularFontSize);
            TimeoutLabel.SetFont(regularFontSize);
            TimeoutComboBox.SetFont(regularFontSize);
            NoteTextBox.SetFont(regularFontSize);

            BackButton.SetFont(smallFontSize);
            SaveButton.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            SaveButton.SetBigImages();
        }

        /// <summary>
        /// Установка списка типов драйверов для сканнера
        /// </summary>
        public void SetScanners(IEnumerable<ScannerDefinition> scannerDefinitions)
        {
            if (scannerDefinitions == null) throw new ArgumentNullException("scannerDefinitions");

            // The Note binding is removed before the swap and added again after it, so it is
            // rebuilt against the new list.
            this.UnBindControls();

            // Assigning null first makes a repeated call with the same collection still reset the
            // list.
            this.DriverTypeBindingSource.DataSource = null;
            this.DriverTypeBindingSource.DataSource = scannerDefinitions;

            this.BindControls();
        }

        /// <summary>
        /// Установить размеры отображения странички
        /// </summary>
        /// <param name="width">Ширина экрана</param>
        /// <param name="height">Высота экрана</param>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Задать список таймаутов для выбора в представлении
        /// </summary>
        /// <param name="timeoutDefinitions">Список таймаутов для сканнера</param>
        public void SetTimeouts(IEnumerable<TimeoutDefinition> timeoutDefinitions)
        {
            if (timeoutDefinitions == null) throw new ArgumentNullException("timeoutDefinitions");

            // Same null-then-assign reset as for scanners; no control depends on this source, so
            // nothing is unbound.
            this.TimeoutBindingSource.DataSource = null;
            this.TimeoutBindingSource.DataSource = timeoutDefinitions;
        }

        private void UnBindControls()
        {
            NoteTextBox.DataBindings.Clear();
        }
    }
}
