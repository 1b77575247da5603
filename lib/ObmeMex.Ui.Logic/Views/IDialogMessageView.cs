/*
 * A modal message dialog that carries text and an exception, styled as error, info or warning.
 */
using System;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogMessageView : IDialog
    {
        string Message { get; set; }

        Exception Exception { get; set; }

        void SetError();

        void SetInfo();

        void SetWarn();
    }
}
