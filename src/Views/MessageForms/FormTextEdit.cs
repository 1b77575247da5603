/*
 * Shows a full-screen modal dialog where the user types or scans a line of text and then confirms
 * or cancels. ShowView enables the on-screen input panel, starts the scanner when AllowScanner is
 * set and the scanner is not already ready, then blocks in ShowDialog while scans replace the text
 * box content. The Yes and No buttons set InputResult, stop the scanner only if this form started
 * it, and close the form, whose Closing handler disables the input panel again.
 */
namespace ObmeMex.Views.MessageForms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.WindowsCE.Forms;

    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Domain;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Views;
    using ObmeMex.Initialization;
    using ObmeMex.Extensions;
    
    /// <summary>
    /// Represents the form that allows a user to input text.
    /// </summary>
    public class FormTextEdit : Form, IDialogTextEditView
    {
        /// <summary>
        /// Stays false unless Yes is pressed, so the caller reads false after No or any other
        /// close.
        /// </summary>
        private bool _inputResult;

        private bool _scanerActivated; //для исключения повторной деактивации сканера 

        /// <summary>
        /// Read only in ShowView, so it must be set before that call.
        /// </summary>
        private bool _allowScanner;
        
        private IContainer components;
        private Label HeaderLabel;
        private ButtonImg buttonNo;
        private ButtonImg buttonYes;
        private TextBox textBoxText;
        private InputPanel inputPanel;

        /// <summary>
        /// SetFontSize runs after InitializeComponent, so the configured font sizes replace the
        /// designer's fixed Tahoma sizes.
        /// </summary>
        public FormTextEdit()
        {
            InitializeComponent();

            _scanerActivated = false;

            BindEvents();

            SetImages();

            SetFontSize();
        }
        
        #region IDialogTextEditView Members

        public string Title
        {
            get { return HeaderLabel.Text; }
            set { HeaderLabel.Text = value; }
        }

        public string EditText
        {
            get { return textBoxText.Text; }
            set { textBoxText.Text = value; }
        }

        public bool AllowScanner
        {
            get { return _allowScanner; }
            set { _allowScanner = value; }
        }

        public bool InputResult
        {
            get { return _inputResult; }
        }
        #endregion

        #region Event Handlers

        private void OnScanEvent(object source, ScanArgs e)
        {
            // Empty scans leave the current text untouched; a non-empty scan replaces it wholly
            // rather than appending.
            this.InvokeIfRequired(() => { if (!string.IsNullOrEmpty(e.ScanData.Text)) textBoxText.Text = e.ScanData.Text; });
        }
        #endregion

        #region Public Methods

        public void ShowView()
        {
            FormParams.Adjust(this);

            inputPanel.Enabled = true;

            if (AllowScanner)
            {
                this.ActivateScanner();
            }
            ShowDialog();
        }

        #endregion
        
        #region Private Members
        
        private void BindEvents()
        {
            Load += (s, e) => textBoxText.Focus();

            Closing += (s,e) => inputPanel.Enabled = false;

            buttonYes.Click += (s, e) =>
            {
                _inputResult = true;
                if (_scanerActivated)
                {
                    DeactivateScanner();
                }
                Close();
            };

            buttonNo.Click += (s, e) =>
            {
                _inputResult = false;
                if (_scanerActivated)
                {
                    DeactivateScanner();
                }
                Close();
            };
        }

        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<Ui.Logic.Abstract.IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            buttonNo.SetFont(settings.TitleFontSize);
            buttonYes.SetFont(settings.TitleFontSize);
            textBoxText.SetFont(settings.RegularFontSize);
        }
        
        private void SetImages()
        {
            this.buttonYes.SetBigImages();
            this.buttonNo.SetBigImages();
        }
        
        /// <summary>
        /// If the scanner is already ready, nothing is activated and no handler is added, so scans
        /// do not reach this form and the flag stays false, leaving the scanner running for whoever
        /// started it.
        /// </summary>
        private void ActivateScanner()
        {
            if (!ScannerHelper.IsReady)
            {
                ScannerHelper.Activate(DialogPresenter);
                ScannerHelper.AddHandler(OnScanEvent);
                _scanerActivated = true;
            }
        }
        
        private void DeactivateScanner()
        {
            ScannerHelper.Deactivate(DialogPresenter);
            ScannerHelper.RemoveHandler(OnScanEvent);
            _scanerActivated = false;
        }
                
        /// <summary>
        /// The input panel was created with components as its container, so disposing components
        /// releases the panel too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
         
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.buttonNo = new Helpers.ButtonImg();
            this.buttonYes = new Helpers.ButtonImg();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.SuspendLayout();
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderLabel.BackColor = System.Drawing.Color.White;
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.HeaderLabel.Location = new System.Drawing.Point(10, 7);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(621, 67);
            this.HeaderLabel.Text = "...";
            // 
            // buttonNo
            // 
            this.buttonNo.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonNo.ButtonTextTop = "Отмена";
            this.buttonNo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonNo.Location = new System.Drawing.Point(528, 109);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(109, 38);
            this.buttonNo.TabIndex = 7;
            this.buttonNo.TextColorClicked = System.Drawing.Color.White;
            this.buttonNo.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNo.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonYes
            // 
            this.buttonYes.ButtonTextTop = "Подтвердить";
            this.buttonYes.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonYes.Location = new System.Drawing.Point(3, 109);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(109, 38);
            this.buttonYes.TabIndex = 6;
            this.buttonYes.TextColorClicked = System.Drawing.Color.White;
            this.buttonYes.TextColorDefault = System.Drawing.Color.Black;
            this.buttonYes.TextColorFocused = System.Drawing.Color.Black;
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBoxText.Location = new System.Drawing.Point(10, 77);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(621, 26);
            this.textBoxText.TabIndex = 8;
            // 
            // inputPanel
            // 
            this.inputPanel.Enabled = true;
            // 
            // FormTextEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.HeaderLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormTextEdit";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
        #endregion
        
        #region Helpers

        /// <summary>
        /// Resolved anew from the container on each access, for both scanner activation and
        /// deactivation.
        /// </summary>
        private IDialogPresenter DialogPresenter
        {
            get
            {
                return ContainerKernel.GetContainer<IRunMobileContainer>().ResolveDialogPresenter(null);
            }
        }
        #endregion
    }
}
