/*
 * Runs the WCF client WcfDataSource against a DeviceService host opened in-process on a free
 * loopback port. The host serves CSV tables from a temporary data folder and stores received
 * documents in another folder. Downloaded reference books are read back through the SQLite data
 * sources, so the path runs from the service through the client to the DAL. Each test gets its own
 * directories, host and port, torn down in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Service;
using ObmeMex.Tests.Dal;
using ObmeMex.WcfClient;
using Xunit;
using OperationCanceledException = ObmeMex.Domain.Helpers.OperationCanceledException;

namespace ObmeMex.Tests.Exchange
{
    /// <summary>The WCF client against the device service stand-in, hosted in-process on a free 127.0.0.1 port.
    /// In the program tests' collection: Mono's HTTP listener table is not safe for hosts opened at once.</summary>
    [Collection("ContainerKernel")]
    public class ExchangeTests : IDisposable
    {
        /// <summary>
        /// Supplies the temporary directory and the IDbCreator used to open downloaded files.
        /// </summary>
        private readonly TestDal _dal = new TestDal();
        private readonly string _data;
        private readonly string _received;
        private readonly ServiceHost _host;
        private readonly Container _container;
        private readonly WcfDataSource _client;

        public ExchangeTests()
        {
            // TestDal only names the directory. It must exist before the data and received folders
            // can be created inside it.
            Directory.CreateDirectory(_dal.Directory);
            _data = Path.Combine(_dal.Directory, "data");
            _received = Path.Combine(_dal.Directory, "received");
            Directory.CreateDirectory(_data);
            // Each CSV file is named after its table. Its first line lists the columns separated
            // by ";", followed by one line per row.
            Data("division", "id;name;extCode", "1;Магазин №1;001", "2;Склад;003");
            Data("assortment", "id;code;extCode;name;price", "1;1001;A-0001;Молоко 3,2% 1 л;89.90");
            // The second barcode has multiplier 12, which the first test reads back as a box of
            // twelve.
            Data("assortmentBarcode", "id;barcode;assortmentId;multiplier", "1;4601234000017;1;1", "2;1460123400009;1;12");

            var port = FreePort();
            // The port is chosen before the host opens, and the same number reaches the client's
            // settings through Container.
            _host = DeviceService.DeviceService.Open(_data, _received, port);
            _container = new Container(port);
            _client = new WcfDataSource(_container);
        }

        public void Dispose()
        {
            _host.Close();
            _dal.Dispose();
        }

        [Fact]
        public void DivisionListAndReferenceBooksAreReceivedAndReadBack()
        {
            var divisionsFile = _dal.File("divisions.sqlite");
            var spravFile = _dal.File("sprav.sqlite");

            // Each call writes a SQLite file at the given path and returns true when data was
            // received.
            Assert.True(_client.GetDivisionsDb(divisionsFile));
            Assert.True(_client.GetSpravDb(spravFile, null));

            var divisions = new DivisionDataSourceSqlite(_dal.DbCreator, divisionsFile).GetDivisions();
            Assert.Equal(new[] { "Магазин №1", "Склад" }, divisions.Select(d => d.Name));
            Assert.Equal("003", divisions[1].ExtCode);

            var sprav = new SpravDataSourceSqlite(_dal.DbCreator, spravFile);
            // A lookup by the box barcode yields the multiplier and, through AssortmentId, the
            // item name. The price keeps its two decimals.
            var box = sprav.GetAssortmentBarcode("1460123400009");
            Assert.Equal(12m, box.Multiplier);
            Assert.Equal("Молоко 3,2% 1 л", sprav.GetAssortmentById(box.AssortmentId).Name);
            Assert.Equal(89.90m, sprav.GetAssortmentById(1).Price);

            // Books of that date are not handed out again.
            var spravDate = sprav.GetSpravDateTime();
            Assert.NotNull(spravDate);
            Assert.False(_client.GetSpravDb(_dal.File("again.sqlite"), spravDate));
            Assert.False(File.Exists(_dal.File("again.sqlite")));
        }

        [Fact]
        public void SentDocumentIsStoredAndAnsweredFromTheData()
        {
            var income = new Income { Key = new Key(7), Number = "15", Date = new DateTime(2025, 6, 2) };
            income.IncomeItems.Add(new IncomeItem { Key = new Key(11), IncomeId = 7, AssortmentId = 1, AssortmentExtCode = "A-0001", QtyFact = 24 });
            income.IncomeItems.Add(new IncomeItem { Key = new Key(12), IncomeId = 7, AssortmentId = 99, AssortmentExtCode = "X-999", AssortmentName = "Неизвестный", QtyFact = 1 });
            // The division in state supplies the ExtCode "001" that appears in the journal line
            // checked below.
            _container.State.AddOrReplaceState("Division", new Division { Id = 1, Name = "Магазин №1", ExtCode = "001" });

            DocumentSaveResult result;
            // DataSerializer writes the income into a temporary file only when it is opened for
            // sending, and the using block removes that file afterwards.
            using (var data = new DataSerializer(stream => Serializer.SerializeIncome(income, null, stream)))
                result = _client.SendIncome(data, "SaveAccept");

            // The service answers with an external number and one parameter per item, keyed by
            // "row_id:" plus the item Key. Item 99 has no assortment in the data, so it also gets
            // a warning with its name as the note.
            Assert.Equal("ПР-0001", result.ExternalCode);
            Assert.Equal("ПР-0001/1", result.Params["row_id:11"]);
            var warning = Assert.Single(result.Validations);
            Assert.Equal(ValidationLevel.Warning, warning.Level);
            Assert.Equal("Неизвестный", warning.Note);

            DataDocument stored;
            using (var stream = File.OpenRead(Path.Combine(_received, "income-0001.xml")))
                stored = DataDocument.Load(stream);
            Assert.Equal("15", stored.GetRows("income").Single()["number"]);
            Assert.Equal(2, stored.GetRows("incomeItem").Count);
            Assert.Contains(";001;income;SaveAccept;", File.ReadAllText(Path.Combine(_received, "journal.txt")));
        }

        [Fact]
        public void RefusedConnectionRaisesMobileCommException()
        {
            // A fresh free port has no listener, so the connection is refused.
            var client = new WcfDataSource(new Container(FreePort()));

            var ex = Assert.Throws<MobileCommException>(() => client.GetDivisionsDb(_dal.File("divisions.sqlite")));

            Assert.Contains("127.0.0.1", ex.Message);
            Assert.False(File.Exists(_dal.File("divisions.sqlite")));
        }

        [Fact]
        public void CancelStopsTheTransferUntilTheNextDialog()
        {
            var file = _dal.File("sprav.sqlite");
            var progress = new List<ProgressEventArgs>();
            EventHandler<MessageEventArgs> dialog = (s, e) => { };
            _client.Message += dialog;
            // Cancel is called from the first progress report with a Value above zero, that is,
            // after the first part arrived.
            _client.Progress += (s, e) =>
                {
                    progress.Add(e);
                    if (e.Value > 0)
                        _client.Cancel();
                };

            Assert.Throws<OperationCanceledException>(() => _client.GetSpravDb(file, null));
            // The cancel also stops the next call while the same Message handler stays attached.
            Assert.Throws<OperationCanceledException>(() => _client.GetDivisionsDb(_dal.File("divisions.sqlite")));

            // Max above PartSize shows that the file was split into parts. A last Value equal to
            // PartSize shows that nothing was reported after the first part.
            Assert.True(progress.Last().Max > DeviceServiceBinding.PartSize, "the file should travel in several parts");
            Assert.Equal(DeviceServiceBinding.PartSize, progress.Last().Value);
            Assert.False(File.Exists(file));
            Assert.False(File.Exists(_dal.File("divisions.sqlite")));

            _client.Message -= dialog;
            Assert.True(_client.GetDivisionsDb(_dal.File("divisions.sqlite")));
        }

        [Fact]
        public void ANewerUpdateIsDownloadedWithoutReportingToTheOpenDialog()
        {
            // PartSize plus 10 bytes forces a second part, so the final file length proves the
            // whole download arrived.
            File.WriteAllBytes(Path.Combine(_data, "update.zip"), new byte[DeviceServiceBinding.PartSize + 10]);
            File.WriteAllText(Path.Combine(_data, "update.version"), "2.1");
            var reported = new List<object>();
            _client.Message += (s, e) => reported.Add(e.Message); // the dialog of another exchange
            _client.Progress += (s, e) => reported.Add(e.Value);

            // The offered version 2.1 equals the device's version, so nothing is downloaded; 2.0.5
            // is older, so the update is fetched.
            Assert.False(_client.GetUpdate(_dal.File("same.zip"), new Version(2, 1)));
            Assert.True(_client.GetUpdate(_dal.File("update.zip"), new Version(2, 0, 5)));

            Assert.Equal(DeviceServiceBinding.PartSize + 10, new FileInfo(_dal.File("update.zip")).Length);
            // Neither handler fired during GetUpdate, yet the next ordinary download does raise
            // events.
            Assert.Empty(reported);
            Assert.True(_client.GetDivisionsDb(_dal.File("divisions.sqlite")));
            Assert.NotEmpty(reported);
        }

        private void Data(string table, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(_data, table + ".csv"), lines, Encoding.UTF8);
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port. The listener is stopped so that
            // the host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The program's settings pointed at 127.0.0.1 and the port; the state holds the chosen division.</summary>
        private class Container : IDomainContainer
        {
            private readonly SettingsXmlRepository _repository = new SettingsXmlRepository();

            public Container(int port)
            {
                _repository.SetSetting(SettingName.DeviceServiceIpAddress, "127.0.0.1");
                _repository.SetSetting(SettingName.ControlPort, port.ToString());
                _repository.SetSetting(SettingName.ConnectionOpenTimeout, "5");
                _repository.SetSetting(SettingName.TransmitTimeout, "30");
                State = new DefaultState();
            }

            public IState State { get; private set; }

            public string CurrentDir
            {
                get { return Path.GetTempPath(); }
            }

            public ISettingsRepository ResolveSettingsRepository()
            {
                return _repository;
            }

            public ISettingsFactory ResolveSettingsFactory()
            {
                // A new factory is built on each call over the same repository, so the client sees
                // the settings set in the constructor.
                return new SettingsFactory(_repository, new Version(1, 0), CurrentDir, ScreenResolution.Resolution240);
            }

            public IState ResolveState()
            {
                return State;
            }

            public ILicenseManager ResolveLicenseManager()
            {
                // Services these tests do not use throw NotSupportedException, so any call to them
                // fails the test.
                throw new NotSupportedException();
            }

            public IBeeper ResolveBeeper()
            {
                throw new NotSupportedException();
            }

            public IExternalDataSource ResolveExternalDataSource()
            {
                throw new NotSupportedException();
            }

            public IServerDateChecker ResolveServerDateChecker()
            {
                throw new NotSupportedException();
            }

            public IOutgoHeaderService ResolveOutgoHeaderFactory()
            {
                throw new NotSupportedException();
            }
        }
    }
}
