namespace ObmeMex.Ui.Logic.Views
{
    /// <summary>A modal dialog: its title and showing it.</summary>
    public interface IDialog
    {
        string Title { get; set; }

        void ShowView();
    }

    /// <summary>What a selection dialog gives back: confirmed or not, and the value chosen.</summary>
    public interface IDialogResult<T>
    {
        T SelectedItem { get; }

        bool InputResult { get; }
    }

    /// <summary>The two filter captions of a filtered selection dialog.</summary>
    public interface IDialogFilters
    {
        string Filter1Name { get; set; }

        string Filter2Name { get; set; }
    }
}
