/*
 * A Windows Forms user control that shows a division name, the time the reference data was last
 * received and the current time. It has a large button to request that data and Back/Next buttons,
 * and each button click is re-raised as an event with this control as sender. The caller writes
 * the three text properties, and IsOld only recolours the last-received label. The constructor
 * builds the controls, starts hidden, wires the clicks and applies the images, in that order.
 */
namespace ObmeMex.Views.Resolution240x320
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Helpers;
    using ObmeMex.Ui.Logic.Views;

    public class PageSprav : UserControl, IPageSpravView, Ui.Logic.Abstract.IView
    {
        #region Controls
        private System.ComponentModel.IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private Label label1;
        private Label labelDivision;
        private Label label3;
        private Label labelSpravGetTime;
        private Label label5;
        private Label labelCurrentTime;
        private ButtonImg buttonGetSprav;
        #endregion

        #region Events
        public event EventHandler BackEvent;
        public event EventHandler GetEvent;
        public event EventHandler NextEvent;
        #endregion

        #region Public properties
        /// <summary>
        /// Passes the string straight to the label, so any formatting must be done by the caller.
        /// </summary>
        public string CurrentDateTime
        {
            get { return labelCurrentTime.Text; }
            set { labelCurrentTime.Text = value; }
        }

        public string DivisionName
        {
            get { return this.labelDivision.Text; }
            set { this.labelDivision.Text = value; }
        }


        /// <summary>
        /// Backing field for IsOld; the label colour is changed only through the IsOld setter.
        /// </summary>
        bool _isOld;
        public bool IsOld
        {
            get { return this._isOld; }
            // Stores the flag, then recolours the last-received label: red when true, dark green
            // when false. Until the first assignment the label keeps its default colour.
            set
            {
                this._isOld = value;
                if (this._isOld)
                {
                    this.labelSpravGetTime.ForeColor = Color.Red;
                }
                else
                    this.labelSpravGetTime.ForeColor = Color.DarkGreen;
            }
        }

        /// <summary>
        /// Until this property is assigned, the label shows the placeholder text set in
        /// InitializeComponent.
        /// </summary>
        public string LastGetDateTime
        {
            get { return this.labelSpravGetTime.Text; }
            set { this.labelSpravGetTime.Text = value; }
        }
        #endregion

        #region Constructors
        public PageSprav()
        {
            InitializeComponent();
            // The control stays hidden until IView.Show is called.
            Visible = false;

            // Must follow InitializeComponent, because the buttons it subscribes to are created
            // there.
            BindEvents();
            SetImages();
        }


        private void BindEvents()
        {
            this.buttonBack.Click += (s, e) => OnBackEvent();
            this.buttonNext.Click += (s, e) => OnNextEvent();
            this.buttonGetSprav.Click += (s, e) => OnGetEvent();
        }
        #endregion

        #region Public methods

        public void ClearView()
        {
        }

        #endregion

        #region IView implementation
        void Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        void Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }
        #endregion

        #region Public methods

        public void SetFocus()
        {
            // Focus goes to Next, so a confirming key press advances rather than requesting the
            // data again.
            this.buttonNext.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The title size goes to the heading label and the large request button, the regular
            // size to the info labels, and the small size to Back/Next.
            this.label1.SetFont(titleFontSize);
            this.labelDivision.SetFont(regularFontSize);
            this.label3.SetFont(regularFontSize);
            this.labelSpravGetTime.SetFont(regularFontSize);
            this.label5.SetFont(regularFontSize);
            this.labelCurrentTime.SetFont(regularFontSize);
            this.buttonGetSprav.SetFont(titleFontSize);
            this.buttonBack.SetFont(smallFontSize);
            this.buttonNext.SetFont(smallFontSize);
        }


        private void SetImages()
        {
            this.buttonGetSprav.SetBigImages();
            this.buttonBack.SetBigImages();
            this.buttonNext.SetBigImages();
        }

        /// <summary>
        /// Установка размеров контрола
        /// </summary>
        public void SetSize(int width, int height)
        {
            // Only the dimensions change here; the labels anchored left and right stretch with the
            // new width.
            Width = width;
            Height = height;
        }
        #endregion

        #region Private methods

        #region Raise events
        /// <summary>
        /// Copying the delegate to a local guards against a handler being removed between the check
        /// and the call; GetEvent and NextEvent are raised the same way.
        /// </summary>
        private void OnBackEvent()
        {
            var @event = BackEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }

        private void OnGetEvent()
        {
            var @event = GetEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            var @event = NextEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }
        #endregion

        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the child controls in Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 240x300 layout with layout suspended until all controls are added. The tab
        /// order is the request button (1), Next (2) and Back (3); the labels take no focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.labelDivision = new Label();
            this.label3 = new Label();
            this.labelSpravGetTime = new Label();
            this.label5 = new Label();
            this.labelCurrentTime = new Label();
            this.buttonGetSprav = new ButtonImg();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.label1.Location = new Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 26);
            this.label1.Text = "Подразделение:";
            // 
            // labelDivision
            // 
            this.labelDivision.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelDivision.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.labelDivision.Location = new Point(1, 37);
            this.labelDivision.Name = "labelDivision";
            this.labelDivision.Size = new Size(239, 20);
            this.labelDivision.Text = "...";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label3.Location = new Point(3, 70);
            this.label3.Name = "label3";
            this.label3.Size = new Size(234, 20);
            this.label3.Text = "Время получения справочников:";
            // 
            // labelSpravGetTime
            // 
            this.labelSpravGetTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSpravGetTime.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.labelSpravGetTime.Location = new Point(1, 89);
            this.labelSpravGetTime.Name = "labelSpravGetTime";
            this.labelSpravGetTime.Size = new Size(239, 20);
            this.labelSpravGetTime.Text = "СПРАВОЧНИКИ НЕ ПОЛУЧЕНЫ";
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label5.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.label5.Location = new Point(3, 122);
            this.label5.Name = "label5";
            this.label5.Size = new Size(234, 20);
            this.label5.Text = "Текущее время:";
            // 
            // labelCurrentTime
            // 
            this.labelCurrentTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelCurrentTime.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.labelCurrentTime.Location = new Point(1, 141);
            this.labelCurrentTime.Name = "labelCurrentTime";
            this.labelCurrentTime.Size = new Size(239, 20);
            this.labelCurrentTime.Text = "...";
            // 
            // buttonGetSprav
            // 
            this.buttonGetSprav.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonGetSprav.ButtonTextBottom = "СПРАВОЧНИКИ";
            this.buttonGetSprav.ButtonTextTop = "ПОЛУЧИТЬ";
            this.buttonGetSprav.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.buttonGetSprav.Location = new Point(46, 186);
            this.buttonGetSprav.Name = "buttonGetSprav";
            this.buttonGetSprav.Size = new Size(146, 48);
            this.buttonGetSprav.TabIndex = 1;
            this.buttonGetSprav.TextColorClicked = Color.White;
            this.buttonGetSprav.TextColorDefault = Color.Black;
            this.buttonGetSprav.TextColorFocused = Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonBack.Location = new Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(110, 27);
            this.buttonBack.TabIndex = 3;
            this.buttonBack.TextColorClicked = Color.White;
            this.buttonBack.TextColorDefault = Color.Black;
            this.buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonNext.ButtonTextTop = "Далее";
            this.buttonNext.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonNext.Location = new Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = Color.White;
            this.buttonNext.TextColorDefault = Color.Black;
            this.buttonNext.TextColorFocused = Color.Black;
            // 
            // PageSprav
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.buttonGetSprav);
            this.Controls.Add(this.labelCurrentTime);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelSpravGetTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelDivision);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageSprav";
            this.Size = new Size(240, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
