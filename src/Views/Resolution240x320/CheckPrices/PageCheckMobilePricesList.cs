/*
 * A touch-screen page that lists bad mobile prices in a DataGrid bound through a BindingSource and
 * turns its buttons into events for the code that drives it. That code fills the page with
 * SetPrices, SetReportName and SetSelectedBadMobilePrice, and reads the chosen item back through
 * SelectedBadMobilePrice. The grid highlights the row at the binding source's current position
 * whenever the current cell moves or the data or selection is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.CheckPrice;

namespace ObmeMex.Views.Resolution240x320.CheckPrices
{
    public sealed class PageCheckMobilePricesList : UserControl, IPageCheckMobilePricesListView
    {
        /// <summary>
        /// Holds the BindingSource, so disposing the page disposes it; the child controls are
        /// disposed through the Controls collection by the base class.
        /// </summary>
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

        public BadMobilePrice SelectedBadMobilePrice
        {
            // Current is the item at the binding source's Position; the cast yields null when the
            // list is empty.
            get { return BadPriceBindingSource.Current as BadMobilePrice; }
        }

        public PageCheckMobilePricesList()
        {
            InitializeComponent();

            // The page starts hidden and must be made visible by its host.
            Visible = false;

            // Must run after InitializeComponent, because the buttons and grid it subscribes to
            // are created there.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnNextEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            ClearButton.Click += (s, e) => OnClearEvent();
            SelectButton.Click += (s, e) => OnSelectEvent();
            PrintButton.Click += (s, e) => OnPrintEvent();

            // Tapping or moving to any cell highlights the whole row instead of a single cell.
            BadPricesDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
        }

        public void ClearView()
        {
            BadPriceBindingSource.DataSource = typeof(BadMobilePrice); // not null: Mono's DataGrid drops the columns of a source without properties
        }

        protected override void Dispose(bool disposing)
        {
            // Only the BindingSource is added to this container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout for a 240-pixel-wide screen. The table style applies only while its MappingName
        /// matches the bound list's name, and each column shows the BadMobilePrice property named
        /// in its own MappingName.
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
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.ReportNameLabel = new System.Windows.Forms.Label();
            this.PrintButton = new ObmeMex.Helpers.ButtonImg();
            this.SelectButton = new ObmeMex.Helpers.ButtonImg();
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
            this.BadPriceBindingSource.DataSource = typeof(ObmeMex.Domain.Data.BadMobilePrice);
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
            this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.BadPricesDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.BadPricesDataGridTableStyle.MappingName = "BadMobilePrice";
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
            this.dataGridTextBoxColumn3.Format = "### ##0.00##";
            this.dataGridTextBoxColumn3.HeaderText = "Кол-во";
            this.dataGridTextBoxColumn3.MappingName = "LabelsToPrint";
            this.dataGridTextBoxColumn3.Width = 30;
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
            // ReportNameLabel
            // 
            this.ReportNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReportNameLabel.Location = new System.Drawing.Point(4, 186);
            this.ReportNameLabel.Name = "ReportNameLabel";
            this.ReportNameLabel.Size = new System.Drawing.Size(233, 20);
            this.ReportNameLabel.Text = "Код и название отчёта";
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
            // SelectButton
            // 
            this.SelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectButton.ButtonTextTop = "Выбор отчёта";
            this.SelectButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.SelectButton.Location = new System.Drawing.Point(127, 203);
            this.SelectButton.Name = "SelectButton";
            this.SelectButton.Size = new System.Drawing.Size(110, 27);
            this.SelectButton.TabIndex = 4;
            this.SelectButton.TabStop = false;
            this.SelectButton.TextColorClicked = System.Drawing.Color.White;
            this.SelectButton.TextColorDefault = System.Drawing.Color.Black;
            this.SelectButton.TextColorFocused = System.Drawing.Color.Black;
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
            // PageCheckMobilePricesList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.SelectButton);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.BadPricesDataGrid);
            this.Controls.Add(this.ReportNameLabel);
            this.Name = "PageCheckMobilePricesList";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.BadPriceBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            // The null check skips raising the event when nothing has subscribed; every On*Event
            // raiser here follows this pattern.
            if (BackEvent != null)
            {
                BackEvent(this, EventArgs.Empty);
            }
        }

        private void OnClearEvent()
        {
            if (ClearEvent != null)
            {
                ClearEvent(this, EventArgs.Empty);
            }
        }

        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        private void OnDeleteEvent()
        {
            if (DeleteEvent != null)
            {
                DeleteEvent(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            if (NextEvent != null)
            {
                NextEvent(this, EventArgs.Empty);
            }
        }

        private void OnPrintEvent()
        {
            if (PrintEvent != null)
            {
                PrintEvent(this, EventArgs.Empty);
            }
        }

        private void OnSelectEvent()
        {
            if (SelectEvent != null)
            {
                SelectEvent(this, EventArgs.Empty);
            }
        }

        private void SelectRow()
        {
            var row = BadPricesDataGrid.CurrentRowIndex;
            // CurrentRowIndex is -1 with no rows and can point past the end after the list
            // shrinks; for example, with 3 items and index 5 the method returns without selecting.
            if (row < 0 || row >= BadPriceBindingSource.Count)
            {
                return;
            }

            BadPricesDataGrid.Select(row);
        }

        public void SetFocus()
        {
            NextButton.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The grid gets the regular size; the label and every button get the small size.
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
            BadPriceBindingSource.DataSource = null;
            // The given sequence becomes the new data source without being copied into a list
            // here.
            BadPriceBindingSource.DataSource = prices;
            BadPricesDataGrid.DataSource = BadPriceBindingSource;
            // Highlights the row at the position the rebinding leaves current, if that row exists.
            SelectRow();
        }

        public void SetReportName(string name)
        {
            ReportNameLabel.Text = name;
        }

        public void SetSelectedBadMobilePrice(BadMobilePrice badPrice)
        {
            // Stays -1 when badPrice is null; IndexOf also gives -1 for an item that is not in the
            // list, and that value is then passed to Position unchanged.
            var index = -1;

            if (badPrice != null)
            {
                index = BadPriceBindingSource.IndexOf(badPrice);
            }

            var current = BadPricesDataGrid.CurrentRowIndex;
            // Clears the old highlight first, so moving Position does not leave two rows
            // highlighted.
            if (current >= 0 && current < BadPriceBindingSource.Count)
            {
                BadPricesDataGrid.UnSelect(current);
            }
            BadPriceBindingSource.Position = index;
            SelectRow();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Every event is raised with EventArgs.Empty; a handler that needs the chosen row reads
        /// SelectedBadMobilePrice.
        /// </summary>
        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<EventArgs> ClearEvent;
        public event EventHandler<EventArgs> DeleteEvent;
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> PrintEvent;
        public event EventHandler<EventArgs> SelectEvent;
    }
}
