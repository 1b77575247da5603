/*
 * Checks the transition table built by DefaultStateTransitionFactory and the ViewStateMachine that
 * uses it. The table maps a pair of screen and command to the next screen. The machine starts on a
 * given screen, gets that screen's presenter from its view-state factory, and reports each
 * MoveNext through CurrentChanged. The fake factory builds presenters that report back the state
 * they were created with, so every lookup uses exactly the screen that the test names.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.ViewStates;
using Xunit;

namespace ObmeMex.Tests.Shell
{
    public class TransitionTableTests
    {
        [Fact]
        public void TheTableBuildsWithOneRowPerScreenAndCommand()
        {
            // A key given twice (also under an alias of the same screen) would throw here, at the program's start.
            var table = new DefaultStateTransitionFactory().Create();

            // The key is a StateTransition of source screen and command. These two spot checks
            // confirm rows from the start screen.
            Assert.Equal(ViewState.PageDivisions, table[new ViewStateMachine.StateTransition(ViewState.PageStart, Command.ToIncomesList)]);
            Assert.Equal(ViewState.PageSettingsCategories, table[new ViewStateMachine.StateTransition(ViewState.PageStart, Command.ToSettings)]);
        }

        [Theory]
        [InlineData(ViewState.PageStart, Command.ToIncomesList, ViewState.PageDivisions)]
        [InlineData(ViewState.PageDivisions, Command.Next, ViewState.PageSprav)]
        [InlineData(ViewState.PageDivisions, Command.Menu, ViewState.PageDbFiles)]
        [InlineData(ViewState.DbFiles, Command.Back, ViewState.PageDivisions)]
        [InlineData(ViewState.PageDivisions, Command.PreviousView, ViewState.PageStart)]
        [InlineData(ViewState.PageSprav, Command.First, ViewState.PageChooseMode)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageIncomeCreate, ViewState.PageIncomeList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageInventoryCreate, ViewState.PageInventoryList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageOutgoCreate, ViewState.PageOutgoList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageOrderCreate, ViewState.PageOrderList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageQBusterActions, ViewState.PagePayCheck)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageCheckPrices, ViewState.PageCheckPricesList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_PageCheckMobilePrices, ViewState.PageCheckMobilePricesList)]
        [InlineData(ViewState.PageChooseMode, Command.Nav_TrustedAcceptance, ViewState.PageTrustedAcceptance)]
        [InlineData(ViewState.PageStart, Command.ToSettings, ViewState.PageSettingsCategories)]
        [InlineData(ViewState.PageSettingsCategories, Command.SettingsWork, ViewState.PageSettingsDocCategories)]
        [InlineData(ViewState.LeftNavigation, Command.Order, ViewState.PageSettingsOrder)]
        [InlineData(ViewState.PageContinueSettingsRetulenOrder, Command.MoveRoot, ViewState.PageSettingsDocCategories)]
        [InlineData(ViewState.Settings, Command.GoBack, ViewState.PageSettingsCategories)]
        [InlineData(ViewState.PageSettingsCategories, Command.Back, ViewState.PageStart)]
        public void TheMachineMovesFromThePresentersOwnScreen(ViewState from, Command command, ViewState to)
        {
            // The third argument is the starting screen, and its presenter comes from the fake
            // factory.
            var machine = new ViewStateMachine(new FakeViewStateFactory(), new DefaultStateTransitionFactory(), from);
            var changed = 0;
            // Counts every CurrentChanged raise, so the test can check that one move gives one
            // event.
            machine.CurrentChanged += (s, e) => changed++;

            Assert.Equal(to, machine.MoveNext(command));
            // A successful move raises the change event exactly once.
            Assert.Equal(1, changed);
        }

        [Fact]
        public void AnUnknownMoveIsRefusedAndTheScreenStays()
        {
            var machine = new ViewStateMachine(new FakeViewStateFactory(), new DefaultStateTransitionFactory(), ViewState.PageStart);

            // Assert.Throws wants exactly Exception, so a subclass such as
            // InvalidOperationException would fail this test. The Save command has no row from
            // PageStart.
            var ex = Assert.Throws<Exception>(() => machine.MoveNext(Command.Save));

            Assert.Contains("Недопустимый переход", ex.Message);
            // The refused move leaves the machine's current presenter on the starting screen.
            Assert.Equal(ViewState.PageStart, machine.Current.ViewState);
        }

        private class FakeViewStateFactory : IViewStateFactory
        {
            public Presenter Create(ViewState viewState)
            {
                // Each request gets a fresh presenter that reports back the requested state.
                return new FakePresenter(viewState);
            }

            public IMainForm Create()
            {
                // Any call for the main form fails the test.
                throw new NotSupportedException();
            }
        }

        private class FakePresenter : Presenter
        {
            private readonly ViewState _viewState;

            /// <summary>
            /// The base class is given a view whose members do nothing.
            /// </summary>
            public FakePresenter(ViewState viewState) : base(new FakeView())
            {
                _viewState = viewState;
            }

            /// <summary>
            /// The title is just the enum name.
            /// </summary>
            public override string PageTitle { get { return _viewState.ToString(); } }
            public override ViewState ViewState { get { return _viewState; } }
            public override void Activate(ViewState viewState) { }
            public override void Deactivate(ViewState viewState) { }
        }

        private class FakeView : IView
        {
            public bool InvokeRequired { get { return false; } }
            /// <summary>
            /// Because InvokeRequired is false and Invoke runs the delegate at once on the calling
            /// thread, code that would hand work to a UI thread runs inline in the test.
            /// </summary>
            public object Invoke(Delegate method) { return method.DynamicInvoke(); }
            public object Invoke(Delegate method, params object[] args) { return method.DynamicInvoke(args); }
            public void Show() { }
            public void Hide() { }
            public void Refresh() { }
            public void SetFocus() { }
            public void SetSize(int width, int height) { }
            public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize) { }
            public void ClearView() { }
        }
    }
}
