/*
 * Contract for the outgoing invoice header page. SetOutgo fills it, and SetAllowEdit and
 * SetDisallowEdit switch between viewing and editing. Three caption setters let the caller relabel
 * the approve, back and to-input buttons. Choosing a contractor and editing text are requested
 * through events.
 */
using System;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Outgoes
{
    /// <summary>
    /// Страница заголовка расходной накладной (просмотр и правка).
    /// </summary>
    public interface IPageOutgoInfoView : IView
    {
        event EventHandler BackEvent;
        event EventHandler ConfirmEvent;
        event EventHandler ChooseContractorEvent;
        event EventHandler EditEvent;
        event EventHandler ToInputEvent;
        event EventHandler ToListEvent;
        event EventHandler<TextEditEventArgs> TextEditEvent;

        void SetOutgo(Outgo outgo);
        void SetAllowEdit();
        void SetDisallowEdit();
        void SetApproveButtonCaption(string caption);
        void SetBackButtonCaption(string caption);
        void SetToInputButtonCaption(string caption);
    }
}
