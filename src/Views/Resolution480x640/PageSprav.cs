/*
 * Screen for the reference-data page. Three labels show the division, the last fetch time and the
 * current time. Three image buttons raise back, get and next events that a presenter subscribes
 * to. Setting IsOld recolours the fetch-time label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.Resolution480x640
{
    public class PageSprav : UserControl, IPageSpravView
    {
        /// <summary>
        /// Backs IsOld; the label colour changes only through its setter.
        /// </summary>
        private bool _isOld;

        private System.ComponentModel.IContainer components = null;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private Label label1;
        private Label labelDivision;
        private Label label3;
        private Label labelSpravGetTime;
        private Label label5;
        private Label labelCurrentTime;
        private ButtonImg buttonGetSprav;

        public string CurrentDateTime
        {
            get { return labelCurrentTime.Text; }
            set { labelCurrentTime.Text = value; }
        }

        public string DivisionName
        {
            get { return labelDivision.Text; }
            set { labelDivision.Text = value; }
        }

        public bool IsOld
        {
            get { return _isOld; }
            set
            {
                _isOld = value;

                // Stale data shows in red, fresh data in dark green.
                labelSpravGetTime.ForeColor = _isOld ? Color.Red : Color.DarkGreen;
            }
        }

        public string LastGetDateTime
        {
            get { return labelSpravGetTime.Text; }
            set { labelSpravGetTime.Text = value; }
        }

        public event EventHandler BackEvent;
        public event EventHandler GetEvent;
        public event EventHandler NextEvent;

        public PageSprav()
        {
            InitializeComponent();

            // Starts hidden until IView.Show is called.
            Visible = false;

            // Both need the controls that InitializeComponent creates, so they must follow it.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonGetSprav.Click += (s, e) => OnGetEvent();
            buttonNext.Click += (s, e) => OnNextEvent();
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
            label1 = new Label();
            labelDivision = new Label();
            label3 = new Label();
            labelSpravGetTime = new Label();
            label5 = new Label();
            labelCurrentTime = new Label();
            buttonGetSprav = new ButtonImg();
            buttonBack = new ButtonImg();
            buttonNext = new ButtonImg();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(474, 26);
            label1.Text = "Подразделение:";
            // 
            // labelDivision
            // 
            labelDivision.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDivision.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            labelDivision.Location = new Point(1, 37);
            labelDivision.Name = "labelDivision";
            labelDivision.Size = new Size(479, 20);
            labelDivision.Text = "...";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label3.Font = new Font("Tahoma", 13F, FontStyle.Regular);
            label3.Location = new Point(3, 70);
            label3.Name = "label3";
            label3.Size = new Size(474, 20);
            label3.Text = "Время получения справочников:";
            // 
            // labelSpravGetTime
            // 
            labelSpravGetTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelSpravGetTime.Font = new Font("Tahoma", 15F, FontStyle.Regular);
            labelSpravGetTime.Location = new Point(1, 93);
            labelSpravGetTime.Name = "labelSpravGetTime";
            labelSpravGetTime.Size = new Size(479, 20);
            labelSpravGetTime.Text = "СПРАВОЧНИКИ НЕ ПОЛУЧЕНЫ";
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label5.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label5.Location = new Point(3, 125);
            label5.Name = "label5";
            label5.Size = new Size(474, 20);
            label5.Text = "Текущее время:";
            // 
            // labelCurrentTime
            // 
            labelCurrentTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelCurrentTime.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            labelCurrentTime.Location = new Point(-2, 155);
            labelCurrentTime.Name = "labelCurrentTime";
            labelCurrentTime.Size = new Size(479, 20);
            labelCurrentTime.Text = "...";
            // 
            // buttonGetSprav
            // 
            buttonGetSprav.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            buttonGetSprav.ButtonTextBottom = "СПРАВОЧНИКИ";
            buttonGetSprav.ButtonTextTop = "ПОЛУЧИТЬ";
            buttonGetSprav.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            buttonGetSprav.Location = new Point(35, 337);
            buttonGetSprav.Name = "buttonGetSprav";
            buttonGetSprav.Size = new Size(410, 110);
            buttonGetSprav.TabIndex = 1;
            buttonGetSprav.TextColorClicked = Color.White;
            buttonGetSprav.TextColorDefault = Color.Black;
            buttonGetSprav.TextColorFocused = Color.Black;
            // 
            // buttonBack
            // 
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            buttonBack.Location = new Point(10, 487);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(190, 110);
            buttonBack.TabIndex = 3;
            buttonBack.TextColorClicked = Color.White;
            buttonBack.TextColorDefault = Color.Black;
            buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonNext
            // 
            buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonNext.ButtonTextTop = "Далее";
            buttonNext.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            buttonNext.Location = new Point(280, 487);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(190, 110);
            buttonNext.TabIndex = 2;
            buttonNext.TextColorClicked = Color.White;
            buttonNext.TextColorDefault = Color.Black;
            buttonNext.TextColorFocused = Color.Black;
            // 
            // PageSprav
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = SystemColors.Window;
            Controls.Add(buttonGetSprav);
            Controls.Add(labelCurrentTime);
            Controls.Add(label5);
            Controls.Add(labelSpravGetTime);
            Controls.Add(label3);
            Controls.Add(labelDivision);
            Controls.Add(label1);
            Controls.Add(buttonBack);
            Controls.Add(buttonNext);
            Name = "PageSprav";
            Size = new Size(480, 600);
            ResumeLayout(false);
        }

        /// <summary>
        /// Copies the delegate to a local so that a handler removed between the null check and the
        /// call cannot cause a NullReferenceException. With no subscribers, nothing happens.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnGetEvent()
        {
            var handler = GetEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            var handler = NextEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These explicit IView implementations forward to the control's own Show and Hide.
        /// </summary>
        void IView.Show()
        {
            base.Show();
        }

        void IView.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Puts the initial keyboard focus on the next button.
        /// </summary>
        public void SetFocus()
        {
            buttonNext.Focus();
        }

        /// <summary>
        /// The title size goes to the heading label and the get button, the regular size to the
        /// other labels, and the small size to back and next.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(titleFontSize);
            labelDivision.SetFont(regularFontSize);
            label3.SetFont(regularFontSize);
            labelSpravGetTime.SetFont(regularFontSize);
            label5.SetFont(regularFontSize);
            labelCurrentTime.SetFont(regularFontSize);

            buttonGetSprav.SetFont(titleFontSize);

            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
        }

        /// <summary>
        /// All three buttons use the big image set.
        /// </summary>
        private void SetImages()
        {
            buttonGetSprav.SetBigImages();

            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        /// <summary>
        /// Resizes the whole control; anchored children follow their Anchor settings.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
