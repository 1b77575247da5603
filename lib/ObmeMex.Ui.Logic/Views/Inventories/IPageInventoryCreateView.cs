using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница создания описи: свободной или по группам.
    /// </summary>
    public interface IPageInventoryCreateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ByGroupEvent;
        event EventHandler FreeEvent;
    }
}
