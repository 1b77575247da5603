/*
 * A WinForms page with a date picker and three image buttons: "choose from list", "receive all"
 * and "back". The Date property reads and writes the picker directly. Each button click is turned
 * into one of the public events, always sent with this control as sender and empty arguments. The
 * explicit IView members pass Show, Hide and Invoke on to the base Control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Views.Resolution480x640.Outgoes
{

    public sealed class PageOutgoReceiveDate : UserControl, IPageOutgoReceiveDateView
    {
        private IContainer components;
        private ButtonImg buttonChooseFromList;
        private ButtonImg buttonReceiveAll;
        private ButtonImg buttonBack;
        private Label label1;

        private DateTimePicker dateTimePickerDate;

        /// <summary>
        /// The custom format shows only day, month and year, but the getter returns the picker's
        /// full DateTime value.
        /// </summary>
        public DateTime Date
        {
            get { return this.dateTimePickerDate.Value; }
            set { this.dateTimePickerDate.Value = value; }
        }

        public PageOutgoReceiveDate()
        {
            this.InitializeComponent();
            // The page starts hidden and appears only when Show or IView.Show is called.
            this.Visible = false;

            this.BindEvents();
            this.SetImages();
        }

        #region Private Methods

        private void BindEvents()
        {
            // The lambdas ignore the sender and arguments, so any subscriber sees this page as the
            // sender instead of the button.
            this.buttonReceiveAll.Click += (s, e) => this.OnReceiveAllEvent();
            this.buttonChooseFromList.Click += (s, e) => this.OnChooseFromListEvent();
            this.buttonBack.Click += (s, e) => this.OnBackClick();
        }

        #endregion

        #region IView Implementation

        public void ClearView()
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.buttonBack = new global::ObmeMex.Helpers.ButtonImg();
            this.buttonReceiveAll = new global::ObmeMex.Helpers.ButtonImg();
            this.buttonChooseFromList = new global::ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(37, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 20);
            this.label1.Text = "Выберите дату:";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDate.CustomFormat = "dd.MM.yyyy";
            this.dateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(37, 38);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(165, 27);
            this.dateTimePickerDate.TabIndex = 1;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(37, 234);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(165, 47);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonReceiveAll
            // 
            this.buttonReceiveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReceiveAll.ButtonTextTop = "Получить все";
            this.buttonReceiveAll.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonReceiveAll.Location = new System.Drawing.Point(37, 166);
            this.buttonReceiveAll.Name = "buttonReceiveAll";
            this.buttonReceiveAll.Size = new System.Drawing.Size(165, 47);
            this.buttonReceiveAll.TabIndex = 3;
            this.buttonReceiveAll.TextColorClicked = System.Drawing.Color.White;
            this.buttonReceiveAll.TextColorDefault = System.Drawing.Color.Black;
            this.buttonReceiveAll.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonChooseFromList
            // 
            this.buttonChooseFromList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChooseFromList.ButtonTextBottom = "списка";
            this.buttonChooseFromList.ButtonTextTop = "Выбрать из";
            this.buttonChooseFromList.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonChooseFromList.Location = new System.Drawing.Point(37, 98);
            this.buttonChooseFromList.Name = "buttonChooseFromList";
            this.buttonChooseFromList.Size = new System.Drawing.Size(165, 47);
            this.buttonChooseFromList.TabIndex = 2;
            this.buttonChooseFromList.TextColorClicked = System.Drawing.Color.White;
            this.buttonChooseFromList.TextColorDefault = System.Drawing.Color.Black;
            this.buttonChooseFromList.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageIncomeReceiveDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonReceiveAll);
            this.Controls.Add(this.buttonChooseFromList);
            this.Name = "PageIncomeReceiveDate";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        #endregion

        public event EventHandler ChooseFromListEvent;

        private void OnChooseFromListEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot lead to calling null.
            EventHandler handler = this.ChooseFromListEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        public event EventHandler ReceiveAllEvent;

        private void OnReceiveAllEvent()
        {
            EventHandler handler = this.ReceiveAllEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler BackEvent;

        private void OnBackClick()
        {
            EventHandler handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Putting focus on the picker sends keyboard input to the date first.
        /// </summary>
        public void SetFocus()
        {
            this.dateTimePickerDate.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // All three buttons take the title size, while the label and picker below take the
            // regular size.
            this.buttonChooseFromList.SetFont(titleFontSize);
            this.buttonBack.SetFont(titleFontSize);
            this.buttonReceiveAll.SetFont(titleFontSize);

            this.label1.SetFont(regularFontSize);
            this.dateTimePickerDate.SetFont(regularFontSize);
        }

        private void SetImages()
        {
            this.buttonReceiveAll.SetBigImages();
            this.buttonChooseFromList.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        /// <summary>
        /// These explicit implementations are reachable only through the IView interface and do
        /// nothing beyond the base Control behaviour.
        /// </summary>
        void IView.Show()
        {
            base.Show();
        }

        void IView.Hide()
        {
            base.Hide();
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        object IView.Invoke(Delegate @delegate)
        {
            // Control.Invoke runs the delegate on the thread that owns this control and waits for
            // it to return, so other threads can update the page through it.
            return base.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return base.Invoke(@delegate, objArray);
        }
    }
}
