using ObmeMex.Domain.Abstract;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>ResolveSettingsFactory() comes from IDomainContainer (settings are domain; OutgoHeaderService needs it).</summary>
    public interface IUiLogicContainer : IDomainContainer
    {
        ITextBoxBehaviourFactory ResolveTextBoxBehaviourFactory();

        IListViewBehaviourFactory ResolveListViewBehaviourFactory();

        IDialogFactory ResolveDialogFactory();
    }
}
