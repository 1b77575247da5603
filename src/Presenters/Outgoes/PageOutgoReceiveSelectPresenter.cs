/*
 * Fetches outgo headers for a date from an external source, shows them sorted, and downloads the
 * outgo data for the headers the user selects. Activate builds a date context from State and sets
 * the display mode. It then refreshes the header list, and if the refresh fails it navigates back.
 * Sorting writes a sorted list to State under "ReceivedOutgoesSorted", and the view is filled from
 * that entry, falling back to the unsorted _outgoes. The chosen sort is saved to the settings
 * repository as byte strings and read back on the next refresh. _outgoes is filled by the refresh
 * and dropped in Deactivate, so sorting depends on a successful refresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.DAL.Assemblers.Outgoes;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.WcfClient;

namespace ObmeMex.Presenters.Outgoes
{
    public class PageOutgoReceiveSelectPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOutgoReceiveSelectPresenter));
        private readonly IPageOutgoReceiveSelectView _currentView;
        /// <summary>
        /// Used only as the key comparer for the ByNumber sort.
        /// </summary>
        private readonly NaturalComparer _naturalComparer;
        /// <summary>
        /// Headers from the last refresh. It is null before Activate, after a refresh whose
        /// callback did not run, and after Deactivate.
        /// </summary>
        private List<Outgo> _outgoes;

        private IOutgoDataSource OutgoDataSource
        {
            // Resolved from _context.Division on each access, so it needs the context set in
            // Activate.
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Получение накладных"; }
        }

        private OutgoReceiveDateContext _context;

        public PageOutgoReceiveSelectPresenter(IPageOutgoReceiveSelectView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // On failure the error is logged and shown and the page moves back without loading
                // any headers.
                _context = OutgoReceiveDateContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Устанавливаем режим отображения расхода.
            _currentView.SetOutgoesShowMode(Container.ResolveOutgoHeaderFactory(), Settings.OutgoesShowMode);

            // The refresh returns false on any exception or when _outgoes stayed null; either way
            // the user is sent back.
            if (!RefreshOutgoHeadersList())
            {
                MoveBack();
            }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageOutgoReceiveSelect; }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => Container.ResolveViewStateMachine().MoveNext(Command.Back);
            _currentView.NextEvent += (s, e) =>
                                          {
                                              // ToList takes a snapshot, so the emptiness check
                                              // and the download both work on the same selection.
                                              var selected = _currentView.GetSelectedHeaders().ToList();
                                              if (!selected.Any())
                                              {
                                                  DialogPresenter.ShowInfoMessage(
                                                      "Выберите хотя бы одну расходную накладную.", "Сообщение.");
                                                  return;
                                              }
                                              // The page stays open when the download threw or
                                              // returned false; it moves on only after a
                                              // successful download.
                                              if (!ReceiveByList(selected)) return;
                                              MoveNext(Command.OutgoReceiveSelect);
                                          };
            _currentView.SortEvent += (s, e) =>
                                          {
                                              using (new WaitCursor())
                                              {
                                                  // The sort runs before the list is redisplayed.
                                                  // SetHeaders reads the sorted list from State and
                                                  // falls back to _outgoes when no sorted list is
                                                  // stored.
                                                  SortOutgoes(e.SortObject, e.SortParam, e.SortOrder);
                                                  // Persisted so that the next RefreshOutgoHeadersList
                                                  // starts with the same sort choice.
                                                  SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                                                  _currentView.SetHeaders(State.GetOrDefault("ReceivedOutgoesSorted",
                                                                                             _outgoes),
                                                                          Container.ResolveOutgoHeaderFactory());
                                              }
                                          };
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            // In the default sort branch, State holds this same list object, so Clear also empties
            // the entry stored under "ReceivedOutgoesSorted".
            if (_outgoes != null) _outgoes.Clear();
            _outgoes = null;
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        private bool ReceiveByList(IEnumerable<Outgo> selected)
        {
            try
            {
                var outgoDbByList = false;
                var fullFileName = OutgoDataSource.FullFileName;
                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю расходные накладные.", externalDataSource, () =>
                    {
                        using (var tempfile = new TempFile())
                        {
                            // Each selected header is mapped back through OutgoAssembler.Create.
                            // The date comes from the context built in Activate, not from this
                            // view.
                            outgoDbByList = externalDataSource.GetOutgoDbByList(tempfile.FullFileName,
                                                                                 _context.DateTime,
                                                                                 selected.Select(
                                                                                     outgo =>
                                                                                     OutgoAssembler.Create(outgo)));
                            // On failure the existing data file is kept and the temporary file is
                            // disposed.
                            if (!outgoDbByList)
                                return;
                            // Delete first, because File.Move throws when the destination already
                            // exists.
                            if (File.Exists(fullFileName))
                                File.Delete(fullFileName);
                            File.Move(tempfile.FullFileName, fullFileName);
                        }
                    });
                if (outgoDbByList)
                {
                    DialogPresenter.ShowInfoMessage("Расходные накладные получены.", "Сообщение.");
                }
                // False means the callback did not run or the download failed. The NextEvent
                // handler then stays on this page.
                return outgoDbByList;
            }
            catch (MobileCommException ex)
            {
                Log.Error("Ошибка получения данных по расходным накладным.", ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по расходным накладным: {0}.", ex.Message), ex);
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка получения данных по расходным накладным.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка получения данных по расходным накладным.", ex);
                return false;
            }
        }

        private bool RefreshOutgoHeadersList()
        {
            try
            {
                // Reset so that a callback that never runs leaves null, and the method reports
                // failure instead of showing a stale list.
                _outgoes = null;
                var externalDataSource = Container.ResolveExternalDataSource();
                DialogPresenter.ShowTransmit("Получаю заголовки расходных накладных.", externalDataSource, () =>
                    {
                        // An empty header result yields an empty list, which still counts as
                        // success and is shown as an empty list.
                        _outgoes = externalDataSource.GetOutgoHeaders(_context.DateTime)
                                                     .Select(obj => OutgoAssembler.Create(obj))
                                                     .ToList();
                    });
                if (_outgoes == null) return false;
                DialogPresenter.ShowInfoMessage("Заголовки расходных накладных получены.", "Сообщение.");
                using (new WaitCursor())
                {
                    SortOutgoes();
                    // Falls back to the unsorted _outgoes if State holds no sorted list.
                    var sorted = State.GetOrDefault("ReceivedOutgoesSorted", _outgoes);
                    _currentView.Refresh();
                    _currentView.SetHeaders(sorted, Container.ResolveOutgoHeaderFactory());
                }
                return true;
            }
            catch (MobileCommException ex)
            {
                Log.Error("Ошибка чтения списка расходов.", ex);
                DialogPresenter.ShowErrorMessage(string.Format("Невозможно получить список расходов для отображения: {0}.", ex.Message),
                    ex);
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка чтения списка расходов.", ex);
                // Unlike the MobileCommException branch, this message does not include the
                // exception text.
                DialogPresenter.ShowErrorMessage("Невозможно получить список расходов для отображения.", "Внутренняя ошибка.");
                return false;
            }
        }

        private void SaveSortOrder(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            // Each enum is stored as its byte value in invariant-culture text, for example a
            // member with value 2 becomes "2". SortOutgoes() reads these back through GetSetting.
            settingsRepository.SetSetting(SettingName.OutgoReceivedSortOrderObject, ((byte)sortOrderObject).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OutgoReceivedSortOrderParam, ((byte)sortOrderParam).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.OutgoReceivedSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        private void SortOutgoes()
        {
            OutgoSortOrderObject sortOrderObject;
            OutgoSortOrderParam sortOrderParam;
            SortOrder sortOrder;
            var settingsRepository = Container.ResolveSettingsRepository();
            try
            {
                // The defaults are DefaultOrder, None and Ascending. None matches no case in the
                // switch, so on a first run the list is stored unsorted.
                sortOrderObject = settingsRepository.GetSetting(SettingName.OutgoReceivedSortOrderObject, OutgoSortOrderObject.DefaultOrder);
                sortOrderParam = settingsRepository.GetSetting(SettingName.OutgoReceivedSortOrderParam, OutgoSortOrderParam.None);
                sortOrder = settingsRepository.GetSetting(SettingName.OutgoReceivedSortOrder, SortOrder.Ascending);
            }
            catch(Exception ex)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", ex);
                // Rethrown, so the generic catch in RefreshOutgoHeadersList reports it and
                // Activate moves back.
                throw;
            }
            SortOutgoes(sortOrderObject, sortOrderParam, sortOrder);
        }

        private void SortOutgoes(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            // Only DefaultOrder writes to State. For any other sort object, the list stored by an
            // earlier call stays as it is, and only the view's sort indicators change.
            if (sortOrderObject == OutgoSortOrderObject.DefaultOrder)
            {
                switch (sortOrderParam)
                {
                    case OutgoSortOrderParam.ByNumber:
                        // Any sortOrder other than Ascending sorts descending. OrderBy is stable,
                        // so headers with equal keys keep the order they arrived in.
                        State.AddOrReplaceState("ReceivedOutgoesSorted",
                                                (sortOrder == SortOrder.Ascending)
                                                    ? _outgoes.OrderBy(obj => obj.Number, _naturalComparer).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.Number, _naturalComparer)
                                                          .ToList());
                        break;
                    case OutgoSortOrderParam.ByDate:
                        State.AddOrReplaceState("ReceivedOutgoesSorted",
                                                (sortOrder == SortOrder.Ascending)
                                                    ? _outgoes.OrderBy(obj => obj.Date).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.Date).ToList());
                        break;
                    case OutgoSortOrderParam.ByContractorName:
                        State.AddOrReplaceState("ReceivedOutgoesSorted",
                                                (sortOrder == SortOrder.Ascending)
                                                    ? _outgoes.OrderBy(obj => obj.ContractorName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.ContractorName).ToList());
                        break;
                    case OutgoSortOrderParam.ByDivisionInName:
                        State.AddOrReplaceState("ReceivedOutgoesSorted",
                                                (sortOrder == SortOrder.Ascending)
                                                    ? _outgoes.OrderBy(obj => obj.DivisionInName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.DivisionInName).ToList());
                        break;
                    case OutgoSortOrderParam.ByContractorBuyerName:
                        State.AddOrReplaceState("ReceivedOutgoesSorted",
                                                (sortOrder == SortOrder.Ascending)
                                                    ? _outgoes.OrderBy(obj => obj.ContractorBuyerName).ToList()
                                                    : _outgoes.OrderByDescending(obj => obj.ContractorBuyerName).ToList());
                        break;
                    default:
                        // This stores the _outgoes reference itself, not a copy.
                        State.AddOrReplaceState("ReceivedOutgoesSorted", _outgoes);
                        break;
                }
            }
            // Runs for every sort object, so the view's sort indicators always show the requested
            // sort even when State did not change.
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }
    }
}
