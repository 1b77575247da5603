/*
 * Shows a date picker with three buttons and turns each button click into a plain event, with this
 * control as sender and EventArgs.Empty as arguments. Date reads and writes the picker directly,
 * so no value is cached in the control. The IView members forward to the control's own Show, Hide
 * and Invoke, and Invoke lets callers on other threads run work on the UI thread.
 */
using System;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Views.Resolution240x320.Orders
{
    public sealed partial class PageOrderReceiveDate : System.Windows.Forms.UserControl, IPageOrderReceiveDateView, IView
    {
        /// <summary>
        /// Setting a value outside the picker's MinDate to MaxDate range throws from
        /// DateTimePicker.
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

        public PageOrderReceiveDate()
        {
            InitializeComponent();

            // The page starts hidden and appears only through IView.Show.
            Visible = false;

            // Handlers are attached after InitializeComponent, because the buttons exist only from
            // then on.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonReceiveAll.Click += (s, e) => OnReceiveAllEvent();
            buttonChooseFromList.Click += (s, e) => OnChooseFromListEvent();
            buttonBack.Click += (s, e) => OnBackClick();
        }

        private void SetImages()
        {
            buttonReceiveAll.SetBigImages();
            buttonChooseFromList.SetBigImages();
            buttonBack.SetBigImages();
        }

        #region IPageOrderReceiveDateView members

        public event EventHandler BackEvent;

        public event EventHandler ChooseFromListEvent;

        public event EventHandler ReceiveAllEvent;

        /// <summary>
        /// The picker keeps its date when the view is cleared.
        /// </summary>
        public void ClearView()
        {
        }

        public void SetFocus()
        {
            // Focus goes to the picker, so the date can be changed before any button is pressed.
            dateTimePickerDate.Focus();
        }

        /// <summary>
        /// Buttons take the title size, while the label and the picker take the regular size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            buttonChooseFromList.SetFont(titleFontSize);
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

        /// <summary>
        /// Explicit IView members forward to the UserControl methods of the same name.
        /// </summary>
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
            // Copying the event into a local before the null check means a handler removed between
            // check and call cannot cause a NullReferenceException.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnChooseFromListEvent()
        {
            EventHandler handler = ChooseFromListEvent;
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
