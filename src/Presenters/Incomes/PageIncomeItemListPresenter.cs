/*
 * Shows the items of the income document held in the current navigation state, lets the user
 * reorder, select, delete and locate them by scanned barcode, and routes to the goods-entry,
 * discrepancy or previous screen. Activate must run first: it builds the context and barcode
 * helper that nearly every other method reads. View events are wired once in the constructor and
 * all funnel into the private handlers. The selected item is carried across screens through the
 * "IncomeItem" state entry, written on leaving and read back on the next activation. Sort choices
 * persist in the settings repository and are re-read each time the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Incomes
{
    /// <summary>
    /// Presenter for the income item list screen; it holds no item list of its own and always sorts
    /// from the income object in the context.
    /// </summary>
    public class PageIncomeItemListPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeItemListPresenter));
        /// <summary>
        /// The view is fixed at construction and is the only source of the current selection.
        /// </summary>
        private readonly IPageIncomeItemListView _currentView;

        /// <summary>
        /// Null until Activate succeeds and set back to null by MoveBack. Members that read it,
        /// including the data source properties, only work in between.
        /// </summary>
        private IncomeContext _context;
        private IncomeBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Resolved anew on every access from the context's division, so deletes and barcode
        /// lookups go to the source for that division.
        /// </summary>
        private IIncomeDataSource IncomeDataSource
        {
            get
            {
                return Container.ResolveIncomeDataSource(_context.Division);
            }
        }

        public override String PageTitle
        {
            get
            {
                return "Список накладной";
            }
        }

        private ISpravDataSource SpravDataSource
        {
            get
            {
                return Container.ResolveSpravDataSource(_context.Division);
            }
        }

        public override ViewState ViewState
        {
            get
            {
                return ViewState.PageIncomeItemListView;
            }
        }

        /// <summary>
        /// Events are bound here rather than in Activate, so each handler is attached exactly once
        /// however many times the screen is activated.
        /// </summary>
        public PageIncomeItemListPresenter(IPageIncomeItemListView currentView) : base(currentView)
        {
            if (currentView == null)
                throw new ArgumentNullException("currentView");

            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            // Готовим контекст
            try
            {
                // Context and helper creation share one try block. If either fails, the error is
                // logged and shown, and the screen navigates back without touching the view.
                _context = IncomeContext.Create(State);
                _barcodeHelper = new IncomeBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            using (new WaitCursor())
            {
                // Получаем настройки сортировки
                var settings = Container.ResolveSettingsRepository();
                // The object setting is read only to restore the view's sort controls. Ordering
                // itself uses just the parameter and direction, through GetIncomeSortedItems.
                var sortObject = settings.GetSetting(SettingName.IncomeItemSortOrderObject, IncomeItemSortOrderObject.OrderById);
                var sortParam = settings.GetSetting(SettingName.IncomeItemSortOrderParam, IncomeItemSortOrderParam.Location);
                var sortOrder = settings.GetSetting(SettingName.IncomeItemSortOrder, SortOrder.Asc);

                _currentView.SetSortView(sortObject, sortParam, sortOrder);

                // Отображаем данные на экране
                _currentView.SetIncome(_context.Income, GetIncomeSortedItems());

                // Устанавливаем видимость цен
                switch (_context.Income.Content().CanAddAssortments() ? Settings.PriceDisplayIncomeWithAdd : Settings.PriceDisplayIncomeWithNoAdd)
                {
                    // The mode comes from one of two settings, chosen by whether the income's
                    // content allows adding assortments. Any mode other than Hide, including
                    // unknown values, shows prices.
                    case SettingsObject.PriceDisplayModesWithEdit.Hide:
                        _currentView.SetPriceInvisible();
                        break;
                    case SettingsObject.PriceDisplayModesWithEdit.Show:
                    case SettingsObject.PriceDisplayModesWithEdit.ShowWithEdit:
                        _currentView.SetPriceVisible();
                        break;
                    default:
                        _currentView.SetPriceVisible();
                        break;
                }

                // Переключаемся на последний открывавшийся товар
                var incomeItem = State.GetOrDefault<IncomeItem>("IncomeItem");

                // Reference equality is required, so an item saved from an earlier context that is
                // not the same instance in the current list is discarded, even if an equal one
                // exists.
                if (!_context.Income.IncomeItems.Any(obj => ReferenceEquals(incomeItem, obj)))
                {
                    incomeItem = null;
                }

                // Falls back to the first item, or to null when the income has no items. For
                // example, with three items and no saved selection, item 0 is selected.
                incomeItem = incomeItem ?? (_context.Income.IncomeItems.Count > 0 ? _context.Income.IncomeItems[0] : null);

                _currentView.SetSelectedIncomeItem(incomeItem);
            }
        }

        private void BindViewEvents()
        {
            _currentView.DeleteEvent += (s, e) => DeleteItem();
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.GotoEvent += (s, e) => GoToGoodEnter();
            _currentView.DiscrepancyEvent += (s, e) => GoToDiscrepancy();
            // The new choice is saved before the list is rebuilt, because GetIncomeSortedItems
            // reads the order back from settings rather than from the event arguments.
            _currentView.SortEvent += (s, e) =>
            {
                using (new WaitCursor())
                {
                    // Сохраняем настройки
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);

                    _currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetIncome(_context.Income, GetIncomeSortedItems());
                }
            };
        }

        public override bool CanScan()
        {
            return true;
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
        }

        /// <summary>
        /// The checks run in order: approved income, no selection, missing key, then user
        /// confirmation. Each failure shows a message and stops before any data changes.
        /// </summary>
        private void DeleteItem()
        {
            if (_context.Income.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную!", "Сообщение.");
                return;
            }

            var incomeItem = _currentView.GetSelectedIncomeItem();

            if (incomeItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала укажите товар, который следует удалить.", "Операция невозможна.");
                return;
            }

            if (incomeItem.Key == null)
            {
                DialogPresenter.ShowInfoMessage("Невозможно удалить товар, у которого отсутствует ключ.", "Внутренняя ошибка.");
                return;
            }

            if (!DialogPresenter.ShowQuestion(
                    String.Format(
                        "Вы уверены, что желаете удалить товар '{0}, {1}'?",
                        incomeItem.AssortmentExtCode,
                        incomeItem.AssortmentName),
                    "Необратимая операция",
                    false))
            {
                return;
            }

            using (var waitCursor = new WaitCursor())
            {
                // Удаляем товар в базе
                try
                {
                    // The store is changed first. If it fails, the in-memory income and the view
                    // stay untouched, so both still match the data.
                    IncomeDataSource.RemoveIncomeItem(incomeItem);
                }
                catch (Exception ex)
                {
                    // The wait cursor is stopped before the dialog so the message is not shown
                    // under a busy cursor.
                    waitCursor.Stop();
                    Log.Error("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", ex);
                    DialogPresenter.ShowErrorMessage("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", ex);
                    return;
                }

                // Удаляем товар на экране
                try
                {
                    // Removal from the income's list happens before the view update, so a rebuild
                    // after a view failure already omits the deleted item.
                    _context.Income.IncomeItems.Remove(incomeItem);

                    _currentView.DeleteIncomeItem(incomeItem);
                }
                catch (Exception ex)
                {
                    waitCursor.Stop();
                    Log.Error("Ошибка удаления товара из визуального представления.", ex);
                    DialogPresenter.ShowErrorMessage(
                        "Ошибка удаления товара из визуального представления. На работоспособность приложения это не повлияет, " +
                        "но сообщить разработчикам об этом факте надо.",
                        ex);

                    using (new WaitCursor())
                    {
                        // The whole list is reloaded from the in-memory income to bring the view
                        // back into line after a partial visual removal.
                        _currentView.SetIncome(_context.Income, GetIncomeSortedItems());
                    }
                }
            }
        }

        /// <summary>
        /// Called only from OnScanEvent, which already filters out empty text. The empty check here
        /// keeps the method self-contained.
        /// </summary>
        private void FindItem(string barcodeText)
        {
            if (String.IsNullOrEmpty(barcodeText))
            {
                DialogPresenter.ShowInfoMessage(String.Format("Товар со ШК '{0}' не найден.", barcodeText));
                _currentView.SetFocus();
                return;
            }

            try
            {
                IncomeItem incomeItem;

                using (new WaitCursor())
                {
                    // The helper receives a callback that queries barcode data within this
                    // income's key, so the lookup is scoped to the current document.
                    var barcodeData = _barcodeHelper.FindBarcode(
                        barcodeText,
                        (str) => IncomeDataSource.GetBarcode(_context.Income.Key.GetLongValue(), str));

                    // Matching is delegated to the income, with the manual external-code setting
                    // passed through. A null result leaves the current selection unchanged.
                    incomeItem = _context.Income.FindItem(barcodeData, Settings.AllowIncomeManualInputExtCode);

                    if (incomeItem != null)
                    {
                        _currentView.SetSelectedIncomeItem(incomeItem);
                    }
                }

                // The not-found message is shown after the wait cursor block has ended.
                if (incomeItem == null)
                {
                    DialogPresenter.ShowInfoMessage(String.Format("Товар со штрихкодом '{0}' не найден среди товаров накладной.", barcodeText));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара по штрих-коду.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
            }
        }

        /// <summary>
        /// Reads parameter and direction from settings on every call, defaulting to location
        /// ascending when nothing is saved.
        /// </summary>
        private IList<IncomeItem> GetIncomeSortedItems()
        {
            var settings = Container.ResolveSettingsRepository();
            var sortParam = settings.GetSetting(SettingName.IncomeItemSortOrderParam, IncomeItemSortOrderParam.Location);
            var sortOrder = settings.GetSetting(SettingName.IncomeItemSortOrder, SortOrder.Asc);

            return _context.Income.GetSortedItems(sortParam, sortOrder);
        }

        private void GoToDiscrepancy()
        {
            MoveNext(Command.DiscrepancyRequested);
        }

        /// <summary>
        /// The selection is stored, or any stale entry removed, so the goods-entry screen and the
        /// next activation see the item chosen here.
        /// </summary>
        private void GoToGoodEnter()
        {
            if (_context.Income.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную.", "Сообщение.");
                return;
            }

            var selectedItem = _currentView.GetSelectedIncomeItem();

            if (selectedItem != null)
            {
                State.AddOrReplaceState("IncomeItem", selectedItem);
            }
            else
            {
                State.Remove("IncomeItem");
            }

            MoveNext(Command.GotoGoodEnterRequested);
        }

        /// <summary>
        /// Saves the selection for the next activation, clears the view and drops the context
        /// before navigating. Any data source access after this and before the next Activate fails.
        /// </summary>
        private void MoveBack()
        {
            var incomeItem = _currentView.GetSelectedIncomeItem();

            if (incomeItem != null)
            {
                State.AddOrReplaceState("IncomeItem", incomeItem);
            }
            else
            {
                State.Remove("IncomeItem");
            }

            using (new WaitCursor())
            {
                _currentView.ClearView();
                _context = null;
            }

            MoveNext(Command.BackRequested);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            if (!String.IsNullOrEmpty(e.ScanData.Text))
            {
                FindItem(e.ScanData.Text);
            }
        }

        private void SaveSortOrder(
            IncomeItemSortOrderObject sortObject,
            IncomeItemSortOrderParam sortParam,
            SortOrder sortOrder)
        {
            var settings = Container.ResolveSettingsRepository();

            // Each enum is stored as its numeric value formatted with the invariant culture. For
            // example, a member whose value is 2 is saved as "2", whatever the device locale.
            settings.SetSetting(SettingName.IncomeItemSortOrderObject, ((byte)sortObject).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeItemSortOrderParam, ((byte)sortParam).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeItemSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        public override bool UsesScanner()
        {
            return true;
        }
    }
}
