/*
 * Lists the approved incomes of the current division, lets the user sort and select them, and
 * sends each selected income to an external data source. Activate builds the division context,
 * loads approved incomes into _incomes, sorts them by the saved settings and stores the sorted
 * copy in State under "TransmittedIncomesSorted", which the view then reads. Sort events re-sort,
 * save the choice and redisplay. Transmission serializes each selected income, records the
 * returned validations, and then either deletes the local document or applies the external codes
 * returned by the server.
 */
namespace ObmeMex.Presenters.Incomes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Contexts;
    using DAL.Abstract;
    using Domain;
    using Domain.Abstract;
    using Domain.Data;
    using Domain.Data.Incomes;
    using Domain.Helpers;
    using Domain.Settings;
    using Dtos;
    using Dtos.Conversion;
    using log4net;
    using Ui.Logic;
    using Ui.Logic.Abstract;
    using Ui.Logic.ViewStates;
    using Ui.Logic.Views.Incomes;
    using WcfClient;
    using OperationCanceledException = Domain.Helpers.OperationCanceledException;

    public class PageIncomeTransmitPresenter : Presenter
    {
        #region private fields

        private readonly IPageIncomeTransmitView _currentView;
        /// <summary>
        /// Used only by the Number sort; Date and Supplier sorts use the default comparer.
        /// </summary>
        private readonly NaturalComparer _naturalComparer;
        /// <summary>
        /// Set in Activate and set to null in Deactivate; SortIncomes reads it, so it must be
        /// loaded before any sort runs.
        /// </summary>
        private List<Income> _incomes;
        /// <summary>
        /// Set in Activate; the IncomeDataSource property reads its Division, so no data access may
        /// happen before Activate succeeds.
        /// </summary>
        private DivisionContext _context;

        #endregion

        #region constr

        public PageIncomeTransmitPresenter(IPageIncomeTransmitView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _naturalComparer = new NaturalComparer();
            // Handlers are attached once, in the constructor, and stay attached across every
            // Activate/Deactivate cycle.
            BindViewEvents();
        }

        #endregion

        #region overrides

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If the context cannot be built the user is sent back, and the return stops the
                // loading block from running without a context.
                _context = DivisionContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            try
            {
                using (new WaitCursor())
                {
                    // The full list is fetched and only approved incomes are kept, filtered in
                    // memory.
                    _incomes = IncomeDataSource.GetIncomes().Where(i => i.IsApproved).ToList();
                    SortIncomes();
                    // If SortIncomes stored no list in State, the unsorted _incomes is shown
                    // instead.
                    _currentView.SetHeaders(State.GetOrDefault("TransmittedIncomesSorted", _incomes));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            // Both buttons share TransmitInvoices; only the action string sent to the server
            // differs: "Save" here and "SaveAccept" for send-and-accept.
            _currentView.NextEvent += (s, e) => TransmitInvoices(PageIncomeTransmitPresenter.Action.Save);
            _currentView.SortEvent += (s, e) =>
                {
                    using (new WaitCursor())
                    {
                        // Sorting runs first because it writes the list into State, which the
                        // SetHeaders call below reads; saving the choice makes the next Activate
                        // reuse this order.
                        SortIncomes(e.SortObject, e.SortParam, e.SortOrder);
                        SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
                        _currentView.SetHeaders(State.GetOrDefault("TransmittedIncomesSorted", _incomes));
                    }
                };
            _currentView.SendAndAcceptEvent += (s, e) => TransmitInvoices(PageIncomeTransmitPresenter.Action.SaveAccept);
        }

        public override void Deactivate(ViewState viewState)
        {
            // Clearing before nulling also empties any State entry that holds this same list
            // object, which is the case when the default sort branch stored _incomes itself.
            _currentView.ClearView();
            if (_incomes != null)
                _incomes.Clear();
            _incomes = null;
        }

        public override ViewState ViewState
        {
            get { return ViewState.Page_IncomeTransmit; }
        }

        public override String PageTitle
        {
            get { return "Передача накладных"; }
        }

        #endregion

        #region commands

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Each enum is stored as its byte value written as an invariant-culture string, so the
        /// stored text does not depend on the user's locale.
        /// </summary>
        private void SaveSortOrder(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            settingsRepository.SetSetting(SettingName.IncomeTransmitSortOrderObject, ((Byte)sortOrderObject).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.IncomeTransmitSortOrderParam, ((Byte)sortOrderParam).ToString(CultureInfo.InvariantCulture));
            settingsRepository.SetSetting(SettingName.IncomeTransmitSortOrder, ((Byte)sortOrder).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the saved sort choice, with defaults of list header, Number and ascending. A
        /// setting that cannot be read is logged and rethrown, so Activate's handler shows the
        /// error and moves back.
        /// </summary>
        private void SortIncomes()
        {
            var settingsRepository = Container.ResolveSettingsRepository();
            IncomeSortOrderObject sortOrderObject;
            IncomeSortOrderParam sortOrderParam;
            SortOrder sortOrder;
            try
            {
                sortOrderObject = settingsRepository.GetSetting(SettingName.IncomeTransmitSortOrderObject, IncomeSortOrderObject.ListHeader);
                sortOrderParam = settingsRepository.GetSetting(SettingName.IncomeTransmitSortOrderParam, IncomeSortOrderParam.Number);
                sortOrder = settingsRepository.GetSetting(SettingName.IncomeTransmitSortOrder, SortOrder.Asc);
            }
            catch (Exception ex)
            {
                Log.Error("Не удалось интерпретировать значения сортировки.", ex);
                throw;
            }
            SortIncomes(sortOrderObject, sortOrderParam, sortOrder);
        }

        /// <summary>
        /// Only the ListHeader object is handled. For any other object nothing is written to State,
        /// but the view's sort indicator is still updated. Each branch materializes a new list with
        /// ToList, so the stored order does not change if _incomes changes later.
        /// </summary>
        private void SortIncomes(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam, SortOrder sortOrder)
        {
            switch (sortOrderObject)
            {
                case IncomeSortOrderObject.ListHeader:
                    switch (sortOrderParam)
                    {
                        case IncomeSortOrderParam.Number:
                            var byNumber = (sortOrder == SortOrder.Asc
                                                ? _incomes.OrderBy(obj => obj.Number, _naturalComparer)
                                                : _incomes.OrderByDescending(obj => obj.Number, _naturalComparer)).ToList();
                            State.AddOrReplaceState("TransmittedIncomesSorted", byNumber);
                            break;
                        case IncomeSortOrderParam.Date:
                            var byDate = (sortOrder == SortOrder.Asc
                                              ? _incomes.OrderBy(obj => obj.Date)
                                              : _incomes.OrderByDescending(obj => obj.Date)).ToList();
                            State.AddOrReplaceState("TransmittedIncomesSorted", byDate);
                            break;
                        case IncomeSortOrderParam.Supplier:
                            var byContractor = (sortOrder == SortOrder.Asc
                                                    ? _incomes.OrderBy(obj => obj.ContractorName)
                                                    : _incomes.OrderByDescending(obj => obj.ContractorName)).ToList();
                            State.AddOrReplaceState("TransmittedIncomesSorted", byContractor);
                            break;
                        default:
                            State.AddOrReplaceState("TransmittedIncomesSorted", _incomes);
                            break;
                    }
                    break;
            }
            _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
        }

        #endregion

        #region Transmit invoice

        /// <summary>
        /// action is passed unchanged to SendIncome for every selected income.
        /// </summary>
        private void TransmitInvoices(String action)
        {
            // Works on the view's current selection, not on _incomes; an empty selection stops
            // before the confirmation is asked.
            var incomes = _currentView.GetSelectedHeaders().ToList();
            if (!incomes.Any())
            {
                DialogPresenter.ShowInfoMessage("Выберите хотя бы одну приходную накладную.", "Ошибка отправки.");
                return;
            }
            if (!DialogPresenter.ShowQuestion(String.Format("Вы уверены, что желаете передать выбранные утверждённые накладные на сервер?\r\n\r\nКоличество выбранных накладных: {0}."
                , incomes.Count)
                , "Передача накладных."))
                return;
            // Without a license, totals are summed across all selected invoices. For example, two
            // invoices with item sums of 60 and 50 give 110, which is over 100 and is refused even
            // though each invoice alone is within the limit.
            if (NoLicense(LicensedFunctions.TransmitData))
            {
                var sum = incomes.Sum(i => IncomeDataSource.GetInvoiceItemSum(i.Key.GetLongValue()));
                var count = incomes.Sum(i => IncomeDataSource.GetInvoiceItemCount(i.Key.GetLongValue()));
                if (sum > 100 || count > 10)
                {
                    DialogPresenter.ShowErrorMessage("Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.");
                    return;
                }
            }
            // The view is refreshed before the transmit dialog starts.
            _currentView.Refresh();
            try
            {
                var externalDataSource = Container.ResolveExternalDataSource();
                var validationSummary = new List<Validation>();
                // Single-element array used as a counter that the lambda increments and that is
                // read after ShowTransmit returns.
                var successCnt = new Int32[] { 0 };
                // The delegate runs under the transmit dialog. Exceptions thrown outside the
                // per-income try, or by ShowTransmit itself, reach the outer catch blocks below.
                DialogPresenter.ShowTransmit("Передаю выбранные накладные.", externalDataSource, () =>
                {
                    // One filter instance with these named keys is built per transmission and
                    // reused for every income's serialization.
                    var filter = new KeyedWriterFilter();
                    filter.AddKey("assortmentName");
                    filter.AddKey("assortmentName2");
                    filter.AddKey("assortmentName3");
                    filter.AddKey("incomeId");
                    filter.AddKey("isApproved");
                    filter.AddKey("canAddAssortments");
                    filter.AddKey("assortmentId");
                    foreach (var inc in incomes)
                    {
                        // The loop variable is copied to a local so that each serializer delegate
                        // captures its own income.
                        var income = inc;
                        // Serialization is deferred: the delegate writes the income into whatever
                        // stream the DataSerializer supplies when it is sent.
                        Action<Stream> csv = stream => IncomeDataSource.SerializeIncome(income.Key.GetLongValue(), filter, stream);
                        var dataSerializer = new DataSerializer(csv);
                        try
                        {
                            var keySuccessfull = false;
                            var result = externalDataSource.SendIncome(dataSerializer, action);
                            validationSummary.AddRange(result.Validations);
                            // An income counts as successful when no validation has Error level.
                            // Warnings still count, and an empty validation list also counts as
                            // success.
                            if (result.Validations.All(obj => obj.Level != ValidationLevel.Error))
                            {
                                ++successCnt[0];
                                // When deletion is enabled the local document is removed, and
                                // keySuccessfull skips the code updates below because there is
                                // nothing left to update.
                                if (Settings.DeleteDocumentsAfterTransmit)
                                {
                                    IncomeDataSource.DeleteIncome(inc.Key.GetLongValue());
                                    keySuccessfull = true;
                                }
                            }
                            if (!keySuccessfull)
                            {
                                // The income's external code is overwritten only when the server
                                // returned a non-empty code that differs from the stored one.
                                if (!String.IsNullOrEmpty(result.ExternalCode) && inc.ExtCode != result.ExternalCode)
                                {
                                    inc.ExtCode = result.ExternalCode;
                                    IncomeDataSource.UpdateIncome(inc);
                                }
                                // Keys of the form "row_id:<id>" map an income item id to its new
                                // external code. For example, "ROW_ID:42" with value "A7" sets
                                // item 42's code to "A7", because the prefix match ignores case.
                                // Keys without the prefix, with nothing after it, with a
                                // non-numeric id or with an unknown item are skipped.
                                foreach (var key in result.Params.AllKeys)
                                {
                                    const string id_key = "row_id:";
                                    if (key == null || !key.StartsWith(id_key, StringComparison.InvariantCultureIgnoreCase) ||
                                        key.Length <= id_key.Length)
                                        continue;
                                    Int64 id;
                                    var idString = key.Substring(id_key.Length, key.Length - id_key.Length);
                                    if (!DataConversion.TryConvert(idString, out id))
                                        continue;
                                    var item = IncomeDataSource.GetIncomeItem(inc, id);
                                    if (item == null)
                                        continue;
                                    var newCode = result.Params[key];
                                    // The item is only saved when the new code is non-empty and
                                    // differs from the current one, ignoring case.
                                    if (String.IsNullOrEmpty(newCode) ||
                                        String.Compare(item.ExtCode, newCode, StringComparison.InvariantCultureIgnoreCase) == 0)
                                        continue;
                                    item.ExtCode = newCode;
                                    IncomeDataSource.UpdateIncomeItem(item);
                                }
                            }
                        }
                        catch (MobileCommException ex)
                        {
                            // A failure for one income is recorded as an Error validation naming
                            // that income, and the loop goes on to the next income.
                            validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'."
                                , inc.Description), ex.Message));
                        }
                        catch (OperationCanceledException)
                        {
                            validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'."
                                , inc.Description), "Операция отменена."));
                        }
                        catch (Exception ex)
                        {
                            // Other exceptions put the full exception text, stack trace included,
                            // into the validation.
                            validationSummary.Add(Validation.CreateError(string.Format("Ошибка отправки накладной '{0}'."
                                , inc.Description), ex.ToString()));
                        }
                        finally
                        {
                            // Each serializer is disposed in finally, so its resources are
                            // released whether the send succeeded or failed.
                            if (dataSerializer != null)
                                dataSerializer.Dispose();
                        }
                    }
                });
                // For example, with 3 selected and 2 successes the warning shows 2 succeeded and 1
                // failed, followed by the full validation list.
                if (successCnt[0] != incomes.Count)
                {
                    DialogPresenter.ShowWarnMessage(String.Format(
                        "Не все выбранные накладные были успешно отправлены.\r\nУспешно: {0}.\r\nНе успешно: {1}."
                        , successCnt[0], incomes.Count - successCnt[0]));
                    DialogPresenter.ShowValidations("Накладные.", validationSummary);
                }
                else if (validationSummary.All(obj => obj.Level != ValidationLevel.Error && obj.Level != ValidationLevel.Warn))
                    DialogPresenter.ShowInfoMessage(String.Format(
                        "Все выбранные накладные были успешно отправлены.\r\nКоличество: {0}.\r\nОшибок и замечаний нет."
                        , incomes.Count));
                else
                {
                    DialogPresenter.ShowInfoMessage(String.Format(
                        "Все выбранные накладные были успешно отправлены.\r\nКоличество: {0}.\r\nЕсть замечания."
                        , incomes.Count));
                    DialogPresenter.ShowValidations("Накладные.", validationSummary);
                }
                // Navigation happens after the summary even on partial failure, as long as no
                // exception escaped ShowTransmit.
                MoveNext(Command.TransmittedIncomesSuccessfull);
            }
            catch (MobileCommException ex)
            {
                Log.Error(String.Format("Ошибка отправки накладных: {0}.", ex.Message), ex);
                DialogPresenter.ShowErrorMessage(String.Format("Ошибка отправки накладных: {0}.", ex.Message), ex);
            }
            catch (OperationCanceledException)
            {
                DialogPresenter.ShowInfoMessage("Накладные не отправлены, т.к. операция отменена.", "Операция отменена.");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка отправки накладных.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка отправки накладных.", ex);
            }
        }

        #endregion

        #region data sources

        /// <summary>
        /// Resolved from the container on every access, always for the division of the current
        /// _context.
        /// </summary>
        private IIncomeDataSource IncomeDataSource
        {
            get { return Container.ResolveIncomeDataSource(_context.Division); }
        }

        #endregion

        #region private static fields

        private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeTransmitPresenter));

        /// <summary>
        /// Action strings passed to SendIncome to select plain save or save-and-accept.
        /// </summary>
        private static class Action
        {
            public const String Save = "Save";
            public const String SaveAccept = "SaveAccept";
        }

        #endregion

    }

}
