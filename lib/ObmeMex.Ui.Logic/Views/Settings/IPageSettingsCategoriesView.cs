/*
 * Contract for the settings menu. It holds no state and offers only one event per entry, so all a
 * caller does is subscribe to them.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    /// <summary>The settings menu.</summary>
    public interface IPageSettingsCategoriesView : IView
    {
        event EventHandler BackEvent;

        event EventHandler SettingsCommonEvent;

        event EventHandler SettingsRestrictionsEvent;

        event EventHandler SettingsScannersEvent;

        event EventHandler SettingsTemplatesEvent;

        event EventHandler SettingsWorkEvent;
    }
}
