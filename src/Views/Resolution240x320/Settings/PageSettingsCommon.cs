/*
 * A settings page control that shows the values its properties get and set, and turns button
 * clicks into events for whoever drives it. Numeric properties parse their text boxes with
 * DataConversion.TryConvert when read and write the value back with Convert.ToString when set. The
 * constructor builds the layout first, then hooks the buttons, then loads the retention choices
 * that the DocumentRetentionIntervals property searches. ShowExtraSettings and HideExtraSettings
 * move BottomPanel and resize HoldPanel so the timeout and port block inside CollapsePanel appears
 * or disappears.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
	public sealed class PageSettingsCommon : UserControl, IPageSettingsCommonView
	{
		/// <summary>
		/// Filled by FillData and bound through DocumentRetensionIntervalBS; the
		/// DocumentRetentionIntervals setter looks up its item here.
		/// </summary>
		BindingList<DocumentRetentionInterval> _documentRetentionIntervals;

		IContainer components;
		Label IpLabel;
		TextBox IpTextbox;
		Label IdLabel;
		TextBox IdTextbox;
		Label PasswordLabel;
		TextBox PasswordTextbox;
		CheckBox checkBoxPasswordForDbList;
		ButtonImg buttonSave;
		ButtonImg buttonBack;
		ButtonImg buttonCheckConnection;
		TextBox DbPathTextbox;
		Label DbPathLabel;
		ButtonImg IdButton;
		ButtonImg PasswordButton;
		ButtonImg DbPathButton;
		ButtonImg IpButton;
		Label FontLabel;
		Label Font1Label;
		Label Font2Label;
		Label Font3Label;
		TextBox TitleTextBox;
		TextBox RegularTextBox;
		TextBox SmallTextBox;
		Panel MainPanel;
		CheckBox checkBoxDeleteDocumentsAfterTransmit;
		Panel HoldPanel;
		ButtonImg ExpandSettingsButton;
		Panel CollapsePanel;
		Panel BottomPanel;
		TextBox DataTransTimeoutTextBox;
		Label DataTransTimeoutLabel;
		TextBox ConnCloseTimeoutTextBox;
		Label ConnCloseTimeoutLabel;
		TextBox ConnOpenTimeoutTextBox;
		Label ConnOpenTimeoutLabel;
		TextBox ControlPortTextBox;
		Label ControlPortLabel;
		Label label1;
		Label label3;
		Label label2;
		Label label4;
		TextBox TempPathTextBox;
		ButtonImg TempPathButton;
		Label DocumentRetentionLabel;
		ComboBox DocumentRetentionComboBox;
		BindingSource DocumentRetensionIntervalBS;
		CheckBox checkBoxPasswordForExit;

		public event EventHandler BackEvent;
		public event EventHandler SaveEvent;
		public event EventHandler CheckConnectionEvent;
		public event EventHandler ExpandExtraSettingsEvent;
		public event EventHandler<TextEditEventArgs> TextEditEvent;

		public int? ConnectionCloseTimeout
		{
			get
			{
				// The success flag is discarded, so the getter returns whatever TryConvert leaves
				// in val for the box's text; the other numeric getters follow the same pattern.
				DataConversion.TryConvert<int?>(ConnCloseTimeoutTextBox.Text, out var val);
				return val;
			}
			// A null value boxes to a null object, and Convert.ToString then returns an empty
			// string, so setting null clears the box.
			set => ConnCloseTimeoutTextBox.Text = Convert.ToString(value);
		}

		public int? ConnectionOpenTimeout
		{
			get
			{
				DataConversion.TryConvert<int?>(ConnOpenTimeoutTextBox.Text, out var val);
				return val;
			}
			set => ConnOpenTimeoutTextBox.Text = Convert.ToString(value);
		}

		public int? ControlPort
		{
			get
			{
				DataConversion.TryConvert<int?>(ControlPortTextBox.Text, out var val);
				return val;
			}
			set => ControlPortTextBox.Text = Convert.ToString(value);
		}

		public string DatabaseDirectoryPath
		{
			get => DbPathTextbox.Text;
			set => DbPathTextbox.Text = value;
		}

		public bool DeleteDocumentsAfterTransmit
		{
			get => checkBoxDeleteDocumentsAfterTransmit.Checked;
			set => checkBoxDeleteDocumentsAfterTransmit.Checked = value;
		}

		public string DeviceId
		{
			get => IdTextbox.Text;
			set => IdTextbox.Text = value;
		}

		public string DeviceServiceIpAddress
		{
			get => IpTextbox.Text;
			set => IpTextbox.Text = value;
		}

		public Domain.DocumentRetentionIntervals DocumentRetentionIntervals
		{
			get
			{
				// This throws when nothing is selected, for example when the bound list is empty.
				if (!(DocumentRetentionComboBox.SelectedItem is DocumentRetentionInterval val))
					throw new InvalidOperationException("В комбо-боксе не выбран ни один объект.");
				
				return val.Interval;
			}

			set
			{
				// Matching is by Interval. A value not produced by
				// DocumentRetentionInterval.CreateList throws instead of leaving the old selection
				// in place.
				if (!(_documentRetentionIntervals.FirstOrDefault(obj => obj.Interval == value) is DocumentRetentionInterval val))
					throw new InvalidOperationException($"Невозможно найти значение '{value}' среди допустимых значений.");
				
				DocumentRetentionComboBox.SelectedItem = val;
			}
		}

		public decimal? RegularFontSize
		{
			get
			{
				DataConversion.TryConvert<decimal?>(RegularTextBox.Text, out var val);
				return val;
			}
			set => RegularTextBox.Text = Convert.ToString(value);
		}

		public string SettingsPassword
		{
			get => PasswordTextbox.Text;
			set => PasswordTextbox.Text = value;
		}

		public decimal? SmallFontSize
		{
			get
			{
				DataConversion.TryConvert<decimal?>(SmallTextBox.Text, out var val);
				return val;
			}
			set => SmallTextBox.Text = Convert.ToString(value);
		}

		public string TempDirectoryPath
		{
			get => TempPathTextBox.Text;
			set => TempPathTextBox.Text = value;
		}

		public decimal? TitleFontSize
		{
			get
			{
				DataConversion.TryConvert<decimal?>(TitleTextBox.Text, out var val);
				return val;
			}
			set => TitleTextBox.Text = Convert.ToString(value);
		}

		public int? TransmitTimeout
		{
			get
			{
				DataConversion.TryConvert<int?>(DataTransTimeoutTextBox.Text, out var val);
				return val;
			}
			set => DataTransTimeoutTextBox.Text = Convert.ToString(value);
		}

		public bool UsePasswordForDbList
		{
			get => checkBoxPasswordForDbList.Checked;
			set => checkBoxPasswordForDbList.Checked = value;
		}

		public bool UsePasswordForExit
		{
			get => checkBoxPasswordForExit.Checked;
			set => checkBoxPasswordForExit.Checked = value;
		}

		/// <summary>
		/// FillData must come after InitializeComponent, because that is where the binding source
		/// is created. The control starts hidden and is shown through IView.Show.
		/// </summary>
		public PageSettingsCommon()
		{
			InitializeComponent();
			Visible = false;

			BindEvents();
			SetImages();
			FillData();
		}

		void BindEvents()
		{
			// The click's sender and arguments are dropped, and each event is re-raised with this
			// control as sender.
			buttonSave.Click += (s, e) => OnSaveEvent();
			buttonBack.Click += (s, e) => OnBackEvent();
			buttonCheckConnection.Click += (s, e) => OnCheckConnectionEvent();
			ExpandSettingsButton.Click += (s, e) => OnExpandExtraSettingsEvent();

			// Обработка нажатия кнопок редактирования.
			IpButton.AttachEditTextEvents(IpTextbox, IpLabel, OnTextEditEvent);
			IdButton.AttachEditTextEvents(IdTextbox, IdLabel, OnTextEditEvent);
			PasswordButton.AttachEditTextEvents(PasswordTextbox, PasswordLabel, OnTextEditEvent);
			DbPathButton.AttachEditTextEvents(DbPathTextbox, DbPathLabel, OnTextEditEvent);
			TempPathButton.AttachEditTextEvents(TempPathTextBox, label4, OnTextEditEvent);
		}

		public void ClearView()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns DocumentRetensionIntervalBS, so disposing it also
			// disposes the binding source.
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		void FillData()
		{
			_documentRetentionIntervals = new BindingList<DocumentRetentionInterval>(DocumentRetentionInterval.CreateList());
			// The source is cleared before the list is assigned, so the binding source lets go of
			// the type-only source set in InitializeComponent and the combo box rebinds to the
			// real items.
			DocumentRetensionIntervalBS.DataSource = null;
			DocumentRetensionIntervalBS.DataSource = _documentRetentionIntervals;
		}

		/// <summary>
		/// With the designer sizes, BottomPanel moves up to CollapsePanel's Top of 55. HoldPanel
		/// shrinks to 650 - 211 = 439, so the scrollable MainPanel (265 high) has less to scroll.
		/// </summary>
		public void HideExtraSettings()
		{
			BottomPanel.Top = CollapsePanel.Top;
			CollapsePanel.Visible = false;
			HoldPanel.Height = 650 - CollapsePanel.Height;
			ExpandSettingsButton.ButtonTextTop = "+";
			ExpandSettingsButton.Refresh();
		}

		/// <summary>
		/// Layout for a 320x300 area. MainPanel (scrolling, 265 high) holds HoldPanel, and the Back
		/// and Save buttons sit below it at y 270. SuspendLayout and BeginInit calls are paired
		/// with ResumeLayout and EndInit at the end.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
			IpLabel = new Label();
			IpTextbox = new TextBox();
			IdLabel = new Label();
			IdTextbox = new TextBox();
			PasswordLabel = new Label();
			PasswordTextbox = new TextBox();
			checkBoxPasswordForDbList = new CheckBox();
			DbPathTextbox = new TextBox();
			DbPathLabel = new Label();
			FontLabel = new Label();
			Font1Label = new Label();
			Font2Label = new Label();
			Font3Label = new Label();
			TitleTextBox = new TextBox();
			RegularTextBox = new TextBox();
			SmallTextBox = new TextBox();
			MainPanel = new Panel();
			HoldPanel = new Panel();
			CollapsePanel = new Panel();
			label3 = new Label();
			label2 = new Label();
			label1 = new Label();
			DataTransTimeoutTextBox = new TextBox();
			DataTransTimeoutLabel = new Label();
			ConnCloseTimeoutTextBox = new TextBox();
			ConnCloseTimeoutLabel = new Label();
			ConnOpenTimeoutTextBox = new TextBox();
			ConnOpenTimeoutLabel = new Label();
			ControlPortTextBox = new TextBox();
			ControlPortLabel = new Label();
			BottomPanel = new Panel();
			label4 = new Label();
			TempPathTextBox = new TextBox();
			TempPathButton = new ButtonImg();
			checkBoxDeleteDocumentsAfterTransmit = new CheckBox();
			IdButton = new ButtonImg();
			DbPathButton = new ButtonImg();
			PasswordButton = new ButtonImg();
			DocumentRetensionIntervalBS = new BindingSource(components);
			DocumentRetentionComboBox = new ComboBox();
			DocumentRetentionLabel = new Label();
			ExpandSettingsButton = new ButtonImg();
			buttonCheckConnection = new ButtonImg();
			IpButton = new ButtonImg();
			buttonBack = new ButtonImg();
			buttonSave = new ButtonImg();
			checkBoxPasswordForExit = new CheckBox();
			MainPanel.SuspendLayout();
			HoldPanel.SuspendLayout();
			CollapsePanel.SuspendLayout();
			BottomPanel.SuspendLayout();
			((ISupportInitialize)DocumentRetensionIntervalBS).BeginInit();
			SuspendLayout();

			// IpLabel
			IpLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			IpLabel.Location = new Point(6, 4);
			IpLabel.Name = "IpLabel";
			IpLabel.Size = new Size(179, 20);
			IpLabel.Text = "IP-адрес Device Service:";

			// IpTextbox
			IpTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			IpTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			IpTextbox.Location = new Point(6, 25);
			IpTextbox.MaxLength = 15;
			IpTextbox.Name = "IpTextbox";
			IpTextbox.Size = new Size(196, 26);
			IpTextbox.TabIndex = 0;

			// IdLabel
			IdLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			IdLabel.Location = new Point(3, 3);
			IdLabel.Name = "IdLabel";
			IdLabel.Size = new Size(215, 20);
			IdLabel.Text = "Идентификатор устройства:";

			// IdTextbox
			IdTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			IdTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			IdTextbox.Location = new Point(6, 26);
			IdTextbox.Name = "IdTextbox";
			IdTextbox.Size = new Size(260, 26);
			IdTextbox.TabIndex = 0;

			// PasswordLabel
			PasswordLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			PasswordLabel.Location = new Point(3, 55);
			PasswordLabel.Name = "PasswordLabel";
			PasswordLabel.Size = new Size(215, 20);
			PasswordLabel.Text = "Пароль на вход в настройки:";

			// PasswordTextbox
			PasswordTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			PasswordTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			PasswordTextbox.Location = new Point(6, 78);
			PasswordTextbox.Name = "PasswordTextbox";
			PasswordTextbox.Size = new Size(260, 26);
			PasswordTextbox.TabIndex = 2;

			// checkBoxPasswordForDbList
			checkBoxPasswordForDbList.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			checkBoxPasswordForDbList.Location = new Point(3, 110);
			checkBoxPasswordForDbList.Name = "checkBoxPasswordForDbList";
			checkBoxPasswordForDbList.Size = new Size(202, 20);
			checkBoxPasswordForDbList.TabIndex = 4;
			checkBoxPasswordForDbList.Text = "Пароль для сп. БД подр.";

			// DbPathTextbox
			DbPathTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			DbPathTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			DbPathTextbox.Location = new Point(3, 188);
			DbPathTextbox.Name = "DbPathTextbox";
			DbPathTextbox.Size = new Size(260, 26);
			DbPathTextbox.TabIndex = 5;

			// DbPathLabel
			DbPathLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			DbPathLabel.Location = new Point(0, 165);
			DbPathLabel.Name = "DbPathLabel";
			DbPathLabel.Size = new Size(215, 20);
			DbPathLabel.Text = "Директория БД:";

			// FontLabel
			FontLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			FontLabel.Location = new Point(0, 268);
			FontLabel.Name = "FontLabel";
			FontLabel.Size = new Size(215, 20);
			FontLabel.Text = "Шрифт:";

			// Font1Label
			Font1Label.Location = new Point(2, 288);
			Font1Label.Name = "Font1Label";
			Font1Label.Size = new Size(57, 20);
			Font1Label.Text = "Больш.";

			// Font2Label
			Font2Label.Location = new Point(80, 288);
			Font2Label.Name = "Font2Label";
			Font2Label.Size = new Size(60, 20);
			Font2Label.Text = "Обычн.";

			// Font3Label
			Font3Label.Location = new Point(156, 288);
			Font3Label.Name = "Font3Label";
			Font3Label.Size = new Size(60, 20);
			Font3Label.Text = "Мал.";

			// TitleTextBox
			TitleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TitleTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			TitleTextBox.Location = new Point(5, 306);
			TitleTextBox.MaxLength = 15;
			TitleTextBox.Name = "TitleTextBox";
			TitleTextBox.Size = new Size(56, 26);
			TitleTextBox.TabIndex = 9;

			// RegularTextBox
			RegularTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			RegularTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			RegularTextBox.Location = new Point(80, 306);
			RegularTextBox.MaxLength = 15;
			RegularTextBox.Name = "RegularTextBox";
			RegularTextBox.Size = new Size(56, 26);
			RegularTextBox.TabIndex = 10;

			// SmallTextBox
			SmallTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			SmallTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			SmallTextBox.Location = new Point(156, 306);
			SmallTextBox.MaxLength = 15;
			SmallTextBox.Name = "SmallTextBox";
			SmallTextBox.Size = new Size(56, 26);
			SmallTextBox.TabIndex = 11;

			// MainPanel
			MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			MainPanel.AutoScroll = true;
			MainPanel.Controls.Add(HoldPanel);
			MainPanel.Location = new Point(0, 0);
			MainPanel.Name = "MainPanel";
			MainPanel.Size = new Size(320, 265);

			// HoldPanel
			HoldPanel.Controls.Add(CollapsePanel);
			HoldPanel.Controls.Add(BottomPanel);
			HoldPanel.Controls.Add(ExpandSettingsButton);
			HoldPanel.Controls.Add(buttonCheckConnection);
			HoldPanel.Controls.Add(IpButton);
			HoldPanel.Controls.Add(IpTextbox);
			HoldPanel.Controls.Add(IpLabel);
			HoldPanel.Location = new Point(0, 0);
			HoldPanel.Name = "HoldPanel";
			HoldPanel.Size = new Size(301, 765);

			// CollapsePanel
			CollapsePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			CollapsePanel.Controls.Add(label3);
			CollapsePanel.Controls.Add(label2);
			CollapsePanel.Controls.Add(label1);
			CollapsePanel.Controls.Add(DataTransTimeoutTextBox);
			CollapsePanel.Controls.Add(DataTransTimeoutLabel);
			CollapsePanel.Controls.Add(ConnCloseTimeoutTextBox);
			CollapsePanel.Controls.Add(ConnCloseTimeoutLabel);
			CollapsePanel.Controls.Add(ConnOpenTimeoutTextBox);
			CollapsePanel.Controls.Add(ConnOpenTimeoutLabel);
			CollapsePanel.Controls.Add(ControlPortTextBox);
			CollapsePanel.Controls.Add(ControlPortLabel);
			CollapsePanel.Location = new Point(0, 55);
			CollapsePanel.Name = "CollapsePanel";
			CollapsePanel.Size = new Size(301, 211);

			// label3
			label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			label3.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			label3.Location = new Point(261, 185);
			label3.Name = "label3";
			label3.Size = new Size(33, 20);
			label3.Text = "сек";

			// label2
			label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			label2.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			label2.Location = new Point(261, 133);
			label2.Name = "label2";
			label2.Size = new Size(36, 20);
			label2.Text = "сек";

			// label1
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			label1.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			label1.Location = new Point(260, 81);
			label1.Name = "label1";
			label1.Size = new Size(34, 20);
			label1.Text = "сек";

			// DataTransTimeoutTextBox
			DataTransTimeoutTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			DataTransTimeoutTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			DataTransTimeoutTextBox.Location = new Point(199, 179);
			DataTransTimeoutTextBox.MaxLength = 4;
			DataTransTimeoutTextBox.Name = "DataTransTimeoutTextBox";
			DataTransTimeoutTextBox.Size = new Size(61, 26);
			DataTransTimeoutTextBox.TabIndex = 4;
			DataTransTimeoutTextBox.WordWrap = false;

			// DataTransTimeoutLabel
			DataTransTimeoutLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			DataTransTimeoutLabel.Location = new Point(2, 156);
			DataTransTimeoutLabel.Name = "DataTransTimeoutLabel";
			DataTransTimeoutLabel.Size = new Size(217, 20);
			DataTransTimeoutLabel.Text = "Таймаут передачи данных:";

			// ConnCloseTimeoutTextBox
			ConnCloseTimeoutTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ConnCloseTimeoutTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			ConnCloseTimeoutTextBox.Location = new Point(199, 127);
			ConnCloseTimeoutTextBox.MaxLength = 4;
			ConnCloseTimeoutTextBox.Name = "ConnCloseTimeoutTextBox";
			ConnCloseTimeoutTextBox.Size = new Size(61, 26);
			ConnCloseTimeoutTextBox.TabIndex = 3;
			ConnCloseTimeoutTextBox.WordWrap = false;

			// ConnCloseTimeoutLabel
			ConnCloseTimeoutLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			ConnCloseTimeoutLabel.Location = new Point(2, 104);
			ConnCloseTimeoutLabel.Name = "ConnCloseTimeoutLabel";
			ConnCloseTimeoutLabel.Size = new Size(214, 20);
			ConnCloseTimeoutLabel.Text = "Таймаут закрытия соед.:";

			// ConnOpenTimeoutTextBox
			ConnOpenTimeoutTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ConnOpenTimeoutTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			ConnOpenTimeoutTextBox.Location = new Point(199, 75);
			ConnOpenTimeoutTextBox.MaxLength = 4;
			ConnOpenTimeoutTextBox.Name = "ConnOpenTimeoutTextBox";
			ConnOpenTimeoutTextBox.Size = new Size(61, 26);
			ConnOpenTimeoutTextBox.TabIndex = 2;
			ConnOpenTimeoutTextBox.WordWrap = false;

			// ConnOpenTimeoutLabel
			ConnOpenTimeoutLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			ConnOpenTimeoutLabel.Location = new Point(2, 52);
			ConnOpenTimeoutLabel.Name = "ConnOpenTimeoutLabel";
			ConnOpenTimeoutLabel.Size = new Size(215, 20);
			ConnOpenTimeoutLabel.Text = "Тайматут открытия соед.:";

			// ControlPortTextBox
			ControlPortTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ControlPortTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			ControlPortTextBox.Location = new Point(200, 23);
			ControlPortTextBox.MaxLength = 5;
			ControlPortTextBox.Name = "ControlPortTextBox";
			ControlPortTextBox.Size = new Size(98, 26);
			ControlPortTextBox.TabIndex = 0;
			ControlPortTextBox.WordWrap = false;

			// ControlPortLabel
			ControlPortLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			ControlPortLabel.Location = new Point(3, 0);
			ControlPortLabel.Name = "ControlPortLabel";
			ControlPortLabel.Size = new Size(214, 20);
			ControlPortLabel.Text = "Порт управления:";

			// BottomPanel
			BottomPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			BottomPanel.Controls.Add(checkBoxPasswordForExit);
			BottomPanel.Controls.Add(label4);
			BottomPanel.Controls.Add(TempPathTextBox);
			BottomPanel.Controls.Add(TempPathButton);
			BottomPanel.Controls.Add(SmallTextBox);
			BottomPanel.Controls.Add(RegularTextBox);
			BottomPanel.Controls.Add(TitleTextBox);
			BottomPanel.Controls.Add(checkBoxDeleteDocumentsAfterTransmit);
			BottomPanel.Controls.Add(IdTextbox);
			BottomPanel.Controls.Add(IdLabel);
			BottomPanel.Controls.Add(PasswordLabel);
			BottomPanel.Controls.Add(PasswordTextbox);
			BottomPanel.Controls.Add(checkBoxPasswordForDbList);
			BottomPanel.Controls.Add(FontLabel);
			BottomPanel.Controls.Add(DbPathLabel);
			BottomPanel.Controls.Add(IdButton);
			BottomPanel.Controls.Add(DbPathTextbox);
			BottomPanel.Controls.Add(DbPathButton);
			BottomPanel.Controls.Add(PasswordButton);
			BottomPanel.Controls.Add(Font1Label);
			BottomPanel.Controls.Add(Font2Label);
			BottomPanel.Controls.Add(Font3Label);
			BottomPanel.Controls.Add(DocumentRetentionComboBox);
			BottomPanel.Controls.Add(DocumentRetentionLabel);
			BottomPanel.Location = new Point(0, 266);
			BottomPanel.Name = "BottomPanel";
			BottomPanel.Size = new Size(301, 499);

			// label4
			label4.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			label4.Location = new Point(0, 216);
			label4.Name = "label4";
			label4.Size = new Size(215, 20);
			label4.Text = "Временная директория:";

			// TempPathTextBox
			TempPathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TempPathTextBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			TempPathTextBox.Location = new Point(3, 239);
			TempPathTextBox.Name = "TempPathTextBox";
			TempPathTextBox.Size = new Size(260, 26);
			TempPathTextBox.TabIndex = 7;

			// TempPathButton
			TempPathButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			TempPathButton.ButtonTextTop = "...";
			TempPathButton.Location = new Point(267, 239);
			TempPathButton.Name = "TempPathButton";
			TempPathButton.Size = new Size(26, 26);
			TempPathButton.TabIndex = 8;
			TempPathButton.TextColorClicked = Color.White;
			TempPathButton.TextColorDefault = Color.Black;
			TempPathButton.TextColorFocused = Color.Black;

			// checkBoxDeleteDocumentsAfterTransmit
			checkBoxDeleteDocumentsAfterTransmit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			checkBoxDeleteDocumentsAfterTransmit.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			checkBoxDeleteDocumentsAfterTransmit.Location = new Point(-2, 341);
			checkBoxDeleteDocumentsAfterTransmit.Name = "checkBoxDeleteDocumentsAfterTransmit";
			checkBoxDeleteDocumentsAfterTransmit.Size = new Size(297, 20);
			checkBoxDeleteDocumentsAfterTransmit.TabIndex = 12;
			checkBoxDeleteDocumentsAfterTransmit.Text = "Удалять д-ты после перед.";

			// IdButton
			IdButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			IdButton.ButtonTextTop = "...";
			IdButton.Location = new Point(270, 26);
			IdButton.Name = "IdButton";
			IdButton.Size = new Size(26, 26);
			IdButton.TabIndex = 1;
			IdButton.TextColorClicked = Color.White;
			IdButton.TextColorDefault = Color.Black;
			IdButton.TextColorFocused = Color.Black;

			// DbPathButton
			DbPathButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			DbPathButton.ButtonTextTop = "...";
			DbPathButton.Location = new Point(267, 188);
			DbPathButton.Name = "DbPathButton";
			DbPathButton.Size = new Size(26, 26);
			DbPathButton.TabIndex = 6;
			DbPathButton.TextColorClicked = Color.White;
			DbPathButton.TextColorDefault = Color.Black;
			DbPathButton.TextColorFocused = Color.Black;

			// PasswordButton
			PasswordButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			PasswordButton.ButtonTextTop = "...";
			PasswordButton.Location = new Point(270, 78);
			PasswordButton.Name = "PasswordButton";
			PasswordButton.Size = new Size(26, 26);
			PasswordButton.TabIndex = 3;
			PasswordButton.TextColorClicked = Color.White;
			PasswordButton.TextColorDefault = Color.Black;
			PasswordButton.TextColorFocused = Color.Black;

			// DocumentRetensionIntervalBS
			DocumentRetensionIntervalBS.DataSource = typeof(DocumentRetentionInterval);

			// DocumentRetentionComboBox
			DocumentRetentionComboBox.DataSource = DocumentRetensionIntervalBS;
			DocumentRetentionComboBox.DisplayMember = "Text";
			DocumentRetentionComboBox.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			DocumentRetentionComboBox.Location = new Point(136, 367);
			DocumentRetentionComboBox.Name = "DocumentRetentionComboBox";
			DocumentRetentionComboBox.Size = new Size(157, 25);
			DocumentRetentionComboBox.TabIndex = 22;
			DocumentRetentionComboBox.ValueMember = "Interval";

			// DocumentRetentionLabel
			DocumentRetentionLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
			DocumentRetentionLabel.Location = new Point(-2, 367);
			DocumentRetentionLabel.Name = "DocumentRetentionLabel";
			DocumentRetentionLabel.Size = new Size(140, 20);
			DocumentRetentionLabel.Text = "Время устар. д-та";

			// ExpandSettingsButton
			ExpandSettingsButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ExpandSettingsButton.ButtonTextTop = "+";
			ExpandSettingsButton.Font = new Font("Tahoma", 6F, FontStyle.Regular);
			ExpandSettingsButton.Location = new Point(270, 25);
			ExpandSettingsButton.Name = "ExpandSettingsButton";
			ExpandSettingsButton.Size = new Size(26, 26);
			ExpandSettingsButton.TabIndex = 3;
			ExpandSettingsButton.TextColorClicked = Color.White;
			ExpandSettingsButton.TextColorDefault = Color.Black;
			ExpandSettingsButton.TextColorFocused = Color.Black;

			// buttonCheckConnection
			buttonCheckConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonCheckConnection.ButtonTextTop = "Пр.";
			buttonCheckConnection.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			buttonCheckConnection.Location = new Point(240, 25);
			buttonCheckConnection.Name = "buttonCheckConnection";
			buttonCheckConnection.Size = new Size(26, 26);
			buttonCheckConnection.TabIndex = 2;
			buttonCheckConnection.TextColorClicked = Color.White;
			buttonCheckConnection.TextColorDefault = Color.Black;
			buttonCheckConnection.TextColorFocused = Color.Black;

			// IpButton
			IpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			IpButton.ButtonTextTop = "...";
			IpButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			IpButton.Location = new Point(208, 25);
			IpButton.Name = "IpButton";
			IpButton.Size = new Size(26, 26);
			IpButton.TabIndex = 1;
			IpButton.TextColorClicked = Color.White;
			IpButton.TextColorDefault = Color.Black;
			IpButton.TextColorFocused = Color.Black;

			// buttonBack
			buttonBack.ButtonTextTop = "Назад";
			buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			buttonBack.Location = new Point(3, 270);
			buttonBack.Name = "buttonBack";
			buttonBack.Size = new Size(110, 27);
			buttonBack.TabIndex = 0;
			buttonBack.TextColorClicked = Color.White;
			buttonBack.TextColorDefault = Color.Black;
			buttonBack.TextColorFocused = Color.Black;

			// buttonSave
			buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonSave.ButtonTextTop = "Сохранить";
			buttonSave.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			buttonSave.Location = new Point(207, 270);
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new Size(110, 27);
			buttonSave.TabIndex = 1;
			buttonSave.TextColorClicked = Color.White;
			buttonSave.TextColorDefault = Color.Black;
			buttonSave.TextColorFocused = Color.Black;

			// checkBoxPasswordForExit
			checkBoxPasswordForExit.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			checkBoxPasswordForExit.Location = new Point(3, 136);
			checkBoxPasswordForExit.Name = "checkBoxPasswordForExit";
			checkBoxPasswordForExit.Size = new Size(202, 20);
			checkBoxPasswordForExit.TabIndex = 24;
			checkBoxPasswordForExit.Text = "Пароль для выхода";

			// PageSettingsCommon
			BackColor = SystemColors.Window;
			Controls.Add(MainPanel);
			Controls.Add(buttonBack);
			Controls.Add(buttonSave);
			Name = "PageSettingsCommon";
			Size = new Size(320, 300);
			MainPanel.ResumeLayout(false);
			HoldPanel.ResumeLayout(false);
			CollapsePanel.ResumeLayout(false);
			BottomPanel.ResumeLayout(false);
			((ISupportInitialize)DocumentRetensionIntervalBS).EndInit();
			ResumeLayout(false);
		}

		void OnBackEvent()
		{
			BackEvent?.Invoke(this, EventArgs.Empty);
		}

		void OnCheckConnectionEvent()
		{
			CheckConnectionEvent?.Invoke(this, EventArgs.Empty);
		}

		void OnExpandExtraSettingsEvent()
		{
			ExpandExtraSettingsEvent?.Invoke(this, EventArgs.Empty);
		}

		void OnSaveEvent()
		{
			SaveEvent?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Adapts the callback signature that AttachEditTextEvents expects to the event's argument
		/// type.
		/// </summary>
		void OnTextEditEvent(string title, string editText, Action<string> resultAction)
		{
			OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
		}

		void OnTextEditEvent(TextEditEventArgs e)
		{
			TextEditEvent?.Invoke(this, e);
		}

		void IView.Hide()
		{
			Hide();
		}

		/// <summary>
		/// Control.Invoke runs the delegate on the thread that owns the control, so callers on
		/// other threads can update the view through IView.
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

		/// <summary>
		/// Focus goes to the Save button.
		/// </summary>
		public void SetFocus()
		{
			buttonSave.Focus();
		}

		/// <summary>
		/// Labels, text inputs, check boxes and the combo box take the regular size. Buttons and
		/// the three font-size boxes take the small size.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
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

		void SetImages()
		{
			IpButton.SetBigImages();
			buttonCheckConnection.SetBigImages();
			IdButton.SetBigImages();
			PasswordButton.SetBigImages();
			DbPathButton.SetBigImages();
			buttonBack.SetBigImages();
			buttonSave.SetBigImages();
			TempPathButton.SetBigImages();
		}

		/// <summary>
		/// Width and Height are set one after the other, so a resize layout can run between the two
		/// assignments.
		/// </summary>
		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// 266 equals CollapsePanel's Top plus its Height (55 + 211), so BottomPanel sits directly
		/// below the expanded block. HoldPanel then grows back to 650.
		/// </summary>
		public void ShowExtraSettings()
		{
			BottomPanel.Top = 266;
			CollapsePanel.Visible = true;
			HoldPanel.Height = 650;
			// Refresh redraws the button so the new "-" label shows at once; HideExtraSettings
			// does the same for "+".
			ExpandSettingsButton.ButtonTextTop = "-";
			ExpandSettingsButton.Refresh();
		}
	}
}
