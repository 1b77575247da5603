/*
 * Finite state machine over screens. A transition table from the factory maps each (current
 * ViewState, Command) pair to the next ViewState. Presenters are created lazily per state and
 * cached, so returning to a state reuses the same presenter. MoveNext looks up the target,
 * switches Current and raises CurrentChanged. Rebuild reloads the table and empties the presenter
 * cache.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.ViewStates
{
    public class ViewStateMachine : IViewStateMachine
    {
        private readonly IViewStateFactory _viewStateFactory;
        private readonly IStateTransitionFactory _stateTransitionFactory;
        /// <summary>
        /// Presenter cache keyed by state, filled only through GetPresenterForState.
        /// </summary>
        private readonly Dictionary<ViewState, Presenter> _states;
        /// <summary>
        /// Not readonly because Rebuild replaces it. The factory's result is copied into a new
        /// dictionary.
        /// </summary>
        private Dictionary<StateTransition, ViewState> _transitions;

        public Presenter Current { get; private set; }

        public event EventHandler CurrentChanged;

        public ViewStateMachine(IViewStateFactory viewStateFactory, IStateTransitionFactory stateTransitionFactory, ViewState startState)
        {
            if (viewStateFactory == null)
                throw new ArgumentNullException("viewStateFactory");
            if (stateTransitionFactory == null)
                throw new ArgumentNullException("stateTransitionFactory");

            _viewStateFactory = viewStateFactory;
            _stateTransitionFactory = stateTransitionFactory;
            _states = new Dictionary<ViewState, Presenter>();
            _transitions = new Dictionary<StateTransition, ViewState>(_stateTransitionFactory.Create());
            // The start presenter is built at construction, so the view state factory must be able
            // to create startState by then.
            Current = GetPresenterForState(startState);
        }

        /// <summary>
        /// For example, with Current in state A and command C, the lookup key is StateTransition(A,
        /// C). If the table has no such key, an exception naming the pair is thrown, which
        /// Presenter.MoveNext catches and reports.
        /// </summary>
        private ViewState GetNext(Command command)
        {
            ViewState viewState;
            var transition = new StateTransition(Current.ViewState, command);
            if (!_transitions.TryGetValue(transition, out viewState))
                throw new Exception("Недопустимый переход: " + Current.ViewState + " -> " + command);
            return viewState;
        }

        private Presenter GetPresenterForState(ViewState viewState)
        {
            if (!_states.ContainsKey(viewState))
                _states.Add(viewState, _viewStateFactory.Create(viewState));
            return _states[viewState];
        }

        /// <summary>
        /// GetNext runs before Current is assigned, so an invalid command leaves Current unchanged
        /// and raises no CurrentChanged event.
        /// </summary>
        public ViewState MoveNext(Command command)
        {
            Current = GetPresenterForState(GetNext(command));
            OnCurrentChanged();
            return Current.ViewState;
        }

        protected virtual void OnCurrentChanged()
        {
            var handler = CurrentChanged;
            if (handler != null) 
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Current keeps its old presenter even though the cache is cleared. A later move into that
        /// same state creates a fresh presenter.
        /// </summary>
        public void Rebuild()
        {
            _transitions = new Dictionary<StateTransition, ViewState>(_stateTransitionFactory.Create());
            _states.Clear();
        }

        /// <summary>
        /// Dictionary key for the transition table. Equals and GetHashCode compare the state and
        /// command values, so a newly built instance finds the entry stored under an equal pair.
        /// </summary>
        public class StateTransition
        {
            private readonly ViewState _currentViewState;
            private readonly Command _command;

            public StateTransition(ViewState currentViewState, Command command)
            {
                _currentViewState = currentViewState;
                _command = command;
            }

            public override bool Equals(Object obj)
            {
                var other = obj as StateTransition;
                if (other == null)
                    return false;
                return (_currentViewState == other._currentViewState && _command == other._command);
            }

            public override int GetHashCode()
            {
                // Both parts are weighted by 31. For example, hashes 2 and 5 give 17 + 62 + 155 =
                // 234, and swapping them gives the same result. Equal pairs always give equal
                // hashes, as Equals requires.
                return 17 + 31 * _currentViewState.GetHashCode() + 31 * _command.GetHashCode();
            }
        }
    }
}
