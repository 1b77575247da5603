/*
 * A settings page where the user turns the scanner on or off, picks a driver type and a timeout
 * from two combo boxes, and reads a note about the chosen driver. The caller fills both lists with
 * SetScanners and SetTimeouts, then reads or sets the choices through CurrentScannerDefinition,
 * CurrentTimeoutDefinition and UseScanner. The Save and Back buttons only raise SaveEvent and
 * BackEvent, and the page stores nothing itself. The note box follows the driver combo because
 * both use DriverTypeBindingSource.
 */
namespace ObmeMex.Views.Resolution480x640.Settings {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using ObmeMex.Domain;
    using ObmeMex.Domain.Data;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views.Settings;

    using Domain.Data;

    /// <summary>
    /// Страница настроек сканнера
    /// </summary>
    public class PageSettingsScanners : UserControl, IPageSettingsScannersView {
        #region Fields

        private System.ComponentModel.IContainer components;
        private ButtonImg BackButton;
        private ButtonImg SaveButton;
        private Label ScannerLabel;
        private Label TimeoutLabel;
        private ComboBox DriverTypeComboBox;
        private ComboBox TimeoutComboBox;
        /// <summary>
        /// Shared by DriverTypeComboBox and the NoteTextBox binding, so changing the selected
        /// driver also changes the note shown.
        /// </summary>
        private BindingSource DriverTypeBindingSource;
        private BindingSource TimeoutBindingSource;
        private CheckBox UseScannerCheckBox;
        /// <summary>
        /// Read-only box showing the Note property of the current ScannerDefinition once
        /// BindControls has run.
        /// </summary>
        private TextBox NoteTextBox;

        #endregion
        #region Constructor

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PageSettingsScanners(){
            // Must run first, because BindEvents and SetImages use the buttons it creates.
            this.InitializeComponent();

            // The page starts hidden and appears only when IView.Show is called.
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        #endregion

        #region Methods

        private void BindControls(){
            // Binds Text to the Note of whichever ScannerDefinition is current in
            // DriverTypeBindingSource, so moving the combo selection updates the note.
            this.NoteTextBox.DataBindings.Add(new Binding("Text", DriverTypeBindingSource, "Note", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void BindEvents(){
            // The lambdas ignore the sender and arguments and forward to methods that raise the
            // page's own events.
            this.SaveButton.Click += (s, e) => this.OnSaveEvent();
            this.BackButton.Click += (s, e) => this.OnBackEvent();
        }

        public void ClearView()
        {

        }
        
        
        /// <summary>
        /// Освободить занятые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение, показывающее, что управляемые ресурсы следует освободить.</param>
        protected override void Dispose(bool disposing){
            // components holds both binding sources, because InitializeComponent creates them with
            // this container, so disposing it releases them.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Explicit IView members forward to the Control methods, so callers holding the view
        /// interface show and hide the real control.
        /// </summary>
        void IView.Show(){
            base.Show();
        }

        void IView.Hide(){
            base.Hide();
        }

        /// <summary>
        /// Установить фокус на предпочтительный контрол.
        /// </summary>
        public void SetFocus(){
            // Focus goes to Save, so the user can confirm the page with a single action.
            this.SaveButton.Focus();
        }

        /// <summary>
        /// Установить размер шрифтов для подэлементов вида.
        /// </summary>
        /// <param name="titleFontSize">
        /// Размер шрифта заголовка.
        /// </param>
        /// <param name="regularFontSize">
        /// Размер шрифта обычного размера.
        /// </param>
        /// <param name="smallFontSize">
        /// Размер шрифта для сообщений и подсказок.
        /// </param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize){
            // Selection controls and the note use the regular size. The two buttons below use the
            // small size.
            ControlHelper.SetFont(this.UseScannerCheckBox, regularFontSize);
            ControlHelper.SetFont(this.ScannerLabel, regularFontSize);
            ControlHelper.SetFont(this.DriverTypeComboBox, regularFontSize);
            ControlHelper.SetFont(this.TimeoutLabel, regularFontSize);
            ControlHelper.SetFont(this.TimeoutComboBox, regularFontSize);
            ControlHelper.SetFont(NoteTextBox, regularFontSize);

            ControlHelper.SetFont(this.BackButton, smallFontSize);
            ControlHelper.SetFont(this.SaveButton, smallFontSize);
        }

        private void SetImages(){
            this.BackButton.SetBigImages();
            this.SaveButton.SetBigImages();
        }

        /// <summary>
        /// Установить список видов сканнеров в комбобоксе.
        /// </summary>
        /// <param name="scannerDefinitions">
        /// The scanner definitions.
        /// </param>
        public void SetScanners(IEnumerable<ScannerDefinition> scannerDefinitions) {
            // An empty list is accepted and leaves CurrentScannerDefinition null. Only null is
            // rejected.
            if (scannerDefinitions==null)
                throw new ArgumentNullException("scannerDefinitions");
            // Removes the note binding before the list is replaced, so the binding is never
            // attached to a list that is being swapped out. It is then rebuilt against the new
            // list.
            UnBindControls();
            // Clearing to null first means the next assignment is always a change, so the list
            // reloads even when the same collection is passed again.
            DriverTypeBindingSource.DataSource = null;
            DriverTypeBindingSource.DataSource = scannerDefinitions;
            BindControls();
        }

        /// <summary>
        /// Установить размер страницы.
        /// </summary>
        /// <param name="width">
        /// Ширина страницы.
        /// </param>
        /// <param name="height">
        /// Высота страницы.
        /// </param>
        public void SetSize(int width, int height){
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Установить список таймаутов в комбобоксе.
        /// </summary>
        /// <param name="timeoutDefinitions">
        /// The timeout definitions.
        /// </param>
        public void SetTimeouts(IEnumerable<TimeoutDefinition> timeoutDefinitions) {
            if (timeoutDefinitions == null)
                throw new ArgumentNullException("timeoutDefinitions");
            // Uses the same null-then-assign reset. No control besides the combo box is bound to
            // timeouts, so nothing needs to be unbound.
            TimeoutBindingSource.DataSource = null;
            TimeoutBindingSource.DataSource = timeoutDefinitions;
        }

        /// <summary>
        /// Отбиндить контролы
        /// </summary>
        private void UnBindControls() {
            this.NoteTextBox.DataBindings.Clear();
        }

        #endregion


        private void OnBackEvent()
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from setting it to
            // null between the check and the call.
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Происходит, если пользователь нажал кнопку "Назад".
        /// </summary>
        public event EventHandler BackEvent;

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие возникает когда пользователь пытается сохранить значения в форме.
        /// </summary>
        public event EventHandler SaveEvent;

        /// <summary>
        /// Возьмите или установите текущий <see cref="ScannerDefinition"/>.
        /// </summary>
        public ScannerDefinition CurrentScannerDefinition
        {
            get
            {
                // Returns null when the list is empty or no item is selected.
                return DriverTypeBindingSource.Current as ScannerDefinition;
            }
            set
            {
                if (value == null)
                    DriverTypeBindingSource.Position = -1;
                else
                {
                    // IndexOf finds the item by the list's own equality, so the value must be one
                    // of the items (or equal to one) passed to SetScanners.
                    var i = DriverTypeBindingSource.IndexOf(value);
                    DriverTypeBindingSource.Position = i;
                }
            }
        }

        /// <summary>
        /// Возьмите или установите текущий <see cref="TimeoutDefinition"/>.
        /// </summary>
        public TimeoutDefinition CurrentTimeoutDefinition
        {
            get
            {
                return TimeoutBindingSource.Current as TimeoutDefinition;
            }
            set
            {
                if (value == null)
                    TimeoutBindingSource.Position = -1;
                else
                {
                    // Has the same precondition as the driver setter: the value must match an item
                    // given to SetTimeouts.
                    var i = TimeoutBindingSource.IndexOf(value);
                    TimeoutBindingSource.Position = i;
                }
            }
        }

        /// <summary>
        /// Возьмите или установите признак необходимости использования встроенного сканнера.
        /// </summary>
        public bool UseScanner
        {
            get
            {
                // Reads the checkbox directly. It is not data-bound.
                return UseScannerCheckBox.Checked;
            }
            set
            {
                UseScannerCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns this
        /// control, so code on other threads can update the page.
        /// </summary>
        object IView.Invoke(Delegate method) {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, Object[] args) {
            return base.Invoke(method, args);
        }

        /// <summary>
        /// Both binding sources start with a type as their DataSource, which lets the combos know
        /// the Name member before real lists arrive. BeginInit and EndInit bracket their setup, and
        /// the layout is fixed at 240×300 until SetSize changes it.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SaveButton = new ObmeMex.Helpers.ButtonImg();
            this.ScannerLabel = new System.Windows.Forms.Label();
            this.TimeoutLabel = new System.Windows.Forms.Label();
            this.DriverTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DriverTypeComboBox = new System.Windows.Forms.ComboBox();
            this.TimeoutComboBox = new System.Windows.Forms.ComboBox();
            this.TimeoutBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.UseScannerCheckBox = new System.Windows.Forms.CheckBox();
            this.NoteTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.DriverTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // BackButton
            // 
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 3;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.ButtonTextTop = "Сохранить";
            this.SaveButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SaveButton.Location = new System.Drawing.Point(127, 270);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(110, 27);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.TextColorClicked = System.Drawing.Color.White;
            this.SaveButton.TextColorDefault = System.Drawing.Color.Black;
            this.SaveButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ScannerLabel
            // 
            this.ScannerLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ScannerLabel.Location = new System.Drawing.Point(3, 26);
            this.ScannerLabel.Name = "ScannerLabel";
            this.ScannerLabel.Size = new System.Drawing.Size(231, 20);
            this.ScannerLabel.Text = "Тип драйвера сканнера";
            // 
            // TimeoutLabel
            // 
            this.TimeoutLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.TimeoutLabel.Location = new System.Drawing.Point(3, 74);
            this.TimeoutLabel.Name = "TimeoutLabel";
            this.TimeoutLabel.Size = new System.Drawing.Size(231, 20);
            this.TimeoutLabel.Text = "Таймаут";
            // 
            // DriverTypeBindingSource
            // 
            this.DriverTypeBindingSource.AllowNew = false;
            this.DriverTypeBindingSource.DataSource = typeof(ObmeMex.Domain.Data.ScannerDefinition);
            // 
            // DriverTypeComboBox
            // 
            this.DriverTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DriverTypeComboBox.DataSource = this.DriverTypeBindingSource;
            this.DriverTypeComboBox.DisplayMember = "Name";
            this.DriverTypeComboBox.Location = new System.Drawing.Point(6, 49);
            this.DriverTypeComboBox.Name = "DriverTypeComboBox";
            this.DriverTypeComboBox.Size = new System.Drawing.Size(228, 22);
            this.DriverTypeComboBox.TabIndex = 1;
            // 
            // TimeoutComboBox
            // 
            this.TimeoutComboBox.DataSource = this.TimeoutBindingSource;
            this.TimeoutComboBox.DisplayMember = "Name";
            this.TimeoutComboBox.Location = new System.Drawing.Point(6, 97);
            this.TimeoutComboBox.Name = "TimeoutComboBox";
            this.TimeoutComboBox.Size = new System.Drawing.Size(107, 22);
            this.TimeoutComboBox.TabIndex = 2;
            // 
            // TimeoutBindingSource
            // 
            this.TimeoutBindingSource.AllowNew = false;
            this.TimeoutBindingSource.DataSource = typeof(ObmeMex.Domain.Data.TimeoutDefinition);
            // 
            // UseScannerCheckBox
            // 
            this.UseScannerCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.UseScannerCheckBox.Location = new System.Drawing.Point(6, 3);
            this.UseScannerCheckBox.Name = "UseScannerCheckBox";
            this.UseScannerCheckBox.Size = new System.Drawing.Size(228, 20);
            this.UseScannerCheckBox.TabIndex = 0;
            this.UseScannerCheckBox.Text = "Использовать сканнер";
            // 
            // NoteTextBox
            // 
            this.NoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NoteTextBox.BackColor = System.Drawing.Color.White;
            this.NoteTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoteTextBox.Location = new System.Drawing.Point(6, 125);
            this.NoteTextBox.Multiline = true;
            this.NoteTextBox.Name = "NoteTextBox";
            this.NoteTextBox.ReadOnly = true;
            this.NoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NoteTextBox.Size = new System.Drawing.Size(228, 139);
            this.NoteTextBox.TabIndex = 5;
            this.NoteTextBox.Text = "..";
            // 
            // PageSettingsScanners
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NoteTextBox);
            this.Controls.Add(this.UseScannerCheckBox);
            this.Controls.Add(this.TimeoutComboBox);
            this.Controls.Add(this.DriverTypeComboBox);
            this.Controls.Add(this.TimeoutLabel);
            this.Controls.Add(this.ScannerLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SaveButton);
            this.Name = "PageSettingsScanners";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.DriverTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
