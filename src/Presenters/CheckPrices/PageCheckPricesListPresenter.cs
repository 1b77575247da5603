/*
 * Shows the list of 'bad' price tags kept in a per-division data source, and lets the user delete
 * one, clear all, or send the list to an external data source for transmission or printing.
 * Activate builds the division context and barcode helper, makes sure the store exists and is
 * upgraded, then loads the rows into _badPrices and the view. Scanned text becomes a BarcodeData
 * through the helper and is matched against the cached rows by assortment external code. Both data
 * source properties read _context.Division, so every handler depends on a successful Activate, and
 * Deactivate resets that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.DAL;
using ObmeMex.Dtos.Abstract;
using ObmeMex.Dtos;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.CheckPrice;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.WcfClient;
using OperationCanceledException = ObmeMex.Domain.Helpers.OperationCanceledException;

// ReSharper disable InconsistentNaming

namespace ObmeMex.Presenters.CheckPrices
{
    /// <summary>
    /// Список 'плохих' ценников.
    /// </summary>
    public class PageCheckPricesListPresenter : Presenter
    {
        /// <summary>
        /// The same view is also handed to the base presenter; events are bound to it once in the
        /// constructor.
        /// </summary>
        private readonly IPageCheckPricesListView _currentView;
        /// <summary>
        /// Cached copy of the rows last read from the store. SetBadPrices replaces it as a whole,
        /// and Deactivate sets it to null.
        /// </summary>
        private List<BadPrice> _badPrices;
        /// <summary>
        /// Assigned in Activate and cleared in Deactivate; the data source properties read its
        /// Division on every access.
        /// </summary>
        private DivisionContext _context;
        /// <summary>
        /// Created per activation for the current division; it turns raw scanned text into typed
        /// barcode data.
        /// </summary>
        private CheckPriceBarcodeHelper _barcodeHelper;

        private static readonly ILog Log = LogManager.GetLogger(typeof(PageCheckPricesListPresenter));

        /// <summary>
        /// Инициализация экземпляра <see cref="PageCheckPricesListPresenter"/>.
        /// </summary>
        /// <param name="currentView">Представление.</param>
        public PageCheckPricesListPresenter(IPageCheckPricesListView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            // Starts as an empty list, so it is non-null before the first load.
            _badPrices = new List<BadPrice>();

            // Subscribed once for the life of the presenter, not per activation.
            BindViewEvents();
        }

        /// <summary>
        /// Производит активацию.
        /// </summary>
        /// <param name="viewState">Состояние представления.</param>
        public override void Activate(ViewState viewState)
        {
            try
            {
                // A failure here is handled on its own: the message is logged and shown, the
                // screen navigates back, and no loading is tried.
                _context = DivisionContext.Create(State);
                _barcodeHelper = new CheckPriceBarcodeHelper(_context.Division);
            }
            catch (Exception exc)
            {
                Log.Error(exc.Message, exc);
                DialogPresenter.ShowErrorMessage(exc.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            try
            {
                // The wait cursor is disposed when the block ends, even if one of the calls
                // throws.
                using (new WaitCursor())
                {
                    // The read in SetBadPrices comes after both CreateIfNotExists and Upgrade, so
                    // it works on existing, upgraded storage.
                    BadPriceDataSource.CreateIfNotExists();
                    BadPriceDataSource.Upgrade();
                    SetBadPrices();
                }
            }
            catch (Exception exc)
            {
                Log.Error("Ошибка чтения списка 'плохих' ценников.", exc);
                DialogPresenter.ShowErrorMessage("Невозможно получить список 'плохих' ценников для отображения.", "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // The stored schema version is compared with the version of the resolved database
            // commands; a mismatch only produces a warning, and the screen stays open.
            if (BadPriceDataSource.IsExists())
            {
                var version = BadPriceDataSource.GetSchemaVersion();
                SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, version, Container.ResolveDbCommands().Version);
            }
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            // Moves forward with the CheckPriceSelect command, without checking the list.
            _currentView.NextEvent += (s, e) => MoveNext(Command.CheckPriceSelect);
            _currentView.DeleteEvent += (s, e) =>
                {
                    // Deletion works on the row the view reports as selected; when nothing is
                    // selected, an info message is shown and nothing is deleted.
                    var selected = _currentView.SelectedBadPrice;
                    if (selected == null)
                    {
                        DialogPresenter.ShowInfoMessage("Чтобы удалить 'плохой' ценник из списка необходимо сначала выделить его в списке.");
                        return;
                    }

                    var confirmed = DialogPresenter.ShowQuestion(string.Format("Удалить ценник для товара '{0}' из списка?", selected.AssortmentName), "Вопрос", true);
                    if (!confirmed) return;

                    try
                    {
                        // The report id is passed on as a long?; a null ReportId stays null.
                        long? reportId = selected.ReportId == null ? (long?)null : selected.ReportId.Value;
                        BadPriceDataSource.DeleteBadPrice(selected.AssortmentId, reportId);
                        // The row is removed from the cache and SetBadPrices then reloads from
                        // storage, so the displayed list always reflects the store after a delete.
                        _badPrices.Remove(selected);
                        SetBadPrices();
                    }
                    catch (Exception exc)
                    {
                        Log.Error(string.Format("Ошибка удаления 'плохого' ценника для товара '{0}' из БД плохих ценников.", selected.AssortmentName), exc);
                        DialogPresenter.ShowErrorMessage(string.Format("Ошибка удаления 'плохого' ценника для товара '{0}' из БД плохих ценников.", selected.AssortmentName));
                    }
                };
            _currentView.ClearEvent += (s, e) =>
                {
                    // Clearing asks for confirmation before anything is removed from storage.
                    var answer = DialogPresenter.ShowQuestion("Очистить список ценников?", "Вопрос", false);
                    if (!answer) return;

                    try
                    {
                        // Every row is removed from storage, and the reload then shows whatever
                        // the store returns.
                        BadPriceDataSource.DeleteAllBadPrices();
                        SetBadPrices();
                    }
                    catch (Exception exc)
                    {
                        Log.Error("Ошибка очиски БД плохих ценников.", exc);
                        DialogPresenter.ShowErrorMessage("Ошибка очистки БД плохих ценников.");
                    }
                };

            // Transmit and Print share one routine; the flag selects printing and the matching
            // messages.
            _currentView.TransmitEvent += (s, e) => TransmitPrices(false);
            _currentView.PrintEvent += (s, e) => TransmitPrices(true);
        }

        /// <summary>
        /// Возвращает значение, определяющее, может ли текущее представление обработать события сканирования штрих-кода.
        /// </summary>
        /// <returns>True - если текущее представление может обработать события сканирования штрих-кода, иначе - false.</returns>
        public override bool CanScan()
        {
            // Scans are always accepted here; OnScanEvent passes non-empty text on to FindItem.
            return true;
        }

        /// <summary>
        /// Ведет деактивацию.
        /// </summary>
        /// <param name="viewState">Состояние представления.</param>
        public override void Deactivate(ViewState viewState)
        {
            // After this, _context is null, so the data source properties have nothing to resolve
            // from until the next Activate.
            _currentView.ClearView();
            _context = null;
            _badPrices.Clear();
            _badPrices = null;
        }

        /// <summary>
        /// Ищет 'плохой' ценник по шк с тегом внешнего кода.
        /// </summary>
        /// <param name="barcode">Шк с тегом внешнего кода.</param>
        /// <returns><see cref="BadPrice"/>, если ценник найден, в противном случае - null.</returns>
        private BadPrice FindItem(ExtCodeBarcodeData barcode)
        {
            // Compares the barcode's ExtCode with each row's AssortmentExtCode as strings; if
            // several rows match, the first one wins.
            return barcode == null ? null : _badPrices.FirstOrDefault(obj => obj.AssortmentExtCode == barcode.ExtCode);
        }

        /// <summary>
        /// Ищет 'плохой' ценник по шк с тегом Ean13.
        /// </summary>
        /// <param name="barcode">Шк с тегом Ean13.</param>
        /// <returns><see cref="BadPrice"/>, если ценник найден, в противном случае - null.</returns>
        private BadPrice FindItem(SpravBarcodeData barcode)
        {
            if (barcode == null) return null;
            // This barcode type carries an assortment id, so the assortment is looked up in the
            // reference data source to get its ext code; an unknown id returns null.
            var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
            return assortment == null ? null : _badPrices.FirstOrDefault(obj => obj.AssortmentExtCode == assortment.ExtCode);
        }

        /// <summary>
        /// Ищет 'плохой' ценник по шк с тегом ценника.
        /// </summary>
        /// <param name="barcode">Шк с тегом ценника.</param>
        /// <returns><see cref="BadPrice"/>, если ценник найден, в противном случае - null.</returns>
        private BadPrice FindItem(TicketBarcodeData barcode)
        {
            // The numeric Code is formatted with the invariant culture before the string
            // comparison, so a Code of 4601 matches a row whose ext code is "4601".
            return barcode == null ? null : _badPrices.FirstOrDefault(obj => obj.AssortmentExtCode == barcode.Code.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Ищет 'плохой' ценник по шк весовой товар.
        /// </summary>
        /// <param name="barcode">Шк весовой товар.</param>
        /// <returns><see cref="BadPrice"/>, если ценник найден, в противном случае - null.</returns>
        private BadPrice FindItem(WeightBarcodeData barcode)
        {
            // A weight barcode is matched exactly like an ext-code barcode, through its ExtCode.
            return barcode == null ? null : FindItem((ExtCodeBarcodeData)barcode);
        }

        /// <summary>
        /// Ищет ценник по данным штриха, переданного в строке.
        /// </summary>
        /// <param name="barcodeText">Строка, переданная сканером.</param>
        private void FindItem(string barcodeText)
        {
            // Empty text still produces a not-found message and returns focus to the view.
            if (string.IsNullOrEmpty(barcodeText))
            {
                DialogPresenter.ShowInfoMessage(string.Format("Товар со ШК '{0}' не найден.", barcodeText));
                _currentView.SetFocus();
            }
            else
            {
                try
                {
                    BadPrice badPrice;
                    BarcodeData barcode;
                    using (new WaitCursor())
                    {
                        // находим штрих
                        barcode = _barcodeHelper.FindBarcode(barcodeText);
                        // и ценник
                        badPrice = FindItem(barcode, Settings.AllowCheckPricesManualInputExtCode);
                        // The view's selection changes only when a row is found; the not-found
                        // message waits until the wait cursor has been released.
                        if (badPrice != null) _currentView.SetSelectedBadPrice(badPrice);
                    }
                    if (badPrice == null) DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди плохих ценников.", barcodeText));
                }
                catch (Exception exc)
                {
                    // Errors from barcode parsing or from the reference lookup are logged and
                    // shown here instead of propagating to the scanner event.
                    Log.Error("Ошибка поиска товара по штрих-коду.", exc);
                    DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
                }
            }
        }

        /// <summary>
        /// Возвращает 'плохой' ценник соответствующий данным переданного штриха.
        /// </summary>
        /// <param name="barcode">Данные штриха.</param>
        /// <returns>'Плохой' ценник или null, если такого ценника не найдено.</returns>
        private BadPrice FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            // The checks run in a fixed order: reference barcode, then weight, then ticket, then
            // plain ext code. A failed 'as' cast gives null, which each overload returns
            // unchanged. The last check runs only when the manual ext-code setting is on, so with
            // that setting off an ext-code-only barcode yields null.
            if (barcode == null) return null;
            var badPrice = FindItem(barcode as SpravBarcodeData);
            if (badPrice != null) return badPrice;

            badPrice = FindItem(barcode as WeightBarcodeData);
            if (badPrice != null) return badPrice;

            badPrice = FindItem(barcode as TicketBarcodeData);
            return badPrice ?? (allowManualInputExtCode ? FindItem(barcode as ExtCodeBarcodeData) : null);
        }

        private void MoveBack()
        {
            // Back navigation is used by the Back event and by both Activate error paths.
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Производит действие, после того как произошло событие сканирования штрих-кода.
        /// </summary>
        /// <param name="e">Параметры события сканирования штрих-кода.</param>
        protected override void OnScanEvent(ScanArgs e)
        {
            // ищем ценник
            if (!string.IsNullOrEmpty(e.ScanData.Text)) FindItem(e.ScanData.Text);
        }

        ///<summary>
        /// Очищает/загружает плохие ценники.
        ///</summary>
        private void SetBadPrices()
        {
            // Очищаем список
            if (_badPrices != null) _badPrices.Clear();
            // The new list comes from storage; the old list is emptied first if it exists.
            _badPrices = BadPriceDataSource.GetBadPrices().ToList();
            // обновляем общее количество введенных цен
            _currentView.SetTotalPricesRead(BadPriceDataSource.GetPricesReadTotal());

            // The total count comes from a separate store query, not from the number of loaded
            // rows.
            _currentView.SetPrices(_badPrices);
        }

        /// <summary>
        /// Передать/передать на печать плохие ценники.
        /// </summary>
        /// <param name="printPrices">True - указывает, что ценники нужно передавать на печать.</param>
        private void TransmitPrices(bool printPrices)
        {
            // Uses the cached list, so an empty screen refuses transmission before any
            // confirmation is asked.
            if (!_badPrices.Any())
            {
                DialogPresenter.ShowInfoMessage("Нет ценников для передачи!", "Сообщение.");
                return;
            }

            var message = printPrices
                ? "Вы уверены, что желаете передать и распечатать 'плохие' ценники?"
                : "Вы уверены, что желаете передать 'плохие' ценники на сервер?";
            var caption = printPrices
                ? "Передача и печать плохих ценников."
                : "Передача плохих ценников.";
            var confirmed = DialogPresenter.ShowQuestion(message, caption);
            if (!confirmed) return;

            // Проверка лицензии на передачу плохих цен
            if (NoLicense(LicensedFunctions.BadpriceTransmit))
            {
                // Without the license, at most two tags with a summed Price of at most 100 may be
                // sent. For example, tags at 40 and 55 (sum 95) pass, while three tags, or two
                // tags summing 120, are refused. This check runs only after the user has
                // confirmed.
                var count = _badPrices.Count;
                var sum = _badPrices.Sum(p => p.Price);
                if (count > 2 || sum > 100)
                {
                    DialogPresenter.ShowErrorMessage("Данная функция не лицензирована. По-этому передача документов ограничена двумя ценниками с суммой цен не более 100 рублей.");
                    return;
                }
            }

            // The view is refreshed before the blocking transmit dialog opens.
            _currentView.Refresh();
            try
            {
                IExternalDataSource externalDataSource = Container.ResolveExternalDataSource();
                // Filled from inside the transmit callback and read after ShowTransmit returns, so
                // the result is reported outside the dialog.
                var validationSummary = new List<Validation>();
                var filter = new KeyedWriterFilter();
                // The filter's only key is handed to the serializer together with the store's file
                // name.
                filter.AddKey("assortmentName");
                // Serialization is deferred: the action writes the bad prices from the store file
                // into whatever stream the DataSerializer supplies when the send happens.
                Action<System.IO.Stream> mergedAction = stream => Serializer.SerializeBadPrices(Container.ResolveExecutionContextFactory(), BadPriceDataSource.FullFileName, filter, stream, printPrices);

                DialogPresenter.ShowTransmit(printPrices ? "Передаю 'плохие' ценники на печать." : "Передаю 'плохие' ценники.", externalDataSource, () =>
                    {
                        using (var dataSerializer = new DataSerializer(mergedAction))
                        {
                            try
                            {
                                // The inner catches turn send failures and cancellation into error
                                // validations, so the outer catches only see failures raised
                                // outside this callback.
                                var documentSaveResult = externalDataSource.SendBadLabels(dataSerializer);
                                validationSummary.AddRange(documentSaveResult.Validations);
                                // Rows are deleted only when no validation has the HasError level;
                                // warnings do not block deletion, and an empty validation list
                                // counts as success.
                                if (documentSaveResult.Validations.All(obj => obj.Level != ValidationLevel.HasError))
                                {
                                    // Удаляем ценники
                                    if (Settings.DeleteDocumentsAfterTransmit) BadPriceDataSource.DeleteAllBadPrices();
                                }
                            }
                            catch (MobileCommException exc)
                            {
                                validationSummary.Add(Validation.CreateError("Ошибка отправки 'плохих' ценников.", exc.Message));
                            }
                            catch (OperationCanceledException)
                            {
                                validationSummary.Add(Validation.CreateError("Ошибка отправки 'плохих' ценников.", "Операция отменена."));
                            }
                            catch (Exception exc)
                            {
                                validationSummary.Add(Validation.CreateError("Ошибка отправки 'плохих' ценников.", ""+exc));
                            }
                        }
                    });

                // Any entry at all, including a non-error one, shows the validation list instead
                // of the success message.
                if (validationSummary.Any()) DialogPresenter.ShowValidations("'Плохие' ценники.", validationSummary);
                else DialogPresenter.ShowInfoMessage(printPrices ? "'Плохие' ценники успешно отправлены на печать. Ошибок и замечаний нет." : "'Плохие' ценники успешно отправлены. Ошибок и замечаний нет.");

                // The list is reloaded whenever the delete setting is on, even if errors kept the
                // rows in storage; the reload then shows them again.
                if (Settings.DeleteDocumentsAfterTransmit) SetBadPrices();
            }
            catch (MobileCommException exc)
            {
                Log.Error(string.Format("Ошибка отправки 'плохих' ценников: {0}.", exc.Message), exc);
                DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки 'плохих' ценников: {0}.", exc.Message), exc);
            }
            catch (OperationCanceledException)
            {
                // Cancellation raised outside the callback is reported as information, not logged
                // as an error.
                DialogPresenter.ShowInfoMessage("'Плохие' ценники не отправлены, т.к. операция отменена.", "Операция отменена.");
            }
            catch (Exception exc)
            {
                Log.Error("Ошибка отправки 'плохих' ценников.", exc);
                DialogPresenter.ShowErrorMessage("Ошибка отправки 'плохих' ценников.", exc);
            }
        }

        /// <summary>
        /// Возвращает значение, определяющее, нужно ли производить обработку событий сканирования штриха.
        /// </summary>
        /// <returns>True, если необходимо производить обработку событий сканирования штриха, в противном случае - false.</returns>
        public override bool UsesScanner()
        {
            return true;
        }

        #region Dependencies

        /// <summary>
        /// Возвращает экземпляр реализации ресурса данных для 'плохих' ценнников.
        /// </summary>
        private IBadPriceDataSource BadPriceDataSource
        {
            // Resolved from the container on each access for the current division; nothing is
            // cached, and _context must be set.
            get { return Container.ResolveBadPriceDataSource(_context.Division); }
        }

        /// <summary>
        /// Возвращает экземпляр реализации ресурса данных для работы со штрихами.
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            // Used only by the reference-barcode lookup; it has the same division requirement as
            // the bad price source.
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        #endregion

        /// <summary>
        /// Возвращает текущее состояние представления.
        /// </summary>
        public override ViewState ViewState
        {
            // A fixed identifier for this screen, independent of the state passed to Activate.
            get { return ViewState.CheckPriceList; }
        }

        /// <summary>
        /// Возвращает заголовок страницы.
        /// </summary>
        public override string PageTitle
        {
            get { return "Список ценников"; }
        }
    }
}
