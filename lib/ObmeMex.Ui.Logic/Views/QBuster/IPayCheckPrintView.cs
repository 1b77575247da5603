using System;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.QBuster
{
    /// <summary>
    /// Страница зафиксированного чека: номер, сумма и строки.
    /// </summary>
    public interface IPayCheckPrintView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NewEvent;
        event EventHandler PrintEvent;

        void SetPayCheck(PayCheck payCheck);
    }
}
