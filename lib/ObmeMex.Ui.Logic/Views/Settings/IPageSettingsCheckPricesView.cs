/*
 * Contract for price-check settings. The prefix and day limits go in and come out as raw strings,
 * so any code that needs the limits as numbers has to parse them.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsCheckPricesView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        string PriceTicketPrefix { get; set; }

        string PriceTicketMaxDays { get; set; }

        string PriceTicketWarnDays { get; set; }

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }
    }
}
