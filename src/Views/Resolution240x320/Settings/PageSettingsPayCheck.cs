/*
 * A settings page that shows three checkboxes as boolean properties and raises SaveEvent or
 * BackEvent when its Save or Back button is clicked. The caller gets and sets the checkbox values
 * through those properties and handles both events. The constructor first builds the child
 * controls, then hides the page, then wires the click handlers and finally applies the button
 * images. It stays hidden until IView.Show is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public class PageSettingsPayCheck : UserControl, IPageSettingsPayCheckView, IView
    {
        #region IPageSettingsPayCheckView Members

        /// <summary>
        /// Reads and writes the checkbox itself with no backing field, so the getter returns
        /// whatever the user last ticked.
        /// </summary>
        public bool AllowManualInputBarcode
        {
            get { return checkBoxManualInputBarcode.Checked; }
            set { checkBoxManualInputBarcode.Checked = value; }
        }

        public bool AllowManualInputExtCode
        {
            get { return checkBoxManualInputExtCode.Checked; }
            set { checkBoxManualInputExtCode.Checked = value; }
        }

        public bool AskPayCheckBarcode
        {
            get { return AskPayCheckBarcodeCheckBox.Checked; }
            set { AskPayCheckBarcodeCheckBox.Checked = value; }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because BindEvents and SetImages use the button
        /// fields it creates and would hit null without it.
        /// </summary>
        public PageSettingsPayCheck()
        {
            InitializeComponent();
            Visible = false;

            BindEvents();

            SetImages();
        }

        private void BindEvents()
        {
            // The lambdas drop the button's sender and args, so subscribers get the page as sender
            // and EventArgs.Empty.
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        #region IPageSettingsPayCheckView Members

        /// <summary>
        /// Does nothing; the checkbox states are kept as they are.
        /// </summary>
        public void ClearView()
        {
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Explicit IView members forward to the Control methods, so code that holds only the IView
        /// reference can change visibility.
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

        #region IPageSettingsPayCheckView Members

        public void SetFocus()
        {
           buttonSave.Focus();    
        }

        #endregion

        #region IPageSettingsPayCheckView Members

        /// <summary>
        /// titleFontSize is ignored; the checkboxes take the regular size and both buttons the
        /// small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            checkBoxManualInputBarcode.SetFont(regularFontSize);
            checkBoxManualInputExtCode.SetFont(regularFontSize);
            AskPayCheckBarcodeCheckBox.SetFont(regularFontSize);

            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        #endregion

        #region IPageSettingsPayCheckView Members

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion

        #region IPageSettingsPayCheckView Members

        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;

        #endregion

        private void OnBackEvent()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a NullReferenceException.
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        #region IView Members

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns the control's handle, blocks
        /// until it finishes and returns the delegate's result.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private CheckBox checkBoxManualInputBarcode;
        private CheckBox checkBoxManualInputExtCode;
        private CheckBox AskPayCheckBarcodeCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 240x300 page with the checkboxes stacked at y 3, 28 and 54 and Back and Save
        /// side by side at y 270; Save is anchored top-right.
        /// </summary>
        private void InitializeComponent()
        {
            buttonBack = new ButtonImg();
            buttonSave = new ButtonImg();
            checkBoxManualInputBarcode = new CheckBox();
            checkBoxManualInputExtCode = new CheckBox();
            AskPayCheckBarcodeCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // buttonBack
            // 
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonBack.Location = new Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(110, 27);
            buttonBack.TabIndex = 2;
            buttonBack.TextColorClicked = Color.White;
            buttonBack.TextColorDefault = Color.Black;
            buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonSave
            // 
            buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSave.ButtonTextTop = "Сохранить";
            buttonSave.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonSave.Location = new Point(127, 270);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(110, 27);
            buttonSave.TabIndex = 3;
            buttonSave.TextColorClicked = Color.White;
            buttonSave.TextColorDefault = Color.Black;
            buttonSave.TextColorFocused = Color.Black;
            // 
            // checkBoxManualInputBarcode
            // 
            checkBoxManualInputBarcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxManualInputBarcode.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            checkBoxManualInputBarcode.Location = new Point(0, 3);
            checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
            checkBoxManualInputBarcode.Size = new Size(234, 20);
            checkBoxManualInputBarcode.TabIndex = 0;
            checkBoxManualInputBarcode.Text = "Разрешить ручной ввод ШК";
            // 
            // checkBoxManualInputExtCode
            // 
            checkBoxManualInputExtCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxManualInputExtCode.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            checkBoxManualInputExtCode.Location = new Point(0, 28);
            checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
            checkBoxManualInputExtCode.Size = new Size(234, 20);
            checkBoxManualInputExtCode.TabIndex = 1;
            checkBoxManualInputExtCode.Text = "Разрешить ручной ввод л. к.";
            // 
            // AskPayCheckBarcodeCheckBox
            // 
            AskPayCheckBarcodeCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AskPayCheckBarcodeCheckBox.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            AskPayCheckBarcodeCheckBox.Location = new Point(0, 54);
            AskPayCheckBarcodeCheckBox.Name = "AskPayCheckBarcodeCheckBox";
            AskPayCheckBarcodeCheckBox.Size = new Size(234, 20);
            AskPayCheckBarcodeCheckBox.TabIndex = 5;
            AskPayCheckBarcodeCheckBox.Text = "Запрашивать ШК для чека";
            // 
            // PageSettingsPayCheck
            // 
            BackColor = SystemColors.Window;
            Controls.Add(AskPayCheckBarcodeCheckBox);
            Controls.Add(checkBoxManualInputBarcode);
            Controls.Add(checkBoxManualInputExtCode);
            Controls.Add(buttonBack);
            Controls.Add(buttonSave);
            Name = "PageSettingsPayCheck";
            Size = new Size(240, 300);
            ResumeLayout(false);
        }

        #endregion
    }
}
