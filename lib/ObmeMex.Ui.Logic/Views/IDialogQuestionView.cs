namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogQuestionView : IDialog
    {
        string Message { get; set; }

        bool DefaultYes { get; set; }

        /// <summary>True when the user answered yes.</summary>
        bool InputResult { get; }
    }
}
