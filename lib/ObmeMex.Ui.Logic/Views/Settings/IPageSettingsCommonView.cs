/*
 * Contract for the common settings page. Server address and timeouts, device id, password options,
 * directories, font sizes and document retention are read-write properties. The numeric fields are
 * nullable, so an empty box can be told apart from zero. CheckConnectionEvent and TextEditEvent
 * ask the caller to act, and SaveEvent asks for the values to be kept.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsCommonView : IView
    {
        event EventHandler BackEvent;

        event EventHandler SaveEvent;

        event EventHandler CheckConnectionEvent;

        event EventHandler ExpandExtraSettingsEvent;

        event EventHandler<TextEditEventArgs> TextEditEvent;

        string DeviceServiceIpAddress { get; set; }

        int? ControlPort { get; set; }

        int? ConnectionOpenTimeout { get; set; }

        int? ConnectionCloseTimeout { get; set; }

        int? TransmitTimeout { get; set; }

        string DeviceId { get; set; }

        string SettingsPassword { get; set; }

        bool UsePasswordForDbList { get; set; }

        bool UsePasswordForExit { get; set; }

        string DatabaseDirectoryPath { get; set; }

        string TempDirectoryPath { get; set; }

        decimal? TitleFontSize { get; set; }

        decimal? RegularFontSize { get; set; }

        decimal? SmallFontSize { get; set; }

        bool DeleteDocumentsAfterTransmit { get; set; }

        /// <summary>Throws InvalidOperationException when nothing is chosen.</summary>
        DocumentRetentionIntervals DocumentRetentionIntervals { get; set; }

        /// <summary>
        /// The extra settings block is shown and hidden only through this pair;
        /// ExpandExtraSettingsEvent itself carries no visibility state.
        /// </summary>
        void ShowExtraSettings();

        void HideExtraSettings();
    }
}
