/*
 * Modal input dialog: ShowView displays a header, a message and a text box, and the user either
 * confirms or cancels. Confirming with the OK button or Enter runs the optional InputValidator on
 * the text. A non-empty result is shown in red and keeps the dialog open; otherwise InputResult
 * becomes true and the form closes. Cancel closes the form with InputResult false, and the fonts
 * come from the stored settings when the form is built.
 */
using System;
using System.Windows.Forms;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    public class FormInput : Form, IDialogInputView
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FormInput));

        private System.ComponentModel.IContainer components;
        private Label HeaderLabel;
        private TextBox MessageBoxText;
        private TextBox InputTextBox;
        private TextBox ValidateTextBox;
        private ButtonImg OkButton;
        private ButtonImg BackButton;

        public FormInput()
        {
            // The controls must exist before events, images and fonts are applied to them.
            InitializeComponent();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void BindEvents()
        {
            OkButton.Click += (s, e) => Confirm();
            BackButton.Click += (s, e) =>
            {
                InputResult = false;
                Close();
            };
            InputTextBox.KeyUp += (s, e) =>
            {
                // Pressing Enter confirms the same way as the OK button.
                if (e.KeyCode == Keys.Enter)
                    Confirm();
            };
            // Focus goes to the input on load so that typing can start at once.
            Load += (s, e) => InputTextBox.Focus();
        }

        private void Confirm()
        {
            if (InputValidator != null)
            {
                string error;
                try
                {
                    // A validator returns null or an empty string to accept the text, or otherwise
                    // the message to show.
                    error = InputValidator(Input);
                }
                catch (Exception ex)
                {
                    Log.Error("Ошибка обработки валидатора.", ex);
                    // A validator that throws is logged, and its message is shown as a validation
                    // error, so the dialog stays open.
                    error = "Ошибка обработки валидатора: " + ex.Message;
                }
                if (!string.IsNullOrEmpty(error))
                {
                    ValidateTextBox.Text = error;
                    ValidateTextBox.Visible = true;
                    // The text is selected and focused so that the user can retype it at once.
                    InputTextBox.SelectAll();
                    InputTextBox.Focus();
                    return;
                }
            }
            InputResult = true;
            Close();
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
            InputTextBox = new System.Windows.Forms.TextBox();
            ValidateTextBox = new System.Windows.Forms.TextBox();
            OkButton = new ObmeMex.Helpers.ButtonImg();
            BackButton = new ObmeMex.Helpers.ButtonImg();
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
            this.MessageBoxText.Location = new System.Drawing.Point(10, 45);
            this.MessageBoxText.Multiline = true;
            this.MessageBoxText.Name = "MessageBoxText";
            this.MessageBoxText.ReadOnly = true;
            this.MessageBoxText.Size = new System.Drawing.Size(621, 270);
            this.MessageBoxText.TabIndex = 5;
            this.MessageBoxText.TabStop = false;
            this.MessageBoxText.Text = "...";
            this.InputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InputTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InputTextBox.Location = new System.Drawing.Point(10, 321);
            this.InputTextBox.Name = "InputTextBox";
            this.InputTextBox.Size = new System.Drawing.Size(621, 26);
            this.InputTextBox.TabIndex = 0;
            this.ValidateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateTextBox.BackColor = System.Drawing.Color.White;
            this.ValidateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValidateTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidateTextBox.ForeColor = System.Drawing.Color.Red;
            this.ValidateTextBox.Location = new System.Drawing.Point(10, 353);
            this.ValidateTextBox.Multiline = true;
            this.ValidateTextBox.Name = "ValidateTextBox";
            this.ValidateTextBox.ReadOnly = true;
            this.ValidateTextBox.Size = new System.Drawing.Size(621, 78);
            this.ValidateTextBox.TabIndex = 6;
            this.ValidateTextBox.TabStop = false;
            this.ValidateTextBox.Text = "...";
            this.ValidateTextBox.Visible = false;
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OkButton.ButtonTextTop = "OK";
            this.OkButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.OkButton.Location = new System.Drawing.Point(3, 439);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(109, 38);
            this.OkButton.TabIndex = 1;
            this.OkButton.TextColorClicked = System.Drawing.Color.White;
            this.OkButton.TextColorDefault = System.Drawing.Color.Black;
            this.OkButton.TextColorFocused = System.Drawing.Color.Black;
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BackButton.ButtonTextTop = "Отмена";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(528, 439);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(109, 38);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.InputTextBox);
            this.Controls.Add(this.ValidateTextBox);
            this.Controls.Add(this.MessageBoxText);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.HeaderLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormInput";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            OkButton.SetFont(settings.TitleFontSize);
            BackButton.SetFont(settings.TitleFontSize);
            MessageBoxText.SetFont(settings.RegularFontSize);
            InputTextBox.SetFont(settings.RegularFontSize);
            ValidateTextBox.SetFont(settings.SmallFontSize);
        }

        private void SetImages()
        {
            OkButton.SetBigImages();
            BackButton.SetBigImages();
        }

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

        public bool IsPassword
        {
            // The null character means no masking, and any other character counts as password
            // mode; setting true masks input with '*'.
            get { return InputTextBox.PasswordChar != '\0'; }
            set { InputTextBox.PasswordChar = value ? '*' : '\0'; }
        }

        public string Input
        {
            get { return InputTextBox.Text; }
            set { InputTextBox.Text = value; }
        }

        public Func<string, string> InputValidator { get; set; }

        /// <summary>
        /// Stays false unless Confirm accepts the input.
        /// </summary>
        public bool InputResult { get; private set; }
    }
}
