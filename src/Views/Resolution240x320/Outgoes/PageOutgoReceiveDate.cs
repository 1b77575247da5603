/*
 * A date-selection page that starts hidden and turns its three buttons (choose from list, receive
 * all, back) into events for whatever view logic subscribes through the view interface. The
 * constructor builds the controls, hides the page, wires each button's Click to an event raiser,
 * and then sets the button images. The chosen date is never stored separately: Date reads and
 * writes the picker directly, so a subscriber reads it while handling an event. The explicit IView
 * members pass Show, Hide and Invoke on to the Control methods of the same name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    public sealed class PageOutgoReceiveDate : UserControl, ObmeMex.Ui.Logic.Views.Outgoes.IPageOutgoReceiveDateView
    {
        private IContainer components;
        private ButtonImg buttonChooseFromList;
        private ButtonImg buttonReceiveAll;
        private ButtonImg buttonBack;
        private Label label1;
        private DateTimePicker dateTimePickerDate;

        /// <summary>
        /// Writes go straight to the picker, so a date outside its MinDate to MaxDate range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime Date
        {
            get { return dateTimePickerDate.Value; }
            set { dateTimePickerDate.Value = value; }
        }


        public PageOutgoReceiveDate()
        {
            InitializeComponent();
            Visible = false;
            // Must follow InitializeComponent, because the buttons are null until that method
            // creates them.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonReceiveAll.Click += (s, e) => OnReceiveAllEvent();
            buttonChooseFromList.Click += (s, e) => OnChooseFromListEvent();
            buttonBack.Click += (s, e) => OnBackClick();
        }

        /// <summary>
        /// Nothing is reset here, so the picker keeps its last date between showings.
        /// </summary>
        public void ClearView() { }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonReceiveAll = new ObmeMex.Helpers.ButtonImg();
            this.buttonChooseFromList = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(37, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 20);
            this.label1.Text = "Выберите дату:";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.buttonReceiveAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.buttonChooseFromList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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

        public event EventHandler BackEvent;
        private void OnBackClick()
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a subscriber detaches in between.
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ChooseFromListEvent;
        private void OnChooseFromListEvent()
        {
            var handler = ChooseFromListEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ReceiveAllEvent;
        private void OnReceiveAllEvent()
        {
            var handler = ReceiveAllEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }


        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns this control
        /// and returns its result, so code on other threads can reach the page through it.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            // Фокус получает DateTimePicker
            dateTimePickerDate.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            buttonChooseFromList.SetFont(titleFontSize);
            buttonBack.SetFont(titleFontSize);
            buttonReceiveAll.SetFont(titleFontSize);

            label1.SetFont(regularFontSize);
            dateTimePickerDate.SetFont(regularFontSize);
        }

        private void SetImages()
        {
            buttonReceiveAll.SetBigImages();
            buttonChooseFromList.SetBigImages();
            buttonBack.SetBigImages();
        }

        public void SetSize(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }
    }
}
