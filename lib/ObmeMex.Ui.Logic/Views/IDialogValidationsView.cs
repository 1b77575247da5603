/*
 * A modal dialog that is given a sequence of Validation objects to display.
 */
using System.Collections.Generic;
using ObmeMex.Domain.Data;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogValidationsView : IDialog
    {
        void SetValidations(IEnumerable<Validation> validations);
    }
}
