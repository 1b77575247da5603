/*
 * Full-screen modal message dialog with a header, a read-only multiline message and an OK button
 * that closes it. SetInfo, SetWarn and SetError change the header colours to show severity. Font
 * sizes come from the settings when the form is built. ShowView adjusts the layout, then blocks
 * until OK is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    public class FormInfo : Form, IDialogMessageView
    {
        private System.ComponentModel.IContainer components;
        private ButtonImg OkButton;
        private Label HeaderLabel;
        private TextBox MessageBoxText;

        /// <summary>
        /// InitializeComponent must run first, because the following steps use the controls it
        /// creates.
        /// </summary>
        public FormInfo()
        {
            InitializeComponent();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void BindEvents()
        {
            OkButton.Click += (s, e) => Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            HeaderLabel = new System.Windows.Forms.Label();
            MessageBoxText = new System.Windows.Forms.TextBox();
            OkButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderLabel.BackColor = System.Drawing.Color.White;
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.HeaderLabel.Location = new System.Drawing.Point(10, 7);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(621, 34);
            this.HeaderLabel.Text = "...";
            this.MessageBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageBoxText.BackColor = System.Drawing.Color.White;
            this.MessageBoxText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MessageBoxText.Location = new System.Drawing.Point(10, 57);
            this.MessageBoxText.Multiline = true;
            this.MessageBoxText.Name = "MessageBoxText";
            this.MessageBoxText.ReadOnly = true;
            this.MessageBoxText.Size = new System.Drawing.Size(621, 340);
            this.MessageBoxText.TabIndex = 5;
            this.MessageBoxText.Text = "...";
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.ButtonTextTop = "OK";
            this.OkButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.OkButton.Location = new System.Drawing.Point(25, 403);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(591, 47);
            this.OkButton.TabIndex = 3;
            this.OkButton.TextColorClicked = System.Drawing.Color.White;
            this.OkButton.TextColorDefault = System.Drawing.Color.Black;
            this.OkButton.TextColorFocused = System.Drawing.Color.Black;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.MessageBoxText);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.HeaderLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormInfo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Also sets the header text to white so it stays readable on the dark red background.
        /// </summary>
        public void SetError()
        {
            HeaderLabel.BackColor = Color.DarkRed;
            HeaderLabel.ForeColor = Color.White;
        }

        /// <summary>
        /// Titles and the button use TitleFontSize and the message uses RegularFontSize. This is
        /// read once, so settings changed later do not affect an open form.
        /// </summary>
        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            OkButton.SetFont(settings.TitleFontSize);
            MessageBoxText.SetFont(settings.RegularFontSize);
        }

        private void SetImages()
        {
            OkButton.SetBigImages();
        }

        public void SetInfo()
        {
            HeaderLabel.BackColor = Color.White;
        }

        public void SetWarn()
        {
            HeaderLabel.BackColor = Color.Yellow;
        }

        /// <summary>
        /// ShowDialog blocks the caller until the form closes.
        /// </summary>
        public void ShowView()
        {
            this.Adjust();
            ShowDialog();
        }

        public string Title
        {
            get { return HeaderLabel.Text; }
            set { HeaderLabel.Text = value; }
        }

        public string Message
        {
            get { return MessageBoxText.Text; }
            set { MessageBoxText.Text = value; }
        }

        public Exception Exception { get; set; }
    }
}
