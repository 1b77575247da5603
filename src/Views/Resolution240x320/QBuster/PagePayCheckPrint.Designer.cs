namespace ObmeMex.Views.Resolution240x320.QBuster
{
    partial class PagePayCheckPrint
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
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.AssortmentExtCodeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.QtyColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.AssortmentNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.PriceTotalColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.TotalSumLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NumberLabel = new System.Windows.Forms.Label();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.NewButton = new ObmeMex.Helpers.ButtonImg();
            this.PrintButton = new ObmeMex.Helpers.ButtonImg();
            ((System.ComponentModel.ISupportInitialize)(this.PayCheckBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // PayCheckBindingSource
            // 
            this.PayCheckBindingSource.AllowNew = false;
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(3, 193);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(234, 41);
            this.NameLongLabel.Text = "..";
            // 
            // ItemBindingSource
            // 
            this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.QBuster.PayCheckItem);
            // 
            // ItemsDataGrid
            // 
            this.ItemsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.ItemsDataGrid.DataSource = this.ItemBindingSource;
            this.ItemsDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 68);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(234, 122);
            this.ItemsDataGrid.TabIndex = 9;
            this.ItemsDataGrid.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.AssortmentExtCodeColumn);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.QtyColumn);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.AssortmentNameColumn);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.PriceColumn);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.PriceTotalColumn);
            this.dataGridTableStyle1.MappingName = "PayCheckItemView";
            // 
            // AssortmentExtCodeColumn
            // 
            this.AssortmentExtCodeColumn.Format = "";
            this.AssortmentExtCodeColumn.HeaderText = "Код";
            this.AssortmentExtCodeColumn.MappingName = "ExtCode";
            this.AssortmentExtCodeColumn.NullText = "";
            this.AssortmentExtCodeColumn.Width = 40;
            // 
            // QtyColumn
            // 
            this.QtyColumn.Format = "#0.00##";
            this.QtyColumn.HeaderText = "Надо";
            this.QtyColumn.MappingName = "Qty";
            this.QtyColumn.NullText = "";
            this.QtyColumn.Width = 40;
            // 
            // AssortmentNameColumn
            // 
            this.AssortmentNameColumn.Format = "";
            this.AssortmentNameColumn.HeaderText = "Название";
            this.AssortmentNameColumn.MappingName = "AssortmentName";
            this.AssortmentNameColumn.NullText = "";
            this.AssortmentNameColumn.Width = 80;
            // 
            // PriceColumn
            // 
            this.PriceColumn.Format = "#0.00##";
            this.PriceColumn.HeaderText = "Цена";
            this.PriceColumn.MappingName = "Price";
            this.PriceColumn.NullText = "";
            this.PriceColumn.Width = 40;
            // 
            // PriceTotalColumn
            // 
            this.PriceTotalColumn.Format = "#0.00##";
            this.PriceTotalColumn.HeaderText = "Сумма";
            this.PriceTotalColumn.MappingName = "Sum";
            this.PriceTotalColumn.NullText = "";
            this.PriceTotalColumn.Width = 40;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 40);
            this.label2.Text = "Предварительная сумма:";
            // 
            // TotalSumLabel
            // 
            this.TotalSumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalSumLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.TotalSumLabel.ForeColor = System.Drawing.Color.Blue;
            this.TotalSumLabel.Location = new System.Drawing.Point(64, 45);
            this.TotalSumLabel.Name = "TotalSumLabel";
            this.TotalSumLabel.Size = new System.Drawing.Size(115, 20);
            this.TotalSumLabel.Text = "12345";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 25);
            this.label1.Text = "№";
            // 
            // NumberLabel
            // 
            this.NumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.NumberLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.NumberLabel.Location = new System.Drawing.Point(36, 0);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(201, 25);
            this.NumberLabel.Text = "...";
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 11;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // NewButton
            // 
            this.NewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NewButton.ButtonTextTop = "Новый";
            this.NewButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NewButton.Location = new System.Drawing.Point(3, 237);
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(110, 27);
            this.NewButton.TabIndex = 5;
            this.NewButton.TextColorClicked = System.Drawing.Color.White;
            this.NewButton.TextColorDefault = System.Drawing.Color.Black;
            this.NewButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PrintButton
            // 
            this.PrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PrintButton.ButtonTextTop = "Печать";
            this.PrintButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.PrintButton.Location = new System.Drawing.Point(127, 270);
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(110, 27);
            this.PrintButton.TabIndex = 6;
            this.PrintButton.TextColorClicked = System.Drawing.Color.White;
            this.PrintButton.TextColorDefault = System.Drawing.Color.Black;
            this.PrintButton.TextColorFocused = System.Drawing.Color.Black;
            this.PrintButton.Visible = false;
            // 
            // PagePayCheckPrint
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TotalSumLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.NewButton);
            this.Controls.Add(this.PrintButton);
            this.Name = "PagePayCheckPrint";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.PayCheckBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ObmeMex.Helpers.ButtonImg NewButton;
        private ObmeMex.Helpers.ButtonImg PrintButton;
        private System.Windows.Forms.BindingSource ItemBindingSource;
        private System.Windows.Forms.BindingSource PayCheckBindingSource;
        private System.Windows.Forms.Label NameLongLabel;
        private System.Windows.Forms.DataGrid ItemsDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label TotalSumLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label NumberLabel;
        private System.Windows.Forms.DataGridTextBoxColumn AssortmentExtCodeColumn;
        private System.Windows.Forms.DataGridTextBoxColumn QtyColumn;
        private System.Windows.Forms.DataGridTextBoxColumn AssortmentNameColumn;
        private System.Windows.Forms.DataGridTextBoxColumn PriceColumn;
        private System.Windows.Forms.DataGridTextBoxColumn PriceTotalColumn;
        private ObmeMex.Helpers.ButtonImg BackButton;
    }
}
