/*
 * Shows a list of BadPrice rows in a DataGrid through a BindingSource, a total-read label and six
 * image buttons behind IPageCheckPricesListView. Each button click is turned into one of the
 * view's events, raised with this control as sender and EventArgs.Empty. Data comes in through
 * SetPrices, SetSelectedBadPrice and SetTotalPricesRead. The chosen row goes back out through
 * SelectedBadPrice. SelectRow keeps the current row highlighted, running after each data change
 * and whenever the grid's current cell moves.
 */
namespace ObmeMex.Views.Resolution480x640.CheckPrices
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Domain.Data;
    using Helpers;
    using Ui.Logic.Abstract;
    using Ui.Logic.Views.CheckPrice;

    public sealed class PageCheckPricesList : UserControl, IPageCheckPricesListView
    {
        public PageCheckPricesList()
        {
            InitializeComponent();
            // The page starts hidden until IView.Show is called on it.
            Visible = false;
            BindEvents();
            // Runs after InitializeComponent because the buttons only exist once it has created
            // them.
            SetImages();
        }

        public BadPrice SelectedBadPrice
        {
            // Null when the binding source has no current item, as after ClearView, which binds
            // only the type.
            get { return BadPriceBindingSource.Current as BadPrice; }
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            NextButton.Click += (s, e) => OnNextEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            ClearButton.Click += (s, e) => OnClearEvent();
            TransmitButton.Click += (s, e) => OnTransmitEvent();
            PrintButton.Click += (s, e) => OnPrintEvent();
            // Each move of the current cell re-runs SelectRow so the row under it is highlighted.
            BadPricesDataGrid.CurrentCellChanged += (s, e) => OnCurrentCellChanged();
        }

        public void ClearView()
        {
            BadPriceBindingSource.DataSource = typeof(BadPrice); // not null: Mono's DataGrid drops the columns of a source without properties
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table style's MappingName "BadPrice" and each column's MappingName must match the
        /// bound item type and its property names for these styled columns to be used. ReportId
        /// shows "-" when null, Price uses grouped digits with two to four decimals, and Datetime
        /// shows only day and month.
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
            // PageCheckPricesList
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
        /// Each event is a private delegate with a public add/remove wrapper, raised only through
        /// its matching On...Event method.
        /// </summary>
        private event EventHandler<EventArgs> OnBack;

        public event EventHandler<EventArgs> BackEvent
        {
            add { OnBack += value; }
            remove { OnBack -= value; }
        }

        private void OnBackEvent()
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot leave a null to invoke.
            var handler = OnBack;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private event EventHandler<EventArgs> OnClear;

        public event EventHandler<EventArgs> ClearEvent
        {
            add { OnClear += value; }
            remove { OnClear -= value; }
        }

        private void OnClearEvent()
        {
            var handler = OnClear;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnCurrentCellChanged()
        {
            SelectRow();
        }

        private event EventHandler<EventArgs> OnDelete;

        public event EventHandler<EventArgs> DeleteEvent
        {
            add { OnDelete += value; }
            remove { OnDelete -= value; }
        }

        private void OnDeleteEvent()
        {
            var handler = OnDelete;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private event EventHandler<EventArgs> OnNext;

        public event EventHandler<EventArgs> NextEvent
        {
            add { OnNext += value; }
            remove { OnNext -= value; }
        }

        private void OnNextEvent()
        {
            var handler = OnNext;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private event EventHandler<EventArgs> OnPrint;

        public event EventHandler<EventArgs> PrintEvent
        {
            add { OnPrint += value; }
            remove { OnPrint -= value; }
        }

        private void OnPrintEvent()
        {
            var handler = OnPrint;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private event EventHandler<EventArgs> OnTransmit;

        public event EventHandler<EventArgs> TransmitEvent
        {
            add { OnTransmit += value; }
            remove { OnTransmit -= value; }
        }

        private void OnTransmitEvent()
        {
            var handler = OnTransmit;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns this control, so callers on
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

        private void SelectRow()
        {
            var index = BadPricesDataGrid.CurrentRowIndex;
            // CurrentRowIndex can be -1 on an empty grid or past the end after the list shrinks,
            // so such indexes are skipped rather than selected.
            if (index < 0 || index >= BadPriceBindingSource.Count) return;
            BadPricesDataGrid.Select(index);
        }

        public void SetFocus()
        {
            // Focus goes to Next, which has TabIndex 1 and, like Back, keeps its tab stop, while
            // the other buttons have TabStop off.
            NextButton.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The grid takes the regular size, while both labels and all six buttons take the
            // small size.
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

        private void SetImages()
        {
            DeleteButton.SetBigImages();
            TransmitButton.SetBigImages();
            PrintButton.SetBigImages();
            ClearButton.SetBigImages();
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        public void SetPrices(IEnumerable<BadPrice> prices)
        {
            BadPriceBindingSource.ResetBindings(false); // first: Mono's DataGrid keeps a selected row past the end of a smaller list
            BadPricesDataGrid.DataSource = null; // Mono's DataGrid fails on a list changed under it
            BadPriceBindingSource.DataSource = null;
            BadPriceBindingSource.DataSource = prices;
            BadPricesDataGrid.DataSource = BadPriceBindingSource;
            // After rebinding, the current position is the first item, or -1 for an empty list,
            // which SelectRow then highlights or ignores.
            SelectRow();
        }

        public void SetSelectedBadPrice(BadPrice badPrice)
        {
            // Stays -1 when badPrice is null, and IndexOf also gives -1 for an item not in the
            // list.
            var index = -1;
            if (badPrice != null)
            {
                index = BadPriceBindingSource.IndexOf(badPrice);
            }
            var current = BadPricesDataGrid.CurrentRowIndex;
            // The old highlight is removed first so only the new current row stays selected; an
            // out-of-range index from a shrunken list is not unselected.
            if (current >= 0 && current < BadPriceBindingSource.Count) BadPricesDataGrid.UnSelect(current);
            BadPriceBindingSource.Position = index;
            SelectRow();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetTotalPricesRead(int val)
        {
            // Invariant culture keeps the text plain digits, for example 1234 is shown as "1234".
            PricesReadTotalLabel.Text = val.ToString(CultureInfo.InvariantCulture);
        }

        private System.ComponentModel.IContainer components;
        private ButtonImg BackButton;
        private ButtonImg NextButton;
        private DataGrid BadPricesDataGrid;
        private DataGridTableStyle BadPricesDataGridTableStyle;
        private ButtonImg DeleteButton;
        private ButtonImg ClearButton;
        private ButtonImg TransmitButton;
        private Label label1;
        private Label PricesReadTotalLabel;
        private BindingSource BadPriceBindingSource;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private ButtonImg PrintButton;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
    }
}
