/*
 * Drives a screen that lists "bad" mobile price records kept in a per-division local store. From
 * that screen the user can find an entry by scanning a barcode, delete one or all entries, choose
 * a report, and send the list for printing through an external data source. Activate must succeed
 * first: it creates the division context and barcode helper, and both data-source properties
 * resolve through _context.Division. _badMobilePrices is an in-memory copy that SetBadMobilePrices
 * reloads from the store after each change and pushes to the view. Deactivate sets the context and
 * list to null, so only a new Activate makes them usable again.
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
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Dtos;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.CheckPrice;
using ObmeMex.WcfClient;
using OperationCanceledException = ObmeMex.Domain.Helpers.OperationCanceledException;

namespace ObmeMex.Presenters.CheckPrices
{
    /// <summary>
    /// Event handlers are wired once in the constructor, while data is loaded afresh on every
    /// activation.
    /// </summary>
    public class PageCheckMobilePricesListPresenter : Presenter
    {
        #region Константы

        /// <summary>
        /// One logger is shared by all instances of this presenter.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageCheckMobilePricesListPresenter));

        #endregion

        #region Поля

        /// <summary>
        /// The same view is passed to the base presenter, and this typed reference gives access to
        /// the page-specific events and setters.
        /// </summary>
        private readonly IPageCheckMobilePricesListView _currentView;
        /// <summary>
        /// Scan search, delete and transmit all read this copy of the store's bad prices, and
        /// SetBadMobilePrices replaces it; it is null between Deactivate and the next Activate.
        /// </summary>
        private List<BadMobilePrice> _badMobilePrices;
        /// <summary>
        /// Built from State in Activate; BadPriceDataSource and SpravDataSource dereference it on
        /// every access.
        /// </summary>
        private DivisionContext _context;
        /// <summary>
        /// Built for the current division in Activate; turns raw scanned text into typed barcode
        /// data for the FindItem overloads.
        /// </summary>
        private CheckPriceBarcodeHelper _barcodeHelper;

        #endregion

        #region Конструктор

        public PageCheckMobilePricesListPresenter(IPageCheckMobilePricesListView currentView) : base(currentView)
        {
            _currentView = currentView;
            _badMobilePrices = new List<BadMobilePrice>();

            // Handlers are bound for the presenter's whole lifetime, but they use fields that only
            // Activate fills.
            BindViewEvents();
        }

        #endregion

        #region Реализация Presenter

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If the context or helper can't be built, there is no division to read from, so
                // the page reports the error and goes back.
                _context = DivisionContext.Create(State);

                _barcodeHelper = new CheckPriceBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);

                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");

                MoveBack();

                // The return keeps the loading block below from running with a null context.
                return;
            }


            try
            {
                using (new WaitCursor())
                {
                    // The store is created if absent and upgraded before the list and the selected
                    // report are read from it.
                    BadPriceDataSource.CreateIfNotExists();
                    BadPriceDataSource.Upgrade();

                    // The list is loaded first, then the report name is shown; either failure
                    // sends the user back.
                    SetBadMobilePrices();
                    SetSelectedReport();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка чтения списка 'плохих' ценников.", ex);
                
                DialogPresenter.ShowErrorMessage("Невозможно получить список 'плохих' ценников для отображения.", "Внутренняя ошибка.");

                MoveBack();

                return;
            }

            // After loading, the stored schema version is compared with the version of the
            // resolved database commands; a mismatch only shows a warning and the page stays open.
            if (BadPriceDataSource.IsExists())
            {
                var schemaVersion = BadPriceDataSource.GetSchemaVersion();

                SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, schemaVersion, Container.ResolveDbCommands().Version);
            }
        }

        #region События представления

        private void BindViewEvents()
        {
            _currentView.BackEvent += delegate { MoveBack(); };
            _currentView.NextEvent += delegate { MoveNext(Command.Next); };
            // Delete needs a selected entry and a confirmation. It removes the entry from the
            // store by AssortmentId, then reloads the list so the view shows what the store now
            // holds.
            _currentView.DeleteEvent +=
                delegate
                    {
                        var  badMobilePrice = _currentView.SelectedBadMobilePrice;

                        if (badMobilePrice == null)
                        {
                            DialogPresenter.ShowInfoMessage("Чтобы удалить 'плохой' ценник из списка необходимо сначала выделить его в списке.");

                            return;
                        }

                        var allowDelete =
                            DialogPresenter.ShowQuestion(
                                string.Format("Удалить ценник для товара '{0}' из списка?", badMobilePrice.AssortmentName),
                                "Вопрос", true);

                        if (!allowDelete) return;

                        try
                        {
                            BadPriceDataSource.DeleteBadMobilePrice(badMobilePrice.AssortmentId);

                            _badMobilePrices.Remove(badMobilePrice);

                            // SetBadMobilePrices replaces _badMobilePrices with a fresh read, so
                            // the displayed list comes from the store rather than from the local
                            // removal.
                            SetBadMobilePrices();
                        }
                        catch (Exception ex)
                        {
                            Log.Error(string.Format("Ошибка удаления 'плохого' ценника для товара '{0}' из БД плохих ценников.", badMobilePrice.AssortmentName), ex);
                            
                            DialogPresenter.ShowErrorMessage(
                                string.Format("Ошибка удаления 'плохого' ценника для товара '{0}' из БД плохих ценников.",
                                              badMobilePrice.AssortmentName));
                        }
                    };
            // Clear removes every stored entry after confirmation and reloads the now empty list;
            // errors are logged and shown, and the list is left as it was.
            _currentView.ClearEvent +=
                delegate
                    {
                        var allowClear = DialogPresenter.ShowQuestion("Очистить список ценников?", "Вопрос", false);

                        if (allowClear)
                        {
                            try
                            {
                                BadPriceDataSource.DeleteAllBadMobilePrices();

                                SetBadMobilePrices();
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Ошибка очиски БД плохих ценников.", ex);
                                
                                DialogPresenter.ShowErrorMessage("Ошибка очистки БД плохих ценников.");
                            }
                        }
                    };
            // Opens the report picker; see SelectReport.
            _currentView.SelectEvent += delegate { SelectReport(); };
            // Sends the list for printing; see TransmitMobilePrices.
            _currentView.PrintEvent += delegate { TransmitMobilePrices(); };
        }

        #endregion

        public override bool CanScan()
        {
            return true;
        }

        /// <summary>
        /// The view is cleared and the context and list are released; BadPriceDataSource and
        /// SpravDataSource can't be used until Activate runs again.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();

            _context = null;

            _badMobilePrices.Clear();
            _badMobilePrices = null;
        }

        #region Поиск товара

        /// <summary>
        /// Matches by plain string equality between the barcode's ext code and AssortmentExtCode;
        /// returns the first match or null.
        /// </summary>
        private BadMobilePrice FindItem(ExtCodeBarcodeData barcode)
        {
            return barcode != null
                       ? _badMobilePrices.FirstOrDefault(obj => obj.AssortmentExtCode == barcode.ExtCode)
                       : null;
        }

        /// <summary>
        /// A reference barcode carries only an assortment id, so the assortment is looked up first
        /// and matched by its ext code; an unknown id gives null.
        /// </summary>
        private BadMobilePrice FindItem(SpravBarcodeData barcode)
        {
            if (barcode == null)

                return null;
            var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);

            return assortment != null
                       ? _badMobilePrices.FirstOrDefault(obj => obj.AssortmentExtCode == assortment.ExtCode)
                       : null;
        }

        /// <summary>
        /// Code is formatted with the invariant culture, so the comparison string doesn't depend on
        /// the device's number format.
        /// </summary>
        private BadMobilePrice FindItem(TicketBarcodeData barcode)
        {
            return barcode != null
                       ? _badMobilePrices.FirstOrDefault(obj => obj.AssortmentExtCode == barcode.Code.ToString(CultureInfo.InvariantCulture))
                       : null;
        }

        /// <summary>
        /// A weight barcode is cast to ExtCodeBarcodeData and matched by its ext code.
        /// </summary>
        private BadMobilePrice FindItem(WeightBarcodeData barcode)
        {
            return barcode != null ? FindItem((ExtCodeBarcodeData)barcode) : null;
        }
        
        /// <summary>
        /// Resolves scanned text to a barcode and selects the matching entry in the view. A miss
        /// shows an info message and an exception shows an error; neither changes the selection.
        /// </summary>
        private void FindItem(string barcodeText)
        {
            if (string.IsNullOrEmpty(barcodeText))
            {
                // Empty text is reported as not found and focus is returned to the view.
                DialogPresenter.ShowInfoMessage(string.Format("Товар со ШК '{0}' не найден.", barcodeText));

                _currentView.SetFocus();

                return;
            }

            try
            {
                BadMobilePrice item;
                using (new WaitCursor())
                {
                    var barcode = _barcodeHelper.FindBarcode(barcodeText);

                    // The manual ext-code setting decides whether a plain ext-code barcode may
                    // match; see the dispatcher overload below.
                    item = FindItem(barcode, Settings.AllowCheckPricesManualInputExtCode);

                    if (item != null)
                    {
                        _currentView.SetSelectedBadMobilePrice(item);
                    }
                }

                // The not-found message is shown after the wait cursor has been disposed.
                if (item == null)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди плохих ценников.", barcodeText));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара по штрих-коду.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
            }
        }

        /// <summary>
        /// Each "as" cast yields null unless the barcode has that type, and each overload returns
        /// null for null, so only the overload for the actual type does a search. Order: reference,
        /// weight, ticket, then plain ext code. Weight barcodes are tried before the setting is
        /// checked, so they match even when manual ext-code input is off.
        /// </summary>
        private BadMobilePrice FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            if (barcode == null)
                return null;

            var item = FindItem(barcode as SpravBarcodeData);

            if (item != null)
                return item;

            item = FindItem(barcode as WeightBarcodeData);

            if (item != null)
                return item;

            item = FindItem(barcode as TicketBarcodeData);
            if (item != null)
                return item;

            return allowManualInputExtCode ? FindItem(barcode as ExtCodeBarcodeData) : null;
        }

        #endregion

        /// <summary>
        /// Each report becomes a list item labelled "Id NameLong", for example id 5 named "Shelf"
        /// gives "5 Shelf". Cast turns the concrete items into the interface type the select dialog
        /// takes.
        /// </summary>
        private IList<IListItem<BadMobilePricesReport>> GenerateBadMobilePricesReports()
        {
            return SpravDataSource.GetBadMobilePricesReports().Select(report =>
                                                   new ListItem<BadMobilePricesReport>(string.Format("{0} {1}", report.Id, report.NameLong),
                                                       report))
                                                   .Cast<IListItem<BadMobilePricesReport>>().ToList();
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Scans with empty text are ignored; anything else goes to the text search.
        /// </summary>
        protected override void OnScanEvent(ScanArgs e)
        {
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                FindItem(e.ScanData.Text);
            }
        }

        /// <summary>
        /// The stored report id is used to preselect an item, and the validator rejects confirming
        /// with nothing selected. On confirm, the new id is stored and the shown report name is
        /// refreshed.
        /// </summary>
        private void SelectReport()
        {
            IList<IListItem<BadMobilePricesReport>> badMobilePricesReports;
            IListItem<BadMobilePricesReport> badMobilePricesReportListItem;
            try
            {
                using (new WaitCursor())
                {
                    var reportId = BadPriceDataSource.GetSelectedMobilePricesReportId();

                    badMobilePricesReports = GenerateBadMobilePricesReports();

                    // Null when the stored id isn't among the reports, for example when no report
                    // was chosen yet.
                    badMobilePricesReportListItem = badMobilePricesReports.FirstOrDefault(obj => obj.Value.Id == reportId);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка чтения списка отчётов.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка чтения списка отчётов.");

                return;
            }

            // An empty report list ends here without opening the picker.
            if (badMobilePricesReports.Count < 1)
            {
                DialogPresenter.ShowInfoMessage("Невозможно получить список отчётов для выбора.");

                return;
            }

            var result = DialogPresenter.ShowSelect("Выберите отчёт.", badMobilePricesReports,
                                                    item => item == null ? "Вы не выбрали конкретный отчёт." : null,
                                                    selectedListItem: badMobilePricesReportListItem);

            if (!result.Result) return;

            // The choice is persisted in the store, where SetSelectedReport and
            // TransmitMobilePrices read it back.
            BadPriceDataSource.SetSelectedMobilePricesReportId(result.Value.Id);

            SetSelectedReport();
        }

        /// <summary>
        /// _badMobilePrices is null when Activate follows a Deactivate, hence the check before
        /// clearing.
        /// </summary>
        private void SetBadMobilePrices()
        {
            if (_badMobilePrices != null)
            {
                _badMobilePrices.Clear();
            }

            _badMobilePrices = BadPriceDataSource.GetBadMobilePrices().ToList();

            _currentView.SetPrices(_badMobilePrices);
        }

        private void SetSelectedReport()
        {
            BadMobilePricesReport report = null;
            var selectedReportId = BadPriceDataSource.GetSelectedMobilePricesReportId();
            // An id of zero or less means no report is chosen, and the view then gets an empty
            // name.
            if (selectedReportId > 0)
            {
                report = SpravDataSource.GetBadMobilePricesReport(selectedReportId);
            }

            // For example, report 5 named "Shelf" is shown as "5: Shelf".
            var reportName = report != null ? string.Format("{0}: {1}", report.Id, report.NameLong) : string.Empty;

            _currentView.SetReportName(reportName);
        }

        /// <summary>
        /// Checks run in order: a non-empty list, a selected report id of at least 1, user
        /// confirmation, then the licence limit. Only after all of them does the transmit dialog
        /// run.
        /// </summary>
        private void TransmitMobilePrices()
        {
            if (!_badMobilePrices.Any())
            {
                DialogPresenter.ShowInfoMessage("Нет товаров для передачи!", "Сообщение.");
                return;
            }

            var selectedReportId = BadPriceDataSource.GetSelectedMobilePricesReportId();
            if (selectedReportId < 1)
            {
                DialogPresenter.ShowInfoMessage("Не выбран отчёт для печати!", "Сообщение.");
                return;
            }

            var allowTransmitAndPrint =
                DialogPresenter.ShowQuestion("Вы уверены, что желаете передать и распечатать выбранные товары?",
                                             "Передача и печать пополнения.");

            if (!allowTransmitAndPrint) return;

            // Without the Bluetooth printing licence, at most two items with a price total of at
            // most 100 may be sent. For example, two items at 40 and 50 (sum 90) pass, while three
            // items fail whatever their prices.
            if (NoLicense(LicensedFunctions.BluetoothPrinting))
            {
                var count = _badMobilePrices.Count;
                var sum = _badMobilePrices.Sum(p => p.Price);
                if (count > 2 || sum > 100)
                {
                    DialogPresenter.ShowErrorMessage("Данная функция не лицензирована. По-этому передача документов ограничена двумя товарама с суммой цен не более 100 рублей.");
                    return;
                }
            }

            _currentView.Refresh();

            try
            {
                var externalDataSource = Container.ResolveExternalDataSource();
                // The transmit callback fills this list; its own catch blocks turn send failures
                // into error entries, so they appear in ShowValidations rather than in the outer
                // catches.
                var validationSummary = new List<Validation>();

                DialogPresenter.ShowTransmit("Передаю товары на печать.", externalDataSource,
                                        () =>
                                            {
                                                // The action writes the bad prices read from the
                                                // store's file, filtered with the "assortmentName"
                                                // key and tagged with the selected report id, into
                                                // the stream it is given. It is handed to
                                                // DataSerializer, which SendBadLabels receives.
                                                Action<Stream> saveStreamAction = delegate(Stream stream)
                                                                                      {
                                                                                          var filter = new KeyedWriterFilter();
                                                                                          filter.AddKey("assortmentName");

                                                                                          Serializer.
                                                                                              SerializeBadMobilePrices(
                                                                                                  Container.
                                                                                                      ResolveExecutionContextFactory(),
                                                                                                  BadPriceDataSource
                                                                                                      .FullFileName,
                                                                                                  filter,
                                                                                                  stream, true,
                                                                                                  selectedReportId);
                                                                                      };

                                                using (var serializer = new DataSerializer(saveStreamAction))
                                                {
                                                    try
                                                    {
                                                        var receiptResult =
                                                            externalDataSource.SendBadLabels(serializer);

                                                        validationSummary.AddRange(receiptResult.Validations);

                                                        // All returns true for an empty validation list, so
                                                        // a receipt with no validations counts as success.
                                                        var allowDelete =
                                                            receiptResult.Validations.All(
                                                                obj => obj.Level != ValidationLevel.Error);

                                                        // Stored entries are deleted only when no validation
                                                        // is an error and the setting allows it.
                                                        if (allowDelete && Settings.DeleteDocumentsAfterTransmit)
                                                        {
                                                            BadPriceDataSource.DeleteAllBadMobilePrices();
                                                        }
                                                    }
                                                    catch (MobileCommException ex)
                                                    {
                                                        validationSummary.Add(Validation.CreateError("Ошибка отправки товаров.", ex.Message));
                                                    }
                                                    catch (OperationCanceledException)
                                                    {
                                                        validationSummary.Add(Validation.CreateError("Ошибка отправки товаров.", "Операция отменена."));
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        validationSummary.Add(Validation.CreateError("Ошибка отправки товаров.", ex.ToString()));
                                                    }
                                                }
                                            });

                // Any entry, warning or error, opens the validation list; only an empty summary
                // gives the success message.
                if (validationSummary.Any())
                {
                    DialogPresenter.ShowValidations("Товары.", validationSummary);
                }
                else
                {
                    DialogPresenter.ShowInfoMessage("Товары успешно отправлены на печать. Ошибок и замечаний нет.");
                }
                
                // When the setting is on, the list is reloaded even if deletion was skipped
                // because of errors; the view then shows the store unchanged.
                if (Settings.DeleteDocumentsAfterTransmit)
                {
                    SetBadMobilePrices();
                }
            }
            catch (MobileCommException ex)
            {
                Log.Error(string.Format("Ошибка отправки товаров: {0}.", ex.Message), ex);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки товаров: {0}.", ex.Message), ex);
            }
            catch (OperationCanceledException)
            {
                DialogPresenter.ShowInfoMessage("Товары не отправлены, т.к. операция отменена.", "Операция отменена.");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка отправки товаров.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка отправки товаров.", ex);
            }
        }

        public override bool UsesScanner()
        {
            return true;
        }

        #endregion

        #region Свойства

        public override ViewState ViewState
        {
            get { return ViewState.CheckPricesList; }
        }

        public override string PageTitle
        {
            get { return "Пополнение"; }
        }

        /// <summary>
        /// Resolved on every access for the current division, so it needs _context set by Activate.
        /// </summary>
        private IBadPriceDataSource BadPriceDataSource
        {
            get { return Container.ResolveBadPriceDataSource(_context.Division); }
        }

        /// <summary>
        /// Reference data source for the same division, used to look up assortments and reports.
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        #endregion
    }
}
