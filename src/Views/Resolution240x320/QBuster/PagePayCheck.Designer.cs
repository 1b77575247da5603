namespace ObmeMex.Views.Resolution240x320.QBuster
{
    partial class PagePayCheck
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PayCheckBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.TotalSumLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.QtyModeButton = new ObmeMex.Helpers.ButtonImg();
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyMenuItem = new System.Windows.Forms.MenuItem();
            this.PriceMenuItem = new System.Windows.Forms.MenuItem();
            this.SumMenuItem = new System.Windows.Forms.MenuItem();
            this.ItemsDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.CodeTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.NameTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.SumTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.EditButton = new ObmeMex.Helpers.ButtonImg();
            this.ClearButton = new ObmeMex.Helpers.ButtonImg();
            this.TransmitButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            ((System.ComponentModel.ISupportInitialize)(this.PayCheckBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // PayCheckBindingSource
            // 
            this.PayCheckBindingSource.DataSource = typeof(ObmeMex.Domain.Data.QBuster.PayCheck);
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.AllowNew = false;
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.QBuster.PayCheckItemView);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "Сумма:";
            // 
            // TotalSumLabel
            // 
            this.TotalSumLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.TotalSumLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalSumLabel.Location = new System.Drawing.Point(63, 0);
            this.TotalSumLabel.Name = "TotalSumLabel";
            this.TotalSumLabel.Size = new System.Drawing.Size(64, 20);
            this.TotalSumLabel.Text = "0";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(127, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "Кол:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // QtyModeButton
            // 
            this.QtyModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.QtyModeButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.QtyModeButton.ButtonTextTop = "Авто";
            this.QtyModeButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.QtyModeButton.Location = new System.Drawing.Point(177, 2);
            this.QtyModeButton.Name = "QtyModeButton";
            this.QtyModeButton.Size = new System.Drawing.Size(60, 17);
            this.QtyModeButton.TabIndex = 7;
            this.QtyModeButton.TextColorClicked = System.Drawing.Color.White;
            this.QtyModeButton.TextColorDefault = System.Drawing.Color.Black;
            this.QtyModeButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ItemsDataGrid
            // 
            this.ItemsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.ItemsDataGrid.ContextMenu = this.contextMenu1;
            this.ItemsDataGrid.DataSource = this.ItemBindingSource;
            this.ItemsDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 22);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(234, 140);
            this.ItemsDataGrid.TabIndex = 0;
            this.ItemsDataGrid.TableStyles.Add(this.ItemsDataGridTableStyle);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            this.contextMenu1.MenuItems.Add(this.SumMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как введено";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // QtyMenuItem
            // 
            this.QtyMenuItem.Text = "Кол-во";
            // 
            // PriceMenuItem
            // 
            this.PriceMenuItem.Text = "Цена";
            // 
            // SumMenuItem
            // 
            this.SumMenuItem.Text = "Сумма";
            // 
            // ItemsDataGridTableStyle
            // 
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.CodeTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.QtyTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.NameTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.PriceTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.SumTextBoxColumn);
            this.ItemsDataGridTableStyle.MappingName = "PayCheckItemView";
            // 
            // CodeTextBoxColumn
            // 
            this.CodeTextBoxColumn.Format = "";
            this.CodeTextBoxColumn.HeaderText = "Код";
            this.CodeTextBoxColumn.MappingName = "ExtCode";
            this.CodeTextBoxColumn.NullText = "";
            this.CodeTextBoxColumn.Width = 40;
            // 
            // QtyTextBoxColumn
            // 
            this.QtyTextBoxColumn.Format = "#0.00##";
            this.QtyTextBoxColumn.HeaderText = "Кол-во";
            this.QtyTextBoxColumn.MappingName = "Qty";
            this.QtyTextBoxColumn.NullText = "";
            this.QtyTextBoxColumn.Width = 45;
            // 
            // NameTextBoxColumn
            // 
            this.NameTextBoxColumn.Format = "";
            this.NameTextBoxColumn.HeaderText = "Название";
            this.NameTextBoxColumn.MappingName = "AssortmentName";
            this.NameTextBoxColumn.NullText = "";
            this.NameTextBoxColumn.Width = 80;
            // 
            // PriceTextBoxColumn
            // 
            this.PriceTextBoxColumn.Format = "#0.00##";
            this.PriceTextBoxColumn.HeaderText = "Цена";
            this.PriceTextBoxColumn.MappingName = "Price";
            this.PriceTextBoxColumn.NullText = "";
            this.PriceTextBoxColumn.Width = 45;
            // 
            // SumTextBoxColumn
            // 
            this.SumTextBoxColumn.Format = "#0.00##";
            this.SumTextBoxColumn.HeaderText = "Сумма";
            this.SumTextBoxColumn.MappingName = "Sum";
            this.SumTextBoxColumn.NullText = "";
            this.SumTextBoxColumn.Width = 50;
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(3, 164);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(234, 36);
            this.NameLongLabel.Text = "..";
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
            this.DeleteButton.TextColorClicked = System.Drawing.Color.White;
            this.DeleteButton.TextColorDefault = System.Drawing.Color.Black;
            this.DeleteButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // EditButton
            // 
            this.EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.EditButton.ButtonTextTop = "Изменить";
            this.EditButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.EditButton.Location = new System.Drawing.Point(127, 203);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(110, 27);
            this.EditButton.TabIndex = 2;
            this.EditButton.TextColorClicked = System.Drawing.Color.White;
            this.EditButton.TextColorDefault = System.Drawing.Color.Black;
            this.EditButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ClearButton
            // 
            this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ClearButton.ButtonTextTop = "Новый чек";
            this.ClearButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ClearButton.Location = new System.Drawing.Point(3, 237);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(110, 27);
            this.ClearButton.TabIndex = 5;
            this.ClearButton.TextColorClicked = System.Drawing.Color.White;
            this.ClearButton.TextColorDefault = System.Drawing.Color.Black;
            this.ClearButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // TransmitButton
            // 
            this.TransmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TransmitButton.ButtonTextTop = "Зафиксировать";
            this.TransmitButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.TransmitButton.Location = new System.Drawing.Point(127, 237);
            this.TransmitButton.Name = "TransmitButton";
            this.TransmitButton.Size = new System.Drawing.Size(110, 27);
            this.TransmitButton.TabIndex = 4;
            this.TransmitButton.TextColorClicked = System.Drawing.Color.White;
            this.TransmitButton.TextColorDefault = System.Drawing.Color.Black;
            this.TransmitButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 6;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Добавить";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 27);
            this.NextButton.TabIndex = 1;
            this.NextButton.TextColorClicked = System.Drawing.Color.White;
            this.NextButton.TextColorDefault = System.Drawing.Color.Black;
            this.NextButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PagePayCheck
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.QtyModeButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TotalSumLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.TransmitButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NextButton);
            this.Name = "PagePayCheck";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.PayCheckBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource PayCheckBindingSource;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label TotalSumLabel;
        private System.Windows.Forms.Label label2;
        private ObmeMex.Helpers.ButtonImg QtyModeButton;
        private System.Windows.Forms.DataGrid ItemsDataGrid;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem ExtCodeMenuItem;
        private System.Windows.Forms.MenuItem NameMenuItem;
        private System.Windows.Forms.MenuItem QtyMenuItem;
        private System.Windows.Forms.MenuItem PriceMenuItem;
        private System.Windows.Forms.MenuItem SumMenuItem;
        private System.Windows.Forms.DataGridTableStyle ItemsDataGridTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn CodeTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn QtyTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn NameTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn PriceTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn SumTextBoxColumn;
        private System.Windows.Forms.Label NameLongLabel;
        private ObmeMex.Helpers.ButtonImg DeleteButton;
        private ObmeMex.Helpers.ButtonImg EditButton;
        private ObmeMex.Helpers.ButtonImg ClearButton;
        private ObmeMex.Helpers.ButtonImg TransmitButton;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg NextButton;
    }
}
