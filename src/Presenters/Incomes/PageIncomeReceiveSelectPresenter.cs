/*
 * Lets the user pick incoming invoice headers for a date and download them. Activate builds the
 * context from State, makes sure the division's local income store exists, and loads the headers
 * from the external data source inside a transmit dialog. The headers are sorted by the saved sort
 * settings, and the result is stored in State under "ReceivedIncomesSorted" and shown in the view.
 * A sort request re-sorts the list, saves the choice and redraws. Next downloads the selected
 * headers into a temp file, merges it into the local store and, on success, advances with
 * Command.ReceiveIncomes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.DAL.Assemblers.Incomes;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Incomes;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.WcfClient;
using log4net;

namespace ObmeMex.Presenters.Incomes
{
    public class PageIncomeReceiveSelectPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageIncomeReceiveSelectPresenter));

        private readonly IPageIncomeReceiveSelectView _currentView;
        /// <summary>
        /// Used only for ordering by Number.
        /// </summary>
        private readonly NaturalComparer _naturalComparer;

        /// <summary>
        /// Holds the loaded headers. It is null before a load, at the start of each refresh and
        /// after Deactivate. SortIncomes dereferences it, so it must be loaded before any sort
        /// runs.
        /// </summary>
        private List<Income> _incomes;

        /// <summary>
        /// Set in Activate. IncomeDataSource reads its Division, so nothing may touch the data
        /// source before Activate succeeds.
        /// </summary>
        private IncomeReceiveDateContext _context;
        /// <summary>
        /// Resolved from the container on every access for the context's division, not cached.
        /// </summary>
        private IIncomeDataSource IncomeDataSource
        {
            get { return Container.ResolveIncomeDataSource(_context.Division); }
        }
        public override string PageTitle
        {
            get { return "Получение накладных"; }
        }


        public override ViewState ViewState
        {
            get { return ViewState.PageIncomeReceiveSelect; }
        }

        public PageIncomeReceiveSelectPresenter(IPageIncomeReceiveSelectView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            BindViewEvents();
        }

        /// <summary>
        /// If the context can't be built from State, the error is logged and shown and the page
        /// moves back before any data source is touched. A false result from the header refresh
        /// also moves back; that method has already shown its own message.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = IncomeReceiveDateContext.Create(State);
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            IncomeDataSource.CreateIfNotExists();
            if (!RefreshIncomeHeadersList())
                MoveBack();
        }

        private void BindViewEvents()
        {
            // Goes to the view state machine directly, while the other handlers use MoveNext from
            // the base presenter.
            _currentView.BackEvent += (s, e) => Container.ResolveViewStateMachine().MoveNext(Command.MoveBack);
            _currentView.NextEvent += (s, e) =>
            {
                // ToList takes the selection once, so the emptiness check and the later download
                // use the same items.
                var selected = _currentView.GetSelectedHeaders().ToList();
                if (!selected.Any())
                {
                    DialogPresenter.ShowInfoMessage("Выберите хотя бы одну приходную накладную.", "Сообщение.");
                    return;
                }
                // Stays on the page when the download or merge fails; ReceiveByList has already
                // shown the error.
                if (!ReceiveByList(selected)) return;
                MoveNext(Command.ReceiveIncomes);
            };
            _currentView.SortEvent += (s, e) =>
            {
                using (new WaitCursor())
                {
                    // Order matters here. The sort writes the sorted list into State, the choice
                    // is then persisted, and the list is read back from State. If no sorted entry
                    // exists, the raw list is shown.
                    SortIncomes(e.SortObject, e.SortParam, e.SortOrder);
                    SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                    _currentView.SetHeaders(State.GetOrDefault("ReceivedIncomesSorted", _incomes));
                }
            };
        }

        public override void Deactivate(ViewState viewState)
        {
            // In the default sort case the State entry holds this same list instance, so clearing
            // it in place also empties that entry.
            _currentView.ClearView();
            if (_incomes != null) _incomes.Clear();
            _incomes = null;
        }

        private void MoveBack()
        {
            MoveNext(Command.MoveBack);
        }

        /// <summary>
        /// Returns true only when the external source reports success and the merge completes. Any
        /// exception is logged and shown, and false is returned.
        /// </summary>
        private bool ReceiveByList(IEnumerable<Income> selected)
        {
            try
            {
                // Set inside the closure given to ShowTransmit. It stays false if the action never
                // gets as far as assigning it.
                var incomeDbByList = false;
                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю приходные накладные.", externalDataSource, () =>
                {
                    // The merge runs inside the using block, while the temp file still exists.
                    // Once the block is left, the file is disposed.
                    using (var tempFile = new TempFile())
                    {
                        // Each selected header is converted back through IncomeAssembler. The
                        // external source writes their data for the context date into the temp
                        // file and returns a success flag.
                        incomeDbByList = externalDataSource.GetIncomeDbByList(
                            tempFile.FullFileName,
                            _context.DateTime,
                            selected.Select(income => IncomeAssembler.Create(income)));

                        if (incomeDbByList) IncomeDataSource.Merge(tempFile.FullFileName);
                    }
                });
                if (incomeDbByList)
                    DialogPresenter.ShowInfoMessage("Приходные накладные получены.", "Сообщение.");
                return incomeDbByList;
            }
            catch (MobileCommException e)
            {
                Log.Error("Ошибка получения данных по приходным накладным.", e);
                DialogPresenter.ShowErrorMessage(
                    string.Format("Ошибка получения данных по приходным накладным: {0}.", e.Message), e);
                return false;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка получения данных по приходным накладным.", e);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных по приходным накладным.", e);
                return false;
            }
        }

        /// <summary>
        /// Returns false without any success message when the transmit action doesn't assign
        /// _incomes. When it does, the list is sorted with the saved settings and pushed to the
        /// view.
        /// </summary>
        private bool RefreshIncomeHeadersList()
        {
            try
            {
                // Reset first, so a transmit that fails to assign leaves null and the check below
                // returns false, instead of showing stale headers.
                _incomes = null;
                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю заголовки приходных накладных.", externalDataSource, () =>
                {
                    _incomes = externalDataSource
                        .GetIncomeHeaders(_context.DateTime)
                        .Select(obj => IncomeAssembler.Create(obj))
                        .ToList();
                });
                if (_incomes == null) return false;
                DialogPresenter.ShowInfoMessage("Заголовки приходных накладных получены.", "Сообщение.");
                using (new WaitCursor())
                {
                    SortIncomes();
                    var sortedHeaders = State.GetOrDefault("ReceivedIncomesSorted", _incomes);
                    // The view is refreshed before the headers are set.
                    _currentView.Refresh();
                    _currentView.SetHeaders(sortedHeaders);
                }
                return true;
            }
            catch (MobileCommException e)
            {
                Log.Error("Ошибка чтения списка приходов.", e);
                DialogPresenter.ShowErrorMessage(
                    string.Format("Невозможно получить список приходов для отображения: {0}.", e.Message), e);
                return false;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка чтения списка приходов.", e);
                DialogPresenter.ShowErrorMessage("Невозможно получить список приходов для отображения.",
                                                 "Внутренняя ошибка.");
                return false;
            }
        }

        /// <summary>
        /// Each enum value is cast to byte and written as an invariant-culture number. For example,
        /// an underlying value of 2 is stored as "2".
        /// </summary>
        private void SaveSortOrder(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam,
                                   SortOrder sortOrder)
        {
            var settings = Container.ResolveSettingsRepository();
            settings.SetSetting(SettingName.IncomeReceivedSortOrderObject, 
                                ((byte) sortOrderObject).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeReceivedSortOrderParam,
                                ((byte) sortOrderParam).ToString(System.Globalization.CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.IncomeReceivedSortOrder,
                                ((byte) sortOrder).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the saved sort settings with defaults: Income, the zero value of
        /// IncomeSortOrderParam, and Ascending. A parse failure is logged and rethrown; during a
        /// refresh it is caught by RefreshIncomeHeadersList's general handler.
        /// </summary>
        private void SortIncomes()
        {
            IncomeSortOrderObject sortOrderObject;
            IncomeSortOrderParam sortOrderParam;
            var settings = Container.ResolveSettingsRepository();
            SortOrder sortOrder;
            try
            {
                sortOrderObject = settings.GetSetting(SettingName.IncomeReceivedSortOrderObject,
                                                      IncomeSortOrderObject.Income);
                sortOrderParam = settings.GetSetting(SettingName.IncomeReceivedSortOrderParam,
                                                     default(IncomeSortOrderParam));
                sortOrder = settings.GetSetting(SettingName.IncomeReceivedSortOrder, SortOrder.Ascending);
            }
            catch (Exception e)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", e);
                throw;
            }
            SortIncomes(sortOrderObject, sortOrderParam, sortOrder);
        }

        /// <summary>
        /// State is written only when the sort object is Income. For any other object the previous
        /// "ReceivedIncomesSorted" entry is left as it is. An unknown parameter stores the unsorted
        /// list itself rather than a copy.
        /// </summary>
        private void SortIncomes(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam,
                                 SortOrder sortOrder)
        {
            #region Сортировка гавна

            if (sortOrderObject == IncomeSortOrderObject.Income)
            {
                switch (sortOrderParam)
                {
                    case IncomeSortOrderParam.Number:
                        // OrderBy with ToList builds a new list, so _incomes keeps its load order
                        // and only the State entry is sorted.
                        State.AddOrReplaceState("ReceivedIncomesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _incomes.OrderBy(obj => obj.Number, _naturalComparer).
                                                          ToList()
                                                    : _incomes.OrderByDescending(obj => obj.Number,
                                                                                 _naturalComparer).ToList());
                        break;
                    case IncomeSortOrderParam.Date:
                        State.AddOrReplaceState("ReceivedIncomesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _incomes.OrderBy(obj => obj.Date).ToList()
                                                    : _incomes.OrderByDescending(obj => obj.Date).ToList());
                        break;
                    case IncomeSortOrderParam.Contractor:
                        State.AddOrReplaceState("ReceivedIncomesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _incomes.OrderBy(obj => obj.ContractorName).ToList()
                                                    : _incomes.OrderByDescending(obj => obj.ContractorName).ToList());
                        break;
                    default:
                        State.AddOrReplaceState("ReceivedIncomesSorted", _incomes);
                        break;
                }
            }
            // Runs for every sort object, so the view's sort indicator always matches the request
            // even when State was not updated.
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);

            #endregion
        }
    }
}
