using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница получения накладных с сервера: выбор даты и способа получения.
    /// </summary>
    public interface IPageIncomeReceiveDateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ChooseFromListEvent;
        event EventHandler ReceiveAllEvent;
        event EventHandler GetAllEvent;

        DateTime Date { get; set; }
    }
}
