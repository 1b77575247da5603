// Part of the device service stand-in (see Program.cs): the service and its host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using ObmeMex.Dtos.Incomes;
using ObmeMex.Dtos.Orders;
using ObmeMex.Dtos.Outgoes;
using ObmeMex.Dtos.Service;

namespace ObmeMex.DeviceService
{
    /// <summary>IDeviceService over a data folder (what it hands out) and a received folder (what it is sent).</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple,
        IncludeExceptionDetailInFaults = true)]
    public class DeviceService : IDeviceService
    {
        private readonly DataFolder _data;
        private readonly FileBuilder _files;
        private readonly DocumentStore _store;
        private readonly string _workDirectory = Path.Combine(Path.GetTempPath(), "obmemex-device-service");
        private readonly Dictionary<string, Transfer> _transfers = new Dictionary<string, Transfer>();
        private readonly object _sync = new object();

        public DeviceService(string dataDirectory, string receivedDirectory)
        {
            _data = new DataFolder(dataDirectory);
            _files = new FileBuilder(_data);
            _store = new DocumentStore(receivedDirectory, _data, _files);
        }

        /// <summary>Hosts the service on http://127.0.0.1:port/DeviceService (opened).</summary>
        public static ServiceHost Open(string dataDirectory, string receivedDirectory, int port)
        {
            var host = new ServiceHost(new DeviceService(dataDirectory, receivedDirectory), DeviceServiceBinding.Address("127.0.0.1", port));
            host.AddServiceEndpoint(typeof(IDeviceService),
                DeviceServiceBinding.Create(TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30), TimeSpan.FromMinutes(10)), string.Empty);
            // No help page: Mono serves it over a binding with transaction flow, whose listener leaves its
            // TransactionScope on the opening thread (completed at Close, never disposed): SQLite there then fails.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = false;
            host.Open();
            return host;
        }

        public DownloadInfo BeginDownload(DeviceRequest request)
        {
            Log(request);
            string file;
            var temporary = request.Kind != DeviceRequest.Update;
            if (temporary)
            {
                Directory.CreateDirectory(_workDirectory);
                file = Path.Combine(_workDirectory, Guid.NewGuid().ToString("N") + ".sqlite");
                bool built = false;
                try
                {
                    built = _files.Build(request, file);
                }
                finally
                {
                    if (!built)
                        Delete(file);
                }
                if (!built)
                    return new DownloadInfo();
            }
            else
            {
                file = _data.GetUpdate(request.Version);
                if (file == null)
                    return new DownloadInfo();
            }
            return new DownloadInfo { TransferId = Add(new Transfer(file, temporary, request)), Length = new FileInfo(file).Length };
        }

        public byte[] GetPart(string transferId, long offset, int count)
        {
            var transfer = Get(transferId);
            using (var stream = new FileStream(transfer.File, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                stream.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[Math.Max(0, Math.Min(count, DeviceServiceBinding.PartSize))];
                var read = stream.Read(buffer, 0, buffer.Length);
                return read == buffer.Length ? buffer : buffer.Take(read).ToArray();
            }
        }

        public string BeginUpload(DeviceRequest request)
        {
            Log(request);
            Directory.CreateDirectory(_workDirectory);
            var file = Path.Combine(_workDirectory, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllBytes(file, new byte[0]);
            return Add(new Transfer(file, true, request));
        }

        public void PutPart(string transferId, byte[] data)
        {
            var transfer = Get(transferId);
            using (var stream = new FileStream(transfer.File, FileMode.Append, FileAccess.Write))
                stream.Write(data, 0, data.Length);
        }

        public DocumentResultDto EndUpload(string transferId)
        {
            var transfer = Get(transferId);
            try
            {
                return _store.Save(transfer.Request, transfer.File);
            }
            finally
            {
                EndTransfer(transferId);
            }
        }

        public void EndTransfer(string transferId)
        {
            Transfer transfer;
            lock (_sync)
            {
                if (transferId == null || !_transfers.TryGetValue(transferId, out transfer))
                    return;
                _transfers.Remove(transferId);
            }
            if (transfer.Temporary)
                Delete(transfer.File);
        }

        public List<IncomeDto> GetIncomeHeaders(DeviceRequest request)
        {
            Log(request);
            return _files.Headers(request).Select(h => new IncomeDto
                {
                    Id = DataFolder.Long(h, "id"),
                    Number = DataFolder.Text(h, "number"),
                    Date = DataFolder.Date(h, "date"),
                    ContractorId = DataFolder.Long(h, "contractorId"),
                    ContractorName = DataFolder.Text(h, "contractorName"),
                    ContractorExtCode = DataFolder.Text(h, "contractorExtCode"),
                    ExtCode = DataFolder.Text(h, "extCode"),
                    Comment = DataFolder.Text(h, "comment"),
                    Barcode = DataFolder.Text(h, "barcode")
                }).ToList();
        }

        public List<OutgoDto> GetOutgoHeaders(DeviceRequest request)
        {
            Log(request);
            return _files.Headers(request).Select(h => new OutgoDto
                {
                    Id = DataFolder.Long(h, "id"),
                    Number = DataFolder.Text(h, "number"),
                    Date = DataFolder.Date(h, "date"),
                    ContractorId = DataFolder.Long(h, "contractorId"),
                    ContractorName = DataFolder.Text(h, "contractorName"),
                    ContractorExtCode = DataFolder.Text(h, "contractorExtCode"),
                    DivisionInName = DataFolder.Text(h, "divisionInName"),
                    ContractorBuyerName = DataFolder.Text(h, "contractorBuyerName"),
                    ExtCode = DataFolder.Text(h, "extCode"),
                    Comment = DataFolder.Text(h, "comment")
                }).ToList();
        }

        public List<OrderDto> GetOrderHeaders(DeviceRequest request)
        {
            Log(request);
            return _files.Headers(request).Select(h => new OrderDto
                {
                    Id = DataFolder.Long(h, "id"),
                    Number = DataFolder.Text(h, "number"),
                    DateOrder = DataFolder.Date(h, "dateOrder"),
                    DateDelivery = DataFolder.DateOrNull(h, "dateDelivery"),
                    HourDelivery = DataFolder.IntOrNull(h, "hourDelivery"),
                    ContractorName = DataFolder.Text(h, "contractorName"),
                    DivisionName = DataFolder.Text(h, "divisionName"),
                    AgreementName = DataFolder.Text(h, "agreementName")
                }).ToList();
        }

        public DocumentResultDto AcceptDocumentByBarcode(DeviceRequest request)
        {
            Log(request);
            return _store.AcceptByBarcode(request);
        }

        private string Add(Transfer transfer)
        {
            var id = Guid.NewGuid().ToString("N");
            lock (_sync)
                _transfers[id] = transfer;
            return id;
        }

        private Transfer Get(string transferId)
        {
            Transfer transfer;
            lock (_sync)
            {
                if (transferId == null || !_transfers.TryGetValue(transferId, out transfer))
                    throw new FaultException(string.Format("Передача {0} не найдена.", transferId));
            }
            return transfer;
        }

        private static void Delete(string file)
        {
            if (File.Exists(file))
                File.Delete(file);
        }

        private static void Log(DeviceRequest request)
        {
            Console.WriteLine("{0:HH:mm:ss} {1} division={2} kind={3} date={4:yyyy-MM-dd} since={5} ids={6} action={7}",
                DateTime.Now, request.DeviceId, request.DivisionCode, request.Kind, request.Date, request.Since,
                request.Ids == null ? null : string.Join(",", request.Ids.Select(i => i.ToString()).ToArray()), request.Action);
        }

        private class Transfer
        {
            public Transfer(string file, bool temporary, DeviceRequest request)
            {
                File = file;
                Temporary = temporary;
                Request = request;
            }

            public string File { get; private set; }

            /// <summary>Built for this transfer: deleted when it ends.</summary>
            public bool Temporary { get; private set; }

            public DeviceRequest Request { get; private set; }
        }
    }
}
