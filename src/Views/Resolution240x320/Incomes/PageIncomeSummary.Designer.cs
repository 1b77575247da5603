namespace ObmeMex.Views.Resolution240x320.Incomes
{
	partial class PageIncomeSummary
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
			this.InfoListView = new System.Windows.Forms.ListView();
			this.NameHeader = new System.Windows.Forms.ColumnHeader();
			this.NeedHeader = new System.Windows.Forms.ColumnHeader();
			this.FactHeader = new System.Windows.Forms.ColumnHeader();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.SuspendLayout();
			// 
			// InfoListView
			// 
			this.InfoListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.InfoListView.Columns.Add(this.NameHeader);
			this.InfoListView.Columns.Add(this.NeedHeader);
			this.InfoListView.Columns.Add(this.FactHeader);
			this.InfoListView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.InfoListView.FullRowSelect = true;
			this.InfoListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.InfoListView.Location = new System.Drawing.Point(3, 5);
			this.InfoListView.Name = "InfoListView";
			this.InfoListView.Size = new System.Drawing.Size(234, 259);
			this.InfoListView.TabIndex = 0;
			this.InfoListView.View = System.Windows.Forms.View.Details;
			// 
			// NameHeader
			// 
			this.NameHeader.Text = "";
			this.NameHeader.Width = 84;
			// 
			// NeedHeader
			// 
			this.NeedHeader.Text = "Надо";
			this.NeedHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NeedHeader.Width = 70;
			// 
			// FactHeader
			// 
			this.FactHeader.Text = "Факт";
			this.FactHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.FactHeader.Width = 76;
			// 
			// BackButton
			// 
			this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 1;
			this.BackButton.TextColorClicked = System.Drawing.Color.White;
			this.BackButton.TextColorDefault = System.Drawing.Color.Black;
			this.BackButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// PageIncomeSummary
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.InfoListView);
			this.Controls.Add(this.BackButton);
			this.Name = "PageIncomeSummary";
			this.Size = new System.Drawing.Size(240, 300);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView InfoListView;
		protected System.Windows.Forms.ColumnHeader NameHeader;
		protected System.Windows.Forms.ColumnHeader NeedHeader;
		protected System.Windows.Forms.ColumnHeader FactHeader;
		private ObmeMex.Helpers.ButtonImg BackButton;
	}
}
