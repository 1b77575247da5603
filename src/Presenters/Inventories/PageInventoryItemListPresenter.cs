/*
 * Lists the items of an inventory sheet and lets the user sort them, delete one, select one by
 * scanning a barcode, or go on to amount entry for the selected item. Activate builds an
 * InventoryContext from the shared State and a barcode helper for its division. It then reads the
 * saved sort choice from the settings repository and fills the view. A sort event saves the new
 * choice and reloads the list, which GetSortedInventoryItems reads back from the same settings.
 * Data sources are resolved from the container for the context's division on each use, so they
 * need _context. MoveBack sets it to null.
 */
using System;
using System.Collections.Generic;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Settings;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Presenters.Inventories
{
	public class PageInventoryItemListPresenter : Presenter
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryItemListPresenter));

		private readonly IPageInventoryItemListView _currentView;
		/// <summary>
		/// Built in Activate and set to null in MoveBack. The data source properties and every
		/// handler read it.
		/// </summary>
		private InventoryContext _context;
		/// <summary>
		/// Created in Activate for the context's division and used only by FindItem.
		/// </summary>
		private InventoryBarcodeHelper _barcodeHelper;

		/// <summary>
		/// Resolved again on every read rather than cached. It dereferences _context, so it is
		/// usable only after a successful Activate.
		/// </summary>
		private IInventoryDataSource InventoryDataSource
		{
			get { return Container.ResolveInventoryDataSource(_context.Division); }
		}

	    public override string PageTitle
	    {
            get { return "Список описи"; }
	    }

		private ISpravDataSource SpravDataSource
		{
			get { return Container.ResolveSpravDataSource(_context.Division); }
		}

		public override ViewState ViewState
		{
            get { return ViewState.PageInventoryItemList; }
		}

        public PageInventoryItemListPresenter(IPageInventoryItemListView currentView)
			: base(currentView)
		{
			if (currentView == null)
			{
				throw new ArgumentNullException("currentView");
			}
			_currentView = currentView;
			BindViewEvents();
		}

		public override void Activate(ViewState viewState)
		{
			// If the context or the barcode helper can't be created, the error is logged and
			// shown, then the page navigates back, and the list is never filled.
			try
			{
				_context = InventoryContext.Create(State);
                _barcodeHelper = new InventoryBarcodeHelper(_context.Division);
			}
			catch (Exception exception)
			{
				Log.Error(exception.Message, exception);
				DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			using (new WaitCursor())
			{
				var settingsRepository = Container.ResolveSettingsRepository();
                // All three sort settings default to NotSorted when nothing is stored. The object
                // setting only drives the sort controls; the list order depends on the param and
                // order settings.
                var inventoryItemSortOrderObject = settingsRepository.GetSetting(SettingName.InventoryItemSortOrderObject,
				                                                                 InventoryItemSortOrderObject.NotSorted);
                var inventoryItemSortOrderParam = settingsRepository.GetSetting(SettingName.InventoryItemSortOrderParam,
                                                                                InventoryItemSortOrderParam.NotSorted);
				var sortOrder = settingsRepository.GetSetting(SettingName.InventoryItemSortOrder, SortOrder.NotSorted);
				_currentView.SetSortView(inventoryItemSortOrderObject, inventoryItemSortOrderParam, sortOrder);
				_currentView.SetInventory(_context.InventorySheet, _context.Inventory, GetSortedInventoryItems());
				// Only the Show and Hide modes change price visibility. Any other mode leaves the
				// view's current state.
				if (Settings.PriceDisplayInventory == SettingsObject.PriceDisplayModesWithNoEdit.Show)
				{
					_currentView.SetPriceVisible();
				}
				if (Settings.PriceDisplayInventory == SettingsObject.PriceDisplayModesWithNoEdit.Hide)
				{
					_currentView.SetPriceNotVisible();
				}
			}
		}

		private void BindViewEvents()
		{
			_currentView.DeleteEvent += (s, e) => DeleteItem();
			_currentView.BackEvent += (s, e) => MoveBack();
			_currentView.NextEvent += (s, e) => GoToGoodEnter();
			// The choice is saved before the list is rebuilt, because GetSortedInventoryItems
			// reads the sort settings back from the repository. Reversing the order would show the
			// old ordering.
			_currentView.SortEvent += delegate(object s, InventoryItemSortEventArgs e)
			                          	{
			                          		using (new WaitCursor())
			                          		{
			                          			SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
			                          			_currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
			                          			_currentView.SetInventory(_context.InventorySheet, _context.Inventory, GetSortedInventoryItems());
			                          		}
			                          	};
		}

	    public override bool CanScan()
	    {
            return true;
	    }

	    public override void Deactivate(ViewState viewState)
		{
			// ничего специфического не делаем
		}

		/// <summary>
		/// Requires a selected item that has a key, and the user's confirmation. Each failed check
		/// shows a message and returns without touching data.
		/// </summary>
		private void DeleteItem()
		{
			var currentItem = _currentView.GetSelectedInventoryItem();
			if (currentItem == null)
			{
				DialogPresenter.ShowInfoMessage("Сначала укажите товар, который следует удалить.", "Операция невозможна");
				return;
			}
			if (currentItem.Key == null)
			{
				DialogPresenter.ShowInfoMessage("Невозможно удалить товар, у которого отсутствует ключ.", "Внутренняя ошибка");
				return;
			}
			if (!DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете удалить товар '{0}, {1}'?", currentItem.AssortmentExtCode, currentItem.AssortmentName),
			                                  "Необратимая операция", false))
			{
				return;
			}
			// The item is deleted from the data source first. If that fails, neither the in-memory
			// list nor the view is changed, so they stay consistent with the stored data.
			using (var waitCursor = new WaitCursor())
			{
				try
				{
					InventoryDataSource.DeleteInventoryItem(currentItem.Key.GetLongValue());
				}
				catch (Exception exception)
				{
					// The wait cursor is stopped before the dialog so it does not keep spinning
					// while the message is shown.
					waitCursor.Stop();
					Log.Error("Невозможно удалить товар из инвентаризации из-за ошибки доступа к данным.", exception);
					DialogPresenter.ShowErrorMessage("Невозможно удалить товар из инвентаризации из-за ошибки доступа к данным.", exception);
					return;
				}
				try
				{
                    // At this point the stored item is already gone. If removing it from memory or
                    // the view fails, the whole list is rebuilt from the context rather than left
                    // showing it.
                    _context.Inventory.InventoryItems.Remove(currentItem);
					_currentView.DeleteInventoryItem(currentItem);
				}
				catch (Exception exception)
				{
					waitCursor.Stop();
					Log.Error("Ошибка удаления товара из визуального представления.", exception);
					DialogPresenter.ShowErrorMessage(
						"Ошибка удаления товара из визуального представления. На работоспособность приложения это не повлияет, но сообщить разработчикам об этом факте надо.",
						exception);
					using (new WaitCursor())
					{
                        _currentView.SetInventory(_context.InventorySheet, _context.Inventory, GetSortedInventoryItems());
					}
				}
			}
		}

		/// <summary>
		/// An empty text only shows a not-found message. OnScanEvent already filters empty scans,
		/// so this guard matters only for other callers.
		/// </summary>
		private void FindItem(string barcodeText)
		{
            if (String.IsNullOrEmpty(barcodeText))
            {
                DialogPresenter.ShowInfoMessage(string.Format("Товар со ШК '{0}' не найден.", barcodeText));
                return;
            }

		    try
		    {
		        InventoryItem item;
		        using (new WaitCursor())
		        {
                    // The helper receives a lookup delegate that queries barcodes within the
                    // current inventory by its key. The result is then matched against the
                    // inventory's items, and the manual external-code setting is passed along.
                    var result = _barcodeHelper.FindBarcode(barcodeText, str => InventoryDataSource.GetBarcode(_context.Inventory.Key.GetLongValue(), str));
                    item = _context.Inventory.FindItem(result, Settings.AllowInventoryManualInputExtCode);

		            if (item != null)
		            {
		                _currentView.SetSelectedInventoryItem(item);
		            }
		        }

                // The not-found message is shown after the wait cursor has been disposed. Any
                // exception during the search is logged and reported with a generic message.
                if(item == null)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди товаров инвентаризации.", barcodeText));
                }
		    }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара по штрих-коду.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
            }
		}

		/// <summary>
		/// Reads the sort param and order from settings on each call, so it reflects the latest
		/// saved choice.
		/// </summary>
		private IList<InventoryItem> GetSortedInventoryItems()
		{
			var settingsRepository = Container.ResolveSettingsRepository();
            var inventoryItemSortOrderParam = settingsRepository.GetSetting(SettingName.InventoryItemSortOrderParam, InventoryItemSortOrderParam.NotSorted);
			var inventoryItemSortOrder = settingsRepository.GetSetting(SettingName.InventoryItemSortOrder, SortOrder.NotSorted);
			return _context.Inventory.GetSortedItems(inventoryItemSortOrderParam, inventoryItemSortOrder);
		}

		private void GoToGoodEnter()
		{
			// An approved inventory can't be edited, so navigation to amount entry is refused.
			if (_context.Inventory.IsApproved)
			{
				DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную инвентаризационную ведомость.", "Сообщение.");
				return;
			}

            var item = _currentView.GetSelectedInventoryItem();
		    // The "InventoryItem" state entry is replaced or removed on every call. The next page
		    // therefore never sees an item left over from an earlier visit, and no selection means
		    // no entry.
		    if (item != null)
		    {
		        State.AddOrReplaceState("InventoryItem", item);
		    }
		    else
		    {
		        State.Remove("InventoryItem");
		    }

			MoveNext(Command.ShowPageEnterAmount);
		}

		/// <summary>
		/// Clears the view and drops the context before navigating. The next activation must build
		/// a new context from State.
		/// </summary>
		private void MoveBack()
		{
			using (new WaitCursor())
			{
				_currentView.ClearView();
				_context = null;
			}
			MoveNext(Command.Back);
		}

		protected override void OnScanEvent(ScanArgs e)
		{
			if (!String.IsNullOrEmpty(e.ScanData.Text))
			{
				FindItem(e.ScanData.Text);
			}
		}

	    /// <summary>
	    /// Each enum is stored as its numeric byte value written with the invariant culture, so the
	    /// stored text does not depend on the device locale.
	    /// </summary>
	    private void SaveSortOrder(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder)
		{
			var settingsRepository = Container.ResolveSettingsRepository();
			settingsRepository.SetSetting(SettingName.InventoryItemSortOrderObject, ((byte)sortObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
			settingsRepository.SetSetting(SettingName.InventoryItemSortOrderParam, ((byte)sortParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.InventoryItemSortOrder, ((byte)sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

        public override bool UsesScanner()
        {
            return true;
        }
	}
}
