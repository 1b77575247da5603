/*
 * Contract for check settings. It has three boolean options, no lists, and only Save and Back
 * events.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsPayCheckView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }

        bool AskPayCheckBarcode { get; set; }
    }
}
