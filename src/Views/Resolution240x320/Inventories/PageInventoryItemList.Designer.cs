namespace ObmeMex.Views.Resolution240x320.Inventories {
    partial class PageInventoryItemList {
        /// <summary> 
        /// Required designer variable.
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.PriceMenuItem = new System.Windows.Forms.MenuItem();
            this.ItemsDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.CodeTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.NeedQtyTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.FactQtyTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.NameTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.InventoryItemCount = new System.Windows.Forms.Label();
            this.Title3Label = new System.Windows.Forms.Label();
            this.Title2Label = new System.Windows.Forms.Label();
            this.InventoryTitleLabel = new System.Windows.Forms.Label();
            this.Title1Label = new System.Windows.Forms.Label();
            this.LabelInventoryNumber = new System.Windows.Forms.Label();
            this.InventoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.InventorySheetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NameLongLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.AllowNew = false;
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventoryItem);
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
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 60);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(234, 130);
            this.ItemsDataGrid.TabIndex = 0;
            this.ItemsDataGrid.TableStyles.Add(this.ItemsDataGridTableStyle);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // QtyFactMenuItem
            // 
            this.QtyFactMenuItem.Text = "Факт";
            // 
            // QtyNeedMenuItem
            // 
            this.QtyNeedMenuItem.Text = "Надо";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // PriceMenuItem
            // 
            this.PriceMenuItem.Text = "Цена";
            // 
            // ItemsDataGridTableStyle
            // 
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.CodeTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.NeedQtyTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.FactQtyTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.NameTextBoxColumn);
            this.ItemsDataGridTableStyle.GridColumnStyles.Add(this.PriceTextBoxColumn);
            this.ItemsDataGridTableStyle.MappingName = "InventoryItem";
            // 
            // CodeTextBoxColumn
            // 
            this.CodeTextBoxColumn.Format = "";
            this.CodeTextBoxColumn.HeaderText = "Код";
            this.CodeTextBoxColumn.MappingName = "AssortmentExtCode";
            this.CodeTextBoxColumn.NullText = "";
            this.CodeTextBoxColumn.Width = 30;
            // 
            // NeedQtyTextBoxColumn
            // 
            this.NeedQtyTextBoxColumn.Format = "#0.00##";
            this.NeedQtyTextBoxColumn.HeaderText = "Надо";
            this.NeedQtyTextBoxColumn.MappingName = "QtyNeed";
            this.NeedQtyTextBoxColumn.NullText = "";
            this.NeedQtyTextBoxColumn.Width = 40;
            // 
            // FactQtyTextBoxColumn
            // 
            this.FactQtyTextBoxColumn.Format = "#0.00##";
            this.FactQtyTextBoxColumn.HeaderText = "Факт";
            this.FactQtyTextBoxColumn.MappingName = "QtyFact";
            this.FactQtyTextBoxColumn.NullText = "";
            this.FactQtyTextBoxColumn.Width = 40;
            // 
            // NameTextBoxColumn
            // 
            this.NameTextBoxColumn.Format = "";
            this.NameTextBoxColumn.HeaderText = "Наименование";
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
            this.PriceTextBoxColumn.Width = 40;
            // 
            // InventoryItemCount
            // 
            this.InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryItemCount.Location = new System.Drawing.Point(193, 40);
            this.InventoryItemCount.Name = "InventoryItemCount";
            this.InventoryItemCount.Size = new System.Drawing.Size(44, 20);
            this.InventoryItemCount.Text = "0";
            // 
            // Title3Label
            // 
            this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title3Label.Location = new System.Drawing.Point(120, 40);
            this.Title3Label.Name = "Title3Label";
            this.Title3Label.Size = new System.Drawing.Size(78, 20);
            this.Title3Label.Text = "Позиций:";
            // 
            // Title2Label
            // 
            this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title2Label.Location = new System.Drawing.Point(3, 40);
            this.Title2Label.Name = "Title2Label";
            this.Title2Label.Size = new System.Drawing.Size(60, 20);
            this.Title2Label.Text = "Опись";
            // 
            // InventoryTitleLabel
            // 
            this.InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
            this.InventoryTitleLabel.Name = "InventoryTitleLabel";
            this.InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
            this.InventoryTitleLabel.Text = "№1234 от 11.11.2013";
            this.InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Title1Label
            // 
            this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title1Label.Location = new System.Drawing.Point(3, 0);
            this.Title1Label.Name = "Title1Label";
            this.Title1Label.Size = new System.Drawing.Size(174, 20);
            this.Title1Label.Text = "Ведомость";
            // 
            // LabelInventoryNumber
            // 
            this.LabelInventoryNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LabelInventoryNumber.Location = new System.Drawing.Point(55, 40);
            this.LabelInventoryNumber.Name = "LabelInventoryNumber";
            this.LabelInventoryNumber.Size = new System.Drawing.Size(65, 20);
            this.LabelInventoryNumber.Text = "Г №1";
            // 
            // InventoryBindingSource
            // 
            this.InventoryBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Перейти";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 26);
            this.NextButton.TabIndex = 3;
            this.NextButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteButton.ButtonTextTop = "Удалить";
            this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.DeleteButton.Location = new System.Drawing.Point(127, 238);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(110, 26);
            this.DeleteButton.TabIndex = 1;
            this.DeleteButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 26);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // InventorySheetBindingSource
            // 
            this.InventorySheetBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(3, 191);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(234, 44);
            this.NameLongLabel.Text = "..";
            // 
            // PageInventoryItemList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.LabelInventoryNumber);
            this.Controls.Add(this.InventoryItemCount);
            this.Controls.Add(this.Title3Label);
            this.Controls.Add(this.Title2Label);
            this.Controls.Add(this.InventoryTitleLabel);
            this.Controls.Add(this.Title1Label);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageInventoryItemList";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ObmeMex.Helpers.ButtonImg NextButton;
        private ObmeMex.Helpers.ButtonImg DeleteButton;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private System.Windows.Forms.DataGrid ItemsDataGrid;
        private System.Windows.Forms.Label InventoryItemCount;
        private System.Windows.Forms.Label Title3Label;
        private System.Windows.Forms.Label Title2Label;
        private System.Windows.Forms.Label InventoryTitleLabel;
        private System.Windows.Forms.Label Title1Label;
        private System.Windows.Forms.Label LabelInventoryNumber;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.DataGridTableStyle ItemsDataGridTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn CodeTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn FactQtyTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn NeedQtyTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn NameTextBoxColumn;
        private System.Windows.Forms.DataGridTextBoxColumn PriceTextBoxColumn;
        private System.Windows.Forms.BindingSource InventoryBindingSource;
        private System.Windows.Forms.BindingSource InventorySheetBindingSource;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem ExtCodeMenuItem;
        private System.Windows.Forms.MenuItem QtyFactMenuItem;
        private System.Windows.Forms.MenuItem QtyNeedMenuItem;
        private System.Windows.Forms.MenuItem NameMenuItem;
        private System.Windows.Forms.MenuItem PriceMenuItem;
        private System.Windows.Forms.Label NameLongLabel;
    }
}
