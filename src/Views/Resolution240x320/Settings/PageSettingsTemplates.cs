/*
 * A settings page for barcode templates: a list box shows the existing templates, and a panel
 * holds the input for a new one, a prefix text box and two radio buttons for the maximum code
 * length. The Add, Delete, Save and Back buttons each raise a matching event. The caller fills the
 * list through SetBarcodeTemplates. On those events it reads SelectedBarcodeTemplate,
 * NewTemplatePrefix and NewTemplateCodeLength. Construction order, start-up visibility and the
 * IView forwarding work as on the other settings pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public class PageSettingsTemplates : UserControl, IPageSettingsTemplatesView, IView
    {
        #region IPageSettingsTemplatesView Members

        /// <summary>
        /// Maps the two radio buttons onto the enum. The getter throws ArgumentException when
        /// neither is checked, and InitializeComponent checks neither, so reading this before any
        /// value is set throws. The setter accepts only l5 and l6. Because both buttons share
        /// panelNewTemplate, checking one unchecks the other.
        /// </summary>
        public Domain.AssortmentCodeLengths NewTemplateCodeLength
        {
            get
            {
                if (radioButton5.Checked)
                    return Domain.AssortmentCodeLengths.l5;
                if (radioButton6.Checked)
                    return Domain.AssortmentCodeLengths.l6;
                throw new ArgumentException("Неизвестная длина кода товара");
            }
            set
            {
                switch (value)
                {
                    case Domain.AssortmentCodeLengths.l5:
                        radioButton5.Checked = true;
                        break;

                    case Domain.AssortmentCodeLengths.l6:
                        radioButton6.Checked = true;
                        break;

                    default:
                        throw new ArgumentException("Неизвестная длина кода товара");
                }
            }
        }

        /// <summary>
        /// Passed through as typed, with no trimming or validation; checking the prefix is left to
        /// the caller.
        /// </summary>
        public string NewTemplatePrefix
        {
            get { return textBoxPrefix.Text; }
            set { textBoxPrefix.Text = value; }
        }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise the direct cast throws
        /// InvalidCastException if the bound items are not BarcodeTemplate.
        /// </summary>
        public Domain.BarcodeTemplate SelectedBarcodeTemplate
        {
            get
            {
                return listBoxTemplates.SelectedItem == null
                           ? null
                           : (Domain.BarcodeTemplate) listBoxTemplates.SelectedItem;
            }
        }

        #endregion

        public PageSettingsTemplates()
        {
            InitializeComponent();
            Visible = false;

            BindEvents();

            SetImages();
        }

        private void BindEvents()
        {
            // Each button forwards to its own raiser, which fires the event with the page as
            // sender.
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonDelete.Click += (s, e) => OnDeleteEvent();
            buttonAdd.Click += (s, e) => OnAddEvent();
        }

        #region IPageSettingsTemplatesView Members

        public void ClearView()
        {}

        #endregion

        #region IView Members

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        #endregion

        #region IPageSettingsTemplatesView Members

        /// <summary>
        /// Clearing DataSource first forces the list box to rebind, so a changed list is shown
        /// again even when the same list instance is passed. DisplayMember names the property whose
        /// value is shown for each item, and it is set before the new source is bound.
        /// </summary>
        public void SetBarcodeTemplates(List<Domain.BarcodeTemplate> templates)
        {
            listBoxTemplates.DataSource = null;
            listBoxTemplates.DisplayMember = "TemplateStr";
            listBoxTemplates.DataSource = templates;
        }

        #endregion

        #region IPageSettingsTemplatesView Members

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        #endregion

        #region IPageSettingsTemplatesView Members

        /// <summary>
        /// titleFontSize is unused; the list, labels, text box and radio buttons get the regular
        /// size, and the four buttons the small one.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            listBoxTemplates.SetFont(regularFontSize);
            labelPrefix.SetFont(regularFontSize);
            textBoxPrefix.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            radioButton5.SetFont(regularFontSize);
            radioButton6.SetFont(regularFontSize);

            buttonAdd.SetFont(smallFontSize);
            buttonDelete.SetFont(smallFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        #endregion

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
            buttonDelete.SetBigImages();
            buttonAdd.SetBigImages();
        }

        #region IPageSettingsTemplatesView Members

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion

        #region IPageSettingsTemplatesView Members

        public event EventHandler AddEvent;
        public event EventHandler BackEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler SaveEvent;

        #endregion

        private void OnAddEvent()
        {
            // Copying to a local before the null check guards against a handler being removed in
            // between; the other three raisers follow the same pattern.
            var handler = AddEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region IView Members

        /// <summary>
        /// Marshals the delegate onto the control's UI thread through Control.Invoke and returns
        /// its result.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ListBox listBoxTemplates;
        private Panel panelNewTemplate;
        private RadioButton radioButton6;
        private RadioButton radioButton5;
        private Label label2;
        private TextBox textBoxPrefix;
        private Label labelPrefix;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private ButtonImg buttonAdd;
        private ButtonImg buttonDelete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 240x300 layout: the list box at the top (110 px tall, fixed-width Courier New),
        /// the new-template panel at y 121, Add and Delete at y 237, and Back and Save at y 270.
        /// Delete and Save are anchored to the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            listBoxTemplates = new ListBox();
            panelNewTemplate = new Panel();
            labelPrefix = new Label();
            textBoxPrefix = new TextBox();
            label2 = new Label();
            radioButton5 = new RadioButton();
            radioButton6 = new RadioButton();
            buttonDelete = new ButtonImg();
            buttonAdd = new ButtonImg();
            buttonBack = new ButtonImg();
            buttonSave = new ButtonImg();
            panelNewTemplate.SuspendLayout();
            SuspendLayout();
            // 
            // listBoxTemplates
            // 
            listBoxTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listBoxTemplates.DisplayMember = "TemplateStr";
            listBoxTemplates.Font = new Font("Courier New", 12F, FontStyle.Bold);
            listBoxTemplates.Location = new Point(3, 3);
            listBoxTemplates.Name = "listBoxTemplates";
            listBoxTemplates.Size = new Size(234, 110);
            listBoxTemplates.TabIndex = 0;
            // 
            // panelNewTemplate
            // 
            panelNewTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelNewTemplate.BackColor = Color.White;
            panelNewTemplate.Controls.Add(labelPrefix);
            panelNewTemplate.Controls.Add(textBoxPrefix);
            panelNewTemplate.Controls.Add(label2);
            panelNewTemplate.Controls.Add(radioButton5);
            panelNewTemplate.Controls.Add(radioButton6);
            panelNewTemplate.Location = new Point(3, 121);
            panelNewTemplate.Name = "panelNewTemplate";
            panelNewTemplate.Size = new Size(233, 95);
            // 
            // labelPrefix
            // 
            labelPrefix.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            labelPrefix.Location = new Point(3, 48);
            labelPrefix.Name = "labelPrefix";
            labelPrefix.Size = new Size(171, 20);
            labelPrefix.Text = "Префикс весового ШК:";
            // 
            // textBoxPrefix
            // 
            textBoxPrefix.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxPrefix.Location = new Point(4, 68);
            textBoxPrefix.Name = "textBoxPrefix";
            textBoxPrefix.Size = new Size(47, 21);
            textBoxPrefix.TabIndex = 2;
            // 
            // label2
            // 
            label2.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            label2.Location = new Point(4, 3);
            label2.Name = "label2";
            label2.Size = new Size(186, 20);
            label2.Text = "Макс. длина кода товара:";
            // 
            // radioButton5
            // 
            radioButton5.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            radioButton5.Location = new Point(13, 25);
            radioButton5.Name = "radioButton5";
            radioButton5.Size = new Size(62, 20);
            radioButton5.TabIndex = 0;
            radioButton5.Text = "5";
            // 
            // radioButton6
            // 
            radioButton6.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            radioButton6.Location = new Point(112, 25);
            radioButton6.Name = "radioButton6";
            radioButton6.Size = new Size(62, 20);
            radioButton6.TabIndex = 1;
            radioButton6.Text = "6";
            // 
            // buttonDelete
            // 
            buttonDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonDelete.ButtonTextTop = "Удалить";
            buttonDelete.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonDelete.Location = new Point(126, 237);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new Size(110, 27);
            buttonDelete.TabIndex = 2;
            buttonDelete.TextColorClicked = Color.White;
            buttonDelete.TextColorDefault = Color.Black;
            buttonDelete.TextColorFocused = Color.Black;
            // 
            // buttonAdd
            // 
            buttonAdd.ButtonTextTop = "Добавить";
            buttonAdd.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonAdd.Location = new Point(3, 237);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(110, 27);
            buttonAdd.TabIndex = 1;
            buttonAdd.TextColorClicked = Color.White;
            buttonAdd.TextColorDefault = Color.Black;
            buttonAdd.TextColorFocused = Color.Black;
            // 
            // buttonBack
            // 
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonBack.Location = new Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(110, 27);
            buttonBack.TabIndex = 4;
            buttonBack.TextColorClicked = Color.White;
            buttonBack.TextColorDefault = Color.Black;
            buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonSave
            // 
            buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSave.ButtonTextTop = "Сохранить";
            buttonSave.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonSave.Location = new Point(127, 270);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(110, 27);
            buttonSave.TabIndex = 3;
            buttonSave.TextColorClicked = Color.White;
            buttonSave.TextColorDefault = Color.Black;
            buttonSave.TextColorFocused = Color.Black;
            // 
            // PageSettingsTemplates
            // 
            BackColor = SystemColors.Window;
            Controls.Add(listBoxTemplates);
            Controls.Add(panelNewTemplate);
            Controls.Add(buttonAdd);
            Controls.Add(buttonDelete);
            Controls.Add(buttonBack);
            Controls.Add(buttonSave);
            Name = "PageSettingsTemplates";
            Size = new Size(240, 300);
            panelNewTemplate.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
