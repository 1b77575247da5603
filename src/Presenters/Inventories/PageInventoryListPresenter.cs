/*
 * Drives the screen that lists one division's inventory sheets and their inventories. Activate
 * builds the division context from State, makes sure the local inventory store exists and is
 * upgraded, loads the sheets into the view and warns if the schema version differs. Deactivate
 * clears the view and drops the list and the context. View events either navigate or act on the
 * data: navigation stores the chosen sheet and inventory in State under "InventorySheet" and
 * "Inventory" before a MoveNext command, and the other events delete, receive or transmit
 * inventories. Both data sources are resolved from the container on every access using the current
 * division, so Activate must run before any event handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.DAL;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Helpers;
using ObmeMex.Dtos;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.WcfClient;

namespace ObmeMex.Presenters.Inventories
{
	using DAL.Abstract;
	using log4net;
	using Ui.Logic;
	using Ui.Logic.Abstract;
	using Ui.Logic.ViewStates;

	/// <summary>
	/// Presenter для списка инвентаризаций.
	/// </summary>
	public class PageInventoryListPresenter : Presenter
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryListPresenter));
		private readonly IPageInventoryListView _currentView;
		/// <summary>
		/// Sheets last read from the inventory data source. Transmit and Receive work from this
		/// list, so it matches the store only as of the last refresh. It is null between Deactivate
		/// and the next Activate.
		/// </summary>
		private IList<InventorySheet> _inventorySheets;
		/// <summary>
		/// Set in Activate from State. Both data-source properties read its Division, so using them
		/// before Activate or after Deactivate throws a null reference.
		/// </summary>
		private DivisionContext _context;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="currentView">Текущий экран.</param>
		public PageInventoryListPresenter(IPageInventoryListView currentView) : base(currentView)
		{
			if (currentView == null)
			{
				throw new ArgumentNullException("currentView");
			}
			_currentView = currentView;
			// Handlers are attached once, here, rather than in Activate, so activating the screen
			// again never attaches them a second time.
			BindViewEvents();
		}

		/// <summary>
		/// Источник справочных данных.
		/// </summary>
		private ISpravDataSource SpravDataSource
		{
			// Each read resolves the source again from the container for the current division;
			// nothing is cached in this class.
			get { return Container.ResolveSpravDataSource(_context.Division); }
		}

		/// <summary>
		/// Источник данных для инвентаризации.
		/// </summary>
		private IInventoryDataSource InventoryDataSource
		{
			get { return Container.ResolveInventoryDataSource(_context.Division); }
		}


		/// <summary>
		/// Активизация.
		/// </summary>
		/// <param name="viewState">ViewState.</param>
		public override void Activate(ViewState viewState)
		{
			try
			{
				// If this fails, the error is shown and the screen leaves via MoveBack without
				// touching the data source.
				_context = DivisionContext.Create(State);
				_inventorySheets = new List<InventorySheet>();
			}
			catch (Exception e)
			{
				Log.Error(e.Message, e);
				DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}
			// A false result means the error was already shown, so the screen only moves back.
			if (RefreshInventoriesList())
			{
				// Нужно проверять только когда список описей и ведомостей обновлён, а это происходит только
				// при активации.
				if (InventoryDataSource.IsExists())
				{
					var local = InventoryDataSource.GetSchemaVersion();
					// The schema version stored in the local database is compared with the version
					// of the resolved database commands; the helper decides whether to warn.
					var required = Container.ResolveDbCommands().Version;
					SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, local, required);
				}
			}
			else
			{
				MoveBack();
			}
		}

		private void BindViewEvents()
		{
			_currentView.NextEvent += (s, e) =>
			{
				// LoadInventory reads the inventory that SelectInventory has just put into State,
				// so this order must stay.
				if (SelectInventory())
				{
					LoadInventory();
					MoveNext(Ui.Logic.ViewStates.Command.InventoryEdit);
				}
			};
			_currentView.BackEvent += (s, e) => MoveBack();
			_currentView.CreateEvent += (s, e) =>
			{
				// Any inventory left in State is cleared first. SelectInventorySheet reads the
				// selection from the view, not from State, so nothing it needs is lost.
				RemoveInventory();
				if (SelectInventorySheet())
				{
					MoveNext(Ui.Logic.ViewStates.Command.InventoryAdd);
				}
			};

			_currentView.ReceiveEvent += (s, e) => ReceiveInventories();
			// The list is reread after the handler runs, whether or not the user confirmed the
			// deletion.
			_currentView.DeleteEvent += (s, e) =>
			{
				DeleteSelectedInventories();
				RefreshInventoriesList();
			};
			_currentView.TransmitEvent += (s, e) => TransmitInventories();
		}

		/// <summary>
		/// Освобождение
		/// </summary>
		/// <param name="viewState">ViewState</param>
		public override void Deactivate(ViewState viewState)
		{
			// Сбрасываем состояние формы.
			_currentView.ClearView();

			// Освобождаем список ведомостей.
			_inventorySheets.Clear();
			// Activate builds a new list, so the cleared one is dropped here.
			_inventorySheets = null;
			_context = null;
		}

		/// <summary>
		/// Errors are logged and shown instead of thrown, so the Delete handler still goes on to
		/// refresh the list.
		/// </summary>
		private void DeleteInventory(Inventory inventory)
		{
			try
			{
				using (new WaitCursor())
				{
					InventoryDataSource.DeleteInventory(inventory.Key.GetLongValue());
				}
			}
			catch (Exception e)
			{
				Log.Error("Ошибка удаления инвентарзационной описи.", e);
				DialogPresenter.ShowErrorMessage("Ошибка удаления инвентарзационной описи.", e);
			}
		}

		private void DeleteInventorySheet(InventorySheet inventorySheet)
		{
			try
			{
				using (new WaitCursor())
				{
					InventoryDataSource.DeleteInventorySheet(inventorySheet.Key.GetLongValue());
				}
			}
			catch (Exception e)
			{
				Log.Error("Ошибка удаления инвентарзационной ведомости.", e);
				DialogPresenter.ShowErrorMessage("Ошибка удаления инвентарзационной ведомости.", e);
			}
		}

		private void DeleteSelectedInventories()
		{
			// At most one item is deleted per call. If an inventory is selected and the user
			// declines, the next branch is still tested, so a selected sheet is then offered for
			// deletion.
			if (_currentView.InventorySelected == null && _currentView.InventorySheetSelected == null)
			{
				DialogPresenter.ShowInfoMessage("Не выбрано ни одной описи или ведомости.", "Выберите опись или ведомость.");
			}
			else if (_currentView.InventorySelected != null &&
				DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете удалить опись '{0}'?",
					_currentView.InventorySelected.Name), "Удаление описи."))
			{
				DeleteInventory(_currentView.InventorySelected);
			}
			else if (_currentView.InventorySheetSelected != null &&
				DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете удалить ведомость '{0}'?",
					_currentView.InventorySheetSelected.Name), "Удаление ведомости."))
			{
				DeleteInventorySheet(_currentView.InventorySheetSelected);
			}
		}

		/// <summary>
		/// Fills the inventory that SelectInventory stored in State, using the reference data
		/// source for the same division.
		/// </summary>
		private void LoadInventory()
		{
			using (new WaitCursor())
			{
				var inventory = State.Get<Inventory>("Inventory");
				InventoryDataSource.LoadInventory(inventory, SpravDataSource);
			}
		}

		/// <summary>
		/// Шаг назад.
		/// </summary>
		private void MoveBack()
		{
			// Selection state is cleared before going back so the previous screen does not see a
			// stale inventory.
			RemoveInventory();
			MoveNext(Ui.Logic.ViewStates.Command.Back);
		}

		/// <summary>
		/// The question is asked only when the list is not empty; with nothing stored locally the
		/// screen goes straight to receiving.
		/// </summary>
		private void ReceiveInventories()
		{
			// Выдаём предупреждение о том, что истоия инвенторизаций будет потеряна.
			if (_inventorySheets.Any()
				&&
				!DialogPresenter.ShowQuestion(
					"При получении инвентаризационных ведомостей и описей с сервера все имеющиеся ведомости и описи будут удалены. Продолжить?",
					"Вопрос"))
			{
				return;
			}
			RemoveInventory();
			MoveNext(Ui.Logic.ViewStates.Command.ReceiveInventories);
		}

		/// <summary>
		/// Метод для обновления списка ведомостей и описей.
		/// </summary>
		/// <returns>true - если успешно выполнен.</returns>
		private bool RefreshInventoriesList()
		{
			try
			{
				using (new WaitCursor())
				{
					_inventorySheets.Clear();
					// The store is created if missing and upgraded to the current schema before it
					// is read.
					InventoryDataSource.CreateIfNotExists();
					InventoryDataSource.Upgrade();
					_inventorySheets = InventoryDataSource.GetInventorySheets().ToList();
					_currentView.SetInventories(_inventorySheets);
					// Selection precedence: an inventory in State, else a sheet in State, else the
					// first sheet. With an empty list and neither key present, nothing is
					// selected.
					if (State.ContainsKey("Inventory"))
					{
						_currentView.InventorySelected = State.Get<Inventory>("Inventory");
					}
					else if (State.ContainsKey("InventorySheet"))
					{
						_currentView.InventorySheetSelected = State.Get<InventorySheet>("InventorySheet");
					}
					else if (_inventorySheets.Count > 0)
					{
						_currentView.InventorySheetSelected = _inventorySheets[0];
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Log.Error("Ошибка получения списка инвентаризаций.", e);
				DialogPresenter.ShowErrorMessage("Ошибка получения списка инвентаризаций.", e);
				// Returning false lets Activate leave the screen; the Delete and Transmit callers
				// ignore the result.
				return false;
			}
		}

		/// <summary>
		/// Метод для удаления состояния инвентаризации.
		/// </summary>
		private void RemoveInventory()
		{
			// Удаляем все товарные позиции.
			var inventory = State.GetOrDefault<Inventory>("Inventory");
			if (inventory != null)
			{
                inventory.InventoryItems.Clear();
			}
			var inventorySheet = State.GetOrDefault<InventorySheet>("InventorySheet");
			if (inventorySheet != null)
			{
				inventorySheet.Inventories.Clear();
			}
			// All three keys are removed, including "InventoryItem", which this presenter never
			// sets. The null checks above cover keys that are not in State.
			State.Remove("InventorySheet");
			State.Remove("Inventory");
			State.Remove("InventoryItem");
		}

		/// <summary>
		/// Метод для проверки наличия выбранной инвентаризации и перехода к её редактированию.
		/// </summary>
		/// <returns></returns>
		private bool SelectInventory()
		{
			if (_currentView.InventorySelected == null)
			{
				DialogPresenter.ShowInfoMessage("Не выбрана опись, к редактированию которой можно было бы перейти.",
					"Выберите опись.");
				return false;
			}
			// Both keys are set so the edit screen gets the inventory and its parent sheet;
			// AddOrReplaceState overwrites any earlier selection.
			State.AddOrReplaceState("InventorySheet", _currentView.InventorySelected.InventorySheet);
			State.AddOrReplaceState("Inventory", _currentView.InventorySelected);
			return true;
		}

		private bool SelectInventorySheet()
		{
			InventorySheet inventorySheet;
			// A selected inventory takes priority over a selected sheet, so the new inventory goes
			// into the selected inventory's own sheet.
			if (_currentView.InventorySelected != null)
			{
				inventorySheet = _currentView.InventorySelected.InventorySheet;
			}
			else if (_currentView.InventorySheetSelected != null)
			{
				inventorySheet = _currentView.InventorySheetSelected;
			}
			else
			{
				DialogPresenter.ShowInfoMessage("Не выбрана ведомость, к которой можно было бы добавить опись.",
					"Выберите ведомость.");
				return false;
			}
			// Only the sheet key is set, because the Create handler has already removed
			// "Inventory" through RemoveInventory.
			State.AddOrReplaceState("InventorySheet", inventorySheet);
			return true;
		}

		private void TransmitInventories()
		{
			// Counts approved inventories across all sheets. For example, sheets holding 2 and 1
			// approved inventories give 3, and that number also appears in the confirmation.
			var allAprooved =
				_inventorySheets.Sum(obj => obj.Inventories.Count(inv => inv.IsApproved));
			if (allAprooved < 1)
			{
				DialogPresenter.ShowInfoMessage("Нет ни одной утверждённой описи.", "Ошибка отправки.");
				return;
			}

			if (!DialogPresenter.ShowQuestion(
				string.Format("Вы уверены, что желаете передать утверждённые описи на сервер?\r\n\r\nКоличество утверждённых описей: {0}.", allAprooved),
				"Передача описей."))
			{
				return;
			}

			// Without a TransmitToServer license, transfer goes ahead only while the approved
			// inventories together stay within an item sum of 100 and a quantity of 10. Each
			// approved inventory costs two data-source queries here.
			if (NoLicense(LicensedFunctions.TransmitToServer))
			{
				var sum = _inventorySheets.Sum(i => i.Inventories.Where(inv => inv.IsApproved)
					.Sum(inv => InventoryDataSource.GetInventoryItemSum(inv.Key.GetLongValue())));
				var transCount = _inventorySheets.Sum(i => i.Inventories.Where(inv => inv.IsApproved)
					.Sum(inv => InventoryDataSource.GetInventoryItemQty(inv.Key.GetLongValue())));
				// Either limit alone blocks the transfer; for example, a sum of 80 with a quantity
				// of 12 is refused.
				if (sum > 100 || transCount > 10)
				{
					DialogPresenter.ShowErrorMessage(
						"Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.");
					return;
				}
			}

			// The view is redrawn before the transmit dialog starts.
			_currentView.Refresh();

			try
			{
				var externalDataSource = Container.ResolveExternalDataSource();
				var inventories = new List<Inventory>();
				foreach (var inventorySheet in _inventorySheets)
				{
					inventories.AddRange(inventorySheet.Inventories.Where(inventory => inventory.IsApproved));
				}
				if (inventories.Count < 1)
					return;

				// Collects server validations and per-inventory failures from inside the transmit
				// callback; they are shown after the dialog returns.
				var validations = new List<Validation>();

				// Передача описей на сервер.
				DialogPresenter.ShowTransmit("Передаю утверждённые описи.", externalDataSource, () =>
				{
					// Фильтрация полей
					KeyedWriterFilter keyedWriterFilter = new KeyedWriterFilter();
					// All six key names go into one filter instance that is shared by every
					// inventory; SerializeInventory passes it to the serializer.
					keyedWriterFilter.AddKey("assortmentName");
					keyedWriterFilter.AddKey("inventoryId");
					keyedWriterFilter.AddKey("isApproved");
					keyedWriterFilter.AddKey("canAddAssortments");
					keyedWriterFilter.AddKey("hasAssortmentGroups");
					keyedWriterFilter.AddKey("assortmentId");

					foreach (var inventory in inventories)
					{
						// The DataSerializer is given a callback that writes the inventory into a
						// stream, and it is disposed after each send.
						using (var serializer = new DataSerializer(stream =>
						SerializeInventory(inventory, stream, keyedWriterFilter)))
						{
							// Each send has its own try, so a failure on one inventory becomes an
							// error validation and the loop moves on to the next.
							try
							{
								// Отправляем данные на сервер.
								var documentSaveResult = externalDataSource.SendInventory(serializer);
								validations.AddRange(documentSaveResult.Validations);

								// Если на сервере отсутствую замечания утверждающего уровня.
								if (
									documentSaveResult.Validations.All(
										obj => obj.Level != ValidationLevel.ErrorPreventingApproval) &&
									(inventory.ExtCode != documentSaveResult.ExternalCode))
								{
									// The external code is stored, and the inventory saved, only
									// when no validation blocks approval and the server returned a
									// different code.
									inventory.ExtCode = documentSaveResult.ExternalCode;
									InventoryDataSource.UpdateInventory(inventory);
								}

								// Если на сервере отсутствую замечания утверждающего уровня и включён параметр удаления отправленных описей.
								if (documentSaveResult.Validations.All(
										obj => obj.Level != ValidationLevel.ErrorPreventingApproval) &&
									Settings.DeleteDocumentsAfterTransmit)
								{
									// Uses the same approval condition. The inventory is deleted
									// from the local store, but _inventorySheets still lists it
									// until the refresh below.
									InventoryDataSource.DeleteInventory(inventory.Key.GetLongValue());
								}
							}
							catch (MobileCommException e)
							{
								validations.Add(Validation.CreateError(
									string.Format("Ошибка отправки инвентаризационной описи '{0}'.", inventory.Name), e.Message));
							}
							catch (Domain.Helpers.OperationCanceledException)
							{
								validations.Add(Validation.CreateError(
									string.Format("Ошибка отправки инвентаризационной описи '{0}'.", inventory.Name), "Операция отменена."));
							}
							catch (Exception e)
							{
								// Other exceptions keep the full ToString text, stack trace
								// included, while communication errors keep only the message.
								validations.Add(Validation.CreateError(
									string.Format("Ошибка отправки инвентаризационной описи '{0}'.", inventory.Name), e.ToString()));
							}
						}
					}
				});

				// Выводим ошибки и предупреждения, если таковые есть.
				if (!validations.Any())
				{
					DialogPresenter.ShowInfoMessage("Утверждённые описи успешно отправлены. Ошибок и замечаний нет.");
				}
				else
				{
					DialogPresenter.ShowValidations("Описи.", validations);
				}

				// The list is reread only when the setting means transmitted inventories may have
				// been deleted.
				if (Settings.DeleteDocumentsAfterTransmit)
				{
					RefreshInventoriesList();
				}
			}
			catch (MobileCommException e)
			{
				// These outer handlers catch failures outside the per-inventory loop, such as
				// resolving the external data source or errors raised by the transmit dialog
				// itself.
				Log.Error(string.Format("Ошибка отправки инвентаризаций: {0}.", e.Message), e);
				DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки инвентаризаций: {0}.", e.Message), e);
			}
			catch (Domain.Helpers.OperationCanceledException)
			{
				DialogPresenter.ShowInfoMessage("Утверждённые инвентаризации не отправлены, т.к. операция отменена.",
					"Операция отменена.");
			}
			catch (Exception e)
			{
				Log.Error("Ошибка отправки инвентаризаций.", e);
				DialogPresenter.ShowErrorMessage("Ошибка отправки инвентаризаций.", e);
			}
		}

		private void SerializeInventory(Inventory inventory, System.IO.Stream stream, Dtos.Abstract.IWriterFilter writerFilter)
		{
			// The serializer works from the inventory's key and the data source's database file
			// name, not from the in-memory object.
			Serializer.SerializeInventory(Container.ResolveExecutionContextFactory(), inventory.Key, InventoryDataSource.FullFileName, writerFilter, stream);
		}

		public override string PageTitle
		{
			get { return "Выбор описи"; }
		}

		public override ViewState ViewState
		{
			get { return ViewState.InventoryList; }
		}
	}
}
