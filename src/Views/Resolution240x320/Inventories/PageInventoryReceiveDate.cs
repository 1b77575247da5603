/*
 * Page for picking a date before receiving inventories at 240x320. It exposes the picker's value
 * as Date, and turns clicks on its two buttons into BackEvent and ReceiveAllEvent for any
 * subscriber. The constructor builds the controls, hides the page, wires the clicks and loads the
 * button images, in that order, because the wiring and images need the buttons that
 * InitializeComponent creates. The IView members forward to the control's own Show, Hide and
 * Invoke.
 */
using System;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
    public sealed partial class PageInventoryReceiveDate : System.Windows.Forms.UserControl, IPageInventoryReceiveDateView, IView
    {
        /// <summary>
        /// Reads and writes the picker's Value directly, with no copy kept in the page.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return dateTimePickerDate.Value;
            }
            set
            {
                dateTimePickerDate.Value = value;
            }
        }

        public PageInventoryReceiveDate()
        {
            InitializeComponent();

            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonReceiveAll.Click += (s, e) => OnReceiveAllEvent();
            buttonBack.Click += (s, e) => OnBackClick();
        }

        private void SetImages()
        {
            buttonReceiveAll.SetBigImages();
            buttonBack.SetBigImages();
        }

        #region IPageInventoryReceiveDateView members

        public event EventHandler BackEvent;

        public event EventHandler ReceiveAllEvent;

        /// <summary>
        /// Nothing is reset here, so the picker keeps the last date chosen.
        /// </summary>
        public void ClearView()
        {
        }

        public void SetFocus()
        {
            dateTimePickerDate.Focus();
        }

        /// <summary>
        /// Buttons take the title size and the label and picker take the regular size;
        /// smallFontSize is not used by this page.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            buttonBack.SetFont(titleFontSize);
            buttonReceiveAll.SetFont(titleFontSize);

            label1.SetFont(regularFontSize);
            dateTimePickerDate.SetFont(regularFontSize);
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        void IView.Show()
        {
            Show();
        }

        private void OnBackClick()
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot make the call hit null.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnReceiveAllEvent()
        {
            EventHandler handler = ReceiveAllEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
