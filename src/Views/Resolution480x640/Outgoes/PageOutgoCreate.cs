/*
 * A Windows Forms page for creating an outgo, with a date picker, a read-only contractor box and
 * an editable number box. It does no work on its own: button clicks become the CreateEvent,
 * BackEvent and ChooseContractorEvent events, and whoever subscribes acts on them and pushes data
 * back through SetContractor, DateTime, Number and ClearView. The number button goes through a
 * helper that raises TextEditEvent with a title, the current text and a callback for the result.
 * The page starts hidden and is shown or hidden through its IView members.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    public class PageOutgoCreate : UserControl, IPageOutgoCreateView
    {
        public event EventHandler<TextEditEventArgs> TextEditEvent;
        public event EventHandler CreateEvent;
        public event EventHandler ChooseContractorEvent;
        public event EventHandler BackEvent;

        /// <summary>
        /// The labels, the date picker and both text boxes take the regular size, and all four
        /// buttons take the small size.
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

        /// <summary>
        /// InitializeComponent has to run first, because BindEvents and SetImages use the control
        /// fields, which are null until it creates them. The page stays hidden until IView.Show is
        /// called.
        /// </summary>
        public PageOutgoCreate()
        {
            InitializeComponent();
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void SetImages()
        {
            buttonSelectContractor.SetBigImages();
            
            NumberButton.SetBigImages();
            buttonCreate.SetBigImages();
            buttonBack.SetBigImages();
        }

        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonCreate.Click += (s, e) => OnCreateEvent();
            buttonSelectContractor.Click += (s, e) => OnChooseContractorEvent();

            // The helper gets the number text box, its label and the three-argument
            // OnTextEditEvent as a callback, so an edit request from the number button comes out
            // as TextEditEvent.
            NumberButton.AttachEditTextEvents(NumberTextBox, NumberLabel, OnTextEditEvent);
        }

        /// <summary>
        /// Reads and writes the picker's Value directly; the picker's custom format displays only
        /// the day, month and year.
        /// </summary>
        public DateTime DateTime
        {
            get { return dateTimePickerDate.Value; }
            set { dateTimePickerDate.Value = value; }
        }

        public string Number
        {
            get { return NumberTextBox.Text; }
            set { NumberTextBox.Text = value; }
        }

        /// <summary>
        /// Empties the contractor and number boxes but leaves the date as it was.
        /// </summary>
        public void ClearView()
        {
            textBoxContractor.Text = string.Empty;
            NumberTextBox.Text = string.Empty;
        }

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть освобожден; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            NumberLabel = new System.Windows.Forms.Label();
            dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            textBoxContractor = new System.Windows.Forms.TextBox();
            NumberTextBox = new System.Windows.Forms.TextBox();
            buttonSelectContractor = new ButtonImg();
            buttonBack = new ButtonImg();
            buttonCreate = new ButtonImg();
            NumberButton = new ButtonImg();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            label1.Location = new System.Drawing.Point(12, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(174, 20);
            label1.Text = "Дата ввода:";
            // 
            // label2
            // 
            label2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            label2.Location = new System.Drawing.Point(12, 78);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(185, 20);
            label2.Text = "Поставщик:";
            // 
            // NumberLabel
            // 
            NumberLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            NumberLabel.Location = new System.Drawing.Point(12, 141);
            NumberLabel.Name = "NumberLabel";
            NumberLabel.Size = new System.Drawing.Size(200, 20);
            NumberLabel.Text = "Номер накладной:";
            // 
            // dateTimePickerDate
            // 
            dateTimePickerDate.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            dateTimePickerDate.CustomFormat = "dd.MM.yyyy";
            dateTimePickerDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePickerDate.Location = new System.Drawing.Point(12, 39);
            dateTimePickerDate.Name = "dateTimePickerDate";
            dateTimePickerDate.Size = new System.Drawing.Size(215, 27);
            dateTimePickerDate.TabIndex = 14;
            // 
            // textBoxContractor
            // 
            textBoxContractor.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            textBoxContractor.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            textBoxContractor.Location = new System.Drawing.Point(12, 101);
            textBoxContractor.Name = "textBoxContractor";
            textBoxContractor.ReadOnly = true;
            textBoxContractor.Size = new System.Drawing.Size(182, 26);
            textBoxContractor.TabIndex = 15;
            // 
            // NumberTextBox
            // 
            NumberTextBox.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            NumberTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            NumberTextBox.Location = new System.Drawing.Point(13, 164);
            NumberTextBox.Name = "NumberTextBox";
            NumberTextBox.Size = new System.Drawing.Size(181, 26);
            NumberTextBox.TabIndex = 16;
            // 
            // buttonSelectContractor
            // 
            buttonSelectContractor.Anchor = (AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Right);
            buttonSelectContractor.ButtonTextTop = "...";
            buttonSelectContractor.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonSelectContractor.Location = new System.Drawing.Point(201, 101);
            buttonSelectContractor.Name = "buttonSelectContractor";
            buttonSelectContractor.Size = new System.Drawing.Size(26, 26);
            buttonSelectContractor.TabIndex = 17;
            buttonSelectContractor.TextColorClicked = System.Drawing.Color.White;
            buttonSelectContractor.TextColorDefault = System.Drawing.Color.Black;
            buttonSelectContractor.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            buttonBack.Anchor = (AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left);
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonBack.Location = new System.Drawing.Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(110, 27);
            buttonBack.TabIndex = 10;
            buttonBack.TextColorClicked = System.Drawing.Color.White;
            buttonBack.TextColorDefault = System.Drawing.Color.Black;
            buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonCreate
            // 
            buttonCreate.Anchor = (AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Right);
            buttonCreate.ButtonTextTop = "Создать";
            buttonCreate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            buttonCreate.Location = new System.Drawing.Point(127, 270);
            buttonCreate.Name = "buttonCreate";
            buttonCreate.Size = new System.Drawing.Size(110, 27);
            buttonCreate.TabIndex = 9;
            buttonCreate.TextColorClicked = System.Drawing.Color.White;
            buttonCreate.TextColorDefault = System.Drawing.Color.Black;
            buttonCreate.TextColorFocused = System.Drawing.Color.Black;
            // 
            // NumberButton
            // 
            NumberButton.Anchor = (AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Right);
            NumberButton.ButtonTextTop = "...";
            NumberButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            NumberButton.Location = new System.Drawing.Point(201, 164);
            NumberButton.Name = "NumberButton";
            NumberButton.Size = new System.Drawing.Size(26, 26);
            NumberButton.TabIndex = 21;
            NumberButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // PageOutgoCreate
            // 
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(label1);
            Controls.Add(dateTimePickerDate);
            Controls.Add(label2);
            Controls.Add(textBoxContractor);
            Controls.Add(buttonSelectContractor);
            Controls.Add(NumberLabel);
            Controls.Add(NumberTextBox);
            Controls.Add(NumberButton);
            Controls.Add(buttonBack);
            Controls.Add(buttonCreate);
            Name = "PageOutgoCreate";
            Size = new System.Drawing.Size(240, 300);
            ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DateTimePicker dateTimePickerDate;
        private ButtonImg buttonBack;
        private ButtonImg buttonCreate;
        private Label label1;
        private Label label2;
        private Label NumberLabel;
        private TextBox textBoxContractor;
        private ButtonImg buttonSelectContractor;
        private TextBox NumberTextBox;
        private ButtonImg NumberButton;

        /// <summary>
        /// These explicit IView members only forward to the control's own Show and Hide, so the
        /// page becomes visible or hidden.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// A null contractor clears the box. Since the box is read-only, this method and ClearView
        /// are the code paths that change its text.
        /// </summary>
        public void SetContractor(Contractor contractor)
        {
            if (contractor == null)
                textBoxContractor.Text = string.Empty;
            else
                textBoxContractor.Text = contractor.Name;
        }

        /// <summary>
        /// Puts input focus on the Create button.
        /// </summary>
        public void SetFocus()
        {
            buttonCreate.Focus();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null reference. The page itself is the sender.
        /// </summary>
        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = TextEditEvent;
            if (handler != null) handler(this, e);
        }

        private void OnCreateEvent()
        {
            var handler = CreateEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnChooseContractorEvent()
        {
            var handler = ChooseContractorEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forwards to Control.Invoke, which runs the delegate on the thread that owns the
        /// control's handle and returns the delegate's result.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }
    }
}
