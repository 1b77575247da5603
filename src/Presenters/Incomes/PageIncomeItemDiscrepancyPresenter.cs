/*
 * Shows the items of the current income invoice that have a discrepancy value, in a sort order
 * saved in settings. From this list the user can delete an item, open goods entry for the selected
 * item, change the sort, or find an item by scanning. Activate builds the IncomeContext from the
 * shared State and creates the barcode helper for its division. Every handler relies on that
 * _context, and MoveBack sets it back to null. The sort order is reread from settings on each
 * refresh, so a new order must be saved before the list is redrawn.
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
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Presenters.Incomes
{
    /// <summary>
    /// Статическая страница обработки списка накладных расхождений
    /// </summary>
    public class PageIncomeItemDiscrepancyPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeItemDiscrepancyPresenter));

        private readonly IPageIncomeItemDiscrepancyView _currentView;
        /// <summary>
        /// Null until Activate succeeds, and null again after MoveBack.
        /// </summary>
        private IncomeContext _context;
        /// <summary>
        /// Rebuilt on each activation so that barcode lookups use the current context's division.
        /// </summary>
        private IncomeBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="currentView">Реализация интерфейса представления</param>
        public PageIncomeItemDiscrepancyPresenter(IPageIncomeItemDiscrepancyView currentView)
            : base(currentView)
        {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;
            // Handlers are subscribed once per presenter instance, here in the constructor, so
            // repeated activations do not add duplicate subscriptions.
            BindViewEvents();
        }

        /// <summary>
        /// Тег страницы
        /// </summary>
        public override string PageTitle
        {
            get { return "Список накладной"; }
        }

        /// <summary>
        /// Состояние представления, с которым взаимодействует данный презентер
        /// </summary>
        public override ViewState ViewState
        {
            get { return ViewState.PageIncomeItemDiscrepancy; }
        }

        /// <summary>
        /// Источник данных накладных
        /// </summary>
        private IIncomeDataSource IncomeDataSource
        {
            // Resolved afresh on each access from the context's division, so this property needs
            // _context to be set.
            get { return Container.ResolveIncomeDataSource(_context.Division); }
        }

        /// <summary>
        /// Источник данных по сприавочникам
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        /// <summary>
        /// Обработка активации представления
        /// </summary>
        /// <param name="viewState">Состояние представления</param>
        public override void Activate(ViewState viewState)
        {
            try
            {
                // IncomeContext.Create throws when the state lacks what it needs. The catch logs
                // the error, shows it and goes back, and the return keeps the view from being
                // filled with an empty context.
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
                ISettingsRepository settings = Container.ResolveSettingsRepository();

                // The sort object is only passed to the view; GetIncomeSortedItems reads just the
                // param and the order.
                IncomeItemSortOrderObject sortObject = settings.GetSetting(SettingName.IncomeItemSortOrderObject, IncomeItemSortOrderObject.Assortment);
                IncomeItemSortOrderParam sortParam = settings.GetSetting(SettingName.IncomeItemSortOrderParam, IncomeItemSortOrderParam.Name);
                SortOrder sortOrder = settings.GetSetting(SettingName.IncomeItemSortOrder, SortOrder.Ascending);

                _currentView.SetSortView(sortObject, sortParam, sortOrder);
                _currentView.SetIncome(_context.Income, GetIncomeSortedItems());
            }
        }

        private IList<IncomeItem> GetIncomeSortedItems()
        {
            ISettingsRepository settings = Container.ResolveSettingsRepository();

            IncomeItemSortOrderParam sortParam = settings.GetSetting(SettingName.IncomeItemSortOrderParam, IncomeItemSortOrderParam.Name);
            SortOrder sortOrder = settings.GetSetting(SettingName.IncomeItemSortOrder, SortOrder.Ascending);

            // The filter runs after sorting, so the kept items stay in sorted order. For example,
            // items with discrepancies null, 2 and null give a list of one item. ToList takes a
            // snapshot that does not follow later changes to IncomeItems.
            return _context.Income.GetSortedItems(sortParam, sortOrder).Where(item => item.Discrepancy.HasValue).ToList();
        }

        /// <summary>
        /// Связывает события представления, с методами класса
        /// </summary>
        private void BindViewEvents()
        {
            _currentView.DeleteEvent += (s, e) => DeleteItem();
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.GotoEvent += (s, e) => GoToGoodEnter();
            _currentView.SortEvent += (s, e) =>
            {
                using (new WaitCursor())
                {
                    // The order is saved before the refresh because GetIncomeSortedItems reads the
                    // sort from settings, not from the event arguments.
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetIncome(_context.Income, GetIncomeSortedItems());
                }
            };
        }

        /// <summary>
        /// Возвращает true, если используется сканер
        /// </summary>
        public override bool CanScan()
        {
            return true;
        }

        /// <summary>
        /// Обработка деактивации представления
        /// </summary>
        /// <param name="viewState">Состояние представления</param>
        public override void Deactivate(ViewState viewState)
        {
        }

        private void DeleteItem()
        {
            // An approved invoice blocks deletion before any selection or dialog is shown.
            if (_context.Income.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную!", "Сообщение.");
                return;
            }

            IncomeItem incomeItem = _currentView.GetSelectedIncomeItem();

            if (incomeItem == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала укажите товар, который следует удалить.", "Операция невозможна.");
                return;
            }

            // An item without a key cannot be addressed in the data source, so it is refused here.
            if (incomeItem.Key == null)
            {
                DialogPresenter.ShowInfoMessage("Невозможно удалить товар, у которого отсутствует ключ.", "Внутренняя ошибка.");
                return;
            }

            if (!DialogPresenter.ShowQuestion(String.Format("Вы уверены, что желаете удалить товар '{0}, {1}'?", incomeItem.AssortmentExtCode,
                                                            incomeItem.AssortmentName), "Необратимая операция"))
            {
                return;
            }

            using (var waitCursor = new WaitCursor())
            {
                try
                {
                    // The item is removed from storage first. If that fails, the in-memory invoice
                    // and the view stay untouched, and the wait cursor is stopped so it is not
                    // shown while the error dialog is open.
                    IncomeDataSource.RemoveIncomeItem(incomeItem);
                }
                catch (Exception ex)
                {
                    waitCursor.Stop();
                    Log.Error("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", ex);
                    DialogPresenter.ShowErrorMessage("Невозможно удалить товар из накладной из-за ошибки доступа к данным.", ex);
                    return;
                }

                try
                {
                    // This runs only after the storage removal has succeeded. If updating the list
                    // or the view throws, the data is already removed, so the view is rebuilt from
                    // _context.Income; a new WaitCursor is needed because the outer one was
                    // stopped.
                    _context.Income.IncomeItems.Remove(incomeItem);
                    _currentView.DeleteIncomeItem(incomeItem);
                }
                catch (Exception ex)
                {
                    waitCursor.Stop();
                    Log.Error("Ошибка удаления товара из визуального представления.", ex);
                    DialogPresenter.ShowErrorMessage("Ошибка удаления товара из визуального представления. На работоспособность приложения " +
                                                     "это не повлияет, но сообщить разработчикам об этом факте надо.", ex);

                    using (new WaitCursor())
                    {
                        _currentView.SetIncome(_context.Income, GetIncomeSortedItems());
                    }
                }
            }
        }

        private void FindItem(string barcodeText)
        {
            // An empty barcode is reported as not found instead of being passed to the lookup.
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
                    // The invoice-level lookup is scoped to the current invoice through its key.
                    BarcodeData barcodeData = _barcodeHelper.FindBarcode
                        (barcodeText, str => IncomeDataSource.GetBarcode(_context.Income.Key.GetLongValue(), str));

                    // The search covers only items with a discrepancy, so an invoice item without
                    // one is reported as not found.
                    incomeItem = GetIncomeSortedItems().FindItem(barcodeData, Settings.AllowIncomeManualInputExtCode);

                    if (incomeItem != null)
                    {
                        _currentView.SetSelectedIncomeItem(incomeItem);
                    }
                }

                // The message is shown after the using block so the wait cursor is already gone.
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
        /// Переход на страницу ввода товарки
        /// </summary>
        private void GoToGoodEnter()
        {
            if (_context.Income.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную приходную накладную.", "Сообщение.");
                return;
            }

            IncomeItem incomeItem = _currentView.GetSelectedIncomeItem();
            if (incomeItem != null)
            {
                // The selected item reaches the goods entry page through State. Without a
                // selection the key is removed, so an item left from an earlier visit is not
                // picked up.
                State.AddOrReplaceState("IncomeItem", incomeItem);
            }
            else
            {
                State.Remove("IncomeItem");
            }

            MoveNext(Command.Next);
        }

        /// <summary>
        /// Обработка возвращения назад
        /// </summary>
        private void MoveBack()
        {
            using (new WaitCursor())
            {
                _currentView.ClearView();
                // After this, _context stays null until the next Activate, so handlers that read
                // _context.Income would fail in the meantime.
                _context = null;
            }

            MoveNext(Command.PreviousView);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            // Empty scans are ignored here; only non-empty text reaches FindItem.
            if (!String.IsNullOrEmpty(e.ScanData.Text))
            {
                FindItem(e.ScanData.Text);
            }
        }

        private void SaveSortOrder(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            ISettingsRepository settings = Container.ResolveSettingsRepository();
            // Enum values are stored as their byte number in invariant culture, for example
            // Descending as its numeric string, which keeps the stored text independent of locale
            // and enum names.
            settings.SetSetting(SettingName.IncomeItemSortOrderObject, ((byte) sortObject).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeItemSortOrderParam, ((byte) sortParam).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeItemSortOrder, ((byte) sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Возвращает true, если страница использует штрих-код и перехватывает событие сканирования
        /// </summary>
        public override bool UsesScanner()
        {
            return true;
        }
    }
}
