namespace ObmeMex.Views.Resolution240x320.Inventories
{
    partial class PageInventoryReceiveDate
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

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            buttonBack = new Helpers.ButtonImg();
            buttonReceiveAll = new Helpers.ButtonImg();
            SuspendLayout();
            //
            // label1
            //
            label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            label1.Location = new System.Drawing.Point(37, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(165, 20);
            label1.Text = "Выберите дату:";
            //
            // dateTimePickerDate
            //
            dateTimePickerDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dateTimePickerDate.CustomFormat = "dd.MM.yyyy";
            dateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePickerDate.Location = new System.Drawing.Point(37, 38);
            dateTimePickerDate.Name = "dateTimePickerDate";
            dateTimePickerDate.Size = new System.Drawing.Size(165, 27);
            dateTimePickerDate.TabIndex = 1;
            //
            // buttonBack
            //
            buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            buttonBack.Location = new System.Drawing.Point(37, 234);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(165, 47);
            buttonBack.TabIndex = 3;
            buttonBack.TextColorClicked = System.Drawing.Color.White;
            buttonBack.TextColorDefault = System.Drawing.Color.Black;
            buttonBack.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonReceiveAll
            //
            buttonReceiveAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            buttonReceiveAll.ButtonTextTop = "Получить все";
            buttonReceiveAll.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            buttonReceiveAll.Location = new System.Drawing.Point(37, 98);
            buttonReceiveAll.Name = "buttonReceiveAll";
            buttonReceiveAll.Size = new System.Drawing.Size(165, 47);
            buttonReceiveAll.TabIndex = 2;
            buttonReceiveAll.TextColorClicked = System.Drawing.Color.White;
            buttonReceiveAll.TextColorDefault = System.Drawing.Color.Black;
            buttonReceiveAll.TextColorFocused = System.Drawing.Color.Black;
            //
            // PageInventoryReceiveDate
            //
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(dateTimePickerDate);
            Controls.Add(label1);
            Controls.Add(buttonBack);
            Controls.Add(buttonReceiveAll);
            Name = "PageInventoryReceiveDate";
            Size = new System.Drawing.Size(240, 300);
            ResumeLayout(false);
        }

        #endregion

        private Helpers.ButtonImg buttonReceiveAll;
        private Helpers.ButtonImg buttonBack;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
    }
}
