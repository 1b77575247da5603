using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    /// <summary>The menu of the work settings, one entry per kind of document.</summary>
    public interface IPageSettingsDocCategoriesView : IView
    {
        event EventHandler BackEvent;

        event EventHandler InventarizationEvent;

        event EventHandler IncomeEvent;

        event EventHandler PriceTicketEvent;

        event EventHandler OutgoEvent;

        event EventHandler PayCheckEvent;

        event EventHandler OrderEvent;
    }
}
