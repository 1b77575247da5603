/*
 * Presenter for the list of goods in one outgoing invoice. Activate builds the invoice context and
 * barcode helper from the shared state, loads the saved sort settings, fills the view and
 * reselects the previously chosen item. The user can delete an item, re-sort the list, scan a
 * barcode to select a matching item, or open the selected item's detail page. The selected item is
 * passed between pages through the state key "OutgoItem". Changes are refused for approved
 * invoices, and moving back drops the context until the next Activate.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Presenters.Outgoes
{
    public class PageOutgoItemListPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOutgoItemListPresenter));
        private readonly IPageOutgoItemListView _currentView;
        private OutgoContext _context;
        /// <summary>
        /// Created in Activate for the context's division and used by FindItem to turn scanned text
        /// into barcode data.
        /// </summary>
        private OutgoBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Like SpravDataSource, this is resolved anew on each access from the current division.
        /// _context must be set, which holds between Activate and MoveBack.
        /// </summary>
        private IOutgoDataSource OutgoDataSource
        {
            [NotNull]
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Список накладной"; }
        }

        private ISpravDataSource SpravDataSource
        {
            [NotNull]
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.Goods_PageOutgoItemList; }
        }

        public PageOutgoItemListPresenter([NotNull] IPageOutgoItemListView currentView)
            : base(currentView)
        {
            if (currentView == null) throw new ArgumentNullException("currentView");
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate([NotNull] ViewState viewState)
        {
            try
            {
                _context = OutgoContext.Create(State);
                // Both objects are created together, and if either step throws, the page goes back
                // rather than staying open without them.
                _barcodeHelper = new OutgoBarcodeHelper(_context.Division);
            }
            catch (Exception exc)
            {
                Log.Error(exc.Message, exc);
                DialogPresenter.ShowErrorMessage(exc.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            using (new WaitCursor())
            {
                var settings = Container.ResolveSettingsRepository();
                // Each setting falls back to a default when not yet saved: assortment, ascending,
                // ascending.
                var sortObject = settings.GetSetting(SettingName.OutgoItemSortOrderObject, OutgoItemSortOrderObject.Assortment);
                var sortParam = settings.GetSetting(SettingName.OutgoItemSortOrderParam, OutgoItemSortOrderParam.Ascending);
                var sortOrder = settings.GetSetting(SettingName.OutgoItemSortOrder, SortOrder.Ascending);
                _currentView.SetSortView(sortObject, sortParam, sortOrder);
                _currentView.SetOutgo(_context.Outgo, GetOutgoSortedItems());
                var outgoItem = State.GetOrDefault<OutgoItem>("OutgoItem");
                // The saved item is kept only if that same instance is still in the invoice; an
                // equal but different object is dropped.
                if (!_context.Outgo.OutgoItems.Any(obj => ReferenceEquals(outgoItem, obj)))
                    outgoItem = null;
                // Otherwise the first item is selected, or nothing when the invoice has no items.
                if (outgoItem == null && _context.Outgo.OutgoItems.Count > 0)
                    outgoItem = _context.Outgo.OutgoItems[0];
                _currentView.SetSelectedOutgoItem(outgoItem);
            }
        }

        private void BindViewEvents()
        {
            _currentView.DeleteEvent += (s, e) => DeleteItem();
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.GotoEvent += (s, e) => GoToGoodEnter();
            _currentView.SortEvent += (s, e) => {
                using (new WaitCursor())
                {
                    // The new choice is saved before the list is rebuilt, because
                    // GetOutgoSortedItems reads the sort settings back from the repository.
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetOutgo(_context.Outgo, GetOutgoSortedItems());
                }
            };
        }

        public override bool CanScan()
        {
            return true;
        }

        public override void Deactivate([NotNull] ViewState viewState)
        {
            _currentView.ClearView();
        }

        private void DeleteItem()
        {
            // Approved invoices are read-only, so deletion stops before anything is selected or
            // asked.
            if (_context.Outgo.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную расходную накладную!",
                    "Сообщение.");
                return;
            }

            var item = _currentView.GetSelectedOutgoItem();

            if (item == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала укажите товар, который следует удалить.",
                    "Операция невозможна.");
                return;
            }

            // The key is needed to delete the stored row, so an item without one cannot be
            // removed.
            if (item.Key == null)
            {
                DialogPresenter.ShowInfoMessage("Невозможно удалить товар, у которого отсутствует ключ.",
                    "Внутренняя ошибка.");
                return;
            }

            // Nothing is deleted unless the user confirms.
            if (!DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете удалить товар '{0}, {1}'?", item.AssortmentExtCode, item.AssortmentName),
                    "Необратимая операция", false))
            {
                return;
            }


            using (var wait = new WaitCursor())
            {
                // The stored row is deleted first. If that fails, the in-memory list and the view
                // are left as they were.
                try
                {
                    OutgoDataSource.DeleteOutgoItem(item.Key.GetLongValue());
                }
                catch (Exception exc)
                {
                    // The wait cursor is stopped before each error dialog is shown.
                    wait.Stop();
                    Log.Error("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", exc);
                    DialogPresenter.ShowErrorMessage("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", exc);
                    return;
                }

                try
                {
                    // At this point the row is already gone from the data source, so a failure
                    // here only affects what is displayed.
                    _context.Outgo.OutgoItems.Remove(item);
                    _currentView.DeleteOutgoItem(item);
                }
                catch (Exception exc)
                {
                    wait.Stop();
                    Log.Error("Ошибка удаления товара из визуального представления.", exc);
                    DialogPresenter.ShowErrorMessage("Ошибка удаления товара из визуального представления. На работоспособность приложения это не повлияет, но сообщить разработчикам об этом факте надо.", exc);
                    using (new WaitCursor())
                        _currentView.SetOutgo(_context.Outgo, GetOutgoSortedItems());
                    return;
                }
            }
        }

        private void FindItem([NotNull] string barcodeText)
        {
            // Empty text is reported as not found. Scans never reach this branch, because
            // OnScanEvent filters out empty text.
            if (string.IsNullOrEmpty(barcodeText))
            {
                DialogPresenter.ShowInfoMessage(string.Format("Товар со ШК '{0}' не найден.", barcodeText));
                _currentView.SetFocus();
                return;
            }


            try
            {
                OutgoItem item;
                using (var wait = new WaitCursor())
                {
                    // The helper gets a lookup delegate that queries the data source by this
                    // invoice's key and the candidate string.
                    var barcodeData = _barcodeHelper.FindBarcode(barcodeText,
                        str => OutgoDataSource.GetBarcode(_context.Outgo.Key.GetLongValue(), str));
                    // Matching also depends on the setting that allows manual input of external
                    // codes.
                    item = _context.Outgo.FindItem(barcodeData, Settings.AllowOutgoManualInputExtCode);
                    if (item != null)
                    {
                        _currentView.SetSelectedOutgoItem(item);
                    }
                }

                // Reported after the using block ends, so the wait cursor is gone while the
                // message is shown.
                if (item == null)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди товаров накладной.",
                        barcodeText));
                }
            }
            catch (Exception exc)
            {
                Log.Error("Ошибка поиска товара по штрих-коду.", exc);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.",
                    "Внутренняя ошибка.");
            }
        }

        /// <summary>
        /// Sorts by the saved parameter and order only. The saved sort object goes to the view in
        /// Activate and in the sort handler, but is not used here.
        /// </summary>
        [NotNull]
        private System.Collections.Generic.IList<OutgoItem> GetOutgoSortedItems()
        {
            var settings = Container.ResolveSettingsRepository();
            var sortParam = settings.GetSetting(SettingName.OutgoItemSortOrderParam, OutgoItemSortOrderParam.Ascending);
            var sortOrder = settings.GetSetting(SettingName.OutgoItemSortOrder, SortOrder.Ascending);
            return _context.Outgo.GetSortedItems(sortParam, sortOrder);
        }

        private void GoToGoodEnter()
        {
            if (_context.Outgo.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную расходную накладную.",
                    "Сообщение.");
                return;
            }

            // The item is stored under "OutgoItem", or the key is removed, so no selection from an
            // earlier visit remains under that key.
            var outgoItem = _currentView.GetSelectedOutgoItem();
            if (outgoItem != null)
                State.AddOrReplaceState("OutgoItem", outgoItem);
            else
                State.Remove("OutgoItem");
            MoveNext(Command.Goods_MoveToPageOutgoItemDetail);
        }

        private void MoveBack()
        {
            // Saved as in GoToGoodEnter, so Activate can reselect the item when the page is shown
            // again.
            var outgoItem = _currentView.GetSelectedOutgoItem();
            if (outgoItem != null)
                State.AddOrReplaceState("OutgoItem", outgoItem);
            else
                State.Remove("OutgoItem");
            using (new WaitCursor())
            {
                _currentView.ClearView();
                // With the context dropped, the data source properties cannot be used until
                // Activate runs again.
                _context = null;
            }
            MoveNext(Command.GoBack);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            // Empty scans are ignored without any message.
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                FindItem(e.ScanData.Text);
            }
        }

        private void SaveSortOrder(OutgoItemSortOrderObject sortObject, OutgoItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            var settings = Container.ResolveSettingsRepository();
            // Each enum is stored as its numeric byte value in invariant culture; for example, a
            // member with value 1 is saved as "1".
            settings.SetSetting(SettingName.OutgoItemSortOrderObject, ((byte)sortObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.OutgoItemSortOrderParam, ((byte)sortParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.OutgoItemSortOrder, ((byte)sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));

        }

        public override bool UsesScanner()
        {
            return true;
        }
    }
}
