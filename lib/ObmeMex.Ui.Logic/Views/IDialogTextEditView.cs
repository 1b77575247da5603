/*
 * A modal text editing dialog with an option for scanner input and a confirmation flag.
 */
namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogTextEditView : IDialog
    {
        string EditText { get; set; }

        bool AllowScanner { get; set; }

        bool InputResult { get; }
    }
}
