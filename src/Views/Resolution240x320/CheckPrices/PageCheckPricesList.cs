/*
 * Shows the list of BadPrice items for the 240x320 layout as a DataGrid fed through a
 * BindingSource, with buttons below it. Each button click is raised again as a public event with
 * this page as sender; the page never handles the actions itself. Data flows in through SetPrices,
 * SetSelectedBadPrice and SetTotalPricesRead. SelectedBadPrice reads the BindingSource's current
 * item. The grid's current row and the BindingSource position are shared state, and SelectRow
 * keeps the highlight on that row within the list's range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.CheckPrice;

namespace ObmeMex.Views.Resolution240x320.CheckPrices
{
	/// <summary>
	/// Страница списка брака этикетки
	/// </summary>
	public sealed class PageCheckPricesList : UserControl, IPageCheckPricesListView
	{
		/// <summary>Компоненты.</summary>
		private IContainer components;

		/// <summary>Кнопка Назад.</summary>
		private ButtonImg BackButton;

		/// <summary>Кнопка Далее.</summary>
		private ButtonImg NextButton;

		/// <summary>Сетка с ценниками браком.</summary>
		private DataGrid BadPricesDataGrid;

		/// <summary>Стиизация сетки с ценниками браком.</summary>
		private DataGridTableStyle BadPricesDataGridTableStyle;

		/// <summary>Кнопка Удалить.</summary>
		private ButtonImg DeleteButton;

		/// <summary>Кнопка Очистить.</summary>
		private ButtonImg ClearButton;

		/// <summary>Кнопка Передать.</summary>
		private ButtonImg TransmitButton;

		/// <summary>Лейбе Всего считано ценников</summary>
		private Label label1;

		/// <summary>Общее количество прочитанных ценников.</summary>
		private Label PricesReadTotalLabel;

		/// <summary>Базовый привзяки данных для таблицы с ценниками браком.</summary>
		private BindingSource BadPriceBindingSource;

		/// <summary>Колонка кода товара.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn1;

		/// <summary>Колонка наименования товара.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn2;

		/// <summary>Колонка кол-ва этикеток.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn3;

		/// <summary>Колонка цены.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn4;

		/// <summary>Колонка даты обнаружения брака.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn5;

		/// <summary>Кнопка печати.</summary>
		private ButtonImg PrintButton;

		/// <summary>Колонка доп. информации.</summary>
		private DataGridTextBoxColumn dataGridTextBoxColumn6;

		/// <summary>
		/// Ценник браком, выделенный в сетке.
		/// </summary>
		public BadPrice SelectedBadPrice { get { return (BadPriceBindingSource.Current as BadPrice); } }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public PageCheckPricesList()
		{
			// InitializeComponent must run first, because BindEvents and SetImages use the buttons
			// and grid it creates. Called earlier, they would throw NullReferenceException.
			InitializeComponent();

			// The page starts hidden, and nothing in this class sets Visible back to true.
			Visible = false;

			BindEvents();
			SetImages();
		}


		/// <summary>
		/// Привязка событий.
		/// </summary>
		private void BindEvents()
		{
			// Every click handler drops its own sender and args and goes through a parameterless
			// On method, so subscribers always get this page as sender and EventArgs.Empty.
			BackButton.Click += (s, e) => OnBackEvent();
			NextButton.Click += (s, e) => OnNextEvent();
			DeleteButton.Click += (s, e) => OnDeleteEvent();
			ClearButton.Click += (s, e) => OnClearEvent();
			TransmitButton.Click += (s, e) => OnTransmitEvent();
			PrintButton.Click += (s, e) => OnPrintEvent();
			// Moving the cell cursor highlights the whole row it is on.
			BadPricesDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
		}

		/// <summary>
		/// Очистить представление.
		/// </summary>
		public void ClearView()
		{
			BadPriceBindingSource.DataSource = typeof(BadPrice); // not null: Mono's DataGrid drops the columns of a source without properties
		}

		/// <summary>
		/// Освобождение ресурсов.
		/// </summary>
		/// <param name="disposing">disposing.</param>
		protected override void Dispose(bool disposing)
		{
			// components is the container the BindingSource was created with, so disposing it
			// disposes the binding source too.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Инициализация компонентов.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BadPriceBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.BadPricesDataGrid = new System.Windows.Forms.DataGrid();
			this.BadPricesDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.PricesReadTotalLabel = new System.Windows.Forms.Label();
			this.PrintButton = new ObmeMex.Helpers.ButtonImg();
			this.TransmitButton = new ObmeMex.Helpers.ButtonImg();
			this.ClearButton = new ObmeMex.Helpers.ButtonImg();
			this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.NextButton = new ObmeMex.Helpers.ButtonImg();
			((System.ComponentModel.ISupportInitialize)(this.BadPriceBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// BadPriceBindingSource
			// 
			this.BadPriceBindingSource.AllowNew = false;
			this.BadPriceBindingSource.DataSource = typeof(ObmeMex.Domain.Data.BadPrice);
			// 
			// BadPricesDataGrid
			// 
			this.BadPricesDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BadPricesDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.BadPricesDataGrid.DataSource = this.BadPriceBindingSource;
			this.BadPricesDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BadPricesDataGrid.Location = new System.Drawing.Point(3, 5);
			this.BadPricesDataGrid.Name = "BadPricesDataGrid";
			this.BadPricesDataGrid.RowHeadersVisible = false;
			this.BadPricesDataGrid.Size = new System.Drawing.Size(234, 178);
			this.BadPricesDataGrid.TabIndex = 0;
			this.BadPricesDataGrid.TableStyles.Add(this.BadPricesDataGridTableStyle);
			// 
			// BadPricesDataGridTableStyle
			// 
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
			this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
			this.BadPricesDataGridTableStyle.MappingName = "BadPrice";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.HeaderText = "Код";
			this.dataGridTextBoxColumn1.MappingName = "AssortmentExtCode";
			this.dataGridTextBoxColumn1.Width = 40;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.HeaderText = "Название";
			this.dataGridTextBoxColumn2.MappingName = "AssortmentName";
			this.dataGridTextBoxColumn2.Width = 80;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "#0";
			this.dataGridTextBoxColumn3.HeaderText = "Кол-во";
			this.dataGridTextBoxColumn3.MappingName = "LabelsToPrint";
			this.dataGridTextBoxColumn3.Width = 30;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.HeaderText = "Отч";
			this.dataGridTextBoxColumn6.MappingName = "ReportId";
			this.dataGridTextBoxColumn6.NullText = "-";
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "### ##0.00##";
			this.dataGridTextBoxColumn4.HeaderText = "Цена";
			this.dataGridTextBoxColumn4.MappingName = "Price";
			this.dataGridTextBoxColumn4.Width = 45;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "dd.MM";
			this.dataGridTextBoxColumn5.HeaderText = "Дата";
			this.dataGridTextBoxColumn5.MappingName = "Datetime";
			this.dataGridTextBoxColumn5.Width = 60;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(4, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(158, 20);
			this.label1.Text = "Всего считано ценников:";
			// 
			// PricesReadTotalLabel
			// 
			this.PricesReadTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PricesReadTotalLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.PricesReadTotalLabel.Location = new System.Drawing.Point(156, 186);
			this.PricesReadTotalLabel.Name = "PricesReadTotalLabel";
			this.PricesReadTotalLabel.Size = new System.Drawing.Size(65, 20);
			this.PricesReadTotalLabel.Text = "123";
			// 
			// PrintButton
			// 
			this.PrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PrintButton.ButtonTextTop = "Печать";
			this.PrintButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.PrintButton.Location = new System.Drawing.Point(127, 237);
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new System.Drawing.Size(110, 27);
			this.PrintButton.TabIndex = 8;
			this.PrintButton.TabStop = false;
			this.PrintButton.TextColorClicked = System.Drawing.Color.White;
			this.PrintButton.TextColorDefault = System.Drawing.Color.Black;
			this.PrintButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// TransmitButton
			// 
			this.TransmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.TransmitButton.ButtonTextTop = "Передать";
			this.TransmitButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.TransmitButton.Location = new System.Drawing.Point(127, 203);
			this.TransmitButton.Name = "TransmitButton";
			this.TransmitButton.Size = new System.Drawing.Size(110, 27);
			this.TransmitButton.TabIndex = 4;
			this.TransmitButton.TabStop = false;
			this.TransmitButton.TextColorClicked = System.Drawing.Color.White;
			this.TransmitButton.TextColorDefault = System.Drawing.Color.Black;
			this.TransmitButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// ClearButton
			// 
			this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ClearButton.ButtonTextTop = "Очистить";
			this.ClearButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ClearButton.Location = new System.Drawing.Point(3, 237);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(110, 27);
			this.ClearButton.TabIndex = 5;
			this.ClearButton.TabStop = false;
			this.ClearButton.TextColorClicked = System.Drawing.Color.White;
			this.ClearButton.TextColorDefault = System.Drawing.Color.Black;
			this.ClearButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// DeleteButton
			// 
			this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DeleteButton.ButtonTextTop = "Удалить";
			this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.DeleteButton.Location = new System.Drawing.Point(3, 203);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(110, 27);
			this.DeleteButton.TabIndex = 3;
			this.DeleteButton.TabStop = false;
			this.DeleteButton.TextColorClicked = System.Drawing.Color.White;
			this.DeleteButton.TextColorDefault = System.Drawing.Color.Black;
			this.DeleteButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// BackButton
			// 
			this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 2;
			this.BackButton.TextColorClicked = System.Drawing.Color.White;
			this.BackButton.TextColorDefault = System.Drawing.Color.Black;
			this.BackButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// NextButton
			// 
			this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.NextButton.ButtonTextTop = "Далее";
			this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.NextButton.Location = new System.Drawing.Point(127, 270);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new System.Drawing.Size(110, 27);
			this.NextButton.TabIndex = 1;
			this.NextButton.TextColorClicked = System.Drawing.Color.White;
			this.NextButton.TextColorDefault = System.Drawing.Color.Black;
			this.NextButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// this
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.PrintButton);
			this.Controls.Add(this.TransmitButton);
			this.Controls.Add(this.ClearButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.BadPricesDataGrid);
			this.Controls.Add(this.PricesReadTotalLabel);
			this.Controls.Add(this.label1);
			this.Name = "PageCheckPricesList";
			this.Size = new System.Drawing.Size(240, 300);
			((System.ComponentModel.ISupportInitialize)(this.BadPriceBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Обработчик нажатия кнопки Назад.
		/// </summary>
		private void OnBackEvent()
		{
			// With no subscriber the event is null and is skipped, since invoking a null delegate
			// would throw. The other On methods follow the same rule.
			if (BackEvent != null)
				BackEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Событие нажатия кнопки Очистить.
		/// </summary>
		private void OnClearEvent()
		{
			if (ClearEvent != null)
				ClearEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Обработчи события изменения ячейки в таблице.
		/// </summary>
		private void OnCurrentCellChanged()
		{
			SelectRow();
		}

		/// <summary>
		/// Обработчик нажатия кнопки Удалить.
		/// </summary>
		private void OnDeleteEvent()
		{
			if (DeleteEvent != null)
				DeleteEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Обработчик нажатия кнопки Далее.
		/// </summary>
		private void OnNextEvent()
		{
			if (NextEvent != null)
				NextEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Событие нажатия кнопки Печать.
		/// </summary>
		private void OnPrintEvent()
		{
			if (PrintEvent != null)
				PrintEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Событие нажатия кнопки Передать.
		/// </summary>
		private void OnTransmitEvent()
		{
			if (TransmitEvent != null)
				TransmitEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Выделение строки в таблице.
		/// </summary>
		private void SelectRow()
		{
			// CurrentRowIndex can be -1 when there is no row, or past the end after the list
			// shrank. For example, with 3 items and index 3 nothing is selected, so Select only
			// ever gets a valid row.
			var index = BadPricesDataGrid.CurrentRowIndex;
			if (index < 0 || index >= BadPriceBindingSource.Count)
				return;

			BadPricesDataGrid.Select(index);
		}

		/// <summary>
		/// Установить фокус.
		/// </summary>
		public void SetFocus()
		{
			NextButton.Focus();
		}

		/// <summary>
		/// Установка размера шрифтов.
		/// </summary>
		/// <param name="titleFontSize">Размер заголовка.</param>
		/// <param name="regularFontSize">Размер основного.</param>
		/// <param name="smallFontSize">Размер мелкого.</param>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			// Only the grid takes the regular size. Both labels and all six buttons take the small
			// one.
			ControlHelper.SetFont(BadPricesDataGrid, regularFontSize);
			ControlHelper.SetFont(label1, smallFontSize);
			ControlHelper.SetFont(PricesReadTotalLabel, smallFontSize);
			ControlHelper.SetFont(DeleteButton, smallFontSize);
			ControlHelper.SetFont(TransmitButton, smallFontSize);
			ControlHelper.SetFont(PrintButton, smallFontSize);
			ControlHelper.SetFont(ClearButton, smallFontSize);
			ControlHelper.SetFont(BackButton, smallFontSize);
			ControlHelper.SetFont(NextButton, smallFontSize);
		}

		/// <summary>
		/// Установить рисунки на кнопки.
		/// </summary>
		private void SetImages()
		{
			DeleteButton.SetBigImages();
			TransmitButton.SetBigImages();
			PrintButton.SetBigImages();
			ClearButton.SetBigImages();
			BackButton.SetBigImages();
			NextButton.SetBigImages();
		}

		/// <summary>
		/// Установить информацию о ценниках с браком.
		/// </summary>
		/// <param name="prices">Список ценников с браком.</param>
		public void SetPrices(IEnumerable<BadPrice> prices)
		{
			BadPriceBindingSource.ResetBindings(false); // first: Mono's DataGrid keeps a selected row past the end of a smaller list
			BadPricesDataGrid.DataSource = null; // Mono's DataGrid fails on a list changed under it
			// Going through null before assigning prices makes the BindingSource rebind even when
			// the same list instance is passed again.
			BadPriceBindingSource.DataSource = null;
			BadPriceBindingSource.DataSource = prices;
			// The grid is attached again only once the source holds the new list, so it builds its
			// rows from the new data.
			BadPricesDataGrid.DataSource = BadPriceBindingSource;

			// After the rebind the current row is the first item or -1 for an empty list, and
			// SelectRow highlights only the first case.
			SelectRow();
		}

		/// <summary>
		/// Установить выбранный ценник с браком.
		/// </summary>
		/// <param name="badPrice">Ценник с браком, который выбрали в сетке.</param>
		public void SetSelectedBadPrice(BadPrice badPrice)
		{
			// The index stays -1 when badPrice is null, and IndexOf also gives -1 when the item is
			// not in the list.
			int index = -1;
			if (badPrice != null)
			{
				index = this.BadPriceBindingSource.IndexOf(badPrice);
			}
			// The old highlight is cleared while its row is still current and in range, before
			// Position moves the current row away from it.
			if (this.BadPricesDataGrid.CurrentRowIndex >= 0 && this.BadPricesDataGrid.CurrentRowIndex < this.BadPriceBindingSource.Count)
				this.BadPricesDataGrid.UnSelect(this.BadPricesDataGrid.CurrentRowIndex);
			// Moving Position changes both the grid's current row and what SelectedBadPrice
			// returns. SelectRow then highlights the new row if it is in range.
			this.BadPriceBindingSource.Position = index;
			SelectRow();
		}

		/// <summary>
		/// Установить размер вьюхи.
		/// </summary>
		/// <param name="width">Ширина.</param>
		/// <param name="height">Высота.</param>
		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Установить общее количество прочитанных ценников.
		/// </summary>
		/// <param name="val">Количество прочитанных ценников.</param>
		public void SetTotalPricesRead(int val)
		{
			// The invariant culture keeps the count's text the same whatever the device culture
			// is.
			PricesReadTotalLabel.Text = val.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Событие нажатия кнопки Назад.</summary>
		public event EventHandler<EventArgs> BackEvent;

		/// <summary>Событие нажатия кнопки Очистить.</summary>
		public event EventHandler<EventArgs> ClearEvent;

		/// <summary>Событие нажатия кнопки Удалить.</summary>
		public event EventHandler<EventArgs> DeleteEvent;

		/// <summary>Событие нажатия кнопки Далее.</summary>
		public event EventHandler<EventArgs> NextEvent;

		/// <summary>Событие нажатия кнопки Печать.</summary>
		public event EventHandler<EventArgs> PrintEvent;

		/// <summary>Событие нажатия кнопки Передать.</summary>
		public event EventHandler<EventArgs> TransmitEvent;
	}
}
