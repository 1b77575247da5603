/*
 * Contract for the page that picks an order receive date. Date holds the choice, and three events
 * report back, to pick from a list or to receive everything.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Orders
{
    /// <summary>
    /// Страница выбора даты получения заказов.
    /// </summary>
    public interface IPageOrderReceiveDateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ChooseFromListEvent;
        event EventHandler ReceiveAllEvent;

        DateTime Date { get; set; }

    }
}
