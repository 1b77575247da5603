/*
 * Shows a menu of six document kinds plus a Back button; each button only raises its own event for
 * the caller to act on. The layout is built in code. Two columns of 114x44 buttons are anchored to
 * opposite sides, and a wider Back button sits at the bottom. The page holds no state of its own,
 * so ClearView has nothing to reset. The IView members forward to the matching Control methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    /// <summary>The choice of the document kind whose settings to edit ("3. Режим работы" of the settings menu).</summary>
    public sealed class PageSettingsDocCategories : UserControl, IPageSettingsDocCategoriesView
    {
        /// <summary>
        /// These fields are assigned only in InitializeComponent, which the constructor runs before
        /// any other use.
        /// </summary>
        private ButtonImg InventariazationButton;
        private ButtonImg IncomeButton;
        private ButtonImg PriceTicketButton;
        private ButtonImg OutgoButton;
        private ButtonImg PayCheckButton;
        private ButtonImg OrderButton;
        private ButtonImg BackButton;

        /// <summary>
        /// This order is required: BindEvents and SetImages work on buttons that
        /// InitializeComponent creates.
        /// </summary>
        public PageSettingsDocCategories()
        {
            InitializeComponent();
            Visible = false;

            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            InventariazationButton.Click += (s, e) => Raise(InventarizationEvent);
            IncomeButton.Click += (s, e) => Raise(IncomeEvent);
            PriceTicketButton.Click += (s, e) => Raise(PriceTicketEvent);
            OutgoButton.Click += (s, e) => Raise(OutgoEvent);
            PayCheckButton.Click += (s, e) => Raise(PayCheckEvent);
            OrderButton.Click += (s, e) => Raise(OrderEvent);
            BackButton.Click += (s, e) => Raise(BackEvent);
        }

        /// <summary>
        /// When an event has no subscriber, the click is ignored.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void ClearView()
        {
        }

        /// <summary>
        /// The rows step by 47 pixels (44 high plus a 3-pixel gap): y = 3, 50, 97, 144. The right
        /// column starts at x = 123, which is 3 + 114 + 6. Back is anchored left and right, so it
        /// widens with the page.
        /// </summary>
        private void InitializeComponent()
        {
            InventariazationButton = new ButtonImg();
            IncomeButton = new ButtonImg();
            PriceTicketButton = new ButtonImg();
            OutgoButton = new ButtonImg();
            PayCheckButton = new ButtonImg();
            OrderButton = new ButtonImg();
            BackButton = new ButtonImg();
            SuspendLayout();

            var left = AnchorStyles.Top | AnchorStyles.Left;
            var right = AnchorStyles.Top | AnchorStyles.Right;
            SetupMenuButton(InventariazationButton, "InventariazationButton", "1. Настройки", "инвентариз.", new Rectangle(3, 3, 114, 44), left, 0);
            SetupMenuButton(IncomeButton, "IncomeButton", "2. Настройки", "приёмки", new Rectangle(3, 50, 114, 44), left, 1);
            SetupMenuButton(PriceTicketButton, "PriceTicketButton", "3. Настройки", "пров. ценников", new Rectangle(3, 97, 114, 44), left, 2);
            SetupMenuButton(OutgoButton, "OutgoButton", "4. Настройки", "отгрузки", new Rectangle(3, 144, 114, 44), left, 3);
            SetupMenuButton(PayCheckButton, "PayCheckButton", "5. Настройки", "QBuster", new Rectangle(123, 3, 114, 44), right, 4);
            SetupMenuButton(OrderButton, "OrderButton", "6. Настройки", "заказа", new Rectangle(123, 50, 114, 44), right, 5);
            SetupMenuButton(BackButton, "BackButton", "7. Назад", null, new Rectangle(38, 253, 165, 44), left | AnchorStyles.Right, 6);

            AutoScaleDimensions = new SizeF(96f, 96f);
            BackColor = SystemColors.Window;
            Controls.Add(InventariazationButton);
            Controls.Add(IncomeButton);
            Controls.Add(PriceTicketButton);
            Controls.Add(OutgoButton);
            Controls.Add(PayCheckButton);
            Controls.Add(OrderButton);
            Controls.Add(BackButton);
            Name = "PageSettingsDocCategories";
            Size = new Size(240, 300);
            ResumeLayout(false);
        }

        /// <summary>
        /// A null textBottom leaves the button's bottom text unset. The Tahoma 14 font is only the
        /// starting size, which SetFontSize can replace.
        /// </summary>
        private static void SetupMenuButton(ButtonImg button, string name, string textTop, string textBottom, Rectangle bounds,
                                            AnchorStyles anchor, int tabIndex)
        {
            button.Anchor = anchor;
            button.ButtonTextTop = textTop;
            if (textBottom != null)
                button.ButtonTextBottom = textBottom;
            button.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            button.Bounds = bounds;
            button.Name = name;
            button.TabIndex = tabIndex;
            button.TextColorClicked = Color.White;
            button.TextColorDefault = Color.Black;
            button.TextColorFocused = Color.Black;
        }

        public event EventHandler BackEvent;
        public event EventHandler InventarizationEvent;
        public event EventHandler IncomeEvent;
        public event EventHandler PriceTicketEvent;
        public event EventHandler OutgoEvent;
        public event EventHandler PayCheckEvent;
        public event EventHandler OrderEvent;

        /// <summary>
        /// The explicit IView implementations forward to the Control methods of the same names.
        /// </summary>
        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        /// <summary>
        /// Focus starts on the first menu button.
        /// </summary>
        public void SetFocus()
        {
            InventariazationButton.Focus();
        }

        /// <summary>
        /// Every menu button uses the title size, including Back.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            InventariazationButton.SetFont(titleFontSize);
            IncomeButton.SetFont(titleFontSize);
            PriceTicketButton.SetFont(titleFontSize);
            OutgoButton.SetFont(titleFontSize);
            PayCheckButton.SetFont(titleFontSize);
            OrderButton.SetFont(titleFontSize);
            BackButton.SetFont(titleFontSize);
        }

        private void SetImages()
        {
            InventariazationButton.SetBigImages();
            IncomeButton.SetBigImages();
            PriceTicketButton.SetBigImages();
            OutgoButton.SetBigImages();
            PayCheckButton.SetBigImages();
            OrderButton.SetBigImages();
            BackButton.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
