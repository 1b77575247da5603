/*
 * Shows a page of nine image buttons and turns each button click into a public event with no
 * arguments, sent with this control as the sender. The constructor builds the buttons, hides the
 * page, wires the clicks and then loads the big images. That order matters because BindEvents and
 * SetImages use the button fields that InitializeComponent creates. Callers subscribe to the
 * events and drive the page through the IView members, which pass Show, Hide and Invoke on to the
 * base control.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.Resolution240x320
{
    public class PageChooseMode : UserControl, IPageChooseModeView, IView
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonInventory;
        private ButtonImg buttonIncome;
        private ButtonImg buttonCheckPrices;
        private ButtonImg buttonOutgo;
        private ButtonImg buttonQbuster;
        private ButtonImg buttonOrder;
        private ButtonImg buttonTrustedAcceptance;
        private ButtonImg buttonCheckMobilePrices;

        #endregion Fields

        #region Constructors

        public PageChooseMode()
        {
            InitializeComponent();
            // The page starts hidden until a caller shows it, for example through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Each lambda ignores the button's own sender and args, so subscribers see this page as
        /// the sender and EventArgs.Empty as the args.
        /// </summary>
        private void BindEvents()
        {
            buttonInventory.Click += (s, e) => OnInventoryEvent();
            buttonIncome.Click += (s, e) => OnIncomeEvent();
            buttonCheckPrices.Click += (s, e) => OnCheckPricesEvent();
            buttonOutgo.Click += (s, e) => OnOutgoEvent();
            buttonQbuster.Click += (s, e) => OnQbusterEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonOrder.Click += (s, e) => OnOrderEvent();
            buttonTrustedAcceptance.Click += (s, e) => OnTrustedAcceptanceEvent();
            buttonCheckMobilePrices.Click += (s, e) => OnCheckMobilePricesEvent();
        }

        /// <summary>
        /// Does nothing, because the page holds only buttons and has no input to reset.
        /// </summary>
        public void ClearView()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the button is hidden, and it keeps its click handler; because every position is
        /// fixed, the other buttons do not move and an empty slot stays at (123, 152).
        /// </summary>
        public void HideTrustedAcceptance()
        {
            buttonTrustedAcceptance.Visible = false;
        }

        /// <summary>
        /// Lays out two columns of 113-pixel buttons at x 5 and x 123, with rows about 48 pixels
        /// apart, and a wider back button at y 247. Layout is suspended while the controls are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCheckMobilePrices = new ObmeMex.Helpers.ButtonImg();
            this.buttonTrustedAcceptance = new ObmeMex.Helpers.ButtonImg();
            this.buttonOrder = new ObmeMex.Helpers.ButtonImg();
            this.buttonInventory = new ObmeMex.Helpers.ButtonImg();
            this.buttonIncome = new ObmeMex.Helpers.ButtonImg();
            this.buttonCheckPrices = new ObmeMex.Helpers.ButtonImg();
            this.buttonOutgo = new ObmeMex.Helpers.ButtonImg();
            this.buttonQbuster = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            //
            // buttonCheckMobilePrices
            //
            this.buttonCheckMobilePrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckMobilePrices.ButtonTextTop = "7. Пополнение";
            this.buttonCheckMobilePrices.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonCheckMobilePrices.Location = new System.Drawing.Point(123, 103);
            this.buttonCheckMobilePrices.Name = "buttonCheckMobilePrices";
            this.buttonCheckMobilePrices.Size = new System.Drawing.Size(113, 43);
            this.buttonCheckMobilePrices.TabIndex = 9;
            this.buttonCheckMobilePrices.TextColorClicked = System.Drawing.Color.White;
            this.buttonCheckMobilePrices.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCheckMobilePrices.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonTrustedAcceptance
            //
            this.buttonTrustedAcceptance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTrustedAcceptance.ButtonTextBottom = "приемка";
            this.buttonTrustedAcceptance.ButtonTextTop = "8. Доверительная";
            this.buttonTrustedAcceptance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonTrustedAcceptance.Location = new System.Drawing.Point(123, 152);
            this.buttonTrustedAcceptance.Name = "buttonTrustedAcceptance";
            this.buttonTrustedAcceptance.Size = new System.Drawing.Size(113, 43);
            this.buttonTrustedAcceptance.TabIndex = 8;
            this.buttonTrustedAcceptance.TextColorClicked = System.Drawing.Color.White;
            this.buttonTrustedAcceptance.TextColorDefault = System.Drawing.Color.Black;
            this.buttonTrustedAcceptance.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonOrder
            //
            this.buttonOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOrder.ButtonTextTop = "6. Заявки";
            this.buttonOrder.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonOrder.Location = new System.Drawing.Point(123, 55);
            this.buttonOrder.Name = "buttonOrder";
            this.buttonOrder.Size = new System.Drawing.Size(113, 43);
            this.buttonOrder.TabIndex = 7;
            this.buttonOrder.TextColorClicked = System.Drawing.Color.White;
            this.buttonOrder.TextColorDefault = System.Drawing.Color.Black;
            this.buttonOrder.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonInventory
            //
            this.buttonInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInventory.ButtonTextBottom = "ризация";
            this.buttonInventory.ButtonTextTop = "1. Инвента-";
            this.buttonInventory.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonInventory.Location = new System.Drawing.Point(5, 7);
            this.buttonInventory.Name = "buttonInventory";
            this.buttonInventory.Size = new System.Drawing.Size(113, 43);
            this.buttonInventory.TabIndex = 1;
            this.buttonInventory.TextColorClicked = System.Drawing.Color.White;
            this.buttonInventory.TextColorDefault = System.Drawing.Color.Black;
            this.buttonInventory.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonIncome
            //
            this.buttonIncome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonIncome.ButtonTextTop = "2. Приёмка";
            this.buttonIncome.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonIncome.Location = new System.Drawing.Point(5, 55);
            this.buttonIncome.Name = "buttonIncome";
            this.buttonIncome.Size = new System.Drawing.Size(113, 43);
            this.buttonIncome.TabIndex = 2;
            this.buttonIncome.TextColorClicked = System.Drawing.Color.White;
            this.buttonIncome.TextColorDefault = System.Drawing.Color.Black;
            this.buttonIncome.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonCheckPrices
            //
            this.buttonCheckPrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckPrices.ButtonTextBottom = "ценников";
            this.buttonCheckPrices.ButtonTextTop = "3. Проверка";
            this.buttonCheckPrices.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonCheckPrices.Location = new System.Drawing.Point(5, 103);
            this.buttonCheckPrices.Name = "buttonCheckPrices";
            this.buttonCheckPrices.Size = new System.Drawing.Size(113, 43);
            this.buttonCheckPrices.TabIndex = 3;
            this.buttonCheckPrices.TextColorClicked = System.Drawing.Color.White;
            this.buttonCheckPrices.TextColorDefault = System.Drawing.Color.Black;
            this.buttonCheckPrices.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonOutgo
            //
            this.buttonOutgo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOutgo.ButtonTextTop = "4. Отгрузка";
            this.buttonOutgo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonOutgo.Location = new System.Drawing.Point(5, 151);
            this.buttonOutgo.Name = "buttonOutgo";
            this.buttonOutgo.Size = new System.Drawing.Size(113, 43);
            this.buttonOutgo.TabIndex = 4;
            this.buttonOutgo.TextColorClicked = System.Drawing.Color.White;
            this.buttonOutgo.TextColorDefault = System.Drawing.Color.Black;
            this.buttonOutgo.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonQbuster
            //
            this.buttonQbuster.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonQbuster.ButtonTextTop = "5. QBuster";
            this.buttonQbuster.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonQbuster.Location = new System.Drawing.Point(123, 7);
            this.buttonQbuster.Name = "buttonQbuster";
            this.buttonQbuster.Size = new System.Drawing.Size(113, 43);
            this.buttonQbuster.TabIndex = 5;
            this.buttonQbuster.TextColorClicked = System.Drawing.Color.White;
            this.buttonQbuster.TextColorDefault = System.Drawing.Color.Black;
            this.buttonQbuster.TextColorFocused = System.Drawing.Color.Black;
            //
            // buttonBack
            //
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.ButtonTextTop = "9. Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(18, 247);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(205, 43);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            //
            // PageChooseMode
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.buttonCheckMobilePrices);
            this.Controls.Add(this.buttonTrustedAcceptance);
            this.Controls.Add(this.buttonOrder);
            this.Controls.Add(this.buttonInventory);
            this.Controls.Add(this.buttonIncome);
            this.Controls.Add(this.buttonCheckPrices);
            this.Controls.Add(this.buttonOutgo);
            this.Controls.Add(this.buttonQbuster);
            this.Controls.Add(this.buttonBack);
            this.Name = "PageChooseMode";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a null invocation. Every On…Event method below uses the
        /// same pattern.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnCheckMobilePricesEvent()
        {
            var handler = CheckMobilePricesEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnCheckPricesEvent()
        {
            var handler = CheckPricesEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnIncomeEvent()
        {
            var handler = IncomeEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnInventoryEvent()
        {
            var handler = InventoryEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnOrderEvent()
        {
            var handler = OrderEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnOutgoEvent()
        {
            var handler = OutgoEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnQbusterEvent()
        {
            var handler = QbusterEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnTrustedAcceptanceEvent()
        {
            var handler = TrustedAcceptanceEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The explicit implementation lets code that holds only an IView show the page.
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
        /// Focus goes to the inventory button, which has tab index 1.
        /// </summary>
        public void SetFocus()
        {
            buttonInventory.Focus();
        }

        /// <summary>
        /// Only titleFontSize is applied, to all nine buttons; the other two sizes have no effect
        /// on this page.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(buttonInventory, titleFontSize);
            ControlHelper.SetFont(buttonIncome, titleFontSize);
            ControlHelper.SetFont(buttonCheckPrices, titleFontSize);
            ControlHelper.SetFont(buttonOutgo, titleFontSize);
            ControlHelper.SetFont(buttonQbuster, titleFontSize);
            ControlHelper.SetFont(buttonBack, titleFontSize);
            ControlHelper.SetFont(buttonOrder, titleFontSize);
            ControlHelper.SetFont(buttonTrustedAcceptance, titleFontSize);
            ControlHelper.SetFont(buttonCheckMobilePrices, titleFontSize);
        }

        /// <summary>
        /// This must run after InitializeComponent, because it calls into every button field.
        /// </summary>
        private void SetImages()
        {
            buttonInventory.SetBigImages();
            buttonIncome.SetBigImages();
            buttonCheckPrices.SetBigImages();
            buttonOutgo.SetBigImages();
            buttonQbuster.SetBigImages();
            buttonBack.SetBigImages();
            buttonOrder.SetBigImages();
            buttonTrustedAcceptance.SetBigImages();
            buttonCheckMobilePrices.SetBigImages();
        }

        /// <summary>
        /// The buttons are anchored Top, Left and Right, so a new width stretches them while a new
        /// height leaves them where they are.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// This event is raised when the matching button is clicked; if nothing is subscribed, the
        /// click is ignored.
        /// </summary>
        public event EventHandler BackEvent;

        public event EventHandler CheckMobilePricesEvent;

        public event EventHandler CheckPricesEvent;

        public event EventHandler IncomeEvent;

        public event EventHandler InventoryEvent;

        public event EventHandler OrderEvent;

        public event EventHandler OutgoEvent;

        public event EventHandler QbusterEvent;

        public event EventHandler TrustedAcceptanceEvent;
        /// <summary>
        /// Runs the delegate on the thread that owns the control's handle, blocks until it finishes
        /// and returns its result.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }

        #endregion Methods
    }
}
