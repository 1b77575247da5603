/*
 * Presents the income receive-date page as a view that exposes the chosen date and raises one
 * plain event per button, leaving all behaviour to subscribers. The constructor builds the
 * controls, hides the page, binds the clicks and applies big images. Callers then size, style,
 * focus and show it through IView and the page interface, and may marshal work onto its UI thread.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
  public sealed partial class PageIncomeReceiveDate : UserControl, IPageIncomeReceiveDateView, IView
  {
    public PageIncomeReceiveDate()
    {
      InitializeComponent();
      // Starts hidden so the page appears only when IView.Show is called.
      Visible = false;

      BindEvents();
      SetImages();
    }

    #region IPageIncomeReceiveDateView

    public event EventHandler BackEvent;
    public event EventHandler ChooseFromListEvent;
    public event EventHandler GetAllEvent;
    public event EventHandler ReceiveAllEvent;

    /// <summary>
    /// Reads and writes the picker's Value directly. The custom format hides the time of day, but
    /// Value still carries whatever time was set, and a value outside the picker's MinDate/MaxDate
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public DateTime Date
    {
      get { return dateTimePickerDate.Value; }
      set { dateTimePickerDate.Value = value; }
    }

    #endregion

    #region Internal implementation

    /// <summary>
    /// Each handler ignores the button's sender and args and forwards to the matching On method, so
    /// subscribers always get this page as sender with EventArgs.Empty.
    /// </summary>
    private void BindEvents()
    {
      buttonReceiveAll.Click += (s, e) => OnReceiveAllEvent();
      buttonChooseFromList.Click += (s, e) => OnChooseFromListEvent();
      buttonBack.Click += (s, e) => OnBackEvent();
      GetAllButton.Click += (s, e) => OnGetAllEvent();
    }

    public void ClearView()
    {
    }

    void IView.Hide()
    {
      Hide();
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns this control and returns its
    /// result, so logic on other threads can update the page.
    /// </summary>
    object IView.Invoke(Delegate @delegate)
    {
      return Invoke(@delegate);
    }

    object IView.Invoke(Delegate @delegate, Object[] objArray)
    {
      return Invoke(@delegate, objArray);
    }

    void IView.Show()
    {
      Show();
    }

    public void SetFocus()
    {
      dateTimePickerDate.Focus();
    }

    public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
    {
      // The four buttons take the title size, while the label and picker take the regular size.
      buttonChooseFromList.SetFont(titleFontSize);
      buttonBack.SetFont(titleFontSize);
      buttonReceiveAll.SetFont(titleFontSize);
      GetAllButton.SetFont(titleFontSize);
      label1.SetFont(regularFontSize);
      dateTimePickerDate.SetFont(regularFontSize);
    }

    private void SetImages()
    {
      buttonReceiveAll.SetBigImages();
      buttonChooseFromList.SetBigImages();
      buttonBack.SetBigImages();
      GetAllButton.SetBigImages();
    }

    public void SetSize(int width, int height)
    {
      Width = width;
      Height = height;
    }

    void OnBackEvent()
    {
      // Skips raising when nobody has subscribed; invoking a null delegate would throw
      // NullReferenceException.
      if (BackEvent != null)
        BackEvent(this, EventArgs.Empty);
    }

    void OnChooseFromListEvent()
    {
      if (ChooseFromListEvent != null)
        ChooseFromListEvent(this, EventArgs.Empty);
    }

    void OnGetAllEvent()
    {
      if (GetAllEvent != null)
        GetAllEvent(this, EventArgs.Empty);
    }

    void OnReceiveAllEvent()
    {
      if (ReceiveAllEvent != null)
        ReceiveAllEvent(this, EventArgs.Empty);
    }

    #endregion
  }
}
