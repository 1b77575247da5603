/*
 * Drives a price-tag check screen: each barcode typed or scanned is resolved to an assortment
 * item, the tag's price and print date are checked against that item, and the user can queue the
 * item with a chosen tag format and label count as a "bad price" record. Activate builds the
 * division context and barcode helper that every later lookup depends on, so it must run before
 * any view event fires; Deactivate saves the read counter and drops that context. The resolved
 * item, the decoded ticket barcode and the explicitly chosen report id live in fields that link
 * the scan handlers to the Add handler. ClearAssortment resets all of them together after each
 * save or failed lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.CheckPrice;
using log4net;

namespace ObmeMex.Presenters.CheckPrices
{
    public class PageCheckPricesInputPresenter : Presenter
    {
        private static readonly ILog Log =
            LogManager.GetLogger(typeof (PageCheckPricesInputPresenter));

        /// <summary>
        /// View events are subscribed once in the constructor, and the handlers read the fields
        /// below, which change with each activation.
        /// </summary>
        private readonly IPageCheckPricesInputView _currentView;
        /// <summary>
        /// Item resolved by the last successful lookup; null means the Add and report-selection
        /// handlers do nothing.
        /// </summary>
        private Assortment _currentAssortment;
        private DivisionContext _context;
        /// <summary>
        /// Counts lookup attempts, including failed ones. It is loaded from and saved back to the
        /// bad-price data source on activation and deactivation.
        /// </summary>
        private int _pricesReadTotal;
        /// <summary>
        /// Set only when the last lookup decoded a ticket barcode. It supplies the tag price, print
        /// date and report id.
        /// </summary>
        private TicketBarcodeData _ticketBarcodeData;
        private CheckPriceBarcodeHelper _barcodeHelper;
        /// <summary>
        /// Report id chosen through SelectReport. It takes priority over the ticket's and the
        /// item's report ids when saving.
        /// </summary>
        private int? _reportIdd;

        /// <summary>
        /// Resolved from the container on every access for the current division, so it needs
        /// _context from Activate and is unusable after Deactivate nulls it.
        /// </summary>
        private IBadPriceDataSource BadPriceDataSource
        {
            get { return Container.ResolveBadPriceDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Проверка ценников"; }
        }

        /// <summary>
        /// Resolved per access like BadPriceDataSource, so it also depends on _context being set.
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.CheckPricesInput; }
        }

        public PageCheckPricesInputPresenter(IPageCheckPricesInputView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            _ticketBarcodeData = null;
            _reportIdd = null;
            BindViewEvents();
        }

        /// <summary>
        /// If context creation fails, the error is logged and shown, and the presenter navigates
        /// back without touching the data sources, which would need a valid division.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = DivisionContext.Create(State);
                _barcodeHelper = new CheckPriceBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }
            
            // The three-argument overload with nulls shows an empty item and report and focuses
            // the barcode field, resetting the screen without counting a read.
            SelectAssortment(null, null, null);
            _pricesReadTotal = BadPriceDataSource.GetPricesReadTotal();
            _currentView.SetTotalPricesRead(_pricesReadTotal);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent +=
                (s, e) =>
                MoveBack();

            // Saves or updates the bad-price record for the current item, then clears the screen
            // for the next scan, whether the save succeeded or failed.
            _currentView.AddEvent +=
                (s, e) =>
                    {
                        if (_currentAssortment == null)
                            return;

                        var qtyToPrint = _currentView.QtyToPrint;
                        if (qtyToPrint == null)
                        {
                            DialogPresenter.ShowInfoMessage(
                                "Не указано количество ценников, которое следует вывести на печать.");
                            return;
                        }
                        
                        try
                        {
                            using (new WaitCursor())
                            {
                                // Report id priority: explicit choice, then a positive ticket
                                // report id, then the item's own. For example, with no choice
                                // made, a ticket report id of 0 and an item report id of 7, the
                                // record is saved under 7.
                                var reportId = _reportIdd ??
                                               (_ticketBarcodeData != null && _ticketBarcodeData.ReportId > 0 ? (int?) _ticketBarcodeData.ReportId : _currentAssortment.ReportId);
                                var assortmentId = _currentAssortment.Key.GetLongValue();
                                // Records are looked up per item and report pair, so the same item
                                // under another report gets its own record.
                                var dbItem = BadPriceDataSource.GetBadPrice(assortmentId, reportId);
                                if (dbItem == null)
                                {
                                    dbItem = new BadPrice
                                                 {
                                                     Key = new Key(_currentAssortment.Key.GetLongValue(), reportId),
                                                     AssortmentId = (int) _currentAssortment.Key.GetLongValue(),
                                                     AssortmentExtCode = _currentAssortment.ExtCode,
                                                     AssortmentName = _currentAssortment.Name,
                                                     Datetime = TimeProvider.Current.Now,
                                                     LabelsToPrint = 
                                                         _currentView.QtyToPrint != null
                                                         ? _currentView.QtyToPrint.Value
                                                         : 1,
                                                     Price = _currentAssortment.Price,
                                                     ReportId = reportId,
                                                 };
                                }
                                else
                                {
                                    // Counts accumulate on an existing record: 2 stored plus 3
                                    // entered saves 5. The sum is nullable because QtyToPrint is,
                                    // and ?? 0 covers a null result.
                                    dbItem.LabelsToPrint = (dbItem.LabelsToPrint + _currentView.QtyToPrint) ?? 0;
                                    dbItem.ReportId = reportId;
                                }
                                BadPriceDataSource.SaveBadPrice(dbItem);
                                ClearAssortment();
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Ошибка сохранения 'плохого' ценника.", ex);
                            DialogPresenter.ShowErrorMessage("Ошибка сохранения 'плохого' ценника.");
                            ClearAssortment();
                        }
                    };

            _currentView.BarcodeEntered +=
                (s, e) =>
                    {
                        // Handled reports whether the item was resolved. The entry duration in
                        // milliseconds is passed on for the manual-entry check.
                        e.Handled =
                            SelectAssortment(e.Barcode, (long) e.EnterPeriod.TotalMilliseconds);
                    };

            _currentView.SelectReportEvent +=
                (s, e) =>
                    {
                        if (_currentAssortment == null)
                            return;

                        IList<IListItem<BadPricesReport>> reports;
                        IListItem<BadPricesReport> selectedReport;
                        try
                        {
                            using (new WaitCursor())
                            {
                                var assortmentId = _currentAssortment.Key.GetLongValue();
                                // Preselection uses the item's own report id, not a report chosen
                                // earlier or one from the ticket.
                                var currentReportId = _currentAssortment.ReportId;
                                reports = GenerateBadPricesReports(assortmentId);
                                selectedReport = reports.FirstOrDefault(obj => obj.Value.Id == currentReportId);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Ошибка чтения списка формата ценников.", ex);
                            DialogPresenter.ShowErrorMessage("Ошибка чтения списка формата ценников.");
                            return;
                        }
                        if (reports.Count < 1)
                        {
                            DialogPresenter.ShowInfoMessage("Для данного товара допустимых форматов ценников не найдено.");
                            return;
                        }

                        // The validator rejects an empty choice, so a confirmed result always
                        // carries a report.
                        var selectResult = DialogPresenter.ShowSelect(
                            "Выберите формат ценника.",
                            reports,
                            item =>
                                {
                                    if (item == null)
                                        return "Вы не выбрали конкретный формат ценника.";
                                    return null;
                                },
                            selectedReport);
                        if (!selectResult.Result)
                            return;
                        SelectReport(selectResult.Value);
                    };
        }

        public override bool CanScan()
        {
            return true;
        }

        /// <summary>
        /// Resets the item, ticket data, chosen report, quantity and barcode text, and returns
        /// focus to the barcode field. Used after a save and after failed lookups.
        /// </summary>
        private void ClearAssortment()
        {
            _ticketBarcodeData = null;
            _currentAssortment = null;
            _currentView.SetItem(_currentAssortment, null);
            ClearReport();
            _currentView.QtyToPrint = null;
            _currentView.Barcode = string.Empty;
            _currentView.FocusOnBarcode();
        }

        private void ClearReport()
        {
            _currentView.ReportName = string.Empty;
            _reportIdd = null;
        }

        public override void Deactivate(ViewState viewState)
        {
            // Saves the read counter before the context is nulled, because BadPriceDataSource
            // needs the division.
            BadPriceDataSource.SetPricesReadTotal(_pricesReadTotal);
            ((IView) _currentView).ClearView();
            _context = null;
            _currentAssortment = null;
            _ticketBarcodeData = null;
        }

        /// <summary>
        /// Tries decoders in a fixed order: directory id, weight, ticket, then a plain ext code.
        /// `as` yields null for the other types, so each overload's null check skips them. Weight
        /// barcodes are tried before the allowManualInputExtCode gate, so they resolve even when
        /// plain ext-code input is disallowed.
        /// </summary>
        private Assortment FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            if (barcode == null)
                return null;

            var foundItem = FindItem(barcode as SpravBarcodeData);
            if (foundItem != null)
                return foundItem;
            
            foundItem = FindItem(barcode as WeightBarcodeData);
            if (foundItem != null)
                return foundItem;
            
            foundItem = FindItem(barcode as TicketBarcodeData);
            if (foundItem != null)
                return foundItem;

            if (!allowManualInputExtCode)
                return null;

            return FindItem(barcode as ExtCodeBarcodeData);
        }

        private Assortment FindItem(TicketBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            // The ticket's numeric code is matched against ext codes as an invariant-culture
            // string, so no group separators are inserted.
            return SpravDataSource.GetAssortmentByExtCode(barcode.Code.ToString(CultureInfo.InvariantCulture));
        }

        private Assortment FindItem(SpravBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            return SpravDataSource.GetAssortmentById(barcode.AssortmentId);
        }

        private Assortment FindItem(WeightBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            // A weight barcode is resolved by its ExtCode through the ExtCodeBarcodeData overload.
            return FindItem((ExtCodeBarcodeData) barcode);
        }

        private Assortment FindItem(ExtCodeBarcodeData barcode)
        {
            if (barcode == null)
                return null;

            return SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
        }

        /// <summary>
        /// Formats linked to the item come first, deduplicated by Id, followed by every other known
        /// format not already listed. The result is empty only when both sources return nothing.
        /// </summary>
        private IList<IListItem<BadPricesReport>> GenerateBadPricesReports(long assortmentId)
        {
            var reports = SpravDataSource.GetBadPricesReportsByAssortmentId(assortmentId).ToArray();
            var allReports = SpravDataSource.GetBadPricesReports();
            var result = new List<IListItem<BadPricesReport>>();
            foreach (var report in reports)
            {
                if (result.Find(o => o.Value.Id == report.Id) == null)
                    result.Add(new ListItem<BadPricesReport>(report.NameLong, report));
            }
            var listedReportIds = result.Select(o => o.Value.Id).Distinct().ToArray();
            result.AddRange(
                allReports
                    .Where(report => !listedReportIds.Contains(report.Id))
                    .Select(report => new ListItem<BadPricesReport>(report.NameLong, report)).Cast<IListItem<BadPricesReport>>());
            
            return result;
        }

        /// <summary>
        /// Drops the time of day so expiry is compared against midnight, and a tag stays valid
        /// through its whole last day.
        /// </summary>
        private DateTime GetDateOnly(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day);
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            if (string.IsNullOrEmpty(e.ScanData.Text))
                return;
            _currentView.Barcode = e.ScanData.Text;
            // Scanner input passes 0 ms as the entry duration, unlike keyboard entry, which passes
            // the measured time.
            SelectAssortment(e.ScanData.Text, 0L);
        }

        /// <summary>
        /// Returns true only when an item is resolved and shown. Every call counts as a read, even
        /// when it fails.
        /// </summary>
        private bool SelectAssortment(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            // Cleared first so a failed lookup cannot leave ticket data from the previous scan.
            _ticketBarcodeData = null;

            try
            {
                _pricesReadTotal++;
                _currentView.SetTotalPricesRead(_pricesReadTotal);

                bool manualBarcode;
                Assortment assortment = null;
                BarcodeData barcode;

                using (new WaitCursor())
                {
                    barcode = _barcodeHelper.FindBarcode(barcodeText);
                    // When this flags the entry, the lookup is skipped and the "manual barcode
                    // input forbidden" error follows below.
                    manualBarcode = Settings.IsDisallowedCheckPricesManualBarcode(barcode, enterPeriodTotalMilliseconds);
                    if (!manualBarcode)
                    {
                        assortment = FindItem(barcode, Settings.AllowCheckPricesManualInputExtCode);
                    }
                    _ticketBarcodeData = barcode as TicketBarcodeData;
                }

                // Checked before the manual-entry result, so an ext-code-only entry with ext-code
                // input disabled shows this message even if it was also flagged as manual.
                if (barcode.IsOnlyExtCodeData() && !this.Settings.AllowCheckPricesManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearAssortment();
                    return false;
                }

                if (manualBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
                    ClearAssortment();
                    return false;
                }

                if (assortment != null)
                {
                    string errorMessage = string.Empty;
                    // Severity 1 means error with a stop beep, 2 means warning with an exclamation
                    // beep, and 0 means no message. A warning never lowers an error already set.
                    int severity = 0;
                    if (_ticketBarcodeData != null)
                    {
                        if (_ticketBarcodeData.Price != assortment.Price)
                        {
                            severity = 1;
                            errorMessage = "Цена товара не совпадает с ценой на ценнике.";
                        }
                        if (Settings.PriceTicketMaxDays.HasValue)
                        {
                            // Last valid day is the print date plus PriceTicketMaxDays. For
                            // example, printed on day 1 with 10 max days, it is valid through day
                            // 11 and expired from day 12.
                            var day = _ticketBarcodeData.PrintDate + TimeSpan.FromDays(Settings.PriceTicketMaxDays.Value);
                            if (day < GetDateOnly(TimeProvider.Current.Now))
                            {
                                severity = 1;
                                errorMessage = string.Format(
                                                    "{0}{1}{2}",
                                                    errorMessage,
                                                    (errorMessage.Length > 0)
                                                        ? "\r\n"
                                                        : string.Empty,
                                                    string.Format(
                                                        "Ценник просрочен, он был действителен до '{0}'.",
                                                        day.ToString("dd.MM.yy")));
                            }
                            else if (Settings.PriceTicketWarnDays.HasValue &&
                                     (day - TimeSpan.FromDays(Settings.PriceTicketWarnDays.Value)) <= GetDateOnly(TimeProvider.Current.Now))
                            {
                                if (severity == 0) severity = 2;
                                errorMessage = string.Format(
                                                    "{0}{1}{2}",
                                                    errorMessage,
                                                    (errorMessage.Length > 0)
                                                        ? "\r\n"
                                                        : string.Empty,
                                                    string.Format(
                                                        "Ценник скоро будет просрочен, он действителен до '{0}'.",
                                                        day.ToString("dd.MM.yy")));
                            }
                        }
                    }
                    // Messages are shown before the item is displayed. The item is still selected
                    // even after a price or expiry error.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        var beeper = Container.ResolveBeeper();
                        switch (severity)
                        {
                            case 1:
                                beeper.StopBeep();
                                DialogPresenter.ShowErrorMessage(errorMessage);
                                break;

                            case 2:
                                beeper.ExclamationBeep();
                                DialogPresenter.ShowWarnMessage(errorMessage);
                                break;
                        }
                    }
                    using (new WaitCursor())
                    {
                        // Only a positive ticket report id overrides the item's own report id, and
                        // only positive ids are looked up in the directory.
                        var localReportId = (_ticketBarcodeData != null && _ticketBarcodeData.ReportId > 0) 
                            ? (int?)_ticketBarcodeData.ReportId 
                            : assortment.ReportId;
                        BadPricesReport localReport = null;
                        if (localReportId != null)
                        {
                            if (localReportId.GetValueOrDefault() > 0 && localReportId.HasValue)
                            {
                                localReport = SpravDataSource.GetBadPricesReport((long) localReportId);
                            }
                        }
                        // The print date is passed only for ticket barcodes, so other barcode
                        // types show no tag date.
                        SelectAssortment(assortment, (_ticketBarcodeData != null) ? (DateTime?) _ticketBarcodeData.PrintDate : null, localReport);
                    }
                    return true;
                }

                // Reached when nothing matched, including entries that decoders did not recognise.
                DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в списке ассортимента.", barcode.Barcode));
                ClearAssortment();
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearAssortment();
                return false;
            }
        }

        /// <summary>
        /// Replaces the shown report with the given one, even when it is null. The quantity
        /// defaults to 1 for a resolved item only if none is entered, so a typed quantity survives
        /// the next scan.
        /// </summary>
        private void SelectAssortment(Assortment assortment, DateTime? ticketDate, BadPricesReport report)
        {
            _currentAssortment = assortment;
            _currentView.SetItem(_currentAssortment, ticketDate);
            SelectReport(report);
            if (_currentAssortment == null)
            {
                _currentView.FocusOnBarcode();
            }
            else
            {
                if (_currentView.QtyToPrint == null)
                {
                    _currentView.QtyToPrint = 1;
                }
                _currentView.FocusOnBarcode();
            }
        }

        private void SelectReport(BadPricesReport report)
        {
            _currentView.ReportName = report != null ? report.NameLong : null;
            // Stored in _reportIdd, so this explicit or derived report takes priority in the Add
            // handler until ClearReport runs.
            _reportIdd = report != null ? (int?) report.Id : null;
        }

        public override bool UsesScanner()
        {
            return true;
        }
    }
}
