using System;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>A page shown in the main window's pages panel (a UserControl in both resolutions).</summary>
    public interface IView
    {
        bool InvokeRequired { get; }

        object Invoke(Delegate method);

        object Invoke(Delegate method, params object[] args);

        void Show();

        void Hide();

        void Refresh();

        void SetFocus();

        void SetSize(int width, int height);

        void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize);

        void ClearView();
    }
}
