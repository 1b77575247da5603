namespace ObmeMex.Views.Resolution480x640.Settings
{
	partial class PageSettingsTemplates
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.listBoxTemplates = new System.Windows.Forms.ListBox();
            this.panelNewTemplate = new System.Windows.Forms.Panel();
            this.labelPrefix = new System.Windows.Forms.Label();
            this.textBoxPrefix = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.buttonDelete = new ObmeMex.Helpers.ButtonImg();
            this.buttonAdd = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.panelNewTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxTemplates
            // 
            this.listBoxTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxTemplates.DisplayMember = "TemplateStr";
            this.listBoxTemplates.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold);
            this.listBoxTemplates.Location = new System.Drawing.Point(3, 3);
            this.listBoxTemplates.Name = "listBoxTemplates";
            this.listBoxTemplates.Size = new System.Drawing.Size(234, 110);
            this.listBoxTemplates.TabIndex = 0;
            // 
            // panelNewTemplate
            // 
            this.panelNewTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNewTemplate.BackColor = System.Drawing.Color.White;
            this.panelNewTemplate.Controls.Add(this.labelPrefix);
            this.panelNewTemplate.Controls.Add(this.textBoxPrefix);
            this.panelNewTemplate.Controls.Add(this.label2);
            this.panelNewTemplate.Controls.Add(this.radioButton5);
            this.panelNewTemplate.Controls.Add(this.radioButton6);
            this.panelNewTemplate.Location = new System.Drawing.Point(3, 121);
            this.panelNewTemplate.Name = "panelNewTemplate";
            this.panelNewTemplate.Size = new System.Drawing.Size(233, 95);
            // 
            // labelPrefix
            // 
            this.labelPrefix.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPrefix.Location = new System.Drawing.Point(3, 48);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Size = new System.Drawing.Size(171, 20);
            this.labelPrefix.Text = "Префикс весового ШК:";
            // 
            // textBoxPrefix
            // 
            this.textBoxPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPrefix.Location = new System.Drawing.Point(4, 68);
            this.textBoxPrefix.Name = "textBoxPrefix";
            this.textBoxPrefix.Size = new System.Drawing.Size(47, 21);
            this.textBoxPrefix.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 20);
            this.label2.Text = "Макс. длина кода товара:";
            // 
            // radioButton5
            // 
            this.radioButton5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.radioButton5.Location = new System.Drawing.Point(13, 25);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(62, 20);
            this.radioButton5.TabIndex = 0;
            this.radioButton5.Text = "5";
            // 
            // radioButton6
            // 
            this.radioButton6.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.radioButton6.Location = new System.Drawing.Point(112, 25);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(62, 20);
            this.radioButton6.TabIndex = 1;
            this.radioButton6.Text = "6";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.ButtonTextTop = "Удалить";
            this.buttonDelete.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonDelete.Location = new System.Drawing.Point(126, 237);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(110, 27);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.TextColorClicked = System.Drawing.Color.White;
            this.buttonDelete.TextColorDefault = System.Drawing.Color.Black;
            this.buttonDelete.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonAdd
            // 
            this.buttonAdd.ButtonTextTop = "Добавить";
            this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonAdd.Location = new System.Drawing.Point(3, 237);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(110, 27);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.TextColorClicked = System.Drawing.Color.White;
            this.buttonAdd.TextColorDefault = System.Drawing.Color.Black;
            this.buttonAdd.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsTemplates
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listBoxTemplates);
            this.Controls.Add(this.panelNewTemplate);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsTemplates";
            this.Size = new System.Drawing.Size(240, 300);
            this.panelNewTemplate.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		
		#endregion

        private System.Windows.Forms.ListBox listBoxTemplates;
        private System.Windows.Forms.Panel panelNewTemplate;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.Label label2;
        private ObmeMex.Helpers.ButtonImg buttonBack;
        private ObmeMex.Helpers.ButtonImg buttonSave;
        private ObmeMex.Helpers.ButtonImg buttonAdd;
        private ObmeMex.Helpers.ButtonImg buttonDelete;
        private System.Windows.Forms.TextBox textBoxPrefix;
        private System.Windows.Forms.Label labelPrefix;
	}
}
