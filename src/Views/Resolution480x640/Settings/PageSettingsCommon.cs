/*
 * A settings page for a 480x640 screen that implements IPageSettingsCommonView. Typed properties
 * read and write the values of its text boxes, check boxes and retention combo box, and button
 * clicks become view events for subscribers to handle. The constructor must run its steps in
 * order: build controls, hide the page, wire clicks, set button images, then load the retention
 * list. ShowExtraSettings and HideExtraSettings expand or collapse the port and timeout block by
 * moving BottomPanel and resizing the scrollable HoldPanel.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Linq;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Settings;
using ObmeMex.Ui.Logic;
using ObmeMex.Domain;

#endregion

namespace ObmeMex.Views.Resolution480x640.Settings
{
    public sealed class PageSettingsCommon : UserControl, IPageSettingsCommonView
    {
        /// <summary>
        /// Items behind DocumentRetentionComboBox, reached through DocumentRetensionIntervalBS. The
        /// DocumentRetentionIntervals setter searches this list, so it has to hold the same
        /// instances the combo shows.
        /// </summary>
        private System.ComponentModel.BindingList<DocumentRetentionInterval> _documentRetentionIntervals;

        #region Construct

        public PageSettingsCommon()
        {
            // This must come first, because every later step uses controls that are created here.
            InitializeComponent();
            // The page starts hidden and only shows once something sets Visible.
            Visible = false;
            BindEvents();
            SetImages();
            FillData();
		}

        #endregion

        #region Implementation of IPageSettingsCommonView

        public void ClearView()
        {
        }

        public int? ConnectionCloseTimeout
        {
			// The success flag from TryConvert is ignored, so the getter returns whatever
			// TryConvert left in result. In the setter, a null value goes through
			// Convert.ToString(object), which gives an empty string and clears the box; a value of
			// 30 is shown as "30".
			get { int? result; DataConversion.TryConvert(ConnCloseTimeoutTextBox.Text, out result); return result; }
			set { ConnCloseTimeoutTextBox.Text = Convert.ToString(value); }
        }

        public int? ConnectionOpenTimeout
        {
			get { int? result; DataConversion.TryConvert(ConnOpenTimeoutTextBox.Text, out result); return result; }
            set { ConnOpenTimeoutTextBox.Text = Convert.ToString(value); }
        }

        public int? ControlPort
        {
			get { int? result; DataConversion.TryConvert(ControlPortTextBox.Text, out result); return result; }
			set { ControlPortTextBox.Text = Convert.ToString(value); }
        }

        public string DatabaseDirectoryPath
        {
            get { return DbPathTextbox.Text; }
            set { DbPathTextbox.Text = value; }
        }

        public bool DeleteDocumentsAfterTransmit
        {
            get { return checkBoxDeleteDocumentsAfterTransmit.Checked; }
            set { checkBoxDeleteDocumentsAfterTransmit.Checked = value; }
        }

        public string DeviceId
        {
            get { return IdTextbox.Text; }
            set { IdTextbox.Text = value; }
        }

        public string DeviceServiceIpAddress
        {
            get { return IpTextbox.Text; }
            set { IpTextbox.Text = value; }
        }

        public DocumentRetentionIntervals DocumentRetentionIntervals
        {
            get
            {
                // Throws if nothing is selected, for example if the combo has no items.
                var item = DocumentRetentionComboBox.SelectedItem as DocumentRetentionInterval;
                if (item == null)
                   throw new InvalidOperationException("В комбо-боксе не выбран ни один объект.");

                return item.Interval;
            }
            set
            {
                // The setter looks the value up in the bound list instead of creating a new item,
                // because SelectedItem only matches an instance that is in the data source. A
                // value missing from CreateList's result throws.
                var item = _documentRetentionIntervals.FirstOrDefault(obj => obj.Interval == value);
                if (item == null)
                    throw new InvalidOperationException(string.Format("Невозможно найти значение '{0}' среди допустимых значений.", value));

                DocumentRetentionComboBox.SelectedItem = item;
            }
        }

        public decimal? RegularFontSize
        {
            // Convert.ToString(decimal) formats with the current culture, so 12.5 can show as
            // "12,5". Parsing back relies on DataConversion handling the same format.
            get { decimal? result; DataConversion.TryConvert(RegularTextBox.Text, out result); return result; }
			set { RegularTextBox.Text = Convert.ToString(value); }
        }

        public string SettingsPassword
        {
            get { return PasswordTextbox.Text; }
            set { PasswordTextbox.Text = value; }
        }

        public decimal? SmallFontSize
        {
            get { decimal? result; DataConversion.TryConvert(SmallTextBox.Text, out result); return result; }
			set { SmallTextBox.Text = Convert.ToString(value); }
        }

        public string TempDirectoryPath
        {
            get { return TempPathTextBox.Text; }
            set { TempPathTextBox.Text = value; }
        }

        public decimal? TitleFontSize
        {
            get { decimal? result; DataConversion.TryConvert(TitleTextBox.Text, out result); return result; }
			set { TitleTextBox.Text = Convert.ToString(value); }
        }

        public int? TransmitTimeout
        {
			get { int? result; DataConversion.TryConvert(DataTransTimeoutTextBox.Text, out result); return result; }
			set { DataTransTimeoutTextBox.Text = Convert.ToString(value); }
        }

        public bool UsePasswordForDbList
        {
            get { return checkBoxPasswordForDbList.Checked; }
            set { checkBoxPasswordForDbList.Checked = value; }
        }

        public bool UsePasswordForExit
        {
            get { return checkBoxPasswordForExit.Checked; }
            set { checkBoxPasswordForExit.Checked = value; }
        }
        public void HideExtraSettings()
        {
            // BottomPanel moves up into the space CollapsePanel took. HoldPanel shrinks by
            // CollapsePanel's height so MainPanel's scroll range fits the shorter content; with
            // the designer height of 157 it becomes 650 - 157 = 493. The 650 here must stay in
            // step with ShowExtraSettings.
            BottomPanel.Top = CollapsePanel.Top;
            CollapsePanel.Visible = false;
            HoldPanel.Height = 650 - CollapsePanel.Height;
            // The button shows "+" while collapsed and "-" while expanded. Refresh redraws the
            // custom button so the new text appears.
            ExpandSettingsButton.ButtonTextTop = "+";
            ExpandSettingsButton.Refresh();
        }

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels, text inputs, check boxes and the combo use the regular size.
            IpLabel.SetFont(regularFontSize);
            IpTextbox.SetFont(regularFontSize);
            IdLabel.SetFont(regularFontSize);
            IdTextbox.SetFont(regularFontSize);
            PasswordLabel.SetFont(regularFontSize);
            PasswordTextbox.SetFont(regularFontSize);
            checkBoxPasswordForDbList.SetFont(regularFontSize);
            checkBoxPasswordForExit.SetFont(regularFontSize);
            DbPathLabel.SetFont(regularFontSize);
            DbPathTextbox.SetFont(regularFontSize);
            FontLabel.SetFont(regularFontSize);
            Font1Label.SetFont(regularFontSize);
            Font2Label.SetFont(regularFontSize);
            Font3Label.SetFont(regularFontSize);
            checkBoxDeleteDocumentsAfterTransmit.SetFont(regularFontSize);
            ControlPortLabel.SetFont(regularFontSize);
            ControlPortTextBox.SetFont(regularFontSize);
            ConnOpenTimeoutLabel.SetFont(regularFontSize);
            ConnOpenTimeoutTextBox.SetFont(regularFontSize);
            ConnCloseTimeoutLabel.SetFont(regularFontSize);
            ConnCloseTimeoutTextBox.SetFont(regularFontSize);
            DataTransTimeoutLabel.SetFont(regularFontSize);
            DataTransTimeoutTextBox.SetFont(regularFontSize);
            label1.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            label4.SetFont(regularFontSize);
            TempPathTextBox.SetFont(regularFontSize);
            DocumentRetentionLabel.SetFont(regularFontSize);
            DocumentRetentionComboBox.SetFont(regularFontSize);

            // Buttons and the three font-size input boxes use the small size.
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
            DbPathButton.SetFont(smallFontSize);
            PasswordButton.SetFont(smallFontSize);
            IdButton.SetFont(smallFontSize);
            buttonCheckConnection.SetFont(smallFontSize);
            IpButton.SetFont(smallFontSize);
            TitleTextBox.SetFont(smallFontSize);
            RegularTextBox.SetFont(smallFontSize);
            SmallTextBox.SetFont(smallFontSize);
            ExpandSettingsButton.SetFont(smallFontSize);
            TempPathButton.SetFont(smallFontSize);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void ShowExtraSettings()
        {
            // The fixed offsets undo HideExtraSettings: BottomPanel sits below CollapsePanel
            // (which ends at 55 + 157 = 212 in the designer) and HoldPanel goes back to full
            // height.
            BottomPanel.Top = 266;
            CollapsePanel.Visible = true;
            HoldPanel.Height = 650;
            ExpandSettingsButton.ButtonTextTop = "-";
            ExpandSettingsButton.Refresh();
        }

        /// <summary>
        /// Raised only through the private On* methods below, with this page as sender.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler CheckConnectionEvent;
        public event EventHandler ExpandExtraSettingsEvent;
        public event EventHandler SaveEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent;

        #endregion
        #region private

        private void BindEvents()
        {
            // Clicks are forwarded through lambdas so the event arguments from the buttons are
            // replaced by EventArgs.Empty.
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonCheckConnection.Click += (s, e) => OnCheckConnectionEvent();
            ExpandSettingsButton.Click += (s, e) => OnExpandExtraSettingsEvent();
            // Each "..." button is paired with its text box and label. The three-argument
            // OnTextEditEvent overload is passed as the callback, and the temp path row uses
            // label4 as its label.
            IpButton.AttachEditTextEvents(IpTextbox, IpLabel, OnTextEditEvent);
            IdButton.AttachEditTextEvents(IdTextbox, IdLabel, OnTextEditEvent);
            PasswordButton.AttachEditTextEvents(PasswordTextbox, PasswordLabel, OnTextEditEvent);
            DbPathButton.AttachEditTextEvents(DbPathTextbox, DbPathLabel, OnTextEditEvent);
            TempPathButton.AttachEditTextEvents(TempPathTextBox, label4, OnTextEditEvent);
        }

        private void FillData()
        {
            // The designer binds the BindingSource to the type only, which gives no rows. Setting
            // it to null first and then to the list rebinds the combo to the actual intervals.
            _documentRetentionIntervals = new System.ComponentModel.BindingList<DocumentRetentionInterval>(DocumentRetentionInterval.CreateList());
            DocumentRetensionIntervalBS.DataSource = null;
            DocumentRetensionIntervalBS.DataSource = _documentRetentionIntervals;
        }

        private void SetImages()
        {
            // Only the buttons listed here get the big images. ExpandSettingsButton keeps its
            // designer look.
            IpButton.SetBigImages();
            buttonCheckConnection.SetBigImages();
            IdButton.SetBigImages();
            PasswordButton.SetBigImages();
            DbPathButton.SetBigImages();
            buttonBack.SetBigImages();
            buttonSave.SetBigImages();
            TempPathButton.SetBigImages();
        }

        private void OnBackEvent()
        {
            // Copying the delegate to a local means that an unsubscribe between the null check and
            // the call cannot cause a NullReferenceException. The other On* methods use the same
            // pattern.
            var handler = BackEvent;
            if(handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnCheckConnectionEvent()
        {
            var handler = CheckConnectionEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnExpandExtraSettingsEvent()
        {
            var handler = ExpandExtraSettingsEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction )
        {
            // Wraps the title, current text and result callback from AttachEditTextEvents into
            // TextEditEventArgs, so subscribers get one object.
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = TextEditEvent;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Label IpLabel;
        private TextBox IpTextbox;
        private Label IdLabel;
        private TextBox IdTextbox;
        private Label PasswordLabel;
        private TextBox PasswordTextbox;
        private CheckBox checkBoxPasswordForDbList;
        private ButtonImg buttonSave;
        private ButtonImg buttonBack;
        private ButtonImg buttonCheckConnection;
        private TextBox DbPathTextbox;
        private Label DbPathLabel;
        private ButtonImg IdButton;
        private ButtonImg PasswordButton;
        private ButtonImg DbPathButton;
        private ButtonImg IpButton;
        private Label FontLabel;
        private Label Font1Label;
        private Label Font2Label;
        private Label Font3Label;
        private TextBox TitleTextBox;
        private TextBox RegularTextBox;
        private TextBox SmallTextBox;
        private Panel MainPanel;
        private CheckBox checkBoxDeleteDocumentsAfterTransmit;
        private Panel HoldPanel;
        private ButtonImg ExpandSettingsButton;
        private Panel CollapsePanel;
        private Panel BottomPanel;
        private TextBox DataTransTimeoutTextBox;
        private Label DataTransTimeoutLabel;
        private TextBox ConnCloseTimeoutTextBox;
        private Label ConnCloseTimeoutLabel;
        private TextBox ConnOpenTimeoutTextBox;
        private Label ConnOpenTimeoutLabel;
        private TextBox ControlPortTextBox;
        private Label ControlPortLabel;
        private Label label1;
        private Label label3;
        private Label label2;
        private Label label4;
        private TextBox TempPathTextBox;
        private ButtonImg TempPathButton;
        private Label DocumentRetentionLabel;
        private ComboBox DocumentRetentionComboBox;
        private BindingSource DocumentRetensionIntervalBS;
        private CheckBox checkBoxPasswordForExit;

        protected override void Dispose(bool disposing)
        {
            // components holds the BindingSource, which was created with this container. Child
            // controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MainPanel (480x442, AutoScroll) hosts HoldPanel, which holds the IP row, CollapsePanel
        /// (port and timeouts) and BottomPanel (the other settings). Back and Save are added to the
        /// page itself at y=534, below the scroll area, so they stay in place while MainPanel
        /// scrolls. The combo shows each item's Text and uses Interval as its value. The timeout
        /// boxes allow at most 4 characters and the port box 5.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.IpLabel = new System.Windows.Forms.Label();
            this.IpTextbox = new System.Windows.Forms.TextBox();
            this.IdLabel = new System.Windows.Forms.Label();
            this.IdTextbox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextbox = new System.Windows.Forms.TextBox();
            this.checkBoxPasswordForDbList = new System.Windows.Forms.CheckBox();
            this.DbPathTextbox = new System.Windows.Forms.TextBox();
            this.DbPathLabel = new System.Windows.Forms.Label();
            this.FontLabel = new System.Windows.Forms.Label();
            this.Font1Label = new System.Windows.Forms.Label();
            this.Font2Label = new System.Windows.Forms.Label();
            this.Font3Label = new System.Windows.Forms.Label();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.RegularTextBox = new System.Windows.Forms.TextBox();
            this.SmallTextBox = new System.Windows.Forms.TextBox();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.HoldPanel = new System.Windows.Forms.Panel();
            this.CollapsePanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.DataTransTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.DataTransTimeoutLabel = new System.Windows.Forms.Label();
            this.ConnCloseTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.ConnCloseTimeoutLabel = new System.Windows.Forms.Label();
            this.ConnOpenTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.ConnOpenTimeoutLabel = new System.Windows.Forms.Label();
            this.ControlPortTextBox = new System.Windows.Forms.TextBox();
            this.ControlPortLabel = new System.Windows.Forms.Label();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.checkBoxPasswordForExit = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TempPathTextBox = new System.Windows.Forms.TextBox();
            this.TempPathButton = new ObmeMex.Helpers.ButtonImg();
            this.checkBoxDeleteDocumentsAfterTransmit = new System.Windows.Forms.CheckBox();
            this.IdButton = new ObmeMex.Helpers.ButtonImg();
            this.DbPathButton = new ObmeMex.Helpers.ButtonImg();
            this.PasswordButton = new ObmeMex.Helpers.ButtonImg();
            this.DocumentRetensionIntervalBS = new System.Windows.Forms.BindingSource(this.components);
            this.DocumentRetentionComboBox = new System.Windows.Forms.ComboBox();
            this.DocumentRetentionLabel = new System.Windows.Forms.Label();
            this.ExpandSettingsButton = new ObmeMex.Helpers.ButtonImg();
            this.buttonCheckConnection = new ObmeMex.Helpers.ButtonImg();
            this.IpButton = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.MainPanel.SuspendLayout();
            this.HoldPanel.SuspendLayout();
            this.CollapsePanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DocumentRetensionIntervalBS)).BeginInit();
            this.SuspendLayout();
            // 
            // IpLabel
            // 
            this.IpLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.IpLabel.Location = new System.Drawing.Point(6, 4);
            this.IpLabel.Name = "IpLabel";
            this.IpLabel.Size = new System.Drawing.Size(179, 20);
            this.IpLabel.Text = "IP-адрес Device Service:";
            // 
            // IpTextbox
            // 
            this.IpTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IpTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IpTextbox.Location = new System.Drawing.Point(6, 25);
            this.IpTextbox.MaxLength = 15;
            this.IpTextbox.Name = "IpTextbox";
            this.IpTextbox.Size = new System.Drawing.Size(355, 26);
            this.IpTextbox.TabIndex = 0;
            // 
            // IdLabel
            // 
            this.IdLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.IdLabel.Location = new System.Drawing.Point(3, 3);
            this.IdLabel.Name = "IdLabel";
            this.IdLabel.Size = new System.Drawing.Size(215, 20);
            this.IdLabel.Text = "Идентификатор устройства:";
            // 
            // IdTextbox
            // 
            this.IdTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IdTextbox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.IdTextbox.Location = new System.Drawing.Point(6, 26);
            this.IdTextbox.Name = "IdTextbox";
            this.IdTextbox.Size = new System.Drawing.Size(419, 29);
            this.IdTextbox.TabIndex = 0;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.PasswordLabel.Location = new System.Drawing.Point(3, 55);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(215, 20);
            this.PasswordLabel.Text = "Пароль на вход в настройки:";
            // 
            // PasswordTextbox
            // 
            this.PasswordTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PasswordTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.PasswordTextbox.Location = new System.Drawing.Point(6, 78);
            this.PasswordTextbox.Name = "PasswordTextbox";
            this.PasswordTextbox.Size = new System.Drawing.Size(419, 26);
            this.PasswordTextbox.TabIndex = 2;
            // 
            // checkBoxPasswordForDbList
            // 
            this.checkBoxPasswordForDbList.Location = new System.Drawing.Point(3, 110);
            this.checkBoxPasswordForDbList.Name = "checkBoxPasswordForDbList";
            this.checkBoxPasswordForDbList.Size = new System.Drawing.Size(202, 20);
            this.checkBoxPasswordForDbList.TabIndex = 4;
            this.checkBoxPasswordForDbList.Text = "Пароль для сп. БД подр.";
            // 
            // DbPathTextbox
            // 
            this.DbPathTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DbPathTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DbPathTextbox.Location = new System.Drawing.Point(5, 156);
            this.DbPathTextbox.Name = "DbPathTextbox";
            this.DbPathTextbox.Size = new System.Drawing.Size(419, 26);
            this.DbPathTextbox.TabIndex = 5;
            // 
            // DbPathLabel
            // 
            this.DbPathLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.DbPathLabel.Location = new System.Drawing.Point(6, 133);
            this.DbPathLabel.Name = "DbPathLabel";
            this.DbPathLabel.Size = new System.Drawing.Size(215, 20);
            this.DbPathLabel.Text = "Директория БД:";
            // 
            // FontLabel
            // 
            this.FontLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.FontLabel.Location = new System.Drawing.Point(5, 237);
            this.FontLabel.Name = "FontLabel";
            this.FontLabel.Size = new System.Drawing.Size(215, 20);
            this.FontLabel.Text = "Шрифт:";
            // 
            // Font1Label
            // 
            this.Font1Label.Location = new System.Drawing.Point(5, 257);
            this.Font1Label.Name = "Font1Label";
            this.Font1Label.Size = new System.Drawing.Size(57, 20);
            this.Font1Label.Text = "Больш.";
            // 
            // Font2Label
            // 
            this.Font2Label.Location = new System.Drawing.Point(78, 257);
            this.Font2Label.Name = "Font2Label";
            this.Font2Label.Size = new System.Drawing.Size(60, 20);
            this.Font2Label.Text = "Обычн.";
            // 
            // Font3Label
            // 
            this.Font3Label.Location = new System.Drawing.Point(156, 257);
            this.Font3Label.Name = "Font3Label";
            this.Font3Label.Size = new System.Drawing.Size(60, 20);
            this.Font3Label.Text = "Мал.";
            // 
            // TitleTextBox
            // 
            this.TitleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TitleTextBox.Location = new System.Drawing.Point(5, 274);
            this.TitleTextBox.MaxLength = 15;
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new System.Drawing.Size(67, 26);
            this.TitleTextBox.TabIndex = 9;
            // 
            // RegularTextBox
            // 
            this.RegularTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RegularTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.RegularTextBox.Location = new System.Drawing.Point(68, 274);
            this.RegularTextBox.MaxLength = 15;
            this.RegularTextBox.Name = "RegularTextBox";
            this.RegularTextBox.Size = new System.Drawing.Size(82, 26);
            this.RegularTextBox.TabIndex = 10;
            // 
            // SmallTextBox
            // 
            this.SmallTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SmallTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.SmallTextBox.Location = new System.Drawing.Point(144, 274);
            this.SmallTextBox.MaxLength = 15;
            this.SmallTextBox.Name = "SmallTextBox";
            this.SmallTextBox.Size = new System.Drawing.Size(107, 26);
            this.SmallTextBox.TabIndex = 11;
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MainPanel.AutoScroll = true;
            this.MainPanel.Controls.Add(this.HoldPanel);
            this.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(480, 442);
            // 
            // HoldPanel
            // 
            this.HoldPanel.Controls.Add(this.CollapsePanel);
            this.HoldPanel.Controls.Add(this.BottomPanel);
            this.HoldPanel.Controls.Add(this.ExpandSettingsButton);
            this.HoldPanel.Controls.Add(this.buttonCheckConnection);
            this.HoldPanel.Controls.Add(this.IpButton);
            this.HoldPanel.Controls.Add(this.IpTextbox);
            this.HoldPanel.Controls.Add(this.IpLabel);
            this.HoldPanel.Location = new System.Drawing.Point(0, 0);
            this.HoldPanel.Name = "HoldPanel";
            this.HoldPanel.Size = new System.Drawing.Size(460, 586);
            // 
            // CollapsePanel
            // 
            this.CollapsePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CollapsePanel.Controls.Add(this.label3);
            this.CollapsePanel.Controls.Add(this.label2);
            this.CollapsePanel.Controls.Add(this.label1);
            this.CollapsePanel.Controls.Add(this.DataTransTimeoutTextBox);
            this.CollapsePanel.Controls.Add(this.DataTransTimeoutLabel);
            this.CollapsePanel.Controls.Add(this.ConnCloseTimeoutTextBox);
            this.CollapsePanel.Controls.Add(this.ConnCloseTimeoutLabel);
            this.CollapsePanel.Controls.Add(this.ConnOpenTimeoutTextBox);
            this.CollapsePanel.Controls.Add(this.ConnOpenTimeoutLabel);
            this.CollapsePanel.Controls.Add(this.ControlPortTextBox);
            this.CollapsePanel.Controls.Add(this.ControlPortLabel);
            this.CollapsePanel.Location = new System.Drawing.Point(0, 55);
            this.CollapsePanel.Name = "CollapsePanel";
            this.CollapsePanel.Size = new System.Drawing.Size(460, 157);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(417, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 20);
            this.label3.Text = "сек";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(417, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 20);
            this.label2.Text = "сек";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(419, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 20);
            this.label1.Text = "сек";
            // 
            // DataTransTimeoutTextBox
            // 
            this.DataTransTimeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DataTransTimeoutTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DataTransTimeoutTextBox.Location = new System.Drawing.Point(335, 106);
            this.DataTransTimeoutTextBox.MaxLength = 4;
            this.DataTransTimeoutTextBox.Name = "DataTransTimeoutTextBox";
            this.DataTransTimeoutTextBox.Size = new System.Drawing.Size(61, 26);
            this.DataTransTimeoutTextBox.TabIndex = 4;
            this.DataTransTimeoutTextBox.WordWrap = false;
            // 
            // DataTransTimeoutLabel
            // 
            this.DataTransTimeoutLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.DataTransTimeoutLabel.Location = new System.Drawing.Point(6, 104);
            this.DataTransTimeoutLabel.Name = "DataTransTimeoutLabel";
            this.DataTransTimeoutLabel.Size = new System.Drawing.Size(265, 28);
            this.DataTransTimeoutLabel.Text = "Таймаут передачи данных:";
            // 
            // ConnCloseTimeoutTextBox
            // 
            this.ConnCloseTimeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnCloseTimeoutTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ConnCloseTimeoutTextBox.Location = new System.Drawing.Point(335, 72);
            this.ConnCloseTimeoutTextBox.MaxLength = 4;
            this.ConnCloseTimeoutTextBox.Name = "ConnCloseTimeoutTextBox";
            this.ConnCloseTimeoutTextBox.Size = new System.Drawing.Size(61, 26);
            this.ConnCloseTimeoutTextBox.TabIndex = 3;
            this.ConnCloseTimeoutTextBox.WordWrap = false;
            // 
            // ConnCloseTimeoutLabel
            // 
            this.ConnCloseTimeoutLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.ConnCloseTimeoutLabel.Location = new System.Drawing.Point(5, 71);
            this.ConnCloseTimeoutLabel.Name = "ConnCloseTimeoutLabel";
            this.ConnCloseTimeoutLabel.Size = new System.Drawing.Size(246, 27);
            this.ConnCloseTimeoutLabel.Text = "Таймаут закрытия соед.:";
            // 
            // ConnOpenTimeoutTextBox
            // 
            this.ConnOpenTimeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnOpenTimeoutTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ConnOpenTimeoutTextBox.Location = new System.Drawing.Point(335, 34);
            this.ConnOpenTimeoutTextBox.MaxLength = 4;
            this.ConnOpenTimeoutTextBox.Name = "ConnOpenTimeoutTextBox";
            this.ConnOpenTimeoutTextBox.Size = new System.Drawing.Size(61, 26);
            this.ConnOpenTimeoutTextBox.TabIndex = 2;
            this.ConnOpenTimeoutTextBox.WordWrap = false;
            // 
            // ConnOpenTimeoutLabel
            // 
            this.ConnOpenTimeoutLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.ConnOpenTimeoutLabel.Location = new System.Drawing.Point(5, 34);
            this.ConnOpenTimeoutLabel.Name = "ConnOpenTimeoutLabel";
            this.ConnOpenTimeoutLabel.Size = new System.Drawing.Size(266, 26);
            this.ConnOpenTimeoutLabel.Text = "Тайматут открытия соед.:";
            // 
            // ControlPortTextBox
            // 
            this.ControlPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlPortTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ControlPortTextBox.Location = new System.Drawing.Point(335, 2);
            this.ControlPortTextBox.MaxLength = 5;
            this.ControlPortTextBox.Name = "ControlPortTextBox";
            this.ControlPortTextBox.Size = new System.Drawing.Size(98, 26);
            this.ControlPortTextBox.TabIndex = 0;
            this.ControlPortTextBox.WordWrap = false;
            // 
            // ControlPortLabel
            // 
            this.ControlPortLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.ControlPortLabel.Location = new System.Drawing.Point(5, 0);
            this.ControlPortLabel.Name = "ControlPortLabel";
            this.ControlPortLabel.Size = new System.Drawing.Size(214, 28);
            this.ControlPortLabel.Text = "Порт управления:";
            // 
            // BottomPanel
            // 
            this.BottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BottomPanel.Controls.Add(this.checkBoxPasswordForExit);
            this.BottomPanel.Controls.Add(this.label4);
            this.BottomPanel.Controls.Add(this.TempPathTextBox);
            this.BottomPanel.Controls.Add(this.TempPathButton);
            this.BottomPanel.Controls.Add(this.SmallTextBox);
            this.BottomPanel.Controls.Add(this.RegularTextBox);
            this.BottomPanel.Controls.Add(this.TitleTextBox);
            this.BottomPanel.Controls.Add(this.checkBoxDeleteDocumentsAfterTransmit);
            this.BottomPanel.Controls.Add(this.IdTextbox);
            this.BottomPanel.Controls.Add(this.IdLabel);
            this.BottomPanel.Controls.Add(this.PasswordLabel);
            this.BottomPanel.Controls.Add(this.PasswordTextbox);
            this.BottomPanel.Controls.Add(this.checkBoxPasswordForDbList);
            this.BottomPanel.Controls.Add(this.FontLabel);
            this.BottomPanel.Controls.Add(this.DbPathLabel);
            this.BottomPanel.Controls.Add(this.IdButton);
            this.BottomPanel.Controls.Add(this.DbPathTextbox);
            this.BottomPanel.Controls.Add(this.DbPathButton);
            this.BottomPanel.Controls.Add(this.PasswordButton);
            this.BottomPanel.Controls.Add(this.Font1Label);
            this.BottomPanel.Controls.Add(this.Font2Label);
            this.BottomPanel.Controls.Add(this.Font3Label);
            this.BottomPanel.Controls.Add(this.DocumentRetentionComboBox);
            this.BottomPanel.Controls.Add(this.DocumentRetentionLabel);
            this.BottomPanel.Location = new System.Drawing.Point(0, 218);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(460, 368);
            // 
            // checkBoxPasswordForExit
            // 
            this.checkBoxPasswordForExit.Location = new System.Drawing.Point(223, 110);
            this.checkBoxPasswordForExit.Name = "checkBoxPasswordForExit";
            this.checkBoxPasswordForExit.Size = new System.Drawing.Size(202, 20);
            this.checkBoxPasswordForExit.TabIndex = 24;
            this.checkBoxPasswordForExit.Text = "Пароль для выхода";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(5, 185);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(215, 20);
            this.label4.Text = "Временная директория:";
            // 
            // TempPathTextBox
            // 
            this.TempPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TempPathTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TempPathTextBox.Location = new System.Drawing.Point(6, 208);
            this.TempPathTextBox.Name = "TempPathTextBox";
            this.TempPathTextBox.Size = new System.Drawing.Size(419, 26);
            this.TempPathTextBox.TabIndex = 7;
            // 
            // TempPathButton
            // 
            this.TempPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TempPathButton.ButtonTextTop = "...";
            this.TempPathButton.Location = new System.Drawing.Point(429, 208);
            this.TempPathButton.Name = "TempPathButton";
            this.TempPathButton.Size = new System.Drawing.Size(26, 26);
            this.TempPathButton.TabIndex = 8;
            this.TempPathButton.TextColorClicked = System.Drawing.Color.White;
            this.TempPathButton.TextColorDefault = System.Drawing.Color.Black;
            this.TempPathButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // checkBoxDeleteDocumentsAfterTransmit
            // 
            this.checkBoxDeleteDocumentsAfterTransmit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxDeleteDocumentsAfterTransmit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.checkBoxDeleteDocumentsAfterTransmit.Location = new System.Drawing.Point(1, 306);
            this.checkBoxDeleteDocumentsAfterTransmit.Name = "checkBoxDeleteDocumentsAfterTransmit";
            this.checkBoxDeleteDocumentsAfterTransmit.Size = new System.Drawing.Size(456, 20);
            this.checkBoxDeleteDocumentsAfterTransmit.TabIndex = 12;
            this.checkBoxDeleteDocumentsAfterTransmit.Text = "Удалять документы после передачи";
            // 
            // IdButton
            // 
            this.IdButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IdButton.ButtonTextTop = "...";
            this.IdButton.Location = new System.Drawing.Point(429, 26);
            this.IdButton.Name = "IdButton";
            this.IdButton.Size = new System.Drawing.Size(26, 26);
            this.IdButton.TabIndex = 1;
            this.IdButton.TextColorClicked = System.Drawing.Color.White;
            this.IdButton.TextColorDefault = System.Drawing.Color.Black;
            this.IdButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // DbPathButton
            // 
            this.DbPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DbPathButton.ButtonTextTop = "...";
            this.DbPathButton.Location = new System.Drawing.Point(429, 156);
            this.DbPathButton.Name = "DbPathButton";
            this.DbPathButton.Size = new System.Drawing.Size(26, 26);
            this.DbPathButton.TabIndex = 6;
            this.DbPathButton.TextColorClicked = System.Drawing.Color.White;
            this.DbPathButton.TextColorDefault = System.Drawing.Color.Black;
            this.DbPathButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PasswordButton
            // 
            this.PasswordButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PasswordButton.ButtonTextTop = "...";
            this.PasswordButton.Location = new System.Drawing.Point(429, 78);
            this.PasswordButton.Name = "PasswordButton";
            this.PasswordButton.Size = new System.Drawing.Size(26, 26);
            this.PasswordButton.TabIndex = 3;
            this.PasswordButton.TextColorClicked = System.Drawing.Color.White;
            this.PasswordButton.TextColorDefault = System.Drawing.Color.Black;
            this.PasswordButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // DocumentRetensionIntervalBS
            // 
            this.DocumentRetensionIntervalBS.DataSource = typeof(ObmeMex.Ui.Logic.DocumentRetentionInterval);
            // 
            // DocumentRetentionComboBox
            // 
            this.DocumentRetentionComboBox.DataSource = this.DocumentRetensionIntervalBS;
            this.DocumentRetentionComboBox.DisplayMember = "Text";
            this.DocumentRetentionComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.DocumentRetentionComboBox.Location = new System.Drawing.Point(144, 332);
            this.DocumentRetentionComboBox.Name = "DocumentRetentionComboBox";
            this.DocumentRetentionComboBox.Size = new System.Drawing.Size(157, 24);
            this.DocumentRetentionComboBox.TabIndex = 22;
            this.DocumentRetentionComboBox.ValueMember = "Interval";
            // 
            // DocumentRetentionLabel
            // 
            this.DocumentRetentionLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.DocumentRetentionLabel.Location = new System.Drawing.Point(3, 329);
            this.DocumentRetentionLabel.Name = "DocumentRetentionLabel";
            this.DocumentRetentionLabel.Size = new System.Drawing.Size(140, 20);
            this.DocumentRetentionLabel.Text = "Время устар. д-та";
            // 
            // ExpandSettingsButton
            // 
            this.ExpandSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExpandSettingsButton.ButtonTextTop = "+";
            this.ExpandSettingsButton.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.ExpandSettingsButton.Location = new System.Drawing.Point(429, 25);
            this.ExpandSettingsButton.Name = "ExpandSettingsButton";
            this.ExpandSettingsButton.Size = new System.Drawing.Size(26, 26);
            this.ExpandSettingsButton.TabIndex = 3;
            this.ExpandSettingsButton.TextColorClicked = System.Drawing.Color.White;
            this.ExpandSettingsButton.TextColorDefault = System.Drawing.Color.Black;
            this.ExpandSettingsButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonCheckConnection
            // 
            this.buttonCheckConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckConnection.ButtonTextTop = "Пр.";
            this.buttonCheckConnection.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonCheckConnection.Location = new System.Drawing.Point(399, 25);
            this.buttonCheckConnection.Name = "buttonCheckConnection";
            this.buttonCheckConnection.Size = new System.Drawing.Size(26, 26);
            this.buttonCheckConnection.TabIndex = 2;
            this.buttonCheckConnection.TextColorClicked = System.Drawing.Color.White;
            this.buttonCheckConnection.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCheckConnection.TextColorFocused = System.Drawing.Color.Black;
            // 
            // IpButton
            // 
            this.IpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IpButton.ButtonTextTop = "...";
            this.IpButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.IpButton.Location = new System.Drawing.Point(367, 25);
            this.IpButton.Name = "IpButton";
            this.IpButton.Size = new System.Drawing.Size(26, 26);
            this.IpButton.TabIndex = 1;
            this.IpButton.TextColorClicked = System.Drawing.Color.White;
            this.IpButton.TextColorDefault = System.Drawing.Color.Black;
            this.IpButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(5, 534);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(140, 60);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(335, 534);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(140, 60);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsCommon
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsCommon";
            this.Size = new System.Drawing.Size(480, 640);
            this.MainPanel.ResumeLayout(false);
            this.HoldPanel.ResumeLayout(false);
            this.CollapsePanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DocumentRetensionIntervalBS)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
