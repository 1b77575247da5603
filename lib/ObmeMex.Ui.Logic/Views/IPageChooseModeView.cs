/*
 * The mode menu page raises one event per work mode, such as inventory, income, price checks,
 * outgo and orders, plus back; HideTrustedAcceptance lets the presenter remove that option.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IPageChooseModeView : IView
    {
        event EventHandler InventoryEvent;

        event EventHandler IncomeEvent;

        event EventHandler CheckPricesEvent;

        event EventHandler OutgoEvent;

        event EventHandler QbusterEvent;

        event EventHandler OrderEvent;

        event EventHandler CheckMobilePricesEvent;

        event EventHandler TrustedAcceptanceEvent;

        event EventHandler BackEvent;

        void HideTrustedAcceptance();
    }
}
