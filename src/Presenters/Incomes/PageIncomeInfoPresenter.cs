/*
 * Shows one income document taken from the shared State and lets the user approve it, edit it,
 * move to its input or summary pages, or leave. Activate builds an IncomeContext from State. It
 * then subscribes UpdateIncome to the income's PropertyChanged and fills the view in read-only
 * mode. From then on, every notification the income raises is saved through the division's data
 * source, so approving is just toggling IsApproved. Deactivate unsubscribes and drops the context.
 * MoveBack also disposes the income and clears its State keys, keeping only the key of the last
 * selected income for the previous page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Presenters.Incomes
{
	public class PageIncomeInfoPresenter : Presenter
	{
		#region Fields...
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PageIncomeInfoPresenter));

		private readonly IPageIncomeInfoView _currentView;
		/// <summary>
		/// Set by Activate and cleared by Deactivate; the view event handlers and the
		/// IncomeDataSource property dereference it, so they assume the page is active.
		/// </summary>
		private IncomeContext _context;
		#endregion

		#region Properties...
		/// <summary>
		/// Resolved anew on every access for the current context's division, so it follows whatever
		/// context Activate last created.
		/// </summary>
		private IIncomeDataSource IncomeDataSource
		{
			get { return this.Container.ResolveIncomeDataSource(_context.Division); }
		}
		#endregion

		#region Constructors...
		public PageIncomeInfoPresenter(IPageIncomeInfoView currentView)
			: base(currentView)
		{
			_currentView = currentView;

			BindViewEvents();
		}
		#endregion

		#region Base Presenter implementation...
		public override string PageTitle { get { return "Накладная"; } }
		public override ViewState ViewState { get { return ViewState.PageIncomeInfo; } }

		/// <summary>
		/// If the context can't be built from State, the error is logged and shown and the page
		/// backs out through MoveBack before anything is subscribed or bound to the view.
		/// </summary>
		public override void Activate(ViewState viewState)
		{
			try
			{
				_context = IncomeContext.Create(State);
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message, ex);
				DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			// Must be undone in Deactivate, otherwise the income would keep calling this presenter
			// and saving after the page is left.
			_context.Income.PropertyChanged += UpdateIncome;

			// Set before the income reaches the view so the button matches the current approval
			// state.
			SetApprovedCaption();

			_currentView.SetIncome(_context.Income);
			_currentView.SetDisallowEdit();

			_currentView.SetBackButtonCaption("Назад");
			_currentView.SetToInputButtonCaption("К вводу");
		}


		private void BindViewEvents()
		{
			_currentView.EditEvent += (sender, e) =>
				{
					if (!_context.Income.IsApproved)
					{
						MoveNext(Ui.Logic.ViewStates.Command.ChangeMainInfo);
					}
					else DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную.", "Сообщение.");
				};

			_currentView.BackEvent += (sender, e) => MoveBack();

			// Only flips the flag; the caption refresh and the save happen in UpdateIncome when
			// the income reports the change.
			_currentView.ConfirmEvent += (sender, e) => _context.Income.IsApproved = !_context.Income.IsApproved;

			_currentView.ToInputEvent += (sender, e) =>
				{
					if (_context.Income.IsApproved)
					{
						DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную.", "Сообщение.");
						return;
					}

					// Drops any stored income item so the input page does not pick up a previously
					// selected line from State.
					State.Remove(IncomeContext.IncomeItemStateKey);
					MoveNext(Ui.Logic.ViewStates.Command.ToIncomeInput);
				};

			_currentView.ToListEvent += (sender, e) => MoveNext(Ui.Logic.ViewStates.Command.ToIncomes);

			_currentView.ToSummaryEvent += (sender, e) => MoveNext(Ui.Logic.ViewStates.Command.ToIncomeSummary);
		}

		public override void Deactivate(ViewState viewState)
		{
			// The context is null when Activate failed, so there is nothing to unsubscribe.
			if (_context != null)
			{
				_context.Income.PropertyChanged -= UpdateIncome;
			}

			_currentView.ClearView();
			_context = null;
		}
		#endregion

		#region Methods...
		private void MoveBack()
		{
			// The key must be read before RemoveIncome deletes the income from State; with no
			// income, any stale key is removed instead.
			var income = State.GetOrDefault<Income>(IncomeContext.IncomeStateKey);
			if (income == null)
			{
				State.Remove(IncomeContext.LastSelectedIncomeKeyStateKey);
			}
			else
			{
				State.AddOrReplaceState(IncomeContext.LastSelectedIncomeKeyStateKey, income.Key);
			}

			RemoveIncome();
			MoveNext(Ui.Logic.ViewStates.Command.Back);
		}

		private void RemoveIncome()
		{
			var income = State.GetOrDefault<Income>(IncomeContext.IncomeStateKey);

			if (income != null)
			{
				income.Dispose();
			}

			State.Remove(IncomeContext.IncomeStateKey);
			State.Remove(IncomeContext.IncomeItemStateKey);

			// The default is a new list, so a missing entry yields an empty list. The stored list
			// is cleared in place before its key is removed, so any other holder of the same
			// instance also sees it empty.
			var list = State.GetOrDefault(IncomeContext.IncomesSortedStateKey, new List<Income>());
			if (list != null)
				list.Clear();

			State.Remove(IncomeContext.IncomesSortedStateKey);

		}

		private void SetApprovedCaption()
		{
			SetApprovedCaption(_context.Income.IsApproved ? "Разутвердить" : "Утвердить");
		}

		private void SetApprovedCaption(string text)
		{
			_currentView.SetApproveButtonCaption(text);
		}

		/// <summary>
		/// Saves on every property notification, not only IsApproved. A failed save is logged and
		/// shown, but the in-memory change is kept.
		/// </summary>
		private void UpdateIncome(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsApproved")
			{
				SetApprovedCaption();
			}

			try
			{
				IncomeDataSource.UpdateIncome(_context.Income);
			}
			catch (Exception ex)
			{
				Log.Error("Ошибка сохранения заголовка накладной.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка сохранения заголовка накладной.", ex);
			}
		}
		#endregion
	}
}
