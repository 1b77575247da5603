/*
 * Start page that raises start, settings, exit and update events; the presenter shows version and
 * build strings and toggles whether the update control is visible.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IPageStartView : IView
    {
        event EventHandler StartEvent;

        event EventHandler SettingsEvent;

        event EventHandler ExitEvent;

        event EventHandler UpdateEvent;

        void SetVersion(string version);

        void SetBuild(string build);

        void SetUpdateVisible();

        void SetUpdateInvisible();
    }
}
