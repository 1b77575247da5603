/*
 * Start screen for a 240-pixel-wide display: version and build labels above four image buttons,
 * where each button click is raised as one of four public events. The constructor builds the
 * controls, hides the page, wires the clicks, then loads the button images. That order matters
 * because the later steps use the buttons InitializeComponent creates. The update button starts
 * hidden and appears only after SetUpdateVisible.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.Resolution240x320
{
    /// <summary>
    /// The start screen: the program's version and build, Start (1), Settings (2), Exit (3), and the update button
    /// when a newer version has been received.
    /// </summary>
    public class PageStart : UserControl, IPageStartView, IView
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        protected Label labelVersion;
        protected Label labelBuild;
        protected ButtonImg buttonStart;
        protected ButtonImg buttonSettings;
        protected ButtonImg buttonExit;
        protected ButtonImg buttonUpdate;

        #endregion Fields

        #region Constructors

        public PageStart()
        {
            InitializeComponent();
            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();
        }

        #endregion Constructors

        #region Methods

        private void BindEvents()
        {
            // Each lambda reads the event field when the click happens, not when it is wired, so
            // handlers subscribed after construction are still called.
            buttonStart.Click += (s, e) => Raise(StartEvent);
            buttonSettings.Click += (s, e) => Raise(SettingsEvent);
            buttonExit.Click += (s, e) => Raise(ExitEvent);
            buttonUpdate.Click += (s, e) => Raise(UpdateEvent);
        }

        private void Raise(EventHandler handler)
        {
            // The event arrives as a parameter, so the null check and the call use the same
            // delegate; with no subscribers a click does nothing.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public void ClearView()
        {
        }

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
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelBuild = new System.Windows.Forms.Label();
            this.buttonStart = new ObmeMex.Helpers.ButtonImg();
            this.buttonSettings = new ObmeMex.Helpers.ButtonImg();
            this.buttonExit = new ObmeMex.Helpers.ButtonImg();
            this.buttonUpdate = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            //
            // labelVersion
            //
            this.labelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelVersion.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelVersion.Location = new System.Drawing.Point(3, 6);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(234, 20);
            this.labelVersion.Text = "...";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // labelBuild
            //
            this.labelBuild.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBuild.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelBuild.Location = new System.Drawing.Point(3, 28);
            this.labelBuild.Name = "labelBuild";
            this.labelBuild.Size = new System.Drawing.Size(234, 18);
            this.labelBuild.Text = "...";
            this.labelBuild.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // buttonStart
            //
            this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStart.ButtonTextTop = "1. Начать работу";
            this.buttonStart.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonStart.Location = new System.Drawing.Point(18, 58);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(205, 43);
            this.buttonStart.TabIndex = 1;
            this.buttonStart.TextColorClicked = System.Drawing.Color.White;
            this.buttonStart.TextColorDefault = System.Drawing.Color.Black;
            this.buttonStart.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonSettings
            //
            this.buttonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSettings.ButtonTextTop = "2. Настройки";
            this.buttonSettings.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonSettings.Location = new System.Drawing.Point(18, 107);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(205, 43);
            this.buttonSettings.TabIndex = 2;
            this.buttonSettings.TextColorClicked = System.Drawing.Color.White;
            this.buttonSettings.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSettings.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonExit
            //
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.ButtonTextTop = "3. Выход";
            this.buttonExit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonExit.Location = new System.Drawing.Point(18, 156);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(205, 43);
            this.buttonExit.TabIndex = 3;
            this.buttonExit.TextColorClicked = System.Drawing.Color.White;
            this.buttonExit.TextColorDefault = System.Drawing.Color.Black;
            this.buttonExit.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonUpdate
            //
            this.buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdate.ButtonTextTop = "Обновить ПО";
            this.buttonUpdate.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonUpdate.Location = new System.Drawing.Point(18, 247);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(205, 43);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.TextColorClicked = System.Drawing.Color.White;
            this.buttonUpdate.TextColorDefault = System.Drawing.Color.Red;
            this.buttonUpdate.TextColorFocused = System.Drawing.Color.Red;
            this.buttonUpdate.Visible = false;
            //
            // PageStart
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelBuild);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonUpdate);
            this.Name = "PageStart";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        public void SetVersion(string version)
        {
            labelVersion.Text = version;
        }

        public void SetBuild(string build)
        {
            labelBuild.Text = build;
        }

        public void SetUpdateVisible()
        {
            buttonUpdate.Visible = true;
        }

        public void SetUpdateInvisible()
        {
            buttonUpdate.Visible = false;
        }

        void IView.Show()
        {
            base.Show();
        }

        void IView.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Start is the first button in tab order (TabIndex 1), so focus lands on the first menu
        /// choice.
        /// </summary>
        public void SetFocus()
        {
            buttonStart.Focus();
        }

        /// <summary>
        /// The regular size goes to the version label, the small size to the build label, and the
        /// title size to all four buttons.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(labelVersion, regularFontSize);
            ControlHelper.SetFont(labelBuild, smallFontSize);
            ControlHelper.SetFont(buttonStart, titleFontSize);
            ControlHelper.SetFont(buttonSettings, titleFontSize);
            ControlHelper.SetFont(buttonExit, titleFontSize);
            ControlHelper.SetFont(buttonUpdate, titleFontSize);
        }

        private void SetImages()
        {
            buttonStart.SetBigImages();
            buttonSettings.SetBigImages();
            buttonExit.SetBigImages();
            buttonUpdate.SetBigImages();
        }

        /// <summary>
        /// Because the children anchor Left and Right, they stretch or shrink with the new width.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Runs the delegate on the thread that owns this control and blocks until it returns.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }

        public event EventHandler StartEvent;

        public event EventHandler SettingsEvent;

        public event EventHandler ExitEvent;

        public event EventHandler UpdateEvent;

        #endregion Methods
    }
}
