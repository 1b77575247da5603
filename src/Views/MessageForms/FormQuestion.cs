/*
 * Modal yes/no dialog: ShowView shows a header and a message, and either button closes the form.
 * InputResult is set to true for Yes and false for No. DefaultYes chooses which button has focus
 * when the form loads, so it must be set before ShowView.
 */
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    public class FormQuestion : Form, IDialogQuestionView
    {
        private System.ComponentModel.IContainer components;
        private Label HeaderLabel;
        private TextBox MessageBoxText;
        private ButtonImg YesButton;
        private ButtonImg NoButton;

        public FormQuestion()
        {
            // The controls are created before events, images and fonts use them.
            InitializeComponent();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void BindEvents()
        {
            YesButton.Click += (s, e) =>
            {
                InputResult = true;
                Close();
            };
            NoButton.Click += (s, e) =>
            {
                InputResult = false;
                Close();
            };
            // Read at Load and not in the constructor, so a DefaultYes set after construction
            // still takes effect; false focuses No.
            Load += (s, e) => ActiveControl = DefaultYes ? YesButton : NoButton;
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
            YesButton = new ObmeMex.Helpers.ButtonImg();
            NoButton = new ObmeMex.Helpers.ButtonImg();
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
            this.MessageBoxText.Size = new System.Drawing.Size(621, 370);
            this.MessageBoxText.TabIndex = 5;
            this.MessageBoxText.TabStop = false;
            this.MessageBoxText.Text = "...";
            this.YesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.YesButton.ButtonTextTop = "ДА";
            this.YesButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.YesButton.Location = new System.Drawing.Point(3, 439);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new System.Drawing.Size(109, 38);
            this.YesButton.TabIndex = 1;
            this.YesButton.TextColorClicked = System.Drawing.Color.White;
            this.YesButton.TextColorDefault = System.Drawing.Color.Black;
            this.YesButton.TextColorFocused = System.Drawing.Color.Black;
            this.NoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NoButton.ButtonTextTop = "НЕТ";
            this.NoButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.NoButton.Location = new System.Drawing.Point(528, 439);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(109, 38);
            this.NoButton.TabIndex = 2;
            this.NoButton.TextColorClicked = System.Drawing.Color.White;
            this.NoButton.TextColorDefault = System.Drawing.Color.Black;
            this.NoButton.TextColorFocused = System.Drawing.Color.Black;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.MessageBoxText);
            this.Controls.Add(this.YesButton);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.HeaderLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormQuestion";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private void SetFontSize()
        {
            // The fonts are taken from the settings at the moment the form is built.
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            YesButton.SetFont(settings.TitleFontSize);
            NoButton.SetFont(settings.TitleFontSize);
            MessageBoxText.SetFont(settings.RegularFontSize);
        }

        private void SetImages()
        {
            YesButton.SetBigImages();
            NoButton.SetBigImages();
        }

        public void ShowView()
        {
            // Adjust is applied before the modal ShowDialog, which blocks until a button closes
            // the form.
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

        public bool DefaultYes { get; set; }

        /// <summary>
        /// False until Yes is pressed.
        /// </summary>
        public bool InputResult { get; private set; }
    }
}
