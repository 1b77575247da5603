/*
 * Shows seven buttons that either pick a document category to configure or go back, and turns each
 * button's Click into its own event on IPageSettingsDocCategoriesView. The constructor builds the
 * designer layout, hides the page, wires every button to its OnXxxEvent method and loads the big
 * button images. The page holds no data, so a presenter only subscribes to the events, sets the
 * page's size and fonts, and shows or hides it. Show, Hide and Invoke are passed on to the Control
 * members of the same name.
 */
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Settings;
using System;
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    public sealed partial class PageSettingsDocCategories : UserControl, IPageSettingsDocCategoriesView
    {
        public PageSettingsDocCategories()
        {
            InitializeComponent();

            // The page stays hidden until IView.Show is called.
            Visible = false;

            BindEvents();
            SetImages();
        }

        /// <summary>
        /// Each button raises exactly one event. A new button needs a field and layout in the
        /// designer part, an event, an On method and a line here.
        /// </summary>
        private void BindEvents()
        {
            InventariazationButton.Click += (s, e) => OnInventarizationEvent();
            IncomeButton.Click += (s, e) => OnIncomeEvent();
            PriceTicketButton.Click += (s, e) => OnPriceTicketEvent();
            OutgoButton.Click += (s, e) => OnOutgoEvent();
            BackButton.Click += (s, e) => OnBackEvent();
            PayCheckButton.Click += (s, e) => OnPayCheckEvent();
            OrderButton.Click += (s, e) => OnOrderEvent();
        }

        /// <summary>
        /// The body is empty because the page keeps no data between visits.
        /// </summary>
        public void ClearView()
        {

        }

        public event EventHandler BackEvent;
        public event EventHandler InventarizationEvent;
        public event EventHandler IncomeEvent;
        public event EventHandler PriceTicketEvent;
        public event EventHandler OutgoEvent;
        public event EventHandler PayCheckEvent;
        public event EventHandler OrderEvent;

        void Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        void Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            // Focus goes to the first button in tab order (tab index 0), at the top of the left
            // column.
            InventariazationButton.Focus();
        }

        public void SetFontSize(Single titleFontSize, Single regularFontSize, Single smallFontSize)
        {
            // All seven buttons take the title size.
            ControlHelper.SetFont(InventariazationButton, titleFontSize);
            ControlHelper.SetFont(IncomeButton, titleFontSize);
            ControlHelper.SetFont(PriceTicketButton, titleFontSize);
            ControlHelper.SetFont(OutgoButton, titleFontSize);
            ControlHelper.SetFont(BackButton, titleFontSize);
            ControlHelper.SetFont(PayCheckButton, titleFontSize);
            ControlHelper.SetFont(OrderButton, titleFontSize);
        }

        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(InventariazationButton);
            ImgButtonExtension.SetBigImages(IncomeButton);
            ImgButtonExtension.SetBigImages(PriceTicketButton);
            ImgButtonExtension.SetBigImages(OutgoButton);
            ImgButtonExtension.SetBigImages(BackButton);
            ImgButtonExtension.SetBigImages(PayCheckButton);
            ImgButtonExtension.SetBigImages(OrderButton);
        }

        public void SetSize(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }

        private void OnBackEvent()
        {
            // The delegate is copied to a local so that a subscriber removed between the null
            // check and the call cannot cause a null dereference. With no subscribers, the click
            // does nothing. The other On methods below follow the same pattern.
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnInventarizationEvent()
        {
            var handler = InventarizationEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnIncomeEvent()
        {
            var handler = IncomeEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnPriceTicketEvent()
        {
            var handler = PriceTicketEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnOutgoEvent()
        {
            var handler = OutgoEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnPayCheckEvent()
        {
            var handler = PayCheckEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnOrderEvent()
        {
            var handler = OrderEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
