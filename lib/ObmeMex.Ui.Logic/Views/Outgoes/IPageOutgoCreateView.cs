/*
 * Contract for creating an outgoing invoice. DateTime and Number are editable fields, and
 * SetContractor shows the chosen contractor. TextEditEvent asks for a text edit, and the new text
 * comes back through the args' ResultAction.
 */
using System;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница создания расходной накладной.
    /// </summary>
    public interface IPageOutgoCreateView : IView
    {
        event EventHandler BackEvent;
        event EventHandler CreateEvent;
        event EventHandler ChooseContractorEvent;
        event EventHandler<TextEditEventArgs> TextEditEvent;

        DateTime DateTime { get; set; }
        string Number { get; set; }

        void SetContractor(Contractor contractor);
    }
}
