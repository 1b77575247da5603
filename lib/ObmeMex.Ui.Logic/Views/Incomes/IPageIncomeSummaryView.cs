using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница сводки по накладной: надо и факт по количеству, суммам и строкам.
    /// </summary>
    public interface IPageIncomeSummaryView : IView
    {
        event EventHandler BackEvent;

        void SetInformation(IEnumerable<InfoRow> rows);
    }
}
