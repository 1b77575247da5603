namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>The list-view counterpart of ITextBoxBehaviourFactory, chosen by the container the same way.
    /// No view of the program asks it for a behaviour, so it has no members.</summary>
    public interface IListViewBehaviourFactory
    {
    }
}
