/*
 * Lets the user create an income document by entering a date, a contractor and a number. Its
 * buttons do no work of their own and only raise events for a presenter: back, create and choose
 * contractor. The number field is edited through TextEditEvent, which carries a callback for the
 * result. The contractor box is read-only and is filled only through SetContractor. The control
 * starts hidden, and a presenter sizes, shows and restyles it through the view interface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    public class PageIncomeCreate : UserControl, IPageIncomeCreateView
    {
        #region Fields
        #endregion

        #region Constructors

        public PageIncomeCreate()
        {
            InitializeComponent();

            // Starts hidden and becomes visible only through IView.Show.
            Visible = false;

            // Must run after InitializeComponent, because the buttons it subscribes to are created
            // there.
            BindEvents();
            SetImages();
        }

        #endregion

        #region Public Properties

        public DateTime DateTime
        {
            // The picker displays only dd.MM.yyyy, but this value is a full DateTime.
            get { return dateTimePickerDate.Value; }
            set { dateTimePickerDate.Value = value; }
        }

        public string Number
        {
            get { return NumberTextBox.Text; }
            set { NumberTextBox.Text = value; }
        }

        #endregion
        #region Methods

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonCreate.Click += (s, e) => OnCreateEvent();
            buttonSelectContractor.Click += (s, e) => OnChooseContractorEvent();

            // The method group resolves to the three-argument OnTextEditEvent overload, which
            // wraps its arguments into TextEditEventArgs.
            ControlHelper.AttachEditTextEvents(NumberButton, NumberTextBox, NumberLabel, OnTextEditEvent);
        }

        /// <summary>
        /// Resets the contractor and the number but leaves the date picker unchanged.
        /// </summary>
        public void ClearView()
        {
            textBoxContractor.Text = string.Empty;
            NumberTextBox.Text = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and the guard skips
            // disposing it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.NumberLabel = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxContractor = new System.Windows.Forms.TextBox();
            this.NumberTextBox = new System.Windows.Forms.TextBox();
            this.buttonSelectContractor = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonCreate = new ObmeMex.Helpers.ButtonImg();
            this.NumberButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 20);
            this.label1.Text = "Дата ввода:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(12, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 20);
            this.label2.Text = "Поставщик:";
            // 
            // NumberLabel
            // 
            this.NumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberLabel.Location = new System.Drawing.Point(12, 141);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(200, 20);
            this.NumberLabel.Text = "Номер накладной:";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDate.CustomFormat = "dd.MM.yyyy";
            this.dateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(12, 39);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(215, 27);
            this.dateTimePickerDate.TabIndex = 14;
            // 
            // textBoxContractor
            // 
            this.textBoxContractor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContractor.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBoxContractor.Location = new System.Drawing.Point(12, 101);
            this.textBoxContractor.Name = "textBoxContractor";
            this.textBoxContractor.ReadOnly = true;
            this.textBoxContractor.Size = new System.Drawing.Size(182, 26);
            this.textBoxContractor.TabIndex = 15;
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NumberTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTextBox.Location = new System.Drawing.Point(13, 164);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(181, 26);
            this.NumberTextBox.TabIndex = 16;
            // 
            // buttonSelectContractor
            // 
            this.buttonSelectContractor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonSelectContractor.ButtonTextTop = "...";
            this.buttonSelectContractor.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSelectContractor.Location = new System.Drawing.Point(201, 101);
            this.buttonSelectContractor.Name = "buttonSelectContractor";
            this.buttonSelectContractor.Size = new System.Drawing.Size(26, 26);
            this.buttonSelectContractor.TabIndex = 17;
            this.buttonSelectContractor.TextColorClicked = System.Drawing.Color.White;
            this.buttonSelectContractor.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSelectContractor.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonCreate
            // 
            this.buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreate.ButtonTextTop = "Создать";
            this.buttonCreate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonCreate.Location = new System.Drawing.Point(127, 270);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(110, 27);
            this.buttonCreate.TabIndex = 9;
            this.buttonCreate.TextColorClicked = System.Drawing.Color.White;
            this.buttonCreate.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCreate.TextColorFocused = System.Drawing.Color.Black;
            // 
            // NumberButton
            // 
            this.NumberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.NumberButton.ButtonTextTop = "...";
            this.NumberButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NumberButton.Location = new System.Drawing.Point(201, 164);
            this.NumberButton.Name = "NumberButton";
            this.NumberButton.Size = new System.Drawing.Size(26, 26);
            this.NumberButton.TabIndex = 21;
            this.NumberButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // PageIncomeCreate
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxContractor);
            this.Controls.Add(this.buttonSelectContractor);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.NumberTextBox);
            this.Controls.Add(this.NumberButton);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonCreate);
            this.Name = "PageIncomeCreate";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private ButtonImg buttonBack;
        private ButtonImg buttonCreate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label NumberLabel;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.TextBox textBoxContractor;
        private System.Windows.Forms.TextBox NumberTextBox;
        private ButtonImg buttonSelectContractor;
        private ButtonImg NumberButton;

        #endregion
        #endregion
        #region Events

        public event EventHandler BackEvent;
        private void OnBackEvent()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a NullReferenceException; the same pattern is used in each On
            // method below.
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ChooseContractorEvent;
        private void OnChooseContractorEvent()
        {
            var handler = ChooseContractorEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler CreateEvent;
        private void OnCreateEvent()
        {
            var handler = CreateEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler<TextEditEventArgs> TextEditEvent;
        /// <summary>
        /// Passes the title, the current text and the result callback to subscribers without
        /// changes.
        /// </summary>
        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }
        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = TextEditEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
        #region Implementation of IView

        /// <summary>
        /// Explicit IView members forward to the Control methods of the same name.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        #endregion
        #region Implementation of IPageIncomeCreateView

        public void SetContractor(Contractor contractor)
        {
            // A null contractor clears the box instead of throwing.
            if (contractor == null)
            {
                textBoxContractor.Text = string.Empty;
            }
            else
                textBoxContractor.Text = contractor.Name;

        }

        public void SetFocus()
        {
            // Focus goes to the Create button, not to an input field.
            buttonCreate.Focus();
        }

        /// <summary>
        /// The labels, the date picker and the text boxes get the regular size; all four buttons
        /// get the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(label1, regularFontSize);
            ControlHelper.SetFont(dateTimePickerDate, regularFontSize);
            ControlHelper.SetFont(label2, regularFontSize);
            ControlHelper.SetFont(textBoxContractor, regularFontSize);
            ControlHelper.SetFont(NumberLabel, regularFontSize);
            ControlHelper.SetFont(NumberTextBox, regularFontSize);

            ControlHelper.SetFont(buttonSelectContractor, smallFontSize);
            ControlHelper.SetFont(NumberButton, smallFontSize);

            ControlHelper.SetFont(buttonBack, smallFontSize);
            ControlHelper.SetFont(buttonCreate, smallFontSize);
        }

        private void SetImages()
        {
            
            buttonSelectContractor.SetBigImages();
            NumberButton.SetBigImages();

            buttonCreate.SetBigImages();
            buttonBack.SetBigImages();
        }

        /// <summary>
        /// Overrides the designer's 240x300 size with whatever size the caller passes in.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion
        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns this
        /// control's handle and returns its result.
        /// </summary>
        object IView.Invoke(Delegate method) => base.Invoke(method);
        
        object IView.Invoke(Delegate method, object[] args) => base.Invoke(method, args);

        
    }
}
