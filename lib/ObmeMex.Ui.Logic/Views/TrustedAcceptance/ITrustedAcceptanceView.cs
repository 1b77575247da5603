using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.TrustedAcceptance
{
    /// <summary>
    /// Страница доверительной приёмки: ШК документа поставщика отправляется серверу на проведение.
    /// </summary>
    public interface ITrustedAcceptanceView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> TransmitEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }
    }
}
