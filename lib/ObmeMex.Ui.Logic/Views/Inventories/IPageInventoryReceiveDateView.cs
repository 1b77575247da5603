using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница выбора даты получения описей.
    /// </summary>
    public interface IPageInventoryReceiveDateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ReceiveAllEvent;

        DateTime Date { get; set; }
    }
}
