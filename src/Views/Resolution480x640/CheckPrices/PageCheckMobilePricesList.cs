/*
 * A WinForms user control lists bad mobile prices in a DataGrid bound through a BindingSource, and
 * re-raises its button clicks as plain events for whoever drives the view. That caller pushes data
 * in with SetPrices, SetReportName and SetSelectedBadMobilePrice, and reads the chosen item back
 * through SelectedBadMobilePrice. The binding source is the shared state: the grid, the selection
 * property and the row checks all read it. After each data or position change, SelectRow
 * highlights the grid's current row if it lies inside the list. The constructor must run
 * InitializeComponent before anything else, because the other steps use the controls it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.CheckPrice;

namespace ObmeMex.Views.Resolution480x640.CheckPrices
{
    public sealed class PageCheckMobilePricesList : UserControl, IPageCheckMobilePricesListView
    {
        private IContainer components;
        private ButtonImg BackButton;
        private ButtonImg NextButton;
        private DataGrid BadPricesDataGrid;
        private DataGridTableStyle BadPricesDataGridTableStyle;
        private ButtonImg DeleteButton;
        private ButtonImg ClearButton;
        private ButtonImg SelectButton;
        private Label ReportNameLabel;
        private BindingSource BadPriceBindingSource;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private ButtonImg PrintButton;

        public PageCheckMobilePricesList()
        {
            InitializeComponent();
            // Starts hidden, so the control shows only once something sets Visible.
            Visible = false;

            BindEvents();
            // Runs after InitializeComponent, because the buttons exist only from then on.
            SetImages();
        }

        /// <summary>
        /// Gives null when the binding source has no current item, as after ClearView, where the
        /// list is empty.
        /// </summary>
        public BadMobilePrice SelectedBadMobilePrice => BadPriceBindingSource.Current as BadMobilePrice;

        public event EventHandler<EventArgs> BackEvent;

        public event EventHandler<EventArgs> ClearEvent;

        public event EventHandler<EventArgs> DeleteEvent;

        public event EventHandler<EventArgs> NextEvent;

        public event EventHandler<EventArgs> PrintEvent;

        public event EventHandler<EventArgs> SelectEvent;

        /// <summary>
        /// Each button click becomes the matching public event. The button's own sender and args
        /// are dropped. A move of the grid's current cell re-highlights the current row.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnNextEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            ClearButton.Click += (s, e) => OnClearEvent();
            SelectButton.Click += (s, e) => OnSelectEvent();
            PrintButton.Click += (s, e) => OnPrintEvent();

            BadPricesDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
        }

        public void ClearView()
        {
            // A type as the data source keeps the column schema while leaving the list empty.
            BadPriceBindingSource.DataSource = typeof(BadMobilePrice); // not null: Mono's DataGrid drops the columns of a source without properties
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 240x300 layout. The five column MappingNames must equal BadMobilePrice
        /// property names, or those columns stay blank.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            BadPriceBindingSource = new BindingSource(components);
            BadPricesDataGrid = new DataGrid();
            BadPricesDataGridTableStyle = new DataGridTableStyle();
            dataGridTextBoxColumn1 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn2 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn3 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn4 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn5 = new DataGridTextBoxColumn();
            ReportNameLabel = new Label();
            PrintButton = new ButtonImg();
            SelectButton = new ButtonImg();
            ClearButton = new ButtonImg();
            DeleteButton = new ButtonImg();
            BackButton = new ButtonImg();
            NextButton = new ButtonImg();
            ((ISupportInitialize)BadPriceBindingSource).BeginInit();
            SuspendLayout();

            BadPriceBindingSource.AllowNew = false;
            BadPriceBindingSource.DataSource = typeof(BadMobilePrice);

            BadPricesDataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            BadPricesDataGrid.BackgroundColor = Color.FromArgb(128, 128, 128);
            BadPricesDataGrid.DataSource = BadPriceBindingSource;
            BadPricesDataGrid.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            BadPricesDataGrid.Location = new Point(3, 5);
            BadPricesDataGrid.Name = "BadPricesDataGrid";
            BadPricesDataGrid.RowHeadersVisible = false;
            BadPricesDataGrid.Size = new Size(234, 178);
            BadPricesDataGrid.TabIndex = 0;
            BadPricesDataGrid.TableStyles.Add(BadPricesDataGridTableStyle);

            BadPricesDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn1);
            BadPricesDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn2);
            BadPricesDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn3);
            BadPricesDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn4);
            BadPricesDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn5);
            BadPricesDataGridTableStyle.MappingName = "BadMobilePrice";

            dataGridTextBoxColumn1.Format = "";
            dataGridTextBoxColumn1.HeaderText = "Код";
            dataGridTextBoxColumn1.MappingName = "AssortmentExtCode";
            dataGridTextBoxColumn1.Width = 40;

            dataGridTextBoxColumn2.Format = "";
            dataGridTextBoxColumn2.HeaderText = "Название";
            dataGridTextBoxColumn2.MappingName = "AssortmentName";
            dataGridTextBoxColumn2.Width = 80;

            dataGridTextBoxColumn3.Format = "### ##0.00##";
            dataGridTextBoxColumn3.HeaderText = "Кол-во";
            dataGridTextBoxColumn3.MappingName = "LabelsToPrint";
            dataGridTextBoxColumn3.Width = 30;

            dataGridTextBoxColumn4.Format = "### ##0.00##";
            dataGridTextBoxColumn4.HeaderText = "Цена";
            dataGridTextBoxColumn4.MappingName = "Price";
            dataGridTextBoxColumn4.Width = 45;

            dataGridTextBoxColumn5.Format = "dd.MM";
            dataGridTextBoxColumn5.HeaderText = "Дата";
            dataGridTextBoxColumn5.MappingName = "Datetime";
            dataGridTextBoxColumn5.Width = 60;

            ReportNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ReportNameLabel.Location = new Point(4, 186);
            ReportNameLabel.Name = "ReportNameLabel";
            ReportNameLabel.Size = new Size(233, 20);
            ReportNameLabel.Text = "Код и название отчёта";

            PrintButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PrintButton.ButtonTextTop = "Печать";
            PrintButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            PrintButton.Location = new Point(127, 237);
            PrintButton.Name = "PrintButton";
            PrintButton.Size = new Size(110, 27);
            PrintButton.TabIndex = 8;
            PrintButton.TabStop = false;
            PrintButton.TextColorClicked = Color.White;
            PrintButton.TextColorDefault = Color.Black;
            PrintButton.TextColorFocused = Color.Black;

            SelectButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SelectButton.ButtonTextTop = "Выбор отчёта";
            SelectButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            SelectButton.Location = new Point(127, 203);
            SelectButton.Name = "SelectButton";
            SelectButton.Size = new Size(110, 27);
            SelectButton.TabIndex = 4;
            SelectButton.TabStop = false;
            SelectButton.TextColorClicked = Color.White;
            SelectButton.TextColorDefault = Color.Black;
            SelectButton.TextColorFocused = Color.Black;

            ClearButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ClearButton.ButtonTextTop = "Очистить";
            ClearButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            ClearButton.Location = new Point(3, 237);
            ClearButton.Name = "ClearButton";
            ClearButton.Size = new Size(110, 27);
            ClearButton.TabIndex = 5;
            ClearButton.TabStop = false;
            ClearButton.TextColorClicked = Color.White;
            ClearButton.TextColorDefault = Color.Black;
            ClearButton.TextColorFocused = Color.Black;

            DeleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            DeleteButton.ButtonTextTop = "Удалить";
            DeleteButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            DeleteButton.Location = new Point(3, 203);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.Size = new Size(110, 27);
            DeleteButton.TabIndex = 3;
            DeleteButton.TabStop = false;
            DeleteButton.TextColorClicked = Color.White;
            DeleteButton.TextColorDefault = Color.Black;
            DeleteButton.TextColorFocused = Color.Black;

            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            BackButton.Location = new Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 27);
            BackButton.TabIndex = 2;
            BackButton.TextColorClicked = Color.White;
            BackButton.TextColorDefault = Color.Black;
            BackButton.TextColorFocused = Color.Black;

            NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NextButton.ButtonTextTop = "Далее";
            NextButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            NextButton.Location = new Point(127, 270);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(110, 27);
            NextButton.TabIndex = 1;
            NextButton.TextColorClicked = Color.White;
            NextButton.TextColorDefault = Color.Black;
            NextButton.TextColorFocused = Color.Black;

            BackColor = SystemColors.Window;
            Controls.Add(PrintButton);
            Controls.Add(SelectButton);
            Controls.Add(ClearButton);
            Controls.Add(DeleteButton);
            Controls.Add(BackButton);
            Controls.Add(NextButton);
            Controls.Add(BadPricesDataGrid);
            Controls.Add(ReportNameLabel);
            Name = "PageCheckMobilePricesList";
            Size = new Size(240, 300);
            ((ISupportInitialize)BadPriceBindingSource).EndInit();
            ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            BackEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnClearEvent()
        {
            ClearEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        private void OnDeleteEvent()
        {
            DeleteEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            NextEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnPrintEvent()
        {
            PrintEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnSelectEvent()
        {
            SelectEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Highlights the current row only when its index lies inside the bound list. For example,
        /// a stale index 3 with Count 2 returns without selecting anything.
        /// </summary>
        private void SelectRow()
        {
            var rowIndex = BadPricesDataGrid.CurrentRowIndex;

            if (rowIndex < 0 || rowIndex >= BadPriceBindingSource.Count)
            {
                return;
            }

            BadPricesDataGrid.Select(rowIndex);
        }

        /// <summary>
        /// Focus goes to the Next button rather than the grid.
        /// </summary>
        public void SetFocus()
        {
            NextButton.Focus();
        }

        /// <summary>
        /// The grid gets the regular size, while the label and all six buttons get the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            BadPricesDataGrid.SetFont(regularFontSize);
            ReportNameLabel.SetFont(smallFontSize);
            DeleteButton.SetFont(smallFontSize);
            SelectButton.SetFont(smallFontSize);
            PrintButton.SetFont(smallFontSize);
            ClearButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            NextButton.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            SelectButton.SetBigImages();
            PrintButton.SetBigImages();
            ClearButton.SetBigImages();
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        public void SetPrices(IEnumerable<BadMobilePrice> prices)
        {
            BadPriceBindingSource.ResetBindings(false); // first: Mono's DataGrid keeps a selected row past the end of a smaller list
            BadPricesDataGrid.DataSource = null; // Mono's DataGrid fails on a list changed under it
            ClearView();

            // The grid is reattached only after the new list is in place, so it never sees the
            // placeholder list paired with itself mid-change.
            BadPriceBindingSource.DataSource = prices;
            BadPricesDataGrid.DataSource = BadPriceBindingSource;

            // Highlights whichever row the rebound grid now treats as current, if that row is in
            // range.
            SelectRow();
        }

        public void SetReportName(string name)
        {
            ReportNameLabel.Text = name;
        }

        /// <summary>
        /// A null item, or one not in the list, yields index -1, and that value is passed to
        /// Position.
        /// </summary>
        public void SetSelectedBadMobilePrice(BadMobilePrice badPrice)
        {
            var badPriceIndex = -1;

            if (badPrice != null)
            {
                badPriceIndex = BadPriceBindingSource.IndexOf(badPrice);
            }

            var currentRowIndex = BadPricesDataGrid.CurrentRowIndex;

            // The old highlight is removed first, because Select in SelectRow marks a row without
            // clearing other marked rows.
            if (currentRowIndex >= 0 && currentRowIndex < BadPriceBindingSource.Count)
            {
                BadPricesDataGrid.UnSelect(currentRowIndex);
            }

            // Moving Position updates SelectedBadMobilePrice. SelectRow then marks the grid row
            // that follows it.
            BadPriceBindingSource.Position = badPriceIndex;
            SelectRow();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
