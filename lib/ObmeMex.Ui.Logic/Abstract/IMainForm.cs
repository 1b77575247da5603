namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>The program's main window (a Form).</summary>
    public interface IMainForm
    {
        void Close();
    }
}
