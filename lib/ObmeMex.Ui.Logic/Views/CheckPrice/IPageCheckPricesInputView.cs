using System;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.CheckPrice
{
    /// <summary>
    /// Страница проверки ценников: ввод ШК ценника или товара, количество и формат ценников для перепечати.
    /// </summary>
    public interface IPageCheckPricesInputView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> AddEvent;
        event EventHandler<EventArgs> SelectReportEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }

        int? QtyToPrint { get; set; }

        string ReportName { get; set; }

        void SetItem(Assortment assortment, DateTime? ticketDate);

        void SetTotalPricesRead(int val);

        void FocusOnBarcode();
    }
}
