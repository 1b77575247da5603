namespace ObmeMex.Views.Resolution240x320.Inventories
{
    partial class PageInventoryItemListWListView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            contextMenu1 = new System.Windows.Forms.ContextMenu();
            WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            NameMenuItem = new System.Windows.Forms.MenuItem();
            PriceMenuItem = new System.Windows.Forms.MenuItem();
            InventoryItemCount = new System.Windows.Forms.Label();
            Title3Label = new System.Windows.Forms.Label();
            Title2Label = new System.Windows.Forms.Label();
            InventoryTitleLabel = new System.Windows.Forms.Label();
            Title1Label = new System.Windows.Forms.Label();
            LabelInventoryNumber = new System.Windows.Forms.Label();
            InventoryBindingSource = new System.Windows.Forms.BindingSource(components);
            NextButton = new ObmeMex.Helpers.ButtonImg();
            DeleteButton = new ObmeMex.Helpers.ButtonImg();
            BackButton = new ObmeMex.Helpers.ButtonImg();
            InventorySheetBindingSource = new System.Windows.Forms.BindingSource(components);
            NameLongLabel = new System.Windows.Forms.Label();
            ItemsListView = new System.Windows.Forms.ListView();
            AssortmentExtCodeHeader = new System.Windows.Forms.ColumnHeader();
            QtyNeedHeader = new System.Windows.Forms.ColumnHeader();
            QtyFactHeader = new System.Windows.Forms.ColumnHeader();
            AssortmentNameHeader = new System.Windows.Forms.ColumnHeader();
            PriceHeader = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(InventoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(InventorySheetBindingSource)).BeginInit();
            SuspendLayout();
            // 
            // contextMenu1
            // 
            contextMenu1.MenuItems.Add(WithoutSortMenuItem);
            contextMenu1.MenuItems.Add(ExtCodeMenuItem);
            contextMenu1.MenuItems.Add(QtyFactMenuItem);
            contextMenu1.MenuItems.Add(QtyNeedMenuItem);
            contextMenu1.MenuItems.Add(NameMenuItem);
            contextMenu1.MenuItems.Add(PriceMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            ExtCodeMenuItem.Text = "Код";
            // 
            // QtyFactMenuItem
            // 
            QtyFactMenuItem.Text = "Факт";
            // 
            // QtyNeedMenuItem
            // 
            QtyNeedMenuItem.Text = "Надо";
            // 
            // NameMenuItem
            // 
            NameMenuItem.Text = "Название";
            // 
            // PriceMenuItem
            // 
            PriceMenuItem.Text = "Цена";
            // 
            // InventoryItemCount
            // 
            InventoryItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            InventoryItemCount.Location = new System.Drawing.Point(193, 40);
            InventoryItemCount.Name = "InventoryItemCount";
            InventoryItemCount.Size = new System.Drawing.Size(44, 20);
            InventoryItemCount.Text = "0";
            // 
            // Title3Label
            // 
            Title3Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            Title3Label.Location = new System.Drawing.Point(120, 40);
            Title3Label.Name = "Title3Label";
            Title3Label.Size = new System.Drawing.Size(78, 20);
            Title3Label.Text = "Позиций:";
            // 
            // Title2Label
            // 
            Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            Title2Label.Location = new System.Drawing.Point(3, 40);
            Title2Label.Name = "Title2Label";
            Title2Label.Size = new System.Drawing.Size(60, 20);
            Title2Label.Text = "Опись";
            // 
            // InventoryTitleLabel
            // 
            InventoryTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
            InventoryTitleLabel.Name = "InventoryTitleLabel";
            InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
            InventoryTitleLabel.Text = "№1234 от 11.11.2013";
            InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Title1Label
            // 
            Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            Title1Label.Location = new System.Drawing.Point(3, 0);
            Title1Label.Name = "Title1Label";
            Title1Label.Size = new System.Drawing.Size(174, 20);
            Title1Label.Text = "Ведомость";
            // 
            // LabelInventoryNumber
            // 
            LabelInventoryNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            LabelInventoryNumber.Location = new System.Drawing.Point(55, 40);
            LabelInventoryNumber.Name = "LabelInventoryNumber";
            LabelInventoryNumber.Size = new System.Drawing.Size(65, 20);
            LabelInventoryNumber.Text = "Г №1";
            // 
            // InventoryBindingSource
            // 
            InventoryBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
            // 
            // NextButton
            // 
            NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            NextButton.ButtonTextTop = "Перейти";
            NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            NextButton.Location = new System.Drawing.Point(127, 270);
            NextButton.Name = "NextButton";
            NextButton.Size = new System.Drawing.Size(110, 26);
            NextButton.TabIndex = 3;
            NextButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // DeleteButton
            // 
            DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            DeleteButton.ButtonTextTop = "Удалить";
            DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            DeleteButton.Location = new System.Drawing.Point(127, 238);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.Size = new System.Drawing.Size(110, 26);
            DeleteButton.TabIndex = 1;
            DeleteButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // BackButton
            // 
            BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            BackButton.Location = new System.Drawing.Point(3, 270);
            BackButton.Name = "BackButton";
            BackButton.Size = new System.Drawing.Size(110, 26);
            BackButton.TabIndex = 2;
            BackButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // InventorySheetBindingSource
            // 
            InventorySheetBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
            // 
            // NameLongLabel
            // 
            NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            NameLongLabel.Location = new System.Drawing.Point(3, 191);
            NameLongLabel.Name = "NameLongLabel";
            NameLongLabel.Size = new System.Drawing.Size(234, 44);
            NameLongLabel.Text = "..";
            // 
            // ItemsListView
            // 
            ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            ItemsListView.Columns.Add(AssortmentExtCodeHeader);
            ItemsListView.Columns.Add(QtyNeedHeader);
            ItemsListView.Columns.Add(QtyFactHeader);
            ItemsListView.Columns.Add(AssortmentNameHeader);
            ItemsListView.Columns.Add(PriceHeader);
            ItemsListView.ContextMenu = contextMenu1;
            ItemsListView.FullRowSelect = true;
            ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            ItemsListView.Location = new System.Drawing.Point(3, 60);
            ItemsListView.Name = "ItemsListView";
            ItemsListView.Size = new System.Drawing.Size(234, 132);
            ItemsListView.TabIndex = 8;
            ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            AssortmentExtCodeHeader.Text = "Код";
            AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            QtyNeedHeader.Text = "Надо";
            QtyNeedHeader.Width = 60;
            // 
            // QtyFactHeader
            // 
            QtyFactHeader.Text = "Факт";
            QtyFactHeader.Width = 60;
            // 
            // AssortmentNameHeader
            // 
            AssortmentNameHeader.Text = "Наименование";
            AssortmentNameHeader.Width = 60;
            // 
            // PriceHeader
            // 
            PriceHeader.Text = "Цена";
            PriceHeader.Width = 60;
            // 
            // PageInventoryItemListWListView
            // 
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(ItemsListView);
            Controls.Add(NameLongLabel);
            Controls.Add(LabelInventoryNumber);
            Controls.Add(InventoryItemCount);
            Controls.Add(Title3Label);
            Controls.Add(Title2Label);
            Controls.Add(InventoryTitleLabel);
            Controls.Add(Title1Label);
            Controls.Add(NextButton);
            Controls.Add(DeleteButton);
            Controls.Add(BackButton);
            Name = "PageInventoryItemListWListView";
            Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(InventoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(InventorySheetBindingSource)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private ObmeMex.Helpers.ButtonImg NextButton;
        private ObmeMex.Helpers.ButtonImg DeleteButton;
        private ObmeMex.Helpers.ButtonImg BackButton;
        private System.Windows.Forms.Label InventoryItemCount;
        private System.Windows.Forms.Label Title3Label;
        private System.Windows.Forms.Label Title2Label;
        private System.Windows.Forms.Label InventoryTitleLabel;
        private System.Windows.Forms.Label Title1Label;
        private System.Windows.Forms.Label LabelInventoryNumber;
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
        private System.Windows.Forms.ListView ItemsListView;
        private System.Windows.Forms.ColumnHeader AssortmentExtCodeHeader;
        private System.Windows.Forms.ColumnHeader QtyFactHeader;
        private System.Windows.Forms.ColumnHeader QtyNeedHeader;
        private System.Windows.Forms.ColumnHeader AssortmentNameHeader;
        private System.Windows.Forms.ColumnHeader PriceHeader;
    }
}
