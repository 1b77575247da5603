/*
 * Shows the header of one outgo taken from shared State and lets the user toggle its approval,
 * edit it, go to item input, open the list, or go back. While active it listens to the outgo's
 * PropertyChanged and writes each change to the outgo data source, refreshing the approve button
 * caption when approval changes. Editing and item input are refused for an approved outgo. Going
 * back records the outgo key as the last selected one, then disposes the outgo and removes it and
 * the sorted outgo list from State.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using log4net;

using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Outgoes {
	/// <summary>
	/// Презентер информации о накладной.
	/// </summary>
	public class PageOutgoInfoPresenter : Presenter {
		#region Статические поля.

		private static readonly ILog Log = LogManager.GetLogger(typeof(PageOutgoInfoPresenter));

		#endregion

		#region Поля.

		private readonly IPageOutgoInfoView _currentView;
		private OutgoContext _context;

		#endregion

		#region Не публичные свойства.

		private IOutgoDataSource OutgoDataSource {
			// Resolved on each access for the division of the current context; requires _context
			// to be set.
			get { return Container.ResolveOutgoDataSource(_context.Division); }
		}

		#endregion

		/// <summary>
		/// Заголовок страницы.
		/// </summary>
		public override string PageTitle {
			get { return "Накладная"; }
		}

		/// <summary>
		/// Состояние в котором данная страница отображается.
		/// </summary>
		public override ViewState ViewState {
			get { return ViewState.OutgoInfo; }
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="currentView">Активное представление прецентера.</param>
		public PageOutgoInfoPresenter(IPageOutgoInfoView currentView)
			: base(currentView) {
			_currentView = currentView;

			BindViewEvents();
		}

		/// <summary>
		/// Активировать отображение.
		/// </summary>
		/// <param name="viewState">Состояние, из которого был произведен переход (перед активизацией).</param>
		public override void Activate(ViewState viewState) {
			try {
				// On failure the page is left before any subscription is made.
				_context = OutgoContext.Create(State);
			}
			catch (Exception ex) {
				Log.Error(ex.Message, ex);
				DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			// Removed again in Deactivate; without that, changes to the outgo would keep saving
			// through this presenter after the page is left.
			_context.Outgo.PropertyChanged += UpdateOutgo;

			SetApprovedCaption();

			// Заголовок документа.
			_currentView.SetOutgo(_context.Outgo);
			_currentView.SetDisallowEdit();
			_currentView.SetBackButtonCaption("Назад");
			_currentView.SetToInputButtonCaption("К вводу");
		}

		/// <summary>
		/// Привязка событий.
		/// </summary>
		private void BindViewEvents() {
			_currentView.EditEvent += (s, e) => {
				if (_context.Outgo.IsApproved) {
					DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную расходную накладную.", "Сообщение.");
					return;
				}
				MoveNext(Command.EditOutgo);
			};
			_currentView.BackEvent += (s, e) => MoveBack();
			// Nothing is saved here; the save and caption update rely on the outgo raising
			// PropertyChanged, handled by UpdateOutgo.
			_currentView.ConfirmEvent += (s, e) => _context.Outgo.IsApproved = !_context.Outgo.IsApproved;
			_currentView.ToInputEvent += (s, e) => {
				if (_context.Outgo.IsApproved) {
					DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную расходную накладную.", "Сообщение.");
					return;
				}
				// Clears any item kept in State before moving to item input.
				State.Remove("OutgoItem");
				MoveNext(Command.AddOutgoItem);
			};
			_currentView.ToListEvent += (s, e) => MoveNext(Command.Outgo);
		}

		/// <summary>
		/// Освободить объекты.
		/// </summary>
		/// <param name="viewState">Состояние, в которое будет произведен переход (после деактивации).</param>
		public override void Deactivate(ViewState viewState) {
			// Null when Activate failed before the context was created.
			if (_context != null) {
				_context.Outgo.PropertyChanged -= UpdateOutgo;
			}

			_currentView.ClearView();
			_context = null;
		}

		/// <summary>
		/// Вернуться в список накладных.
		/// </summary>
		private void MoveBack() {
			var outgo = State.GetOrDefault<Outgo>("Outgo");
			if (outgo == null) {
				State.Remove("LastSelectedOutgoKey");
			}
			else {
				// Saved before RemoveOutgo disposes the outgo and removes it from State.
				State.AddOrReplaceState("LastSelectedOutgoKey", outgo.Key);
			}

			RemoveOutgo();
			MoveNext(Command.Back);
		}

		/// <summary>
		/// Освобождает память, занимаемую объектом Outgo.
		/// </summary>
		private void RemoveOutgo() {
			var outgo = State.GetOrDefault<Outgo>("Outgo");
			if (outgo != null) {
				outgo.Dispose();
			}
			State.Remove("Outgo");
			State.Remove("OutgoItem");

			// Emptied in place before removal, so any other holder of the same list instance also
			// sees it empty.
			var outgoesSorted = State.GetOrDefault("OutgoesSorted", new List<Outgo>());
			if (outgoesSorted != null) {
				outgoesSorted.Clear();
			}
			State.Remove("OutgoesSorted");
		}

		/// <summary>
		/// Обновляет кнопку утвержден.
		/// </summary>
		private void SetApprovedCaption() {
			SetApprovedCaption(_context.Outgo.IsApproved ? "Разутвердить" : "Утвердить");
		}

		/// <summary>
		/// Обновляет кнопку утвержден.
		/// </summary>
		private void SetApprovedCaption(string text) {
			_currentView.SetApproveButtonCaption(text);
		}

		/// <summary>
		/// Сохраняет все изменения в накладной.
		/// </summary>
		private void UpdateOutgo(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "IsApproved") {
				SetApprovedCaption();
			}
			try {
				// Every property change saves the whole outgo; a failed save is logged and shown,
				// but the in-memory change is kept.
				OutgoDataSource.UpdateOutgo(_context.Outgo);
			}
			catch (Exception ex) {
				Log.Error("Ошибка сохранения заголовка накладной.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка сохранения заголовка накладной.", ex);
			}
		}
	}
}
