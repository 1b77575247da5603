/*
 * A WinForms panel that shows one inventory together with its sheet, lets the user switch between
 * a read-only view and an editing view, and passes every button press on to listeners as events.
 * The constructor builds the controls, hides the panel, wires the button clicks and applies the
 * button images. SetInventory points both binding sources at new objects and rebinds the labels
 * and text boxes, and ClearView unbinds them and empties both sources. SetAllowEdit and
 * SetDisallowEdit switch which member of each label and text box pair is visible and toggle the
 * approve and navigation buttons. Text changes are requested through TextEditEvent, which carries
 * a callback for the new value.
 */
namespace ObmeMex.Views.Resolution480x640.Inventories
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows.Forms;
	using ObmeMex.Domain.Data.Inventories;
	using ObmeMex.Helpers;
	using ObmeMex.Properties;
	using ObmeMex.Ui.Logic.Views.Inventories;
	using ObmeMex.Ui.Logic.Views;

	/// <summary>
	/// Представляет панель, которая отображает и позволяет редактировать информацию о ведомости (инвентаризации).
	/// </summary>
	public sealed class PageInventoryInfo : UserControl, IPageInventoryInfoView
	{
		/// <summary>
		/// Owns both binding sources, created with it in InitializeComponent, so disposing it in
		/// Dispose disposes them too.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Title1Label;
		private System.Windows.Forms.Label InventoryTitleLabel;
		private System.Windows.Forms.Label Title2Label;
		private System.Windows.Forms.Label Title3Label;
		private System.Windows.Forms.Label InventoryItemCount;
		private System.Windows.Forms.Label Title4Label;
		private System.Windows.Forms.Label Title5Label;
		private System.Windows.Forms.Label Title6Label;
		private System.Windows.Forms.Label Title7Label;
		private System.Windows.Forms.Label IsApprovedLabel;
		/// <summary>
		/// The text boxes sit at nearly the same place as NumberLabel, FioLabel and CommentLabel;
		/// only one of each pair is visible, chosen by SetAllowEdit or SetDisallowEdit.
		/// </summary>
		private System.Windows.Forms.TextBox NumberTextBox;
		private System.Windows.Forms.TextBox FioTextBox;
		private System.Windows.Forms.TextBox CommentTextBox;
		/// <summary>
		/// Source for every binding except the sheet title; its DataSource is replaced by
		/// SetInventory and set to null by ClearView.
		/// </summary>
		private System.Windows.Forms.BindingSource InventoryBS;
		/// <summary>
		/// Source for InventoryTitleLabel only.
		/// </summary>
		private System.Windows.Forms.BindingSource InventorySheetBS;
		private ObmeMex.Helpers.ButtonImg ModeChangeButton;
		private ObmeMex.Helpers.ButtonImg ConfirmButton;
		private ObmeMex.Helpers.ButtonImg EditButton;
		private ObmeMex.Helpers.ButtonImg BackButton;
		private ObmeMex.Helpers.ButtonImg ToListButton;
		private ObmeMex.Helpers.ButtonImg ToInputButton;
		private ObmeMex.Helpers.ButtonImg ShowGroupButton;
		private System.Windows.Forms.Label CommentLabel;
		private System.Windows.Forms.Label FioLabel;
		private System.Windows.Forms.Label NumberLabel;
		private System.Windows.Forms.LinkLabel ModeLabel;
		private System.Windows.Forms.TextBox ModeTextBox;
		/// <summary>
		/// Each of these buttons opens a text edit for the text box on its row through
		/// AttachEditTextEvents in BindEvents.
		/// </summary>
		private ObmeMex.Helpers.ButtonImg NumberButton;
		private ObmeMex.Helpers.ButtonImg FioButton;
		private ObmeMex.Helpers.ButtonImg CommentButton;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="PageInventoryInfo"/>.
		/// </summary>
		public PageInventoryInfo()
		{
			// Must run first, because BindEvents and SetImages dereference the controls it
			// creates.
			InitializeComponent();

			// The panel starts hidden and appears only when the view's Show is called.
			Visible = false;

			BindEvents();
			SetImages();
		}

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="ConfirmButton"/>.
		/// </summary>
		public event EventHandler ApproveEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="BackButton"/>.
		/// </summary>
		public event EventHandler BackEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="ModeChangeButton"/>.
		/// </summary>
		public event EventHandler ChangeModeEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="EditButton"/>.
		/// </summary>
		public event EventHandler EditEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="ToListButton"/>.
		/// </summary>
		public event EventHandler ListEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="ToInputButton"/>.
		/// </summary>
		public event EventHandler NextEvent;

		/// <summary>
		/// Происходит при нажатии кнопки <see cref="ShowGroupButton"/>.
		/// </summary>
		public event EventHandler ShowGroupEvent;

		/// <summary>
		/// Происходит при необходимости изменить текстовое значение <see cref="TextBox"/>.
		/// </summary>
		public event EventHandler<TextEditEventArgs> TextEditEvent;

		/// <summary>
		/// Удаляет все данные с панели (загруженный объект <see cref="Inventory"/>.
		/// </summary>
		public void ClearView()
		{
			// Controls are detached before the sources are emptied, so no binding is left pointing
			// at a source whose object has gone.
			UnBindControls();

			InventorySheetBS.DataSource = null;
			InventoryBS.DataSource = null;
		}

		/// <summary>
		/// Отключает кнопку панели.
		/// </summary>
		/// <param name="button">Отключаемая кнопка.</param>
		private void DisableButton([NotNull] ButtonImg button)
		{
			// Disabling alone keeps the text colour, so the colour is set to gray as well, and
			// Invalidate repaints the button to show it.
			button.Enabled = false;
			button.ForeColor = Color.Gray;
			button.Invalidate();
		}

		/// <summary>
		/// Скрывает панель.
		/// </summary>
		void ObmeMex.Ui.Logic.Abstract.IView.Hide()
		{
			// An explicit interface member cannot be called by its simple name, so this Hide
			// resolves to Control.Hide and does not recurse.
			Hide();
		}

		/// <summary>
		/// Выполняет делегат в потоке, которому принадлежит панель.
		/// </summary>
		/// <param name="delegate">Выполняемый делегат.</param>
		/// <returns>Результат выполнения делегата.</returns>
		object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
		{
			// Control.Invoke runs the delegate on the thread that created the panel's handle and
			// blocks until it returns.
			return Invoke(@delegate);
		}

		/// <summary>
		/// Выполняет делегат с параметрами в потоке, которому принадлежит панель.
		/// </summary>
		/// <param name="delegate">Выполняемый делегат.</param>
		/// <param name="objArray">Параметры делегата.</param>
		/// <returns>Результат выполнения делегата.</returns>
		object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
		{
			// Same as the single-argument overload, but the array is passed to the delegate as its
			// arguments.
			return Invoke(@delegate, objArray);
		}

		/// <summary>
		/// Включает кнопку панели.
		/// </summary>
		/// <param name="button">Включаемая кнопка.</param>
		private void EnableButton([NotNull] ButtonImg button)
		{
			button.Enabled = true;
			button.ForeColor = Color.Black;
			button.Invalidate();
		}

		/// <summary>
		/// Применяет параметры шрифта для панели.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			// Three tiers: the approved banner gets the title size, labels and text boxes get the
			// regular size, and all buttons get the small size.
			ControlHelper.SetFont(IsApprovedLabel, titleFontSize);
			ControlHelper.SetFont(Title1Label, regularFontSize);
			ControlHelper.SetFont(InventoryTitleLabel, regularFontSize);
			ControlHelper.SetFont(Title2Label, regularFontSize);
			ControlHelper.SetFont(Title3Label, regularFontSize);
			ControlHelper.SetFont(InventoryItemCount, regularFontSize);
			ControlHelper.SetFont(Title4Label, regularFontSize);
			ControlHelper.SetFont(NumberLabel, regularFontSize);
			ControlHelper.SetFont(NumberTextBox, regularFontSize);
			ControlHelper.SetFont(Title5Label, regularFontSize);
			ControlHelper.SetFont(FioLabel, regularFontSize);
			ControlHelper.SetFont(FioTextBox, regularFontSize);
			ControlHelper.SetFont(Title6Label, regularFontSize);
			ControlHelper.SetFont(CommentLabel, regularFontSize);
			ControlHelper.SetFont(CommentTextBox, regularFontSize);
			ControlHelper.SetFont(Title7Label, regularFontSize);
			ControlHelper.SetFont(ModeLabel, regularFontSize);
			ControlHelper.SetFont(ModeTextBox, regularFontSize);

			// The ten buttons, including the three text-edit buttons and ModeChangeButton, all
			// take the small size.
			ControlHelper.SetFont(ToInputButton, smallFontSize);
			ControlHelper.SetFont(BackButton, smallFontSize);
			ControlHelper.SetFont(ShowGroupButton, smallFontSize);
			ControlHelper.SetFont(EditButton, smallFontSize);
			ControlHelper.SetFont(ToListButton, smallFontSize);
			ControlHelper.SetFont(ConfirmButton, smallFontSize);
			ControlHelper.SetFont(ModeChangeButton, smallFontSize);
			ControlHelper.SetFont(CommentButton, smallFontSize);
			ControlHelper.SetFont(FioButton, smallFontSize);
			ControlHelper.SetFont(NumberButton, smallFontSize);
		}

		/// <summary>
		/// Назначает обработчики событий кнопкам.
		/// </summary>
		private void BindEvents()
		{
			// Sender and arguments of the click are dropped; each handler raises the panel's own
			// event with the panel as sender and EventArgs.Empty.
			ConfirmButton.Click += (s, e) => OnApproveEvent();
			BackButton.Click += (s, e) => OnBackEvent();
			ModeChangeButton.Click += (s, e) => OnChangeModeEvent();
			EditButton.Click += (s, e) => OnEditEvent();
			ToInputButton.Click += (s, e) => OnNextEvent();
			ShowGroupButton.Click += (s, e) => OnShowGroupEvent();
			ToListButton.Click += (s, e) => OnListEvent();

			// Each edit button is paired with the text box it edits and the label on its row, and
			// OnTextEditEvent is passed in as the callback for edit requests.
			NumberButton.AttachEditTextEvents(NumberTextBox, Title4Label, OnTextEditEvent);
			FioButton.AttachEditTextEvents(FioTextBox, Title5Label, OnTextEditEvent);
			CommentButton.AttachEditTextEvents(CommentTextBox, Title6Label, OnTextEditEvent);
		}

		/// <summary>
		/// Привязывает элементы управления к источникам данных.
		/// </summary>
		private void BindControls()
		{
			// DataSourceUpdateMode.Never makes these one-way: the labels show values but never
			// write back.
			InventoryTitleLabel.DataBindings.Add("Text", InventorySheetBS, "Name", true, DataSourceUpdateMode.Never);
			InventoryItemCount.DataBindings.Add("Text", InventoryBS, "ItemsCount", true, DataSourceUpdateMode.Never);
			// Binds visibility rather than text, so the approved banner shows only while
			// IsApproved is true.
			IsApprovedLabel.DataBindings.Add("Visible", InventoryBS, "IsApproved", true, DataSourceUpdateMode.Never);

			// OnPropertyChanged writes each text change back to the Inventory at once, not when
			// the box loses focus.
			NumberTextBox.DataBindings.Add("Text", InventoryBS, "Number", true, DataSourceUpdateMode.OnPropertyChanged);
			FioTextBox.DataBindings.Add("Text", InventoryBS, "Fio", true, DataSourceUpdateMode.OnPropertyChanged);
			// The label shares the text box's property, so the read-only view shows whatever was
			// typed in edit mode.
			FioLabel.DataBindings.Add("Text", InventoryBS, "Fio", true, DataSourceUpdateMode.Never);
			CommentTextBox.DataBindings.Add("Text", InventoryBS, "Comment", true, DataSourceUpdateMode.OnPropertyChanged);
			CommentLabel.DataBindings.Add("Text", InventoryBS, "Comment", true, DataSourceUpdateMode.Never);
			NumberLabel.DataBindings.Add("Text", InventoryBS, "Number", true, DataSourceUpdateMode.Never);

			// Both mode controls are one-way; the mode can only change through ModeChangeButton
			// and ChangeModeEvent, and ModeTextBox is read-only.
			ModeLabel.DataBindings.Add(
				"Text", InventoryBS, "ModeString", true, DataSourceUpdateMode.Never);
			ModeTextBox.DataBindings.Add(
				"Text", InventoryBS, "ModeString", true, DataSourceUpdateMode.Never);
		}

		/// <summary>
		/// Освобождает все ресурсы, находящиеся в пользовании.
		/// </summary>
		/// <param name="disposing"><c>true</c> если здесь должен быть освобожден синхронизируемый объект ресурсов; в противном случае — <c>false</c>.</param>
		protected override void Dispose(bool disposing)
		{
			// The components check guards the case where no container was created.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Возвращает шрифт для текста со значением поля <see cref="Inventory.ItemsCount"/>.
		/// </summary>
		private Font GetInventoryItemCountFont(Inventory inventory)
		{
			// Size follows Title3Label, so it tracks the regular size from SetFontSize. With
			// Title3Label at 12: 9999 items gives 12, and 10000 items gives 12 − 2 = 10. If
			// Title3Label is 5, then 10000 items gives Max(3, 4) = 4, so the size never drops
			// below 4. The count is read from InventoryItems.Count, while the label text is bound
			// to ItemsCount.
			if (inventory.InventoryItems.Count < 10000)
			{
				return new Font(
					InventoryItemCount.Font.Name,
					Title3Label.Font.Size,
					InventoryItemCount.Font.Style);
			}

			return new Font(
				InventoryItemCount.Font.Name,
				Math.Max(Title3Label.Font.Size - 2, 4),
				InventoryItemCount.Font.Style);
		}

		/// <summary>
		/// Инициализирует компоненты.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Title1Label = new System.Windows.Forms.Label();
			this.InventoryTitleLabel = new System.Windows.Forms.Label();
			this.InventorySheetBS = new System.Windows.Forms.BindingSource(this.components);
			this.Title2Label = new System.Windows.Forms.Label();
			this.Title3Label = new System.Windows.Forms.Label();
			this.InventoryItemCount = new System.Windows.Forms.Label();
			this.InventoryBS = new System.Windows.Forms.BindingSource(this.components);
			this.Title4Label = new System.Windows.Forms.Label();
			this.Title5Label = new System.Windows.Forms.Label();
			this.Title6Label = new System.Windows.Forms.Label();
			this.Title7Label = new System.Windows.Forms.Label();
			this.IsApprovedLabel = new System.Windows.Forms.Label();
			this.NumberTextBox = new System.Windows.Forms.TextBox();
			this.FioTextBox = new System.Windows.Forms.TextBox();
			this.CommentTextBox = new System.Windows.Forms.TextBox();
			this.CommentLabel = new System.Windows.Forms.Label();
			this.FioLabel = new System.Windows.Forms.Label();
			this.NumberLabel = new System.Windows.Forms.Label();
			this.ModeLabel = new System.Windows.Forms.LinkLabel();
			this.ModeTextBox = new System.Windows.Forms.TextBox();
			this.ShowGroupButton = new ObmeMex.Helpers.ButtonImg();
			this.ToInputButton = new ObmeMex.Helpers.ButtonImg();
			this.ToListButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.EditButton = new ObmeMex.Helpers.ButtonImg();
			this.ConfirmButton = new ObmeMex.Helpers.ButtonImg();
			this.ModeChangeButton = new ObmeMex.Helpers.ButtonImg();
			this.NumberButton = new ObmeMex.Helpers.ButtonImg();
			this.FioButton = new ObmeMex.Helpers.ButtonImg();
			this.CommentButton = new ObmeMex.Helpers.ButtonImg();
			((System.ComponentModel.ISupportInitialize)(this.InventorySheetBS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InventoryBS)).BeginInit();
			this.SuspendLayout();
			// 
			// Title1Label
			// 
			this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title1Label.Location = new System.Drawing.Point(3, 0);
			this.Title1Label.Name = "Title1Label";
			this.Title1Label.Size = new System.Drawing.Size(174, 20);
			this.Title1Label.Text = "Ведомость";
			// 
			// InventoryTitleLabel
			// 
			this.InventoryTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.InventoryTitleLabel.ForeColor = System.Drawing.Color.Blue;
			this.InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
			this.InventoryTitleLabel.Name = "InventoryTitleLabel";
			this.InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
			this.InventoryTitleLabel.Text = "№1234 от 11.11.2013";
			this.InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// InventorySheetBS
			// 
			this.InventorySheetBS.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
			// 
			// Title2Label
			// 
			this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title2Label.Location = new System.Drawing.Point(3, 40);
			this.Title2Label.Name = "Title2Label";
			this.Title2Label.Size = new System.Drawing.Size(52, 20);
			this.Title2Label.Text = "Опись";
			// 
			// Title3Label
			// 
			this.Title3Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title3Label.Location = new System.Drawing.Point(120, 40);
			this.Title3Label.Name = "Title3Label";
			this.Title3Label.Size = new System.Drawing.Size(78, 20);
			this.Title3Label.Text = "Позиций:";
			// 
			// InventoryItemCount
			// 
			this.InventoryItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.InventoryItemCount.ForeColor = System.Drawing.Color.Blue;
			this.InventoryItemCount.Location = new System.Drawing.Point(193, 40);
			this.InventoryItemCount.Name = "InventoryItemCount";
			this.InventoryItemCount.Size = new System.Drawing.Size(44, 20);
			this.InventoryItemCount.Text = "0";
			// 
			// InventoryBS
			// 
			this.InventoryBS.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
			// 
			// Title4Label
			// 
			this.Title4Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title4Label.Location = new System.Drawing.Point(3, 66);
			this.Title4Label.Name = "Title4Label";
			this.Title4Label.Size = new System.Drawing.Size(62, 20);
			this.Title4Label.Text = "№:";
			// 
			// Title5Label
			// 
			this.Title5Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title5Label.Location = new System.Drawing.Point(3, 93);
			this.Title5Label.Name = "Title5Label";
			this.Title5Label.Size = new System.Drawing.Size(62, 20);
			this.Title5Label.Text = "ФИО:";
			// 
			// Title6Label
			// 
			this.Title6Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title6Label.Location = new System.Drawing.Point(3, 120);
			this.Title6Label.Name = "Title6Label";
			this.Title6Label.Size = new System.Drawing.Size(62, 20);
			this.Title6Label.Text = "Прим:";
			// 
			// Title7Label
			// 
			this.Title7Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.Title7Label.Location = new System.Drawing.Point(3, 147);
			this.Title7Label.Name = "Title7Label";
			this.Title7Label.Size = new System.Drawing.Size(62, 20);
			this.Title7Label.Text = "Режим:";
			// 
			// IsApprovedLabel
			// 
			this.IsApprovedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.IsApprovedLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.IsApprovedLabel.ForeColor = System.Drawing.Color.Red;
			this.IsApprovedLabel.Location = new System.Drawing.Point(3, 171);
			this.IsApprovedLabel.Name = "IsApprovedLabel";
			this.IsApprovedLabel.Size = new System.Drawing.Size(232, 23);
			this.IsApprovedLabel.Text = "ОПИСЬ УТВЕРЖДЕНА";
			this.IsApprovedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// NumberTextBox
			// 
			this.NumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.NumberTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.NumberTextBox.Location = new System.Drawing.Point(67, 63);
			this.NumberTextBox.Name = "NumberTextBox";
			this.NumberTextBox.Size = new System.Drawing.Size(137, 26);
			this.NumberTextBox.TabIndex = 0;
			// 
			// FioTextBox
			// 
			this.FioTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FioTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.FioTextBox.Location = new System.Drawing.Point(67, 90);
			this.FioTextBox.Name = "FioTextBox";
			this.FioTextBox.Size = new System.Drawing.Size(137, 26);
			this.FioTextBox.TabIndex = 2;
			// 
			// CommentTextBox
			// 
			this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CommentTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CommentTextBox.Location = new System.Drawing.Point(67, 117);
			this.CommentTextBox.Name = "CommentTextBox";
			this.CommentTextBox.Size = new System.Drawing.Size(137, 26);
			this.CommentTextBox.TabIndex = 4;
			// 
			// CommentLabel
			// 
			this.CommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CommentLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.CommentLabel.ForeColor = System.Drawing.Color.Blue;
			this.CommentLabel.Location = new System.Drawing.Point(69, 120);
			this.CommentLabel.Name = "CommentLabel";
			this.CommentLabel.Size = new System.Drawing.Size(137, 20);
			this.CommentLabel.Text = "Примечание";
			// 
			// FioLabel
			// 
			this.FioLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FioLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.FioLabel.ForeColor = System.Drawing.Color.Blue;
			this.FioLabel.Location = new System.Drawing.Point(69, 93);
			this.FioLabel.Name = "FioLabel";
			this.FioLabel.Size = new System.Drawing.Size(137, 20);
			this.FioLabel.Text = "ФИО";
			// 
			// NumberLabel
			// 
			this.NumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.NumberLabel.ForeColor = System.Drawing.Color.Blue;
			this.NumberLabel.Location = new System.Drawing.Point(69, 66);
			this.NumberLabel.Name = "NumberLabel";
			this.NumberLabel.Size = new System.Drawing.Size(137, 20);
			this.NumberLabel.Text = "12345";
			// 
			// ModeLabel
			// 
			this.ModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ModeLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.ModeLabel.Location = new System.Drawing.Point(69, 147);
			this.ModeLabel.Name = "ModeLabel";
			this.ModeLabel.Size = new System.Drawing.Size(137, 20);
			this.ModeLabel.TabIndex = 6;
			this.ModeLabel.Text = "Факт. знач.";
			// 
			// ModeTextBox
			// 
			this.ModeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ModeTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.ModeTextBox.Location = new System.Drawing.Point(67, 144);
			this.ModeTextBox.Name = "ModeTextBox";
			this.ModeTextBox.ReadOnly = true;
			this.ModeTextBox.Size = new System.Drawing.Size(137, 26);
			this.ModeTextBox.TabIndex = 3;
			// 
			// ShowGroupButton
			// 
			this.ShowGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ShowGroupButton.ButtonTextTop = "Группы";
			this.ShowGroupButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ShowGroupButton.Location = new System.Drawing.Point(127, 238);
			this.ShowGroupButton.Name = "ShowGroupButton";
			this.ShowGroupButton.Size = new System.Drawing.Size(110, 27);
			this.ShowGroupButton.TabIndex = 11;
			this.ShowGroupButton.TextColorDefault = System.Drawing.Color.Empty;
			this.ShowGroupButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// ToInputButton
			// 
			this.ToInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ToInputButton.ButtonTextTop = "К вводу";
			this.ToInputButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ToInputButton.Location = new System.Drawing.Point(127, 270);
			this.ToInputButton.Name = "ToInputButton";
			this.ToInputButton.Size = new System.Drawing.Size(110, 27);
			this.ToInputButton.TabIndex = 13;
			this.ToInputButton.TextColorDefault = System.Drawing.Color.Empty;
			this.ToInputButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// ToListButton
			// 
			this.ToListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ToListButton.ButtonTextTop = "К списку";
			this.ToListButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ToListButton.Location = new System.Drawing.Point(127, 206);
			this.ToListButton.Name = "ToListButton";
			this.ToListButton.Size = new System.Drawing.Size(110, 27);
			this.ToListButton.TabIndex = 9;
			this.ToListButton.TextColorDefault = System.Drawing.Color.Empty;
			this.ToListButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// BackButton
			// 
			this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 12;
			this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
			this.BackButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// EditButton
			// 
			this.EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.EditButton.ButtonTextTop = "Изменить";
			this.EditButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.EditButton.Location = new System.Drawing.Point(3, 238);
			this.EditButton.Name = "EditButton";
			this.EditButton.Size = new System.Drawing.Size(110, 27);
			this.EditButton.TabIndex = 10;
			this.EditButton.TextColorDefault = System.Drawing.Color.Empty;
			this.EditButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// ConfirmButton
			// 
			this.ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ConfirmButton.ButtonTextTop = "Утвердить";
			this.ConfirmButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ConfirmButton.Location = new System.Drawing.Point(3, 206);
			this.ConfirmButton.Name = "ConfirmButton";
			this.ConfirmButton.Size = new System.Drawing.Size(110, 27);
			this.ConfirmButton.TabIndex = 8;
			this.ConfirmButton.TextColorDefault = System.Drawing.Color.Empty;
			this.ConfirmButton.TextColorDisabled = System.Drawing.Color.LightGray;
			// 
			// ModeChangeButton
			// 
			this.ModeChangeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.ModeChangeButton.ButtonTextTop = "...";
			this.ModeChangeButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ModeChangeButton.Location = new System.Drawing.Point(209, 144);
			this.ModeChangeButton.Name = "ModeChangeButton";
			this.ModeChangeButton.Size = new System.Drawing.Size(26, 26);
			this.ModeChangeButton.TabIndex = 7;
			this.ModeChangeButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// NumberButton
			// 
			this.NumberButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.NumberButton.ButtonTextTop = "...";
			this.NumberButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.NumberButton.Location = new System.Drawing.Point(209, 63);
			this.NumberButton.Name = "NumberButton";
			this.NumberButton.Size = new System.Drawing.Size(26, 26);
			this.NumberButton.TabIndex = 1;
			this.NumberButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// FioButton
			// 
			this.FioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.FioButton.ButtonTextTop = "...";
			this.FioButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FioButton.Location = new System.Drawing.Point(209, 90);
			this.FioButton.Name = "FioButton";
			this.FioButton.Size = new System.Drawing.Size(26, 26);
			this.FioButton.TabIndex = 3;
			this.FioButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// CommentButton
			// 
			this.CommentButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.CommentButton.ButtonTextTop = "...";
			this.CommentButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.CommentButton.Location = new System.Drawing.Point(209, 117);
			this.CommentButton.Name = "CommentButton";
			this.CommentButton.Size = new System.Drawing.Size(26, 26);
			this.CommentButton.TabIndex = 5;
			this.CommentButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// PageInventoryInfo
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.CommentButton);
			this.Controls.Add(this.FioButton);
			this.Controls.Add(this.NumberButton);
			this.Controls.Add(this.ModeLabel);
			this.Controls.Add(this.NumberLabel);
			this.Controls.Add(this.FioLabel);
			this.Controls.Add(this.CommentLabel);
			this.Controls.Add(this.ShowGroupButton);
			this.Controls.Add(this.ToInputButton);
			this.Controls.Add(this.ToListButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.EditButton);
			this.Controls.Add(this.ConfirmButton);
			this.Controls.Add(this.ModeChangeButton);
			this.Controls.Add(this.CommentTextBox);
			this.Controls.Add(this.FioTextBox);
			this.Controls.Add(this.NumberTextBox);
			this.Controls.Add(this.IsApprovedLabel);
			this.Controls.Add(this.Title7Label);
			this.Controls.Add(this.Title6Label);
			this.Controls.Add(this.Title5Label);
			this.Controls.Add(this.Title4Label);
			this.Controls.Add(this.InventoryItemCount);
			this.Controls.Add(this.Title3Label);
			this.Controls.Add(this.Title2Label);
			this.Controls.Add(this.InventoryTitleLabel);
			this.Controls.Add(this.Title1Label);
			this.Controls.Add(this.ModeTextBox);
			this.Name = "PageInventoryInfo";
			this.Size = new System.Drawing.Size(240, 300);
			((System.ComponentModel.ISupportInitialize)(this.InventorySheetBS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InventoryBS)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Публикует событие <see cref="ApproveEvent"/>.
		/// </summary>
		private void OnApproveEvent()
		{
			// The delegate is copied to a local so that a handler removed between the null check
			// and the call cannot cause a null reference.
			var onApproveEvent = ApproveEvent;

			if (onApproveEvent != null)
			{
				onApproveEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="BackEvent"/>.
		/// </summary>
		private void OnBackEvent()
		{
			var onBackEvent = BackEvent;

			if (onBackEvent != null)
			{
				onBackEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="ChangeModeEvent"/>.
		/// </summary>
		private void OnChangeModeEvent()
		{
			var changeModeEvent = ChangeModeEvent;

			if (changeModeEvent != null)
			{
				changeModeEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="EditEvent"/>.
		/// </summary>
		private void OnEditEvent()
		{
			var onEditEvent = EditEvent;

			if (onEditEvent != null)
			{
				onEditEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="ListEvent"/>.
		/// </summary>
		private void OnListEvent()
		{
			var onListEvent = ListEvent;

			if (onListEvent != null)
			{
				onListEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="NextEvent"/>.
		/// </summary>
		private void OnNextEvent()
		{
			var onNextEvent = NextEvent;

			if (onNextEvent != null)
			{
				onNextEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="ShowGroupEvent"/>.
		/// </summary>
		private void OnShowGroupEvent()
		{
			var onShowGroupEvent = ShowGroupEvent;

			if (onShowGroupEvent != null)
			{
				onShowGroupEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Публикует событие <see cref="TextEditEvent"/>.
		/// </summary>
		/// <param name="title">Заголовок.</param>
		/// <param name="editText">Исходное значение.</param>
		/// <param name="resultAction">Результат.</param>
		private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
		{
			// Packs the title, the current text and the callback that receives the new text into
			// one argument object.
			OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
		}

		/// <summary>
		/// Публикует событие <see cref="TextEditEvent"/>.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		private void OnTextEditEvent([NotNull]TextEditEventArgs e)
		{
			// Same local-copy pattern; with no subscriber, the edit request is dropped and the
			// text stays unchanged.
			var onTextEditEvent = TextEditEvent;

			if (onTextEditEvent != null)
			{
				onTextEditEvent(this, e);
			}
		}

		/// <summary>
		/// Отображает панель.
		/// </summary>
		void ObmeMex.Ui.Logic.Abstract.IView.Show()
		{
			// Resolves to Control.Show for the same reason as Hide above.
			Show();
		}

		/// <summary>
		/// Переводит панель в активный режим.
		/// </summary>
		public void SetAllowEdit()
		{
			// Edit mode shows the text boxes, their edit buttons and the mode box, and hides the
			// matching read-only labels.
			NumberTextBox.Visible = true;
			NumberLabel.Visible = false;
			NumberButton.Visible = true;
			FioTextBox.Visible = true;
			FioLabel.Visible = false;
			FioButton.Visible = true;
			CommentTextBox.Visible = true;
			CommentLabel.Visible = false;
			CommentButton.Visible = true;
			ModeTextBox.Visible = true;
			ModeLabel.Visible = false;

			// Approve, edit, list and group buttons are disabled while editing; BackButton and
			// ToInputButton stay as they were, so SetFocus lands on ToInputButton in this mode.
			DisableButton(ConfirmButton);
			DisableButton(EditButton);
			DisableButton(ToListButton);
			DisableButton(ShowGroupButton);
		}

		/// <summary>
		/// Разрешает работу с группами.
		/// </summary>
		public void SetAllowGroups()
		{
			// Only visibility changes here; whether the group button is enabled is still decided
			// by the edit-mode methods.
			ShowGroupButton.Visible = true;
		}

		/// <summary>
		/// Устанавливает надпись для кнопки подтверждения ведомости.
		/// </summary>
		/// <param name="caption">Надпись на кнопке.</param>
		public void SetApproveButtonCaption(string caption)
		{
			// ButtonImg draws its own caption, so Invalidate is needed for the new text to appear.
			ConfirmButton.ButtonTextTop = caption;
			ConfirmButton.Invalidate();
		}

		/// <summary>
		/// Устанавливает надпись для кнопки возврата.
		/// </summary>
		/// <param name="caption">Надпись на кнопке.</param>
		public void SetBackButtonCaption(string caption)
		{
			BackButton.ButtonTextTop = caption;
			BackButton.Invalidate();
		}

		/// <summary>
		/// Переводит панель в неактивный режим.
		/// </summary>
		public void SetDisallowEdit()
		{
			// Exact reverse of SetAllowEdit: labels are shown, and the text boxes, edit buttons
			// and mode box are hidden.
			NumberTextBox.Visible = false;
			NumberLabel.Visible = true;
			NumberButton.Visible = false;
			FioTextBox.Visible = false;
			FioLabel.Visible = true;
			FioButton.Visible = false;
			CommentTextBox.Visible = false;
			CommentLabel.Visible = true;
			CommentButton.Visible = false;
			ModeTextBox.Visible = false;
			ModeLabel.Visible = true;

			// Enabling restores the black text colour set by EnableButton.
			EnableButton(ConfirmButton);
			EnableButton(EditButton);
			EnableButton(ToListButton);
			EnableButton(ShowGroupButton);
		}

		/// <summary>
		/// Запрещает работу с группами.
		/// </summary>
		public void SetDisallowGroups()
		{
			ShowGroupButton.Visible = false;
		}

		/// <summary>
		/// Устанавливает фокус для панели.
		/// </summary>
		public void SetFocus()
		{
			// ToListButton is disabled only by SetAllowEdit, so focus goes to it in view mode and
			// to ToInputButton while editing.
			if (ToListButton.Enabled)
			{
				ToListButton.Focus();
			}
			else
			{
				ToInputButton.Focus();
			}
		}

		/// <summary>
		/// Назначает значения размеров панели.
		/// </summary>
		public void SetSize(int width, int height)
		{
			// Both dimensions are assigned directly; anchored controls reposition themselves
			// against the new size.
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Устанавливает надпись для кнопки перехода к вводу.
		/// </summary>
		/// <param name="caption">Надпись на кнопке.</param>
		public void SetToInputButtonCaption(string caption)
		{
			ToInputButton.ButtonTextTop = caption;
			ToInputButton.Invalidate();
		}

		/// <summary>
		/// Усанавливает значения изображений кнопкам панели.
		/// </summary>
		private void SetImages()
		{
			// All ten buttons get the same big image set.
			NumberButton.SetBigImages();
			FioButton.SetBigImages();
			CommentButton.SetBigImages();
			ModeChangeButton.SetBigImages();
			ConfirmButton.SetBigImages();
			ToListButton.SetBigImages();
			EditButton.SetBigImages();
			ShowGroupButton.SetBigImages();
			BackButton.SetBigImages();
			ToInputButton.SetBigImages();
		}

		/// <summary>
		/// Назначает объекты ведомости и инвентаризации для отображения на панели.
		/// </summary>
		/// <param name="inventorySheet">Объект типа <see cref="InventorySheet"/>.</param>
		/// <param name="inventory">Объект типа <see cref="Inventory"/>.</param>
		/// <exception cref="ArgumentNullException">Выбрасывается, если, <paramref name="inventorySheet"/> равен <c>null</c> или, если <paramref name="inventory"/> равен <c>null</c>.</exception>
		public void SetInventory([NotNull]InventorySheet inventorySheet, [NotNull] Inventory inventory)
		{
			// Both arguments are checked before anything is unbound, so a null argument leaves the
			// current bindings and sources untouched.
			if (inventorySheet == null)
			{
				throw new ArgumentNullException("inventorySheet");
			}

			if (inventory == null)
			{
				throw new ArgumentNullException("inventory");
			}

			// WinForms throws if a second binding is added to a property that is already bound, so
			// old bindings must be removed before BindControls runs again.
			UnBindControls();

			// The sources are replaced before rebinding, so the new bindings read properties from
			// the new objects.
			InventorySheetBS.DataSource = inventorySheet;
			InventoryBS.DataSource = inventory;
			// The count font is picked per inventory, shrinking for 10000 items or more, before
			// the bound text is shown.
			InventoryItemCount.Font = GetInventoryItemCountFont(inventory);

			BindControls();
		}

		/// <summary>
		/// Clears the bindings on each control that BindControls binds; any binding added there
		/// must also be cleared here, or the next SetInventory will fail with a duplicate binding.
		/// </summary>
		private void UnBindControls()
		{
			InventoryTitleLabel.DataBindings.Clear();
			InventoryItemCount.DataBindings.Clear();
			IsApprovedLabel.DataBindings.Clear();

			NumberTextBox.DataBindings.Clear();
			FioTextBox.DataBindings.Clear();
			FioLabel.DataBindings.Clear();
			CommentTextBox.DataBindings.Clear();
			CommentLabel.DataBindings.Clear();
			NumberLabel.DataBindings.Clear();
			ModeLabel.DataBindings.Clear();
			ModeTextBox.DataBindings.Clear();
		}
	}
}
