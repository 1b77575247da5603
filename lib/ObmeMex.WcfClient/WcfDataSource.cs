/*
 * Each Get and Send method builds a DeviceRequest naming the kind of data. It hands the request to
 * Headers, Download or Upload, and the barcode acceptance goes straight to Exchange. All of these
 * paths end in Exchange, which stamps device and division on the request, opens a fresh WCF
 * channel, runs the work and maps failures. Download pulls a file in slices into
 * targetFullFileName and deletes it if anything fails. Upload pushes a DataSerializer's stream in
 * slices and turns the server's reply into a DocumentSaveResult. The cancel flag and the Message
 * handlers are shared by all threads using an instance, while the quiet flag belongs to each
 * thread, which is how GetUpdate stays silent next to a dialog's own exchange.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Dtos.Incomes;
using ObmeMex.Dtos.Orders;
using ObmeMex.Dtos.Outgoes;
using ObmeMex.Dtos.Service;
using OperationCanceledException = ObmeMex.Domain.Helpers.OperationCanceledException;

namespace ObmeMex.WcfClient
{
    /// <summary>
    /// Обмен с учётной системой через службу <see cref="IDeviceService"/> (WCF, BasicHttpBinding) по адресу и с
    /// тайм-аутами из настроек (DeviceServiceIpAddress, ControlPort, ConnectionOpenTimeout, ConnectionCloseTimeout,
    /// TransmitTimeout, в секундах). Файлы идут частями: Progress показывает ход, Cancel прерывает передачу
    /// (вызов бросает OperationCanceledException). Отмена действует на все вызовы диалога, в котором её нажали:
    /// подписка или отписка на Message (следующий диалог) её снимает. Сбой обмена - MobileCommException.
    /// Проверка обновления (GetUpdate) идёт в фоне и о себе через Message и Progress не сообщает.
    /// </summary>
    public class WcfDataSource : IExternalDataSource
    {
        /// <summary>
        /// State key under which Exchange looks up the current Division. That division's ExtCode
        /// becomes the request's DivisionCode, or null when nothing is stored under the key.
        /// </summary>
        private const string DivisionStateKey = "Division";

        /// <summary>
        /// When this is null, the Container property resolves the program's container again on each
        /// access.
        /// </summary>
        private readonly IDomainContainer _container;
        /// <summary>
        /// Guards the Message handler list together with the reset of _cancelled, so adding or
        /// removing a handler and clearing the flag happen as one step.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Backing delegate for the custom Message event. OnMessage copies it to a local before
        /// invoking, so a handler removed on another thread during the check cannot leave a null
        /// call.
        /// </summary>
        private EventHandler<MessageEventArgs> _message;
        /// <summary>
        /// Set by Cancel and read by ThrowIfCancelled and Failure, possibly on different threads.
        /// The volatile keyword makes each read see the latest write.
        /// </summary>
        private volatile bool _cancelled;
        /// <summary>
        /// ThreadStatic, so only the thread running GetUpdate is silenced, and a dialog's exchange
        /// on another thread still raises Message and Progress. The field starts false on every
        /// thread, and being static it is shared by all instances on that thread.
        /// </summary>
        [ThreadStatic] private static bool _quiet; // идёт проверка обновления (в своём потоке, рядом с обменом диалога)

        public WcfDataSource()
            : this(null)
        {
        }

        /// <summary>container - откуда брать настройки и текущее подразделение; null - контейнер программы.</summary>
        public WcfDataSource(IDomainContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Both accessors clear _cancelled. After Cancel, every later Exchange throws
        /// OperationCanceledException at once, until some handler is added or removed.
        /// </summary>
        public event EventHandler<MessageEventArgs> Message
        {
            add
            {
                lock (_sync)
                {
                    _message += value;
                    _cancelled = false;
                }
            }
            remove
            {
                lock (_sync)
                {
                    _message -= value;
                    _cancelled = false;
                }
            }
        }

        public event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// Prefers the injected container and otherwise asks ContainerKernel each time; nothing is
        /// cached here.
        /// </summary>
        private IDomainContainer Container
        {
            get { return _container ?? ContainerKernel.GetContainer<IDomainContainer>(); }
        }

        /// <summary>
        /// Only sets the flag. A running transfer stops at its next ThrowIfCancelled check, that
        /// is, before the next part is fetched or sent; a WCF call already waiting is not
        /// interrupted. A failure that arrives after this is turned into OperationCanceledException
        /// by Failure.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Returns Download's result: false when BeginDownload announces no transfer, and true once
        /// the zip is written. The method still honours _cancelled, so a Cancel on this instance
        /// also stops a running update check.
        /// </summary>
        public bool GetUpdate(string updateZipFullFileName, Version currentVersion)
        {
            if (currentVersion == null) throw new ArgumentNullException("currentVersion");
            // Set before Download, so even the connecting message in Exchange is suppressed.
            _quiet = true; // открытый диалог показывает свой обмен, а не этот
            try
            {
                return Download(new DeviceRequest { Kind = DeviceRequest.Update, Version = currentVersion.ToString() },
                    updateZipFullFileName, "обновление программы");
            }
            finally
            {
                // Reset in finally, so a failed or cancelled check does not leave this thread
                // silenced for its later exchanges.
                _quiet = false;
            }
        }

        public bool GetDivisionsDb(string targetFullFileName)
        {
            // All Get...Db methods follow this pattern. Kind selects the data, and the last
            // argument is only the wording used in progress messages.
            return Download(new DeviceRequest { Kind = DeviceRequest.Divisions }, targetFullFileName, "список подразделений");
        }

        public bool GetSpravDb(string targetFullFileName, DateTime? lastSpravDateTime)
        {
            // lastSpravDateTime is passed on unchanged as Since, and the request is sent whether
            // it is null or not.
            return Download(new DeviceRequest { Kind = DeviceRequest.Sprav, Since = lastSpravDateTime }, targetFullFileName, "справочники");
        }

        public bool GetIncomeDbAll(string targetFullFileName, DateTime date)
        {
            return Download(new DeviceRequest { Kind = DeviceRequest.Income, Date = date }, targetFullFileName, "приходные накладные");
        }

        public IEnumerable<IncomeDto> GetIncomeHeaders(DateTime date)
        {
            // operation selects the service call; Headers turns a null reply into an empty list.
            return Headers(new DeviceRequest { Kind = DeviceRequest.Income, Date = date }, (s, r) => s.GetIncomeHeaders(r));
        }

        public bool GetIncomeDbByList(string targetFullFileName, DateTime date, IEnumerable<IncomeDto> incomes)
        {
            // Checked up front so the error names the parameter. ToList enumerates incomes once,
            // before any connection opens, and an empty sequence still goes out as an empty Ids
            // list.
            if (incomes == null) throw new ArgumentNullException("incomes");
            return Download(new DeviceRequest { Kind = DeviceRequest.Income, Date = date, Ids = incomes.Select(i => i.Id).ToList() },
                targetFullFileName, "приходные накладные");
        }

        public bool GetInventoryDbAll(string targetFullFileName, DateTime date)
        {
            return Download(new DeviceRequest { Kind = DeviceRequest.Inventory, Date = date }, targetFullFileName, "инвентаризационные описи");
        }

        public bool GetOrderDbAll(string targetFullFileName, DateTime date)
        {
            return Download(new DeviceRequest { Kind = DeviceRequest.Order, Date = date }, targetFullFileName, "заказы");
        }

        public IEnumerable<OrderDto> GetOrderHeaders(DateTime date)
        {
            return Headers(new DeviceRequest { Kind = DeviceRequest.Order, Date = date }, (s, r) => s.GetOrderHeaders(r));
        }

        public bool GetOrderDbByList(string targetFullFileName, DateTime date, IEnumerable<OrderDto> orders)
        {
            if (orders == null) throw new ArgumentNullException("orders");
            return Download(new DeviceRequest { Kind = DeviceRequest.Order, Date = date, Ids = orders.Select(o => o.Id).ToList() },
                targetFullFileName, "заказы");
        }

        public bool GetOutgoDbAll(string targetFullFileName, DateTime date)
        {
            return Download(new DeviceRequest { Kind = DeviceRequest.Outgo, Date = date }, targetFullFileName, "расходные накладные");
        }

        public IEnumerable<OutgoDto> GetOutgoHeaders(DateTime date)
        {
            return Headers(new DeviceRequest { Kind = DeviceRequest.Outgo, Date = date }, (s, r) => s.GetOutgoHeaders(r));
        }

        public bool GetOutgoDbByList(string targetFullFileName, DateTime date, IEnumerable<OutgoDto> outgoes)
        {
            if (outgoes == null) throw new ArgumentNullException("outgoes");
            return Download(new DeviceRequest { Kind = DeviceRequest.Outgo, Date = date, Ids = outgoes.Select(o => o.Id).ToList() },
                targetFullFileName, "расходные накладные");
        }

        /// <summary>
        /// action is passed to the server unchanged; this class neither checks nor interprets it.
        /// </summary>
        public DocumentSaveResult SendIncome(DataSerializer data, string action)
        {
            return Upload(new DeviceRequest { Kind = DeviceRequest.Income, Action = action }, data);
        }

        public DocumentSaveResult SendOutgo(DataSerializer data, string action)
        {
            return Upload(new DeviceRequest { Kind = DeviceRequest.Outgo, Action = action }, data);
        }

        public DocumentSaveResult SendOrder(DataSerializer data, string action)
        {
            return Upload(new DeviceRequest { Kind = DeviceRequest.Order, Action = action }, data);
        }

        public DocumentSaveResult SendInventory(DataSerializer data)
        {
            return Upload(new DeviceRequest { Kind = DeviceRequest.Inventory }, data);
        }

        public DocumentSaveResult SendBadLabels(DataSerializer data)
        {
            return Upload(new DeviceRequest { Kind = DeviceRequest.BadLabels }, data);
        }

        public DocumentSaveResult SendPayCheck(DataSerializer data, params KeyValuePair<string, string>[] parameters)
        {
            var values = new Dictionary<string, string>();
            // A params array can still be null if a caller passes null explicitly, and the ??
            // covers that case. A repeated key does not throw, because the indexer keeps the last
            // value; for example ("a","1"), ("a","2") sends a=2.
            foreach (var parameter in parameters ?? new KeyValuePair<string, string>[0])
                values[parameter.Key] = parameter.Value;
            return Upload(new DeviceRequest { Kind = DeviceRequest.PayCheck, Params = values }, data);
        }

        /// <summary>
        /// Unlike the Send methods, this uploads no file. It makes one AcceptDocumentByBarcode call
        /// inside Exchange, so no Progress is raised, and cancel is checked only before connecting.
        /// </summary>
        public DocumentSaveResult SendAndAcceptDocumentByBarcode(string barcode)
        {
            if (barcode == null) throw new ArgumentNullException("barcode");
            var request = new DeviceRequest { Kind = DeviceRequest.Income, Barcode = barcode };
            return Exchange(request, service =>
                {
                    OnMessage(string.Format("Сервер проводит документ по ШК {0}.", barcode));
                    var result = ToResult(service.AcceptDocumentByBarcode(request));
                    OnMessage("Ответ сервера получен.");
                    return result;
                });
        }

        /// <summary>
        /// Shared by the three Get...Headers methods. A null reply becomes an empty list, so
        /// neither the count message nor the caller ever sees null.
        /// </summary>
        private IEnumerable<T> Headers<T>(DeviceRequest request, Func<IDeviceService, DeviceRequest, List<T>> operation)
        {
            return Exchange(request, service =>
                {
                    OnMessage("Получаю список документов.");
                    var headers = operation(service, request) ?? new List<T>();
                    OnMessage(string.Format("Получено документов: {0}.", headers.Count));
                    return headers;
                });
        }

        /// <summary>
        /// BeginDownload announces a transfer id and a total length. GetPart then fetches slices at
        /// increasing offsets until Length bytes are written, and EndTransfer releases the transfer
        /// on the server. When no transfer is announced, the method returns false without creating
        /// the file.
        /// </summary>
        private bool Download(DeviceRequest request, string targetFullFileName, string what)
        {
            // Checked before connecting, so a missing path fails without any network traffic.
            if (targetFullFileName == null) throw new ArgumentNullException("targetFullFileName");
            return Exchange(request, service =>
                {
                    OnMessage(string.Format("Сервер готовит {0}.", what));
                    var info = service.BeginDownload(request);
                    // An existing file at targetFullFileName is left as it was in this case.
                    if (info == null || info.TransferId == null)
                    {
                        OnMessage(string.Format("Новых данных нет ({0}).", what));
                        return false;
                    }

                    try
                    {
                        // File.Create truncates an existing file, so after a failure the catch
                        // below deletes it to avoid leaving a partial file.
                        using (var file = File.Create(targetFullFileName))
                        {
                            long done = 0;
                            // Reported before the loop, so the maximum is known even for a
                            // zero-length transfer; such a transfer skips the loop and leaves an
                            // empty file.
                            OnProgress(info.Length, 0);
                            while (done < info.Length)
                            {
                                // Checked before each part, so a cancel takes effect between
                                // parts, never in the middle of a request.
                                ThrowIfCancelled();
                                // Each request asks for the smaller of PartSize and what remains.
                                // With PartSize taken as 65536 for the example and a Length of
                                // 150000, the requests are 65536, 65536 and 18928. done advances
                                // by the bytes actually returned, so a shorter reply is followed
                                // by a request at the right offset.
                                var part = service.GetPart(info.TransferId, done,
                                    (int)Math.Min(DeviceServiceBinding.PartSize, info.Length - done));
                                // An empty reply would never advance done, so it ends the loop
                                // with an error instead of repeating forever. Exchange lets this
                                // MobileCommException through unchanged.
                                if (part == null || part.Length == 0)
                                    throw new MobileCommException("сервер прервал передачу файла");
                                file.Write(part, 0, part.Length);
                                done += part.Length;
                                OnProgress(info.Length, done);
                                OnMessage(string.Format("Получаю {0}: {1} из {2} КБ.", what, Kb(done), Kb(info.Length)));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The using block has already closed the file when this runs, so our own
                        // handle does not block the delete. This runs for every failure, cancel
                        // included.
                        TryDelete(targetFullFileName);
                        // After a communication failure the channel is not used again. EndTransfer
                        // is tried only for other errors, such as cancel, disk errors or an empty
                        // part.
                        if (!IsCommunicationFailure(ex))
                            TryEndTransfer(service, info.TransferId);
                        throw;
                    }

                    // Outside the try, so a problem while ending a completed transfer never
                    // deletes the fully written file. TryEndTransfer also swallows communication
                    // failures itself.
                    TryEndTransfer(service, info.TransferId);
                    OnMessage(string.Format("Получено: {0}.", what));
                    return true;
                });
        }

        private DocumentSaveResult Upload(DeviceRequest request, DataSerializer data)
        {
            if (data == null) throw new ArgumentNullException("data");
            // The stream is opened before connecting and disposed after Exchange returns or
            // throws, which is after the channel has been closed or aborted.
            using (var stream = data.OpenRead())
            {
                return Exchange(request, service =>
                    {
                        // The stream must support Length. It only feeds Progress and the messages;
                        // the loop itself runs until Read returns 0.
                        var length = stream.Length;
                        var transferId = service.BeginUpload(request);
                        DocumentResultDto result;
                        try
                        {
                            // One buffer is reused for every part.
                            var buffer = new byte[DeviceServiceBinding.PartSize];
                            long done = 0;
                            int read;
                            OnProgress(length, 0);
                            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                ThrowIfCancelled();
                                // A full buffer is sent as it is. A short read is copied into a
                                // right-sized array; for example, 18928 bytes read into a
                                // 65536-byte buffer send 18928 bytes, not the leftover tail of the
                                // previous part.
                                service.PutPart(transferId, read == buffer.Length ? buffer : buffer.Take(read).ToArray());
                                done += read;
                                OnProgress(length, done);
                                OnMessage(string.Format("Передаю документ: {0} из {1} КБ.", Kb(done), Kb(length)));
                            }
                            // Checked again after the last part, so a cancel that came during the
                            // final PutPart stops before EndUpload is called.
                            ThrowIfCancelled();
                            OnMessage("Сервер обрабатывает документ.");
                            result = service.EndUpload(transferId);
                        }
                        catch (Exception ex)
                        {
                            // Same rule as in Download. After a communication failure, EndTransfer
                            // is not tried.
                            if (!IsCommunicationFailure(ex))
                                TryEndTransfer(service, transferId);
                            throw;
                        }
                        OnMessage("Документ принят сервером.");
                        // A null reply from EndUpload still yields a DocumentSaveResult, not null.
                        return ToResult(result);
                    });
            }
        }

        /// <summary>Открывает канал к службе по настройкам, выполняет work и переводит сбои связи в MobileCommException.</summary>
        private T Exchange<T>(DeviceRequest request, Func<IDeviceService, T> work)
        {
            // Checked before settings are read, so a cancelled dialog fails at once without
            // touching the network.
            ThrowIfCancelled();
            var container = Container;
            // Settings come from the factory on every exchange and are never held by this class.
            var settings = container.ResolveSettingsFactory().Create();
            // Thrown outside the try, so this error is never wrapped and never turned into a
            // cancel.
            if (string.IsNullOrEmpty(settings.DeviceServiceIpAddress) || !settings.ControlPort.HasValue)
                throw new MobileCommException("в настройках не задан адрес сервера");

            // With no division in state, the request goes out with a null DivisionCode.
            var division = container.ResolveState().GetOrDefault<Division>(DivisionStateKey);
            // Every request is stamped here; the request builders above never set DeviceId or
            // DivisionCode.
            request.DeviceId = settings.DeviceId;
            request.DivisionCode = division != null ? division.ExtCode : null;

            // Used only in messages; the endpoint itself is built by DeviceServiceBinding.Address.
            var server = string.Format("{0}:{1}", settings.DeviceServiceIpAddress, settings.ControlPort.Value);
            // A missing, zero or negative setting falls back to the default seconds given here: 30
            // to open, 30 to close and 600 to transmit.
            var binding = DeviceServiceBinding.Create(Seconds(settings.ConnectionOpenTimeout, 30),
                Seconds(settings.ConnectionCloseTimeout, 30), Seconds(settings.TransmitTimeout, 600));
            // A new factory and channel for each exchange. Nothing is pooled between calls, and
            // both are aborted in finally before Exchange returns.
            var factory = new ChannelFactory<IDeviceService>(binding,
                new EndpointAddress(DeviceServiceBinding.Address(settings.DeviceServiceIpAddress, settings.ControlPort.Value)));
            // WCF channels implement both the contract and ICommunicationObject; this cast gives
            // access to Close and Abort.
            var channel = (ICommunicationObject)factory.CreateChannel();
            try
            {
                OnMessage(string.Format("Соединяюсь с сервером {0}.", server));
                var result = work((IDeviceService)channel);
                // Close runs only on success and inside the try, so a failure while closing is
                // mapped like any other failure of the exchange.
                channel.Close();
                factory.Close();
                return result;
            }
            catch (FaultException ex)
            {
                // FaultException derives from CommunicationException, so this catch must come
                // before the general one to keep the server's own message. Failure turns the error
                // into a cancel if Cancel was pressed.
                throw Failure(string.Format("сервер не выполнил запрос ({0})", ex.Message), ex);
            }
            catch (TimeoutException ex)
            {
                // TimeoutException also counts as a communication failure; this earlier catch
                // gives it its own wording.
                throw Failure(string.Format("истекло время ожидания ответа сервера {0}", server), ex);
            }
            catch (Exception ex)
            {
                // Other exceptions pass through unchanged, including OperationCanceledException
                // from ThrowIfCancelled and the MobileCommException raised for an empty part.
                if (!IsCommunicationFailure(ex))
                    throw;
                // The message of the innermost exception is shown, which for a chain of wrapped
                // exceptions is the text of the deepest one.
                throw Failure(string.Format("нет связи с сервером {0} ({1})", server, Innermost(ex).Message), ex);
            }
            finally
            {
                // Runs on every path. After a successful Close it has no effect, and after a
                // failure it drops the channel without waiting on the network.
                channel.Abort();
                factory.Abort();
            }
        }

        /// <summary>
        /// A cancel takes precedence: once _cancelled is set, any fault, timeout or communication
        /// failure is reported as OperationCanceledException, and the original exception is not
        /// kept.
        /// </summary>
        private Exception Failure(string message, Exception ex)
        {
            if (_cancelled)
                return new OperationCanceledException();
            return new MobileCommException(message, ex);
        }

        /// <summary>
        /// These are the transport failures after which a channel is not used again. The check
        /// decides both the error mapping in Exchange and whether EndTransfer is tried.
        /// </summary>
        private static bool IsCommunicationFailure(Exception ex)
        {
            return ex is CommunicationException || ex is TimeoutException || ex is WebException || ex is SocketException;
        }

        /// <summary>
        /// Follows InnerException to the end and returns ex itself when it has no inner exception.
        /// </summary>
        private static Exception Innermost(Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            return ex;
        }

        private void ThrowIfCancelled()
        {
            if (_cancelled)
                throw new OperationCanceledException();
        }

        /// <summary>
        /// Swallows communication failures so they do not replace the exception being rethrown. A
        /// FaultException is a CommunicationException and is swallowed too, while any other
        /// exception propagates.
        /// </summary>
        private static void TryEndTransfer(IDeviceService service, string transferId)
        {
            try
            {
                service.EndTransfer(transferId);
            }
            catch (Exception ex)
            {
                if (!IsCommunicationFailure(ex))
                    throw;
            }
        }

        /// <summary>
        /// Only IOException is ignored; an UnauthorizedAccessException, for example, still
        /// propagates.
        /// </summary>
        private static void TryDelete(string fullFileName)
        {
            try
            {
                if (File.Exists(fullFileName))
                    File.Delete(fullFileName);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// A null reply yields an empty DocumentSaveResult. Each validation level is cast to
        /// ValidationLevel without a range check, so the server's numbers are taken as they come.
        /// </summary>
        private static DocumentSaveResult ToResult(DocumentResultDto dto)
        {
            var result = new DocumentSaveResult();
            if (dto == null)
                return result;

            result.ExternalCode = dto.ExternalCode;
            result.Validations = (dto.Validations ?? new List<ValidationDto>())
                .Select(v => new Validation { Text = v.Text, Note = v.Note, Level = (ValidationLevel)v.Level })
                .ToList();
            if (dto.Params != null)
            {
                // Copied with the indexer into the result's existing Params, so a repeated key
                // keeps the last value.
                foreach (var parameter in dto.Params)
                    result.Params[parameter.Key] = parameter.Value;
            }
            return result;
        }

        /// <summary>
        /// Zero or negative counts as unset: Seconds(null, 30) and Seconds(0, 30) give 30 s, while
        /// Seconds(45, 30) gives 45 s.
        /// </summary>
        private static TimeSpan Seconds(int? value, int defaultValue)
        {
            return TimeSpan.FromSeconds(value.HasValue && value.Value > 0 ? value.Value : defaultValue);
        }

        /// <summary>
        /// Rounds up to whole kilobytes: 0 bytes give 0, 1 and 1024 give 1, and 1025 gives 2. The
        /// number is formatted with the invariant culture.
        /// </summary>
        private static string Kb(long bytes)
        {
            return ((bytes + 1023) / 1024).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Silent while _quiet is set on the calling thread. Otherwise handlers run synchronously
        /// on the thread doing the exchange, between the steps of a transfer.
        /// </summary>
        private void OnMessage(string message)
        {
            var handler = _message;
            if (handler != null && !_quiet)
                handler(this, new MessageEventArgs(message));
        }

        private void OnProgress(long max, long value)
        {
            // Progress is a field-like event, so subscribing to it does not clear _cancelled. The
            // first argument is always 0, the second is the byte total and the third is the bytes
            // moved so far.
            var handler = Progress;
            if (handler != null && !_quiet)
                handler(this, new ProgressEventArgs(0, max, value));
        }
    }
}
