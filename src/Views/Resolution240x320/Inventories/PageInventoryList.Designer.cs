namespace ObmeMex.Views.Resolution240x320.Inventories
{
	partial class PageInventoryList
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
			this.InventoriesTreeView = new System.Windows.Forms.TreeView();
			this.CreateButton = new ObmeMex.Helpers.ButtonImg();
			this.ReceiveButton = new ObmeMex.Helpers.ButtonImg();
			this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
			this.TransmitButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.NextButton = new ObmeMex.Helpers.ButtonImg();
			this.SuspendLayout();
			// 
			// InventoriesTreeView
			// 
			this.InventoriesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.InventoriesTreeView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.InventoriesTreeView.HideSelection = false;
			this.InventoriesTreeView.Location = new System.Drawing.Point(3, 5);
			this.InventoriesTreeView.Name = "InventoriesTreeView";
			this.InventoriesTreeView.Size = new System.Drawing.Size(234, 192);
			this.InventoriesTreeView.TabIndex = 0;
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
			this.NextButton.TabIndex = 1;
			this.NextButton.TextColorClicked = System.Drawing.Color.White;
			this.NextButton.TextColorDefault = System.Drawing.Color.Black;
			this.NextButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// PageInventoryList
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.InventoriesTreeView);
			this.Controls.Add(this.CreateButton);
			this.Controls.Add(this.ReceiveButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.TransmitButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.NextButton);
			this.Name = "PageInventoryList";
			this.Size = new System.Drawing.Size(240, 300);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TreeView InventoriesTreeView;
		private ObmeMex.Helpers.ButtonImg CreateButton;
		private ObmeMex.Helpers.ButtonImg ReceiveButton;
		private ObmeMex.Helpers.ButtonImg DeleteButton;
		private ObmeMex.Helpers.ButtonImg TransmitButton;
		private ObmeMex.Helpers.ButtonImg BackButton;
		private ObmeMex.Helpers.ButtonImg NextButton;
	}
}
