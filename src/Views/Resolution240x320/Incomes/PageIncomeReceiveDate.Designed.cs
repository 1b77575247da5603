/*
 * Designer half of the income receive-date page. It builds a caption label, a date picker showing
 * dd.MM.yyyy, and four image buttons stacked in one 165-pixel column at x=37, then adds them all
 * to a 240x300 control. Disposal releases the designer container before the base control.
 */
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
  partial class PageIncomeReceiveDate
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
      this.label1 = new System.Windows.Forms.Label();
      this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
      this.GetAllButton = new ObmeMex.Helpers.ButtonImg();
      this.buttonBack = new ObmeMex.Helpers.ButtonImg();
      this.buttonReceiveAll = new ObmeMex.Helpers.ButtonImg();
      this.buttonChooseFromList = new ObmeMex.Helpers.ButtonImg();
      this.SuspendLayout();

      // Лейбл: Выберите дату
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(37, 15);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(165, 20);
      this.label1.Text = "Выберите дату:";

      // DateTimePickerDate
      this.dateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.dateTimePickerDate.CustomFormat = "dd.MM.yyyy";
      this.dateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dateTimePickerDate.Location = new System.Drawing.Point(37, 38);
      this.dateTimePickerDate.Name = "dateTimePickerDate";
      this.dateTimePickerDate.Size = new System.Drawing.Size(165, 27);
      this.dateTimePickerDate.TabIndex = 1;

      // Кнопка: Заменить все
      this.GetAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.GetAllButton.ButtonTextBottom = "(очистка имеющихся)";
      this.GetAllButton.ButtonTextTop = "Заменить все";
      this.GetAllButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.GetAllButton.Location = new System.Drawing.Point(37, 177);
      this.GetAllButton.Name = "GetAllButton";
      this.GetAllButton.Size = new System.Drawing.Size(165, 47);
      this.GetAllButton.TabIndex = 5;
      this.GetAllButton.TextColorClicked = System.Drawing.Color.White;
      this.GetAllButton.TextColorDefault = System.Drawing.Color.Black;
      this.GetAllButton.TextColorFocused = System.Drawing.Color.Black;

      // Кнопка: Назад
      this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBack.ButtonTextTop = "Назад";
      this.buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.buttonBack.Location = new System.Drawing.Point(37, 234);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new System.Drawing.Size(165, 47);
      this.buttonBack.TabIndex = 4;
      this.buttonBack.TextColorClicked = System.Drawing.Color.White;
      this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
      this.buttonBack.TextColorFocused = System.Drawing.Color.Black;

      // Кнопка: Получить все
      this.buttonReceiveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonReceiveAll.ButtonTextBottom = "(добавление к сущ.)";
      this.buttonReceiveAll.ButtonTextTop = "Получить все";
      this.buttonReceiveAll.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.buttonReceiveAll.Location = new System.Drawing.Point(37, 124);
      this.buttonReceiveAll.Name = "buttonReceiveAll";
      this.buttonReceiveAll.Size = new System.Drawing.Size(165, 47);
      this.buttonReceiveAll.TabIndex = 3;
      this.buttonReceiveAll.TextColorClicked = System.Drawing.Color.White;
      this.buttonReceiveAll.TextColorDefault = System.Drawing.Color.Black;
      this.buttonReceiveAll.TextColorFocused = System.Drawing.Color.Black;

      // Кнопка: Выбрать из списка
      this.buttonChooseFromList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonChooseFromList.ButtonTextBottom = "(добавление к сущ.)";
      this.buttonChooseFromList.ButtonTextTop = "Выбрать из списка";
      this.buttonChooseFromList.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.buttonChooseFromList.Location = new System.Drawing.Point(37, 71);
      this.buttonChooseFromList.Name = "buttonChooseFromList";
      this.buttonChooseFromList.Size = new System.Drawing.Size(165, 47);
      this.buttonChooseFromList.TabIndex = 2;
      this.buttonChooseFromList.TextColorClicked = System.Drawing.Color.White;
      this.buttonChooseFromList.TextColorDefault = System.Drawing.Color.Black;
      this.buttonChooseFromList.TextColorFocused = System.Drawing.Color.Black;

      // PageIncomeReceiveDate
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.GetAllButton);
      this.Controls.Add(this.dateTimePickerDate);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.buttonBack);
      this.Controls.Add(this.buttonReceiveAll);
      this.Controls.Add(this.buttonChooseFromList);
      this.Name = "PageIncomeReceiveDate";
      this.Size = new System.Drawing.Size(240, 300);
      this.ResumeLayout(false);
    }

    #endregion

    private ObmeMex.Helpers.ButtonImg buttonChooseFromList;
    private ObmeMex.Helpers.ButtonImg buttonReceiveAll;
    private ObmeMex.Helpers.ButtonImg buttonBack;
    private Label label1;
    private DateTimePicker dateTimePickerDate;
    private ObmeMex.Helpers.ButtonImg GetAllButton;
  }
}
