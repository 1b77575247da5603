namespace ObmeMex.Views.Resolution480x640.Incomes
{
    partial class PageIncomeItemDiscrepancyWListView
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
            this.components = new System.ComponentModel.Container();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.IncomeNumberLabel = new System.Windows.Forms.Label();
            this.dataGridIncomeItems = new System.Windows.Forms.DataGrid();
            this.IncomeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.AssortmentExtCodeHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyNeedHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyFactHeader = new System.Windows.Forms.ColumnHeader();
            this.AssortmentNameHeader = new System.Windows.Forms.ColumnHeader();
            this.DiscrepancyHeader = new System.Windows.Forms.ColumnHeader();
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // QtyNeedMenuItem
            // 
            this.QtyNeedMenuItem.Text = "Надо";
            // 
            // QtyFactMenuItem
            // 
            this.QtyFactMenuItem.Text = "Факт";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 20);
            this.label1.Text = "Накладная №";
            // 
            // IncomeNumberLabel
            // 
            this.IncomeNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.IncomeNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IncomeNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.IncomeNumberLabel.Name = "IncomeNumberLabel";
            this.IncomeNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.IncomeNumberLabel.Text = "123";
            // 
            // dataGridIncomeItems
            // 
            this.dataGridIncomeItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridIncomeItems.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGridIncomeItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridIncomeItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridIncomeItems.Name = "dataGridIncomeItems";
            this.dataGridIncomeItems.RowHeadersVisible = false;
            this.dataGridIncomeItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridIncomeItems.TabIndex = 0;
            // 
            // IncomeBindingSource
            // 
            this.IncomeBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
            this.ItemsListView.Columns.Add(this.QtyNeedHeader);
            this.ItemsListView.Columns.Add(this.QtyFactHeader);
            this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
            this.ItemsListView.Columns.Add(this.DiscrepancyHeader);
            this.ItemsListView.ContextMenu = this.contextMenu1;
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ItemsListView.Location = new System.Drawing.Point(3, 24);
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(234, 163);
            this.ItemsListView.TabIndex = 4;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            this.AssortmentExtCodeHeader.Text = "Код";
            this.AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            this.QtyNeedHeader.Text = "Надо";
            this.QtyNeedHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyNeedHeader.Width = 60;
            // 
            // QtyFactHeader
            // 
            this.QtyFactHeader.Text = "Факт";
            this.QtyFactHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyFactHeader.Width = 60;
            // 
            // AssortmentNameHeader
            // 
            this.AssortmentNameHeader.Text = "Название";
            this.AssortmentNameHeader.Width = 60;
            // 
            // DiscrepancyHeader
            // 
            this.DiscrepancyHeader.Text = "Расхождение";
            this.DiscrepancyHeader.Width = 100;
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 190);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 44);
            this.NameLongLabel.Text = "..";
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteButton.ButtonTextTop = "Удалить";
            this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.DeleteButton.Location = new System.Drawing.Point(127, 234);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(110, 27);
            this.DeleteButton.TabIndex = 1;
            this.DeleteButton.TextColorClicked = System.Drawing.Color.White;
            this.DeleteButton.TextColorDefault = System.Drawing.Color.Black;
            this.DeleteButton.TextColorFocused = System.Drawing.Color.Black;
            this.DeleteButton.Visible = false;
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
            // GotoButton
            // 
            this.GotoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.GotoButton.ButtonTextTop = "К вводу";
            this.GotoButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.GotoButton.Location = new System.Drawing.Point(127, 270);
            this.GotoButton.Name = "GotoButton";
            this.GotoButton.Size = new System.Drawing.Size(110, 27);
            this.GotoButton.TabIndex = 3;
            this.GotoButton.TextColorClicked = System.Drawing.Color.White;
            this.GotoButton.TextColorDefault = System.Drawing.Color.Black;
            this.GotoButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Факт";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader1.Width = 60;
            // 
            // PageIncomeItemDiscrepancyWListView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.IncomeNumberLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Name = "PageIncomeItemDiscrepancyWListView";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.IncomeBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg GotoButton;
        private ObmeMex.Helpers.ButtonImg DeleteButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label IncomeNumberLabel;
        private System.Windows.Forms.DataGrid dataGridIncomeItems;
        private System.Windows.Forms.BindingSource IncomeBindingSource;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem QtyNeedMenuItem;
        private System.Windows.Forms.MenuItem QtyFactMenuItem;
        private System.Windows.Forms.MenuItem NameMenuItem;
        private System.Windows.Forms.MenuItem ExtCodeMenuItem;
        private System.Windows.Forms.ListView ItemsListView;
        private System.Windows.Forms.Label NameLongLabel;
        private System.Windows.Forms.ColumnHeader AssortmentExtCodeHeader;
        private System.Windows.Forms.ColumnHeader QtyNeedHeader;
        private System.Windows.Forms.ColumnHeader QtyFactHeader;
        private System.Windows.Forms.ColumnHeader AssortmentNameHeader;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader DiscrepancyHeader;
    }
}
