using ObmeMex.Helpers;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    partial class PageOutgoItemList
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

        private ButtonImg BackButton;
        private ButtonImg GotoButton;
        private System.Windows.Forms.DataGrid ItemsDataGrid;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyleDivisions = new System.Windows.Forms.DataGridTableStyle();
            this.AssortmentExtCodeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyNeedColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyFactColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.AssortmentNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.label1 = new System.Windows.Forms.Label();
            this.OutgoNumberLabel = new System.Windows.Forms.Label();
            this.dataGridOutgoItems = new System.Windows.Forms.DataGrid();
            this.OutgoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.NameLongLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoItem);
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
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 26);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(234, 163);
            this.ItemsDataGrid.TabIndex = 0;
            this.ItemsDataGrid.TableStyles.Add(this.dataGridTableStyleDivisions);
            // 
            // dataGridTableStyleDivisions
            // 
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.AssortmentExtCodeColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.QtyNeedColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.QtyFactColumn);
            this.dataGridTableStyleDivisions.GridColumnStyles.Add(this.AssortmentNameColumn);
            this.dataGridTableStyleDivisions.MappingName = "OutgoItem";
            // 
            // AssortmentExtCodeColumn
            // 
            this.AssortmentExtCodeColumn.Format = "";
            this.AssortmentExtCodeColumn.HeaderText = "Код";
            this.AssortmentExtCodeColumn.MappingName = "AssortmentExtCode";
            this.AssortmentExtCodeColumn.NullText = "";
            this.AssortmentExtCodeColumn.Width = 52;
            // 
            // QtyNeedColumn
            // 
            this.QtyNeedColumn.Format = "#0.00##";
            this.QtyNeedColumn.HeaderText = "Надо";
            this.QtyNeedColumn.MappingName = "QtyNeed";
            this.QtyNeedColumn.NullText = "";
            this.QtyNeedColumn.Width = 40;
            // 
            // QtyFactColumn
            // 
            this.QtyFactColumn.Format = "#0.00##";
            this.QtyFactColumn.HeaderText = "Факт";
            this.QtyFactColumn.MappingName = "QtyFact";
            this.QtyFactColumn.NullText = "";
            this.QtyFactColumn.Width = 40;
            // 
            // AssortmentNameColumn
            // 
            this.AssortmentNameColumn.Format = "";
            this.AssortmentNameColumn.HeaderText = "Название";
            this.AssortmentNameColumn.MappingName = "AssortmentName";
            this.AssortmentNameColumn.NullText = "";
            this.AssortmentNameColumn.Width = 68;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 20);
            this.label1.Text = "Накладная №";
            // 
            // OutgoNumberLabel
            // 
            this.OutgoNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OutgoNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OutgoNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.OutgoNumberLabel.Name = "OutgoNumberLabel";
            this.OutgoNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.OutgoNumberLabel.Text = "123";
            // 
            // dataGridOutgoItems
            // 
            this.dataGridOutgoItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridOutgoItems.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridOutgoItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridOutgoItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridOutgoItems.Name = "dataGridOutgoItems";
            this.dataGridOutgoItems.RowHeadersVisible = false;
            this.dataGridOutgoItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridOutgoItems.TabIndex = 0;
            // 
            // OutgoBindingSource
            // 
            this.OutgoBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.Outgo);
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
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 190);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 41);
            this.NameLongLabel.Text = "..";
            // 
            // PageOutgoItemList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.OutgoNumberLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Name = "PageOutgoItemList";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutgoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyleDivisions;
        private ButtonImg DeleteButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label OutgoNumberLabel;
        private System.Windows.Forms.DataGrid dataGridOutgoItems;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        protected System.Windows.Forms.DataGridTextBoxColumn AssortmentExtCodeColumn;
        protected System.Windows.Forms.DataGridTextBoxColumn QtyNeedColumn;
        protected System.Windows.Forms.DataGridTextBoxColumn QtyFactColumn;
        protected System.Windows.Forms.DataGridTextBoxColumn AssortmentNameColumn;
        private System.Windows.Forms.BindingSource OutgoBindingSource;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem QtyNeedMenuItem;
        private System.Windows.Forms.MenuItem QtyFactMenuItem;
        private System.Windows.Forms.MenuItem NameMenuItem;
        private System.Windows.Forms.MenuItem ExtCodeMenuItem;
        private System.Windows.Forms.Label NameLongLabel;

    }
}
