/*
 * A WinForms page for entering a new income: a date, a read-only contractor name and an invoice
 * number. It holds no business logic. Button clicks become the events CreateEvent, BackEvent,
 * ChooseContractorEvent and TextEditEvent, and a subscriber reacts by reading DateTime and Number
 * or by pushing values back through SetContractor, ClearView and the IView members. The
 * constructor builds the controls first, then wires events and images, and leaves the page hidden
 * until IView.Show is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Helpers;
using System.Runtime.CompilerServices;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Views.Resolution480x640.Incomes
{
    public class PageIncomeCreate : UserControl, IPageIncomeCreateView, IView
    {
        private IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonCreate;
        private Label label1;
        private Label label2;
        private Label NumberLabel;
        private DateTimePicker dateTimePickerDate;
        private TextBox textBoxContractor;
        private TextBox NumberTextBox;
        private ButtonImg buttonSelectContractor;
        private ButtonImg NumberButton;

        /// <summary>
        /// Reads and writes the picker directly, so the value is whatever the picker currently
        /// shows; there is no separate field.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return this.dateTimePickerDate.Value;
            }
            set
            {
                this.dateTimePickerDate.Value = value;
            }
        }

        /// <summary>
        /// Backed by the text box itself, so edits typed by the user or set by the number editor
        /// are seen immediately.
        /// </summary>
        public string Number
        {
            get
            {
                return this.NumberTextBox.Text;
            }
            set
            {
                this.NumberTextBox.Text = value;
            }
        }


        /// <summary>
        /// InitializeComponent must run first, because BindEvents and SetImages touch the controls
        /// it creates and would hit null fields otherwise.
        /// </summary>
        public PageIncomeCreate()
        {
            this.InitializeComponent();

            // The page starts invisible; a caller makes it visible through IView.Show.
            this.Visible = false;

            this.BindEvents();
            this.SetImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonCreate.Click += (s, e) => OnCreateEvent();
            buttonSelectContractor.Click += (s, e) => OnChooseContractorEvent();
            // The helper gets the number box, its label and OnTextEditEvent; the three-argument
            // overload is passed here, so a number edit reaches subscribers only through
            // TextEditEvent.
            NumberButton.AttachEditTextEvents(NumberTextBox, NumberLabel, OnTextEditEvent);
        }

        /// <summary>
        /// Only the contractor and number fields are reset; the date picker keeps its last value.
        /// </summary>
        public void ClearView()
        {
            textBoxContractor.Text = String.Empty;
            NumberTextBox.Text = String.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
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
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 20);
            this.label1.Text = "Дата ввода:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(12, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 20);
            this.label2.Text = "Поставщик:";
            // 
            // NumberLabel
            // 
            this.NumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberLabel.Location = new System.Drawing.Point(12, 141);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(200, 20);
            this.NumberLabel.Text = "Номер накладной:";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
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
            this.textBoxContractor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.textBoxContractor.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBoxContractor.Location = new System.Drawing.Point(12, 101);
            this.textBoxContractor.Name = "textBoxContractor";
            this.textBoxContractor.ReadOnly = true;
            this.textBoxContractor.Size = new System.Drawing.Size(182, 26);
            this.textBoxContractor.TabIndex = 15;
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.NumberTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTextBox.Location = new System.Drawing.Point(13, 164);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(181, 26);
            this.NumberTextBox.TabIndex = 16;
            // 
            // buttonSelectContractor
            // 
            this.buttonSelectContractor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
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
            this.buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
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
            this.buttonCreate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            this.NumberButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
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
        #endregion

        /// <summary>
        /// Backing delegate for CreateEvent; the custom accessors below take a lock on this
        /// instance while adding or removing, since they are marked Synchronized.
        /// </summary>
        private EventHandler createEvent;
        public event EventHandler CreateEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                createEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                createEvent -= value;
            }
        }

        private void OnCreateEvent()
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            EventHandler e = createEvent;
            if (e != null)
                e(this, EventArgs.Empty);
        }

        private EventHandler backEvent;
        public event EventHandler BackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                backEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                backEvent -= value;
            }
        }

        private void OnBackEvent()
        {
            EventHandler e = backEvent;
            if (e != null)
                e(this, EventArgs.Empty);
        }


        private EventHandler chooseContractorEvent;
        public event EventHandler ChooseContractorEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                chooseContractorEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                chooseContractorEvent -= value;
            }
        }

        private void OnChooseContractorEvent()
        {

            EventHandler e = chooseContractorEvent;
            if (e != null)
                e(this, EventArgs.Empty);
        }

        private EventHandler<TextEditEventArgs> textEditEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                textEditEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                textEditEvent -= value;
            }
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            // Packs title, current text and the result callback into one TextEditEventArgs for the
            // single-argument raiser below.
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            EventHandler<TextEditEventArgs> handler = textEditEvent;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Implemented explicitly because Control already has Show and Hide; these simply forward
        /// to them.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            this.Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// A null contractor clears the box instead of failing, which lets a caller reset the
        /// selection.
        /// </summary>
        public void SetContractor(Contractor contractor)
        {
            if (contractor == null)
                textBoxContractor.Text = String.Empty;
            else
                textBoxContractor.Text = contractor.Name;
        }

        /// <summary>
        /// Focus goes to the create button, not to an input field.
        /// </summary>
        public void SetFocus()
        {
            buttonCreate.Focus();
        }

        /// <summary>
        /// Labels and input fields take the regular size; the four image buttons take the small
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            dateTimePickerDate.SetFont(regularFontSize);
            label2.SetFont(regularFontSize);
            textBoxContractor.SetFont(regularFontSize);
            NumberLabel.SetFont(regularFontSize);
            NumberTextBox.SetFont(regularFontSize);

            buttonSelectContractor.SetFont(smallFontSize);
            NumberButton.SetFont(smallFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonCreate.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            buttonSelectContractor.SetBigImages();
            NumberButton.SetBigImages();
            buttonCreate.SetBigImages();
            buttonBack.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }


        /// <summary>
        /// Forwards to Control.Invoke so callers holding only an IView can run a delegate on the
        /// thread that owns this control.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }
    }
}
