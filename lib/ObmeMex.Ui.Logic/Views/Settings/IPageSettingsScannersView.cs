/*
 * Contract for scanner settings. SetScanners and SetTimeouts fill the two choices, and
 * CurrentScannerDefinition and CurrentTimeoutDefinition read and set the chosen entries.
 * UseScanner is a plain switch.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsScannersView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        bool UseScanner { get; set; }

        ScannerDefinition CurrentScannerDefinition { get; set; }

        TimeoutDefinition CurrentTimeoutDefinition { get; set; }

        void SetScanners(IEnumerable<ScannerDefinition> scanners);

        void SetTimeouts(IEnumerable<TimeoutDefinition> timeouts);
    }
}
