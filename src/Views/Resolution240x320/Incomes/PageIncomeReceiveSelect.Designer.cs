using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    sealed public partial class PageIncomeReceiveSelect : IPageIncomeReceiveSelectView
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listViewHeaders = new System.Windows.Forms.ListView();
            this.SortContextMenu = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
            this.DateAscMenuItem = new System.Windows.Forms.MenuItem();
            this.ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonNext = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 45);
            this.label1.Text = "Выберите приходные накладные для загрузки:";
            // 
            // listViewHeaders
            // 
            this.listViewHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewHeaders.CheckBoxes = true;
            this.listViewHeaders.ContextMenu = this.SortContextMenu;
            this.listViewHeaders.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listViewHeaders.FullRowSelect = true;
            this.listViewHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHeaders.Location = new System.Drawing.Point(3, 55);
            this.listViewHeaders.Name = "listViewHeaders";
            this.listViewHeaders.Size = new System.Drawing.Size(234, 209);
            this.listViewHeaders.TabIndex = 0;
            this.listViewHeaders.View = System.Windows.Forms.View.List;
            // 
            // SortContextMenu
            // 
            this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
            this.SortContextMenu.MenuItems.Add(this.InvNumAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DateAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContrNameAscMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // InvNumAscMenuItem
            // 
            this.InvNumAscMenuItem.Text = "По номеру накладной";
            // 
            // DateAscMenuItem
            // 
            this.DateAscMenuItem.Text = "По дате накладной";
            // 
            // ContrNameAscMenuItem
            // 
            this.ContrNameAscMenuItem.Text = "По наим. поставщика";
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ButtonTextTop = "Получить";
            this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageIncomeReceiveSelect
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewHeaders);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageIncomeReceiveSelect";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        private Label label1;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private ListView listViewHeaders;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;
    }
}
