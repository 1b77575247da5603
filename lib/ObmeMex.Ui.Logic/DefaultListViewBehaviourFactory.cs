/*
 * Implements IListViewBehaviourFactory with an empty body and adds nothing of its own.
 */
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    public class DefaultListViewBehaviourFactory : IListViewBehaviourFactory
    {
    }
}
