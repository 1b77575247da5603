using System.Diagnostics.CodeAnalysis;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    partial class PageOrderReceiveSelect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:DebugAssertMustProvideMessageText", Justification = "Reviewed")]
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            listViewHeaders = new System.Windows.Forms.ListView();
            SortContextMenu = new System.Windows.Forms.ContextMenu();
            WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
            DateAscMenuItem = new System.Windows.Forms.MenuItem();
            ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
            buttonBack = new Helpers.ButtonImg();
            buttonNext = new Helpers.ButtonImg();
            SuspendLayout();
            //
            // label1
            //
            label1.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
            label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(234, 45);
            label1.Text = "Выберите заказы для загрузки:";
            //
            // listViewHeaders
            //
            listViewHeaders.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            listViewHeaders.CheckBoxes = true;
            listViewHeaders.ContextMenu = SortContextMenu;
            listViewHeaders.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            listViewHeaders.FullRowSelect = true;
            listViewHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewHeaders.Location = new System.Drawing.Point(3, 55);
            listViewHeaders.Name = "listViewHeaders";
            listViewHeaders.Size = new System.Drawing.Size(234, 209);
            listViewHeaders.TabIndex = 0;
            listViewHeaders.View = System.Windows.Forms.View.List;
            //
            // SortContextMenu
            //
            SortContextMenu.MenuItems.Add(WithoutSortMenuItem);
            SortContextMenu.MenuItems.Add(InvNumAscMenuItem);
            SortContextMenu.MenuItems.Add(DateAscMenuItem);
            SortContextMenu.MenuItems.Add(ContrNameAscMenuItem);
            //
            // WithoutSortMenuItem
            //
            WithoutSortMenuItem.Text = "Без сортировки";
            //
            // InvNumAscMenuItem
            //
            InvNumAscMenuItem.Text = "По номеру накладной";
            //
            // DateAscMenuItem
            //
            DateAscMenuItem.Text = "По дате накладной";
            //
            // ContrNameAscMenuItem
            //
            ContrNameAscMenuItem.Text = "По наим. поставщика";
            //
            // buttonBack
            //
            buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonBack.Location = new System.Drawing.Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(110, 27);
            buttonBack.TabIndex = 1;
            buttonBack.TextColorClicked = System.Drawing.Color.White;
            buttonBack.TextColorDefault = System.Drawing.Color.Black;
            buttonBack.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonNext
            //
            buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonNext.ButtonTextTop = "Получить";
            buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonNext.Location = new System.Drawing.Point(127, 270);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new System.Drawing.Size(110, 27);
            buttonNext.TabIndex = 2;
            buttonNext.TextColorClicked = System.Drawing.Color.White;
            buttonNext.TextColorDefault = System.Drawing.Color.Black;
            buttonNext.TextColorFocused = System.Drawing.Color.Black;
            //
            // PageOrderReceiveSelect
            //
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(label1);
            Controls.Add(listViewHeaders);
            Controls.Add(buttonBack);
            Controls.Add(buttonNext);
            Name = "PageOrderReceiveSelect";
            Size = new System.Drawing.Size(240, 300);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private Helpers.ButtonImg buttonBack;
        private Helpers.ButtonImg buttonNext;
        private System.Windows.Forms.ListView listViewHeaders;
        private System.Windows.Forms.ContextMenu SortContextMenu;
        private System.Windows.Forms.MenuItem WithoutSortMenuItem;
        private System.Windows.Forms.MenuItem InvNumAscMenuItem;
        private System.Windows.Forms.MenuItem DateAscMenuItem;
        private System.Windows.Forms.MenuItem ContrNameAscMenuItem;
    }
}
