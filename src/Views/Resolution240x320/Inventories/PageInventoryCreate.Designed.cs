/*
 * Designer half of the inventory-creation page. It places two numbered 165x47 choice buttons near
 * the top, plus a smaller 110x26 back button anchored bottom-left so it keeps to that corner when
 * the 240x300 page is resized. The designer container is disposed along with the control.
 */
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
  partial class PageInventoryCreate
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
      this.FreeButton = new ObmeMex.Helpers.ButtonImg();
      this.ByGroupButton = new ObmeMex.Helpers.ButtonImg();
      this.BackButton = new ObmeMex.Helpers.ButtonImg();
      this.SuspendLayout();

      // Кнопка: Свободная
      this.FreeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.FreeButton.ButtonTextTop = "1. Свободная";
      this.FreeButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
      this.FreeButton.Location = new System.Drawing.Point(41, 32);
      this.FreeButton.Name = "FreeButton";
      this.FreeButton.Size = new System.Drawing.Size(165, 47);
      this.FreeButton.TabIndex = 0;
      this.FreeButton.TextColorDefault = System.Drawing.Color.Empty;

      // Кнопка: По группам
      this.ByGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.ByGroupButton.ButtonTextTop = "2. По группам";
      this.ByGroupButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
      this.ByGroupButton.Location = new System.Drawing.Point(41, 85);
      this.ByGroupButton.Name = "ByGroupButton";
      this.ByGroupButton.Size = new System.Drawing.Size(165, 47);
      this.ByGroupButton.TabIndex = 1;
      this.ByGroupButton.TextColorDefault = System.Drawing.Color.Empty;

      // Кнопка: Назад
      this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.BackButton.ButtonTextTop = "3. Назад";
      this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
      this.BackButton.Location = new System.Drawing.Point(3, 270);
      this.BackButton.Name = "BackButton";
      this.BackButton.Size = new System.Drawing.Size(110, 26);
      this.BackButton.TabIndex = 2;
      this.BackButton.TextColorDefault = System.Drawing.Color.Empty;

      // PageInventoryCreate
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.FreeButton);
      this.Controls.Add(this.ByGroupButton);
      this.Controls.Add(this.BackButton);
      this.Name = "PageInventoryCreate";
      this.Size = new System.Drawing.Size(240, 300);
      this.ResumeLayout(false);
    }

    #endregion

    private ObmeMex.Helpers.ButtonImg FreeButton;
    private ObmeMex.Helpers.ButtonImg ByGroupButton;
    private ObmeMex.Helpers.ButtonImg BackButton;
  }
}
