/*
 * Modal progress dialog that follows an IExternalDataSource while it works. The source's Message
 * and Progress events update the text and progress bar, each update marshalled to the UI thread.
 * The Cancel button asks the source to cancel. Cancel stays disabled and the progress bar hidden
 * until a source is attached and reports a usable range. ShowView blocks until the form closes,
 * then detaches the handlers. CloseView can be called from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Helpers;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    public class FormReceive : Form, IDialogReceiveView
    {
        /// <summary>
        /// Null until SetExternalDataSource is called. Every use checks for null.
        /// </summary>
        private IExternalDataSource _externalDataSource;
        private System.ComponentModel.IContainer components;
        private ButtonImg CancelButton;
        private Label HeaderLabel;
        private TextBox InfoTextBox;
        private ProgressBar MainProgressBar;

        public string Message
        {
            get { return InfoTextBox.Text; }
            set { InfoTextBox.Text = value; }
        }

        public string Title
        {
            get { return HeaderLabel.Text; }
            set { HeaderLabel.Text = value; }
        }

        public FormReceive()
        {
            InitializeComponent();
            CancelButton.Enabled = false;
            MainProgressBar.Visible = false;
            BindEvents();
            SetFontSize();
        }

        private void BindEvents()
        {
            // Cancellation is only requested of the source. The form stays open until CloseView or
            // the dialog closes. The button is disabled so Cancel is sent at most once per
            // attached source.
            CancelButton.Click += (s, e) =>
            {
                if (_externalDataSource != null)
                    _externalDataSource.Cancel();
                CancelButton.InvokeIfRequired(() => CancelButton.Enabled = false);
            };
        }

        /// <summary>
        /// Lets a worker thread close the dialog, because the close is run on the form's thread.
        /// </summary>
        public void CloseView()
        {
            this.InvokeIfRequired(Close);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CancelButton = new ObmeMex.Helpers.ButtonImg();
            HeaderLabel = new System.Windows.Forms.Label();
            InfoTextBox = new System.Windows.Forms.TextBox();
            MainProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.ButtonTextTop = "Отмена";
            this.CancelButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.CancelButton.Location = new System.Drawing.Point(66, 439);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(509, 38);
            this.CancelButton.TabIndex = 5;
            this.CancelButton.TextColorClicked = System.Drawing.Color.White;
            this.CancelButton.TextColorDefault = System.Drawing.Color.Black;
            this.CancelButton.TextColorFocused = System.Drawing.Color.Black;
            this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.HeaderLabel.Location = new System.Drawing.Point(9, 9);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(621, 77);
            this.HeaderLabel.Text = "...";
            this.InfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.InfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InfoTextBox.Location = new System.Drawing.Point(9, 89);
            this.InfoTextBox.Multiline = true;
            this.InfoTextBox.Name = "InfoTextBox";
            this.InfoTextBox.ReadOnly = true;
            this.InfoTextBox.Size = new System.Drawing.Size(621, 286);
            this.InfoTextBox.TabIndex = 8;
            this.InfoTextBox.Text = "...";
            this.MainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MainProgressBar.Location = new System.Drawing.Point(9, 397);
            this.MainProgressBar.Name = "MainProgressBar";
            this.MainProgressBar.Size = new System.Drawing.Size(621, 20);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.MainProgressBar);
            this.Controls.Add(this.InfoTextBox);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormReceive";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private void OnMessage(object sender, MessageEventArgs e)
        {
            InfoTextBox.InvokeIfRequired(() => { InfoTextBox.Text = e.Message; });
        }

        /// <summary>
        /// The bar appears only once the source reports a non-empty range with a non-zero maximum,
        /// and after that it stays visible. For example, Min 0, Max 0 keeps it hidden, while Min 0,
        /// Max 100, Value 40 shows it at 40. Values are cast to int, and Value must lie within the
        /// new range.
        /// </summary>
        private void OnProgress(object sender, ProgressEventArgs e)
        {
            MainProgressBar.InvokeIfRequired(() =>
            {
                if (!MainProgressBar.Visible)
                    MainProgressBar.Visible = e.Min != e.Max && e.Max != 0;
                MainProgressBar.Minimum = (int)e.Min;
                MainProgressBar.Maximum = (int)e.Max;
                MainProgressBar.Value = (int)e.Value;
            });
        }

        /// <summary>
        /// Handlers on any previously attached source are removed first, so an old source can no
        /// longer update this form and no handler is added twice. Attaching a source enables
        /// Cancel.
        /// </summary>
        public void SetExternalDataSource(IExternalDataSource externalDataSource)
        {
            if (externalDataSource == null)
                throw new ArgumentNullException("externalDataSource");

            if (_externalDataSource != null)
            {
                _externalDataSource.Message -= OnMessage;
                _externalDataSource.Progress -= OnProgress;
            }

            _externalDataSource = externalDataSource;
            _externalDataSource.Message += OnMessage;
            _externalDataSource.Progress += OnProgress;
            CancelButton.Enabled = true;
        }

        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            CancelButton.SetFont(settings.TitleFontSize);
            InfoTextBox.SetFont(settings.RegularFontSize);
        }

        /// <summary>
        /// After the dialog closes, the handlers are removed so later events from the source no
        /// longer reach this closed form.
        /// </summary>
        public void ShowView()
        {
            this.Adjust();
            ShowDialog();
            if (_externalDataSource != null)
            {
                _externalDataSource.Message -= OnMessage;
                _externalDataSource.Progress -= OnProgress;
            }
        }
    }
}
