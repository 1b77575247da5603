/*
 * Presents the inventory-creation page as a view offering two creation modes and a back action,
 * each surfaced as an event with no logic of its own. Like the other pages, it is constructed
 * hidden, binds the clicks and applies images. The caller then sizes, styles, focuses and shows it
 * through IView and the page interface.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
  public sealed partial class PageInventoryCreate : UserControl, IPageInventoryCreateView, IView
  {
    public PageInventoryCreate()
    {
      InitializeComponent();
      // Hidden until IView.Show is called.
      Visible = false;

      BindEvents();
      SetImages();
    }

    #region IPageInventoryCreateView

    public event EventHandler BackEvent;
    public event EventHandler ByGroupEvent;
    public event EventHandler FreeEvent;

    #endregion

    #region Internal implementation

    private void BindEvents()
    {
      // Clicks are forwarded to On methods, so subscribers receive this page as sender with
      // EventArgs.Empty.
      FreeButton.Click += (s, e) => OnFreeEvent();
      ByGroupButton.Click += (s, e) => OnByGroupEvent();
      BackButton.Click += (s, e) => OnBackEvent();
    }

    public void ClearView()
    {
    }

    void IView.Hide()
    {
      Hide();
    }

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
      // Initial focus goes to the first option rather than the back button.
      FreeButton.Focus();
    }

    public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
    {
      // The choice buttons use the title size; the back button uses the small size, in keeping
      // with its smaller layout.
      FreeButton.SetFont(titleFontSize);
      ByGroupButton.SetFont(titleFontSize);
      BackButton.SetFont(smallFontSize);
    }

    private void SetImages()
    {
      FreeButton.SetBigImages();
      ByGroupButton.SetBigImages();
      BackButton.SetBigImages();
    }

    public void SetSize(int width, int height)
    {
      Width = width;
      Height = height;
    }

    void OnBackEvent()
    {
      // The null check avoids a NullReferenceException when no handler is attached.
      if (BackEvent != null)
        BackEvent(this, EventArgs.Empty);
    }

    void OnByGroupEvent()
    {
      if (ByGroupEvent != null)
        ByGroupEvent(this, EventArgs.Empty);
    }

    void OnFreeEvent()
    {
      if (FreeEvent != null)
        FreeEvent(this, EventArgs.Empty);
    }

    #endregion
  }
}
