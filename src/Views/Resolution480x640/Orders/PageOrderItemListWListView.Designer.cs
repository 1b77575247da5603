namespace ObmeMex.Views.Resolution480x640.Orders
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using ObmeMex.Ui.Logic.Views.Orders;

    /// <summary>Страница списка товаров заказа.</summary>
    public sealed partial class PageOrderItemListWListView
    {
        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private ObmeMex.Helpers.ButtonImg BackButton;
        private ObmeMex.Helpers.ButtonImg GotoButton;
        private Label OrderNumberTextLabel;
        private Label OrderNumberLabel;
        private DataGrid dataGridIncomeItems;
        private BindingSource OrdersBindingSource;
        private ContextMenu contextMenu1;
        private MenuItem WithoutSortMenuItem;
        private MenuItem QtyNeedMenuItem;
        private MenuItem QtyFactMenuItem;
        private MenuItem NameMenuItem;
        private MenuItem PriceMenuItem;
        private MenuItem SummaMenuItem;
        private MenuItem ExtCodeMenuItem;
        private ListView ItemsListView;
        private Label NameLongLabel;
        private ColumnHeader AssortmentExtCodeHeader;
        private ColumnHeader QtyNeedHeader;
        private ColumnHeader QtyFactHeader;
        private ColumnHeader AssortmentNameHeader;
        private ColumnHeader PriceHeader;
        private ColumnHeader PriceTotalHeader;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.SuspendLayout();

            //
            // contextMenu1
            //
            this.contextMenu1 = new ContextMenu();
            this.WithoutSortMenuItem = new MenuItem();
            this.ExtCodeMenuItem = new MenuItem();
            this.QtyNeedMenuItem = new MenuItem();
            this.QtyFactMenuItem = new MenuItem();
            this.NameMenuItem = new MenuItem();
            this.PriceMenuItem = new MenuItem();
            this.SummaMenuItem = new MenuItem();

            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            this.contextMenu1.MenuItems.Add(this.SummaMenuItem);

            this.WithoutSortMenuItem.Text = "Как в документе";
            this.ExtCodeMenuItem.Text = "Код";
            this.QtyNeedMenuItem.Text = "Надо";
            this.QtyFactMenuItem.Text = "Факт";
            this.NameMenuItem.Text = "Название";
            this.PriceMenuItem.Text = "Цена";
            this.SummaMenuItem.Text = "Сумма";

            //
            // OrderNumberTextLabel
            //
            this.OrderNumberTextLabel = new Label();
            this.OrderNumberTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberTextLabel.Location = new System.Drawing.Point(4, 4);
            this.OrderNumberTextLabel.Name = "OrderNumberTextLabel";
            this.OrderNumberTextLabel.Size = new System.Drawing.Size(122, 20);
            this.OrderNumberTextLabel.Text = "Заказ №";
            //
            // OrderNumberLabel
            //
            this.OrderNumberLabel = new Label();
            this.OrderNumberLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right)));
            this.OrderNumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OrderNumberLabel.Location = new System.Drawing.Point(111, 4);
            this.OrderNumberLabel.Name = "OrderNumberLabel";
            this.OrderNumberLabel.Size = new System.Drawing.Size(126, 20);
            this.OrderNumberLabel.Text = "123";
            //
            // dataGridIncomeItems
            //
            this.dataGridIncomeItems = new DataGrid();
            this.dataGridIncomeItems.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridIncomeItems.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGridIncomeItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.dataGridIncomeItems.Location = new System.Drawing.Point(3, 31);
            this.dataGridIncomeItems.Name = "dataGridIncomeItems";
            this.dataGridIncomeItems.RowHeadersVisible = false;
            this.dataGridIncomeItems.Size = new System.Drawing.Size(234, 193);
            this.dataGridIncomeItems.TabIndex = 0;
            //
            // OrdersBindingSource
            //
            this.OrdersBindingSource = new BindingSource(this.components);
            ((ISupportInitialize)(this.OrdersBindingSource)).BeginInit();
            this.OrdersBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            //
            // this.ItemsListView
            //
            this.ItemsListView = new ListView();
            this.AssortmentExtCodeHeader = new ColumnHeader();
            this.QtyNeedHeader = new ColumnHeader();
            this.QtyFactHeader = new ColumnHeader();
            this.AssortmentNameHeader = new ColumnHeader();
            this.PriceHeader = new ColumnHeader();
            this.PriceTotalHeader = new ColumnHeader();
            this.ItemsListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
            this.ItemsListView.Columns.Add(this.QtyNeedHeader);
            this.ItemsListView.Columns.Add(this.QtyFactHeader);
            this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
            this.ItemsListView.Columns.Add(this.PriceHeader);
            this.ItemsListView.Columns.Add(this.PriceTotalHeader);
            this.ItemsListView.ContextMenu = this.contextMenu1;
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.ItemsListView.Location = new System.Drawing.Point(3, 24);
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(234, 179);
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
            this.QtyNeedHeader.Width = 80;
            //
            // QtyFactHeader
            //
            this.QtyFactHeader.Text = "Факт";
            this.QtyFactHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.QtyFactHeader.Width = 80;
            //
            // AssortmentNameHeader
            //
            this.AssortmentNameHeader.Text = "Название";
            this.AssortmentNameHeader.Width = 60;
            //
            // PriceHeader
            //
            this.PriceHeader.Text = "Цена";
            this.PriceHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PriceHeader.Width = 80;
            //
            // PriceTotalHeader
            //
            this.PriceTotalHeader.Text = "Сумма";
            this.PriceTotalHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PriceTotalHeader.Width = 90;
            //
            // this.NameLongLabel
            //
            this.NameLongLabel = new Label();
            this.NameLongLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                            | AnchorStyles.Right)));
            this.NameLongLabel.Location = new System.Drawing.Point(4, 204);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(233, 28);
            this.NameLongLabel.Text = "..";
            //
            // this.BackButton
            //
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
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
            // this.GotoButton
            //
            this.GotoButton = new ObmeMex.Helpers.ButtonImg();
            this.GotoButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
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
            // PageOrderItemListWListView
            //
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.OrderNumberLabel);
            this.Controls.Add(this.OrderNumberTextLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.GotoButton);
            this.Name = "PageOrderItemListWListView";
            this.Size = new System.Drawing.Size(240, 300);
            ((ISupportInitialize)(this.OrdersBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
