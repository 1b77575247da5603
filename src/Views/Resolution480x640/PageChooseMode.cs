/*
 * Serves as a menu page that turns each of its nine image buttons into a matching public event of
 * the view interface. The constructor builds the designer layout, starts the page hidden, wires
 * every button Click to a private raiser and gives every button its big images. The raisers fire
 * their event with the page as sender and empty args. Subscribers decide what a choice does, since
 * the page only signals. The remaining methods let callers show, hide, focus, resize, restyle or
 * trim the menu.
 */
using System;
using System.Windows.Forms;

using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;


namespace ObmeMex.Views.Resolution480x640
{
    public partial class PageChooseMode : UserControl, IPageChooseModeView
    {
        public PageChooseMode()
        {
            // Must run first, because the button fields stay null until this call creates them,
            // and BindEvents and SetImages use them.
            this.InitializeComponent();
            // The page stays invisible until a caller shows it through IView.Show.
            this.Visible = false;

            this.BindEvents();
            this.SetImages();
        }

        private void BindEvents()
        {
            // The lambdas drop the button sender and args, so each raised event carries the page
            // itself as sender, and subscribers tell choices apart only by which event fired.
            this.buttonInventory.Click += (s, e) => this.OnInventoryEvent();
            this.buttonIncome.Click += (s, e) => this.OnIncomeEvent();
            this.buttonCheckPrices.Click += (s, e) => this.OnCheckPricesEvent();
            this.buttonOutgo.Click += (s, e) => this.OnOutgoEvent();
            this.buttonQbuster.Click += (s, e) => this.OnQbusterEvent();
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
            this.buttonOrder.Click += (s, e) => this.OnOrderEvent();
            this.buttonTrustedAcceptance.Click += (s, e) => this.OnTrustedAcceptanceEvent();
            this.buttonCheckMobilePrices.Click += (s, e) => this.OnCheckMobilePricesEvent();
        }

        public event EventHandler InventoryEvent;
        public event EventHandler IncomeEvent;
        public event EventHandler CheckPricesEvent;
        public event EventHandler OutgoEvent;
        public event EventHandler QbusterEvent;
        public event EventHandler BackEvent;
        public event EventHandler OrderEvent;
        public event EventHandler TrustedAcceptanceEvent;
        public event EventHandler CheckMobilePricesEvent;


        public void ClearView()
        {
        }

        /// <summary>
        /// Only the button disappears; the other buttons keep their fixed locations, so its slot is
        /// left empty.
        /// </summary>
        public void HideTrustedAcceptance()
        {
            this.buttonTrustedAcceptance.Visible = false;
        }

        /// <summary>
        /// Обработчик события Инвентаризации
        /// </summary>
        private void OnInventoryEvent()
        {
            // An event with no subscribers is null, and invoking it would throw, so a click with
            // nobody listening does nothing.
            if (this.InventoryEvent != null)
            {
                this.InventoryEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Приёмки
        /// </summary>
        private void OnIncomeEvent()
        {
            if (this.IncomeEvent != null)
            {
                this.IncomeEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Проверки ценников
        /// </summary>
        private void OnCheckPricesEvent()
        {
            if (this.CheckPricesEvent != null)
            {
                this.CheckPricesEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Отгрузки
        /// </summary>
        private void OnOutgoEvent()
        {
            if (this.OutgoEvent != null)
            {
                this.OutgoEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события QBuster
        /// </summary>
        private void OnQbusterEvent()
        {
            if (this.QbusterEvent != null)
            {
                this.QbusterEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события возврата обратно
        /// </summary>
        private void OnBackEvent()
        {
            if (this.BackEvent != null)
            {
                this.BackEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Заявок
        /// </summary>
        private void OnOrderEvent()
        {
            if (this.OrderEvent != null)
            {
                this.OrderEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Доверительной приёмки
        /// </summary>
        private void OnTrustedAcceptanceEvent()
        {
            if (this.TrustedAcceptanceEvent != null)
            {
                this.TrustedAcceptanceEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Обработчик события Пополнения
        /// </summary>
        private void OnCheckMobilePricesEvent()
        {
            if (this.CheckMobilePricesEvent != null)
            {
                this.CheckMobilePricesEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Implemented explicitly, so this is reachable only through an IView reference; it calls
        /// Control.Show, which sets Visible to true.
        /// </summary>
        void IView.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Callable only through IView; Control.Hide sets Visible to false, undoing Show.
        /// </summary>
        void IView.Hide()
        {
            this.Hide();
        }

        public void SetFocus()
        {
            // The inventory button has the lowest tab index, so focus starts at the first menu
            // entry.
            this.buttonInventory.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // All nine buttons, the back button included, get the same title size.
            this.buttonInventory.SetFont(titleFontSize);
            this.buttonIncome.SetFont(titleFontSize);
            this.buttonCheckPrices.SetFont(titleFontSize);
            this.buttonOutgo.SetFont(titleFontSize);
            this.buttonQbuster.SetFont(titleFontSize);
            this.buttonBack.SetFont(titleFontSize);
            this.buttonOrder.SetFont(titleFontSize);
            this.buttonTrustedAcceptance.SetFont(titleFontSize);
            this.buttonCheckMobilePrices.SetFont(titleFontSize);
        }

        private void SetImages()
        {
            // Runs once from the constructor, so the images are set before the page is first
            // shown.
            this.buttonInventory.SetBigImages();
            this.buttonIncome.SetBigImages();
            this.buttonCheckPrices.SetBigImages();
            this.buttonOutgo.SetBigImages();
            this.buttonQbuster.SetBigImages();
            this.buttonBack.SetBigImages();
            this.buttonOrder.SetBigImages();
            this.buttonTrustedAcceptance.SetBigImages();
            this.buttonCheckMobilePrices.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            // The buttons are anchored to the top, so a height change leaves their vertical
            // positions unchanged.
            this.Width = width;
            this.Height = height;
        }
    }
}
