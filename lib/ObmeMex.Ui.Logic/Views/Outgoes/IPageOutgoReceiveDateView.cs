using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница выбора даты получения расходных накладных с сервера.
    /// </summary>
    public interface IPageOutgoReceiveDateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ChooseFromListEvent;
        event EventHandler ReceiveAllEvent;

        DateTime Date { get; set; }
    }
}
