/*
 * Declares a container that extends the UI-logic, data-access and domain containers and adds
 * resolvers for the main form, the view-state and transition factories, dialog presenters and the
 * view-state machine.
 */
using System.Collections.Generic;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Abstract;
using ObmeMex.Ui.Logic.Abstract;
using static ObmeMex.ViewStates.ViewStateMachine;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Initialization
{
	public interface IRunMobileContainer :
		IUiLogicContainer,
		IDalContainer,
		IDomainContainer
	{

		Ui.Logic.Abstract.IMainForm ResolveMainForm();

		IViewStateFactory ResolveViewStateFactory();

		IStateTransitionFactory ResolveStateTransitionFactory();

		IDialogPresenter ResolveDialogPresenter(Presenter presenter);

		IViewStateMachine ResolveViewStateMachine();

	}

	public interface IViewStateFactory
	{
		/// <summary>
		/// Builds the presenter for the given view state.
		/// </summary>
		Presenter Create(ViewState viewState);
		Ui.Logic.Abstract.IMainForm Create();
	}

	public interface IStateTransitionFactory
	{
		/// <summary>
		/// Returns a table keyed by StateTransition that gives the ViewState each transition leads
		/// to.
		/// </summary>
		IDictionary<StateTransition, ViewState> Create();
	}

	public interface IViewStateMachine
	{
		ViewState MoveNext(Command command);
		Presenter Current { get; }
		event System.EventHandler CurrentChanged;
		void Rebuild();
	}


}
