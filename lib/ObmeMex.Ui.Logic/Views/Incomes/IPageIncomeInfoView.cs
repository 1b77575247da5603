/*
 * Defines the income header page. The presenter hands over an Income, switches editing on or off
 * and sets the captions of the back, to-input and approve buttons. The view raises back, edit,
 * confirm, contractor choice, navigation to input, list and summary, and text edit events; only
 * text edit carries its own argument type.
 */
using System;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница заголовка накладной (просмотр и изменение).
    /// </summary>
    public interface IPageIncomeInfoView : IView
    {
        event EventHandler BackEvent;
        event EventHandler EditEvent;
        event EventHandler ConfirmEvent;
        event EventHandler ChooseContractorEvent;
        event EventHandler ToInputEvent;
        event EventHandler ToListEvent;
        event EventHandler ToSummaryEvent;
        event EventHandler<TextEditEventArgs> TextEditEvent;

        void SetIncome(Income income);
        void SetAllowEdit();
        void SetDisallowEdit();
        void SetBackButtonCaption(string caption);
        void SetToInputButtonCaption(string caption);
        void SetApproveButtonCaption(string caption);
    }
}
