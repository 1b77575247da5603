/*
 * Presents the approved outgoes of the current division, lets the user re-sort them, and sends the
 * selected ones to an external data source. Activate builds the division context, loads the
 * approved outgoes, sorts them by the saved settings, and shows the result. The sorted list is
 * shared through State under the key "TransmittedOutgoesSorted", which both Activate and the sort
 * handler read back when refreshing the view. TransmitInvoices runs on the view's Next event. It
 * confirms the send, checks the license limit, then serializes and sends each outgo, updates or
 * deletes local records, and reports a summary. Activate must run first, because OutgoDataSource
 * reads _context.Division.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.WcfClient;

namespace ObmeMex.Presenters.Outgoes {
    public class PageOutgoTransmitPresenter : Presenter {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageOutgoTransmitPresenter));

        /// <summary>
        /// Held alongside the base class's view so the page-specific members of
        /// IPageOutgoTransmitView can be called without casting.
        /// </summary>
        private readonly IPageOutgoTransmitView _currentView;
        /// <summary>
        /// Used only when ordering by Number; the other sort keys use the default comparer.
        /// </summary>
        private readonly NaturalComparer _naturalComparer;
        /// <summary>
        /// Approved outgoes loaded in Activate, kept in load order; sorting writes new lists to
        /// State and leaves this one untouched.
        /// </summary>
        private List<Outgo> _outgoes;
        /// <summary>
        /// Null until Activate succeeds; OutgoDataSource dereferences it, so any data access before
        /// then throws.
        /// </summary>
        private DivisionContext _context;

        public PageOutgoTransmitPresenter(IPageOutgoTransmitView currentView) : base(currentView) {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            BindViewEvents();
        }

        /// <summary>
        /// If the context cannot be created, the page returns at once and nothing is loaded.
        /// Failures while loading or sorting, including unreadable sort settings rethrown by
        /// SortOutgoes, are shown and also move back.
        /// </summary>
        public override void Activate(ViewState viewState) {
            try {
                _context = DivisionContext.Create(State);
            } catch(Exception ex) {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            _currentView.SetOutgoesShowMode(Container.ResolveOutgoHeaderFactory(), Settings.OutgoesShowMode);
            try {
                using(new WaitCursor()) {
                    // Unapproved outgoes are filtered out here, so they are never offered for
                    // transmission.
                    _outgoes = OutgoDataSource.GetOutgoes().Where(i => i.IsApproved).ToList();
                    SortOutgoes();
                    // Falls back to the unsorted list when State has no sorted entry, e.g. when
                    // the saved sort object is not Headers.
                    _currentView.SetHeaders(State.GetOrDefault("TransmittedOutgoesSorted", _outgoes),
                                            Container.ResolveOutgoHeaderFactory());
                }
            } catch(Exception ex) {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
            }
        }

        /// <summary>
        /// Called once from the constructor, so each handler stays attached for the presenter's
        /// lifetime, across repeated Activate/Deactivate cycles.
        /// </summary>
        private void BindViewEvents() {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.NextEvent += (s, e) => TransmitInvoices();
            // Sorts first, then saves the choice so the next Activate restores it, then redraws
            // the view from the list the sort stored in State.
            _currentView.SortEvent += (s, e) => {
                                          using(new WaitCursor()) {
                                              SortOutgoes(e.SortObject, e.SortParam, e.SortOrder);
                                              SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                                              _currentView.SetHeaders(State.GetOrDefault("TransmittedOutgoesSorted", _outgoes),
                                                                      Container.ResolveOutgoHeaderFactory());
                                          }
                                      };
        }

        /// <summary>
        /// The default sort case stores this same list instance in State, so Clear also empties
        /// that State entry.
        /// </summary>
        public override void Deactivate(ViewState viewState) {
            _currentView.ClearView();
            if(_outgoes != null) {
                _outgoes.Clear();
            }
            _outgoes = null;
        }

        private void MoveBack() {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Each enum is saved as its numeric byte value in invariant culture, e.g.
        /// SortOrder.Ascending becomes its underlying number as a string; SortOutgoes reads these
        /// back through GetSetting.
        /// </summary>
        private void SaveSortOrder(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder) {
            ISettingsRepository settings = Container.ResolveSettingsRepository();
            settings.SetSetting(SettingName.OutgoTransmitSortOrderObject, ((byte) sortOrderObject).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.OutgoTransmitSortOrderParam, ((byte) sortOrderParam).ToString(CultureInfo.InvariantCulture));
            settings.SetSetting(SettingName.OutgoTransmitSortOrder, ((byte) sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Restores the saved sort; missing settings default to Headers, the default
        /// OutgoSortOrderParam and Ascending. A setting that cannot be read is logged and rethrown
        /// to Activate's handler.
        /// </summary>
        private void SortOutgoes() {
            ISettingsRepository settings = Container.ResolveSettingsRepository();
            OutgoSortOrderObject sortOrderObject;
            OutgoSortOrderParam sortOrderParam;
            SortOrder sortOrder;
            try {
                sortOrderObject = settings.GetSetting(SettingName.OutgoTransmitSortOrderObject, OutgoSortOrderObject.Headers);
                sortOrderParam = settings.GetSetting(SettingName.OutgoTransmitSortOrderParam, default(OutgoSortOrderParam));
                sortOrder = settings.GetSetting(SettingName.OutgoTransmitSortOrder, SortOrder.Ascending);
            } catch(Exception ex) {
                Log.Error("Не удалось интерпретировать значения сортировки.", ex);
                throw;
            }
            SortOutgoes(sortOrderObject, sortOrderParam, sortOrder);
        }

        /// <summary>
        /// Only the Headers sort object produces a sorted list; for any other object State is left
        /// as it is, but the view still receives the sort indicators.
        /// </summary>
        private void SortOutgoes(OutgoSortOrderObject sortOrderObject, OutgoSortOrderParam sortOrderParam, SortOrder sortOrder) {
            if(sortOrderObject == OutgoSortOrderObject.Headers) {
                switch(sortOrderParam) {
                    case OutgoSortOrderParam.Number:
                        // Any order other than Ascending sorts descending. Each branch builds a
                        // new list with ToList, so _outgoes keeps its load order.
                        List<Outgo> byNumber = sortOrder != SortOrder.Ascending
                                                ? _outgoes.OrderByDescending(obj => obj.Number, _naturalComparer).ToList()
                                                : _outgoes.OrderBy(obj => obj.Number, _naturalComparer).ToList();
                        State.AddOrReplaceState("TransmittedOutgoesSorted", byNumber);
                        break;
                    case OutgoSortOrderParam.Date:
                        List<Outgo> byDate = sortOrder != SortOrder.Ascending
                                                ? _outgoes.OrderByDescending(obj => obj.Date).ToList()
                                                : _outgoes.OrderBy(obj => obj.Date).ToList();
                        State.AddOrReplaceState("TransmittedOutgoesSorted", byDate);
                        break;
                    case OutgoSortOrderParam.ContractorName:
                        List<Outgo> byContractorName = sortOrder != SortOrder.Ascending
                                                ? _outgoes.OrderByDescending(obj => obj.ContractorName).ToList()
                                                : _outgoes.OrderBy(obj => obj.ContractorName).ToList();
                        State.AddOrReplaceState("TransmittedOutgoesSorted", byContractorName);
                        break;
                    case OutgoSortOrderParam.DivisionInName:
                        List<Outgo> byDivisionInName = sortOrder != SortOrder.Ascending
                                                ? _outgoes.OrderByDescending(obj => obj.DivisionInName).ToList()
                                                : _outgoes.OrderBy(obj => obj.DivisionInName).ToList();
                        State.AddOrReplaceState("TransmittedOutgoesSorted", byDivisionInName);
                        break;
                    case OutgoSortOrderParam.ContractorBuyerName:
                        List<Outgo> byContractorBuyerName = sortOrder != SortOrder.Ascending
                                                ? _outgoes.OrderByDescending(obj => obj.ContractorBuyerName).ToList()
                                                : _outgoes.OrderBy(obj => obj.ContractorBuyerName).ToList();
                        State.AddOrReplaceState("TransmittedOutgoesSorted", byContractorBuyerName);
                        break;
                    // Unknown parameters store the unsorted _outgoes list itself rather than a
                    // copy.
                    default:
                        State.AddOrReplaceState("TransmittedOutgoesSorted", _outgoes);
                        break;
                }
            }
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }

        /// <summary>
        /// Only the headers selected in the view are sent, not the whole loaded list.
        /// </summary>
        private void TransmitInvoices() {
            IList<Outgo> outgoes = _currentView.GetSelectedHeaders().ToList();
            if(!outgoes.Any()) {
                DialogPresenter.ShowInfoMessage("Выберите хотя бы одну расходную накладную.", "Ошибка отправки.");
            } else if(DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете передать выбранные утверждённые накладные на сервер?\r\n\r\nКоличество выбранных накладных: {0}.", outgoes.Count),
                                                "Передача накладных.")) {
                // Without the ControlTransmittedSum license, the selection is refused when its
                // total item quantity exceeds 10. For example, three outgoes with 4 items each
                // give 12, so nothing is sent. This check reads item counts from the data source
                // before anything is transmitted.
                if(NoLicense(LicensedFunctions.ControlTransmittedSum) && outgoes.Sum(
                    outgo => OutgoDataSource.GetOutgoItemQty(outgo.Key.GetLongValue())) > 10) {
                    DialogPresenter.ShowErrorMessage("Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.");
                    return;
                }
                _currentView.Refresh();
                try {
                    IExternalDataSource externalDataSource = Container.ResolveExternalDataSource();
                    List<Validation> validationSummary = new List<Validation>();
                    // Counts outgoes whose send returned no Error-level validation; the summary
                    // compares it with the selection size.
                    int[] successCnt = new int[] {0};
                    DialogPresenter.ShowTransmit("Передаю выбранные накладные.", externalDataSource, () => {
                        // One filter with these keys is built per transmit run and passed to the
                        // serializer for every outgo.
                        KeyedWriterFilter filter = new KeyedWriterFilter();
                        filter.AddKey("assortmentName");
                        filter.AddKey("inventoryId");
                        filter.AddKey("isApproved");
                        filter.AddKey("canAddAssortments");
                        filter.AddKey("hasAssortmentGroups");
                        filter.AddKey("assortmentId");
                        foreach(Outgo outg in outgoes) {
                            // Gives the serializer callback its own variable for this iteration's
                            // outgo, since the callback runs when DataSerializer needs the stream.
                            Outgo current = outg;
                            Action<Stream> stream = s => Serializer.SerializeOutgo(Container.ResolveExecutionContextFactory(),
                                                                                   current.Key, OutgoDataSource.FullFileName, filter, s);
                            // A new DataSerializer is created and disposed for each outgo.
                            using(var dataSerializer = new DataSerializer(stream)) {
                                // Set once the local outgo is deleted, so the later code does not
                                // update or reload a record that no longer exists.
                                bool closed = false;
                                // Errors are caught per outgo and turned into Error validations,
                                // so one failed outgo does not stop the others.
                                try {
                                    DocumentSaveResult result = externalDataSource.SendOutgo(dataSerializer, null);
                                    validationSummary.AddRange(result.Validations);
                                    if(result.Validations.All(obj => obj.Level != ValidationLevel.Error)) {
                                        successCnt[0]++;
                                        // With DeleteDocumentsAfterTransmit on, an accepted outgo
                                        // is removed locally, and its external codes are not
                                        // stored.
                                        if(Settings.DeleteDocumentsAfterTransmit) {
                                            OutgoDataSource.DeleteOutgo(outg.Key.GetLongValue());
                                            closed = true;
                                        }
                                    }
                                    if(!closed) {
                                        // The external code from the server is stored only when
                                        // the send had no errors and the code differs from the
                                        // current one.
                                        if(result.Validations.All(obj => obj.Level != ValidationLevel.Error) && outg.ExtCode != result.ExternalCode) {
                                            outg.ExtCode = result.ExternalCode;
                                            OutgoDataSource.UpdateOutgo(outg);
                                        }
                                        // Items are loaded on demand, so the row-id matching below
                                        // has items to search.
                                        if(outg.OutgoItems.Count < 1) {
                                            OutgoDataSource.LoadOutgo(outg);
                                        }
                                        // The server returns item codes as parameters named
                                        // "row_id:<key>". For "row_id:42" with value "A7", the
                                        // item whose key is 42 gets ExtCode "A7". Keys that do not
                                        // convert to a number, rows that are not found, empty
                                        // values and codes equal ignoring case are skipped.
                                        foreach(string key in result.Params.AllKeys) {
                                            if(key != null && key.StartsWith("row_id:", StringComparison.OrdinalIgnoreCase) && key.Length > "row_id:".Length) {
                                                long rowId;
                                                if(!DataConversion.TryConvert(key.Substring("row_id:".Length, key.Length - "row_id:".Length), out rowId)) {
                                                    continue;
                                                }
                                                var item = outg.OutgoItems.FirstOrDefault(item1 => item1.Key.GetLongValue() == rowId);
                                                if(item == null) {
                                                    continue;
                                                }
                                                string extCode = result.Params[key];
                                                if(string.IsNullOrEmpty(extCode) ||
                                                   string.Compare(item.ExtCode, extCode, StringComparison.OrdinalIgnoreCase) == 0) {
                                                    continue;
                                                }
                                                item.ExtCode = extCode;
                                                OutgoDataSource.UpdateOutgoItem(item);
                                            }
                                        }
                                    }
                                } catch(MobileCommException commEx) {
                                    IOutgoHeaderService outgoHeaderService = Container.ResolveOutgoHeaderFactory();
                                    validationSummary
                                        .Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'.",
                                                                                   outgoHeaderService.GetHeaderAsSingleString(outg)), commEx.Message));
                                } catch(ObmeMex.Domain.Helpers.OperationCanceledException) {
                                    IOutgoHeaderService outgoHeaderService = Container.ResolveOutgoHeaderFactory();
                                    validationSummary
                                        .Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'.",
                                                                                   outgoHeaderService.GetHeaderAsSingleString(outg)), "Операция отменена."));
                                } catch(Exception ex) {
                                    IOutgoHeaderService outgoHeaderService = Container.ResolveOutgoHeaderFactory();
                                    validationSummary
                                        .Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'.",
                                                                                   outgoHeaderService.GetHeaderAsSingleString(outg)), ex.ToString()));
                                }
                            }
                        }
                    });
                    // Any failed outgo gives a warning with success and failure counts plus the
                    // full validation list.
                    if(successCnt[0] != outgoes.Count) {
                        DialogPresenter.ShowWarnMessage(string.Format("Не все выбранные накладные были успешно отправлены.\r\nУспешно: {0}.\r\nНе успешно: {1}.",
                                                                       successCnt[0], outgoes.Count - successCnt[0]));
                        DialogPresenter.ShowValidations("Накладные.", validationSummary);
                    } else if(validationSummary.All(obj => obj.Level != ValidationLevel.Error && obj.Level != ValidationLevel.Warn)) {
                        DialogPresenter.ShowInfoMessage(string.Format("Все выбранные накладные были успешно отправлены.\r\nКоличество: {0}.\r\nОшибок и замечаний нет.",
                                                                       outgoes.Count));
                    } else {
                        DialogPresenter.ShowInfoMessage(string.Format("Все выбранные накладные были успешно отправлены.\r\nКоличество: {0}.\r\nЕсть замечания.",
                                                                       outgoes.Count));
                        DialogPresenter.ShowValidations("Накладные.", validationSummary);
                    }
                    // Reached only if no exception escapes; refreshing the page reloads the list,
                    // so deleted or updated outgoes show their new state.
                    MoveNext(Command.Refresh);
                } catch(MobileCommException ex) {
                    Log.Error(string.Format("Ошибка отправки накладных: {0}.", ex.Message), ex);
                    DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки накладных: {0}.", ex.Message), ex);
                } catch(ObmeMex.Domain.Helpers.OperationCanceledException) {
                    DialogPresenter.ShowInfoMessage("Накладные не отправлены, т.к. операция отменена.", "Операция отменена.");
                } catch(Exception ex) {
                    Log.Error("Ошибка отправки накладных.", ex);
                    DialogPresenter.ShowErrorMessage("Ошибка отправки накладных.", ex);
                }
            }
        }

        public override ViewState ViewState {
            get { return ViewState.TempPageOutgoTransmit; }
        }

        public override string PageTitle {
            get { return "Передача накладных"; }
        }

        /// <summary>
        /// Resolved again on every access for the division of the current context, rather than
        /// cached.
        /// </summary>
        private IOutgoDataSource OutgoDataSource {
            get { return Container.ResolveOutgoDataSource(_context.Division); }
        }
    }
}
