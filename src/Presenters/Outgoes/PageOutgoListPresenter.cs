/*
 * Presents the list of outgo invoices for the division found in the shared State, and routes the
 * user's actions from the view to the data source or to other screens. On activation it builds a
 * division context, makes sure the store exists and is upgraded, and loads the invoices. It sorts
 * them by the saved sort settings and shows them, selecting either a remembered invoice or the
 * first one. The unsorted load is kept in _outgoes, and the sorted copy goes into State under
 * "OutgoesSorted". OutgoDataSource depends on _context, so data access works only between a
 * successful Activate and the next Deactivate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Presenters.Outgoes
{
    public class PageOutgoListPresenter : Presenter
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof (PageOutgoListPresenter));

        /// <summary>
        /// View this presenter drives. Its events are subscribed once in the constructor and stay
        /// bound for the presenter's lifetime.
        /// </summary>
        private readonly IPageOutgoListView _currentView;
        private readonly NaturalComparer _naturalComparer;
        /// <summary>
        /// Invoices in the order the data source returned them. Activate first sets it to an empty
        /// list, each refresh replaces it, and Deactivate nulls it. ReceiveEvent reads it to decide
        /// whether to warn before a receive.
        /// </summary>
        private List<Outgo> _outgoes;
        /// <summary>
        /// Created in Activate from State. OutgoDataSource reads its Division, so it is null and
        /// unusable before Activate and after Deactivate.
        /// </summary>
        private DivisionContext _context;

        #region Implementation of Presenter

        public override string PageTitle
        {
            get
            {
                return "Расходные накладные";
            }
        }

        public override ViewState ViewState
        {
            get
            {
                return ViewState.OutgoDayList;
            }
        }

        #endregion

        /// <summary>
        /// The constructor only wires handlers. Data is not loaded until Activate runs.
        /// </summary>
        public PageOutgoListPresenter(IPageOutgoListView currentView)
            : base(currentView)
        {
            if (currentView == null)
                throw new ArgumentNullException("currentView");

            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            
            BindViewEvents();
        }

        private void BindViewEvents()
        {
            // Показать
            _currentView.NextEvent += (s, e) =>
                                          {
                                              Outgo selectedOutgo = _currentView.SelectedOutgo;

                                              if (selectedOutgo == null)
                                              {
                                                  DialogPresenter.ShowInfoMessage("Выберите накладную с которой желаете работать.");
                                                  return;
                                              }

                                              // The selection must be stored under "Outgo" before
                                              // LoadOutgo, because LoadOutgo reads the invoice
                                              // back from State rather than taking it as an
                                              // argument.
                                              State.AddOrReplaceState("Outgo", selectedOutgo);

                                              // The invoice is loaded before navigating, so the
                                              // next screen gets an invoice that has already gone
                                              // through the data source.
                                              LoadOutgo();
                                              MoveNext(Command.Forward);
                                          };

            // Вернуться назад в меню
            _currentView.BackEvent += (s, e) => MoveBack();

            // Создать расходную накладную
            _currentView.CreateEvent += (s, e) =>
                                            {
                                                // Drops any previous invoice and its related State
                                                // keys, so the create screen does not inherit a
                                                // stale selection. The store is ensured before
                                                // moving on.
                                                RemoveOutgo();
                                                OutgoDataSource.CreateIfNotExists();
                                                MoveNext(Command.Create);
                                            };
            // Получить расходные накладные с сервера
            _currentView.ReceiveEvent += (s, e) =>
                                             {
                                                 // The confirmation is asked only when invoices are
                                                 // already listed. With an empty list there is
                                                 // nothing to lose, and the screen moves straight to
                                                 // receiving.
                                                 if (_outgoes.Any() && !DialogPresenter.ShowQuestion("При получении расходных накладных с сервера все имеющиеся расходные накладные будут удалены. Продолжить?", "Вопрос", false))
                                                     return;

                                                 MoveNext(Command.Receive);
                                             };
            // Удалить расходную накладную
            _currentView.DeleteEvent += (s, e) =>
                                            {
                                                Outgo outgo = _currentView.SelectedOutgo;

                                                if (outgo == null)
                                                {
                                                    DialogPresenter.ShowInfoMessage("Выберите накладную, которую желаете удалить.");
                                                    return;
                                                }

                                                if (!DialogPresenter.ShowQuestion(string.Format("Удалить расходную накладную №{0}?", outgo.Number),
                                                                 "Вопрос", true))
                                                {
                                                    return;
                                                }

                                                // Deletes by the key's long value, then reloads from
                                                // the store. This keeps _outgoes, the sorted State
                                                // copy and the view consistent with the deletion.
                                                // The refresh result is not checked here.
                                                OutgoDataSource.DeleteOutgo(outgo.Key.GetLongValue());
                                                RefreshOutgoList();
                                            };
            
            // Передать расходные накладные на сервер
            _currentView.TransmitEvent += (s, e) => MoveNext(Command.Transmit);
            
            _currentView.SortEvent += (s, e) =>
                                          {
                                              using (new WaitCursor())
                                              {
                                                  // The new order is applied and then persisted, so
                                                  // the next parameterless SortOutgoes call (on any
                                                  // refresh) reproduces it. The view is then fed
                                                  // "OutgoesSorted", falling back to _outgoes if that
                                                  // key is missing.
                                                  SortOutgoes(e.SortObject, e.SortParam, e.SortOrder);
                                                  SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                                                  _currentView.SetOutgoes(State.GetOrDefault("OutgoesSorted", _outgoes), Container.ResolveOutgoHeaderFactory());
                                              }
                                          };
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If the division context cannot be built, the error is logged and shown, and the
                // screen is left at once, because OutgoDataSource cannot work without it.
                _context = DivisionContext.Create(State);
                _outgoes = new List<Outgo>();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Установим режим отображения плитки в заголовках
            _currentView.SetOutgoesShowMode(Container.ResolveOutgoHeaderFactory(), Settings.OutgoesShowMode);

            // Отобразим список расходных накладных
            if (!RefreshOutgoList())
            {
                // RefreshOutgoList has already reported the failure to the user, so the only thing
                // left is to leave the screen.
                MoveBack();
                return;
            }

            // Проверим, что рабочие схемы совпадают
            if (OutgoDataSource.IsExists())
            {
                // Runs only when the store exists. It compares the schema version recorded in the
                // store with the version of the resolved database commands, and the helper warns
                // the user if they differ.
                var inStoreVersion = OutgoDataSource.GetSchemaVersion();
                var toolVersion = Container.ResolveDbCommands().Version;
                SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, inStoreVersion, toolVersion);
            }
        }
        
        public override void Deactivate(ViewState viewState)
        {
            // Only view and presenter fields are cleared here. State keys such as "OutgoesSorted"
            // stay until RemoveOutgo runs on back or create.
            _currentView.ClearView();
            _context = null;

            if (_outgoes != null)
            {
                _outgoes.Clear();
                _outgoes = null;
            }
        }

        /// <summary>
        /// Загружаем расходную накладную, для дальнейшей обработки.
        /// </summary>
        private void LoadOutgo()
        {
            using (new WaitCursor())
            {
                // State.Get is used, so "Outgo" must already be present. NextEvent guarantees this
                // by storing it just before the call.
                var outgo = State.Get<Outgo>("Outgo");
                OutgoDataSource.LoadOutgo(outgo);
            }
        }

        private void MoveBack()
        {
            // Invoice-related State is cleared before leaving, so returning to the menu does not
            // carry an open invoice.
            RemoveOutgo();
            MoveNext(Command.Back);
        }

        private void RemoveOutgo()
        {
            var outgo = State.GetOrDefault<Outgo>("Outgo");

            if (outgo != null)
            {
                // The item list of the held invoice is emptied before its key is dropped.
                // GetOrDefault returns null when no invoice is stored, and then this step is
                // skipped.
                outgo.OutgoItems.Clear();    
            }
            
            // Removes every State key the outgo screens use: selection, item, receive date, both
            // sorted lists and the create date. Removal is done even when a key is absent.
            State.Remove("Outgo");
            State.Remove("OutgoItem");

            State.Remove("OutgoReceiveDate");
            State.Remove("TransmittedOutgoesSorted");
            State.Remove("OutgoesSorted");

            State.Remove("OutgoCreateDate");
        }

        /// <summary>
        /// Обновляем список расходных накладных.
        /// </summary>
        private bool RefreshOutgoList()
        {
            try
            {
                using (new WaitCursor())
                {
                    // The store is created if needed and upgraded before reading, so GetOutgoes
                    // runs against the current schema.
                    OutgoDataSource.CreateIfNotExists();
                    OutgoDataSource.Upgrade();
                    _outgoes = OutgoDataSource.GetOutgoes().ToList();
                    // Reads the saved sort settings and writes the result to "OutgoesSorted". The
                    // fallback on the next line covers the case where that key is missing.
                    SortOutgoes();
                    var outgoes = State.GetOrDefault<List<Outgo>>("OutgoesSorted", _outgoes);
                    _currentView.SetOutgoes(outgoes, Container.ResolveOutgoHeaderFactory());

                    // When a selected key is remembered, the invoice whose Key equals it is
                    // selected. If none matches, the selection becomes null. Otherwise the first
                    // invoice is selected, and an empty list leaves the selection untouched.
                    if (State.ContainsKey("LastSelectedOutgoKey"))
                    {
                        var key = State.GetOrDefault<Key>("LastSelectedOutgoKey", null);
                        _currentView.SelectedOutgo = outgoes.FirstOrDefault(obj => obj.Key == key);
                    }
                    else if (outgoes.Count > 0)
                    {
                        _currentView.SelectedOutgo = outgoes[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in loading, including a sort-settings parse error rethrown by
                // SortOutgoes, turns into false. Activate then navigates back.
                Log.Error("Невозможно получить список расходов для отображения.", ex);
                DialogPresenter.ShowErrorMessage("Невозможно получить список расходов для отображения.", "Внутренняя ошибка.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Сохраняет выбранную сортировку
        /// </summary>
        private void SaveSortOrder(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            // Each enum is stored as its byte value in invariant-culture text, so value 2 becomes
            // "2". The parameterless SortOutgoes reads these back.
            settingsRepository.SetSetting(SettingName.OutgoSortOrderObject, ((byte) sortOrderObject).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OutgoSortOrderParam, ((byte)sortOrderParam).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OutgoSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
        }
        
        /// <summary>
        /// Сортирует расходные накладные
        /// </summary>
        private void SortOutgoes()
        {
            OutgoSortOrderObject sortOrderObject;
            OutgoSortOrderParam sortOrderParam;
            SortOrder sortOrder;

            var settings = Container.ResolveSettingsRepository();

            try
            {
                // Missing settings default to None, None and Ascending. With the None parameter
                // the switch below keeps the load order.
                sortOrderObject = settings.GetSetting(SettingName.OutgoSortOrderObject, OutgoSortOrderObject.None);
                sortOrderParam = settings.GetSetting(SettingName.OutgoSortOrderParam, OutgoSortOrderParam.None);
                sortOrder = settings.GetSetting(SettingName.OutgoSortOrder, SortOrder.Ascending);
            }
            catch (Exception ex)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", ex);
                // The error is logged and rethrown, so the caller decides what to do.
                // RefreshOutgoList catches it and reports a load failure.
                throw;
            }

            SortOutgoes(sortOrderObject, sortOrderParam, sortOrder);
        }

        /// <summary>
        /// Сортирует расходные накладные
        /// </summary>
        private void SortOutgoes(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            // Field sorting applies only when the sort object is None. Any other sort object
            // leaves the invoices in load order.
            if (sortOrderObject == OutgoSortOrderObject.None)
            {
                switch (sortOrderParam)
                {
                    case OutgoSortOrderParam.Number:
                        State.AddOrReplaceState("OutgoesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _outgoes.OrderBy(obj => obj.Number, _naturalComparer).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.Number, _naturalComparer).ToList());
                        break;
                    case OutgoSortOrderParam.Date:
                        State.AddOrReplaceState("OutgoesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _outgoes.OrderBy(obj => obj.Date).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.Date).ToList());
                        break;
                    case OutgoSortOrderParam.ContractorName:
                        State.AddOrReplaceState("OutgoesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _outgoes.OrderBy(obj => obj.ContractorName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.ContractorName).ToList());
                        break;
                    case OutgoSortOrderParam.DivisionInName:
                        State.AddOrReplaceState("OutgoesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _outgoes.OrderBy(obj => obj.DivisionInName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.DivisionInName).ToList());
                        break;
                    case OutgoSortOrderParam.ContractorBuyerName:
                        State.AddOrReplaceState("OutgoesSorted",
                                                sortOrder == SortOrder.Ascending
                                                    ? _outgoes.OrderBy(obj => obj.ContractorBuyerName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.ContractorBuyerName).ToList());
                        break;
                    default:
                        // A parameter value not listed above, including None, publishes the
                        // unsorted list itself rather than a copy.
                        State.AddOrReplaceState("OutgoesSorted", _outgoes);
                        break;
                }
            }
            else
            {
                State.AddOrReplaceState("OutgoesSorted", _outgoes);
            }

            // The view's sort indicators are updated in every case, including when the list was
            // left unsorted.
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }

        #region DataSource

        private IOutgoDataSource OutgoDataSource
        {
            get
            {
                // Resolved from the container anew on each access for the current division. It
                // depends on _context being set.
                return Container.ResolveOutgoDataSource(_context.Division);
            }
        }

        #endregion
    }
}
