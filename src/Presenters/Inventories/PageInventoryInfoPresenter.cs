/*
 * Runs the inventory info page. Activate builds an InventoryContext from the shared State; if that
 * fails, it logs, shows an error and goes back. It then subscribes to the inventory's
 * PropertyChanged and fills the view, and Deactivate removes that subscription and clears the
 * view. View events are bound once in the constructor and either navigate or change approval and
 * mode on the inventory. Inventory changes then come back through UpdateInventory, which refreshes
 * the view and saves the header. Going back disposes the inventory and removes its State entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using log4net;

using ObmeMex.Contexts;
using ObmeMex.DAL;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Presenters.Inventories
{
	public sealed class PageInventoryInfoPresenter : Presenter
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryInfoPresenter));
		private readonly IPageInventoryInfoView _currentView;
		
		private IList<IListItem<InventoryMode>> _modes;
		private InventoryContext _context;
		/// <summary>
		/// Resolved again on each access from the current context's division, so it works only
		/// while _context is set, between Activate and Deactivate.
		/// </summary>
		private IInventoryDataSource InventoryDataSource { get { return Container.ResolveInventoryDataSource(_context.Division); } }
		public override string PageTitle { get { return "Опись"; } }

		public override ViewState ViewState
		{
			get { return ViewState.PageInventoryInfo; }
		}
		
		public PageInventoryInfoPresenter(IPageInventoryInfoView currentView)
			: base(currentView)
		{
			if (currentView == null)
				throw new ArgumentNullException("currentView");

			_currentView = currentView;
			BindViewEvents();
		}

		public override void Activate(ViewState viewState)
		{
			try
			{
				 // If Create throws, nothing is subscribed and _context keeps its previous value,
				 // which Deactivate leaves null.
				 _context = InventoryContext.Create(State);

			}
			catch (Exception e)
			{
				Log.Error(e.Message, e);
				DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}
			// Paired with the removal in Deactivate so that handlers do not pile up across
			// activations.
			_context.Inventory.PropertyChanged += UpdateInventory;

			SetApprovedCaption();
			if (!_context.Inventory.HasAssortmentGroups)
				_currentView.SetDisallowGroups();
			else
				_currentView.SetAllowGroups();

			_currentView.SetInventory(_context.InventorySheet, _context.Inventory);
			_currentView.SetDisallowEdit();
			
			_currentView.SetBackButtonCaption("Назад");
			_currentView.SetToInputButtonCaption("К вводу");
		}

		private void BindViewEvents()
		{
			// These handlers are attached for the presenter's whole lifetime but read _context
			// when they fire, so they assume the page is active.
			_currentView.BackEvent += (s, e) => MoveBack();
			_currentView.ChangeModeEvent += (s, e) => ChangeMode();
			// Only the flag is flipped here; the caption update and the save happen in
			// UpdateInventory when the inventory reports the IsApproved change.
			_currentView.ApproveEvent +=
				(s, e) =>  _context.Inventory.IsApproved = !_context.Inventory.IsApproved;
			
			_currentView.EditEvent += (s, e) => MoveNext(Command.PageEditInventory);
			_currentView.ListEvent += (s, e) => MoveNext(Command.PageListInventories);
			_currentView.ShowGroupEvent += (s, e) => MoveNext(Command.PageInventoryGroups);
			
			_currentView.NextEvent +=
				(s, e) =>
					{
						// An approved sheet cannot go to product input, so a message is shown
						// instead of navigating.
						if (!_context.Inventory.IsApproved)
							MoveNext(Command.PageInventoryProduct);
						else
							DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную инвентаризационную ведомость.", "Сообщение.");
					};
		}

		private void ChangeMode()
		{
			// The mode list is built once on first use and reused afterwards.
			if (_modes == null)
				_modes = GenerateModes();

			
			// The current mode is preselected by indexing the list with the enum's integer value.
			// The validator returns a message when nothing is picked and null to accept a choice.
			var result = DialogPresenter.ShowSelect("Выберите режим описи.", _modes, 
				item => {return item == null ? "Вы не выбрали конкретное значение режима." : null;},
				_modes[(int) _context.Inventory.Mode]);

			// A cancelled dialog leaves the mode unchanged.
			if (!result.Result)
				return;

			_context.Inventory.Mode = result.Value;
		}

	    public override void Deactivate(ViewState viewState)
	    {
			if (_context != null)
				_context.Inventory.PropertyChanged -= UpdateInventory;
			_currentView.ClearView();
			_context = null;
	    }

		private IList<IListItem<InventoryMode>> GenerateModes()
		{
			// Each mode is stored at the slot equal to its own integer value, so list order
			// matches the enum and ChangeMode can index by Mode. This requires the three values to
			// be 0, 1 and 2.
			var items = new ListItem<InventoryMode>[3];
			items[(int) InventoryMode.BarCode] = new ListItem<InventoryMode>(InventoryMode.BarCode.AsString(), InventoryMode.BarCode);
			items[(int) InventoryMode.Quantity] = new ListItem<InventoryMode>(InventoryMode.Quantity.AsString(), InventoryMode.Quantity);
			items[(int) InventoryMode.Price] = new ListItem<InventoryMode>(InventoryMode.Price.AsString(), InventoryMode.Price);			


			return new List<IListItem<InventoryMode>>(items);
		}

		private void MoveBack()
		{
			// Runs before navigation so that the inventory and its State entries are released on
			// every path back, including a failed Activate.
			RemoveInventory();
			MoveNext(Command.PagePrevious);
		}

		private void RemoveInventory()
		{
			// Each lookup tolerates a missing entry, and Remove is called for all three keys
			// whether or not they were present.
			var inv = State.GetOrDefault<Inventory>("Inventory");
			if (inv != null)
				inv.Dispose();

			var invSheet = State.GetOrDefault<InventorySheet>("InventorySheet");
			if (invSheet != null)
				invSheet.Inventories.Clear();

			State.Remove("InventorySheet");
			State.Remove("Inventory");
			State.Remove("InventoryItem");
		}

		private void SetApprovedCaption()
		{
			SetApprovedCaption(_context.Inventory.IsApproved ? "Разутвердить" : "Утвердить");
		}

		private void SetApprovedCaption(string text)
		{
			_currentView.SetApproveButtonCaption(text);
		}

		private void UpdateInventory(object sender, PropertyChangedEventArgs e)
		{
			// An IsApproved change refreshes both the caption and the view, while a ModeString
			// change refreshes only the view.
			if (e.PropertyName == "IsApproved")
				SetApprovedCaption();
			if (e.PropertyName == "IsApproved" || e.PropertyName == "ModeString")
				_currentView.SetInventory(_context.InventorySheet, _context.Inventory); // Mono's bindings don't follow PropertyChanged

			// Every property change is saved, whatever its name. If the save fails, it is logged
			// and shown, but the in-memory change stays.
			try
			{
				InventoryDataSource.UpdateInventory(_context.Inventory);
			}
			catch (Exception err)
			{
				Log.Error("Ошибка сохранения заголовка описи.", err);
				DialogPresenter.ShowErrorMessage("Ошибка сохранения заголовка описи.", err);

			}
			
		}
	}
}
