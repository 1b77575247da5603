namespace ObmeMex.Views.Resolution240x320.Incomes
{
	partial class PageIncomeList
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
			this.BarcodeLabel = new System.Windows.Forms.Label();
			this.BarcodeTextBox = new System.Windows.Forms.TextBox();
			this.IncomesListView = new System.Windows.Forms.ListView();
			this.NumberHeader = new System.Windows.Forms.ColumnHeader();
			this.DateHeader = new System.Windows.Forms.ColumnHeader();
			this.ContractorHeader = new System.Windows.Forms.ColumnHeader();
			this.ApprovedHeader = new System.Windows.Forms.ColumnHeader();
			this.SortContextMenu = new System.Windows.Forms.ContextMenu();
			this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
			this.NumberMenuItem = new System.Windows.Forms.MenuItem();
			this.DateMenuItem = new System.Windows.Forms.MenuItem();
			this.ContractorMenuItem = new System.Windows.Forms.MenuItem();
			this.CreateButton = new ObmeMex.Helpers.ButtonImg();
			this.ReceiveButton = new ObmeMex.Helpers.ButtonImg();
			this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
			this.TransmitButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.NextButton = new ObmeMex.Helpers.ButtonImg();
			this.SuspendLayout();
			// 
			// BarcodeLabel
			// 
			this.BarcodeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BarcodeLabel.Location = new System.Drawing.Point(3, 6);
			this.BarcodeLabel.Name = "BarcodeLabel";
			this.BarcodeLabel.Size = new System.Drawing.Size(36, 20);
			this.BarcodeLabel.Text = "ШК:";
			// 
			// BarcodeTextBox
			// 
			this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BarcodeTextBox.Location = new System.Drawing.Point(41, 3);
			this.BarcodeTextBox.Name = "BarcodeTextBox";
			this.BarcodeTextBox.Size = new System.Drawing.Size(196, 23);
			this.BarcodeTextBox.TabIndex = 1;
			// 
			// IncomesListView
			// 
			this.IncomesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.IncomesListView.Columns.Add(this.NumberHeader);
			this.IncomesListView.Columns.Add(this.DateHeader);
			this.IncomesListView.Columns.Add(this.ContractorHeader);
			this.IncomesListView.Columns.Add(this.ApprovedHeader);
			this.IncomesListView.ContextMenu = this.SortContextMenu;
			this.IncomesListView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.IncomesListView.FullRowSelect = true;
			this.IncomesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.IncomesListView.HideSelection = false;
			this.IncomesListView.Location = new System.Drawing.Point(3, 30);
			this.IncomesListView.MultiSelect = false;
			this.IncomesListView.Name = "IncomesListView";
			this.IncomesListView.Size = new System.Drawing.Size(234, 167);
			this.IncomesListView.TabIndex = 0;
			this.IncomesListView.View = System.Windows.Forms.View.Details;
			// 
			// NumberHeader
			// 
			this.NumberHeader.Text = "№";
			this.NumberHeader.Width = 60;
			// 
			// DateHeader
			// 
			this.DateHeader.Text = "Дата";
			this.DateHeader.Width = 65;
			// 
			// ContractorHeader
			// 
			this.ContractorHeader.Text = "Поставщик";
			this.ContractorHeader.Width = 120;
			// 
			// ApprovedHeader
			// 
			this.ApprovedHeader.Text = "Утв.";
			this.ApprovedHeader.Width = 40;
			// 
			// SortContextMenu
			// 
			this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
			this.SortContextMenu.MenuItems.Add(this.NumberMenuItem);
			this.SortContextMenu.MenuItems.Add(this.DateMenuItem);
			this.SortContextMenu.MenuItems.Add(this.ContractorMenuItem);
			// 
			// WithoutSortMenuItem
			// 
			this.WithoutSortMenuItem.Text = "Без сортировки";
			// 
			// NumberMenuItem
			// 
			this.NumberMenuItem.Text = "По номеру накладной";
			// 
			// DateMenuItem
			// 
			this.DateMenuItem.Text = "По дате накладной";
			// 
			// ContractorMenuItem
			// 
			this.ContractorMenuItem.Text = "По наим. поставщика";
			// 
			// CreateButton
			// 
			this.CreateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CreateButton.ButtonTextTop = "Создать";
			this.CreateButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.CreateButton.Location = new System.Drawing.Point(3, 203);
			this.CreateButton.Name = "CreateButton";
			this.CreateButton.Size = new System.Drawing.Size(110, 27);
			this.CreateButton.TabIndex = 3;
			this.CreateButton.TextColorClicked = System.Drawing.Color.White;
			this.CreateButton.TextColorDefault = System.Drawing.Color.Black;
			this.CreateButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// ReceiveButton
			// 
			this.ReceiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ReceiveButton.ButtonTextTop = "Получить";
			this.ReceiveButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.ReceiveButton.Location = new System.Drawing.Point(127, 203);
			this.ReceiveButton.Name = "ReceiveButton";
			this.ReceiveButton.Size = new System.Drawing.Size(110, 27);
			this.ReceiveButton.TabIndex = 4;
			this.ReceiveButton.TextColorClicked = System.Drawing.Color.White;
			this.ReceiveButton.TextColorDefault = System.Drawing.Color.Black;
			this.ReceiveButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// DeleteButton
			// 
			this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DeleteButton.ButtonTextTop = "Удалить";
			this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.DeleteButton.Location = new System.Drawing.Point(3, 237);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(110, 27);
			this.DeleteButton.TabIndex = 5;
			this.DeleteButton.TextColorClicked = System.Drawing.Color.White;
			this.DeleteButton.TextColorDefault = System.Drawing.Color.Black;
			this.DeleteButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// TransmitButton
			// 
			this.TransmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.TransmitButton.ButtonTextTop = "Передать";
			this.TransmitButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.TransmitButton.Location = new System.Drawing.Point(127, 237);
			this.TransmitButton.Name = "TransmitButton";
			this.TransmitButton.Size = new System.Drawing.Size(110, 27);
			this.TransmitButton.TabIndex = 6;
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
			this.BackButton.TabIndex = 7;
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
			this.NextButton.TabIndex = 2;
			this.NextButton.TextColorClicked = System.Drawing.Color.White;
			this.NextButton.TextColorDefault = System.Drawing.Color.Black;
			this.NextButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// PageIncomeList
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.BarcodeLabel);
			this.Controls.Add(this.BarcodeTextBox);
			this.Controls.Add(this.IncomesListView);
			this.Controls.Add(this.CreateButton);
			this.Controls.Add(this.ReceiveButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.TransmitButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.NextButton);
			this.Name = "PageIncomeList";
			this.Size = new System.Drawing.Size(240, 300);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label BarcodeLabel;
		private System.Windows.Forms.TextBox BarcodeTextBox;
		private System.Windows.Forms.ListView IncomesListView;
		protected System.Windows.Forms.ColumnHeader NumberHeader;
		protected System.Windows.Forms.ColumnHeader DateHeader;
		protected System.Windows.Forms.ColumnHeader ContractorHeader;
		protected System.Windows.Forms.ColumnHeader ApprovedHeader;
		private System.Windows.Forms.ContextMenu SortContextMenu;
		private System.Windows.Forms.MenuItem WithoutSortMenuItem;
		private System.Windows.Forms.MenuItem NumberMenuItem;
		private System.Windows.Forms.MenuItem DateMenuItem;
		private System.Windows.Forms.MenuItem ContractorMenuItem;
		private ObmeMex.Helpers.ButtonImg CreateButton;
		private ObmeMex.Helpers.ButtonImg ReceiveButton;
		private ObmeMex.Helpers.ButtonImg DeleteButton;
		private ObmeMex.Helpers.ButtonImg TransmitButton;
		private ObmeMex.Helpers.ButtonImg BackButton;
		private ObmeMex.Helpers.ButtonImg NextButton;
	}
}
