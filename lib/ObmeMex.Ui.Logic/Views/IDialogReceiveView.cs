using ObmeMex.Domain.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    /// <summary>The exchange dialog: shows the data source's messages and progress, lets the user cancel.</summary>
    public interface IDialogReceiveView : IDialog
    {
        string Message { get; set; }

        void SetExternalDataSource(IExternalDataSource externalDataSource);

        /// <summary>Closes the dialog; may be called from another thread.</summary>
        void CloseView();
    }
}
