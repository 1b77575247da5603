#if PROGRAM_TESTS
// Needs the program (src/ObmeMex.csproj) referenced and a display (xvfb-run: WaitCursor uses Cursors).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Initialization;
using ObmeMex.Presenters.Incomes;
using ObmeMex.Presenters.TrustedAcceptance;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.Views.TrustedAcceptance;
using Xunit;

namespace ObmeMex.Tests.Incomes
{
    /// <summary>
    /// The incomes presenters over the real data source on temporary files; the container, views, dialogs, the
    /// view-state machine and the exchange are stand-ins.
    /// </summary>
    [Collection("ContainerKernel")]
    public class IncomePresenterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "obmemex-incomes-" + Guid.NewGuid().ToString("N"));
        private readonly IDbCreator _dbCreator = new SqLiteDbCreator(new SqLiteDbCommands(new DefaultCrud()), new KeyProvider(), new SqLiteExecutionContextFactory());
        private readonly Division _division = new Division { Id = 1, Name = "Магазин", ExtCode = "1" };
        private readonly IncomeDataSourceSqlite _incomes;
        private readonly SettingsXmlRepository _settings = new SettingsXmlRepository();
        private readonly DefaultState _state = new DefaultState();
        private readonly Fake<IRunMobileContainer> _container = new Fake<IRunMobileContainer>();
        private readonly Fake<IDialogPresenter> _dialogs = new Fake<IDialogPresenter>();
        private readonly Fake<IExternalDataSource> _external = new Fake<IExternalDataSource>();
        private readonly List<Command> _moves = new List<Command>();
        private bool _licensed = true;

        public IncomePresenterTests()
        {
            Directory.CreateDirectory(_dir);
            WriteReceivedFile(Path.Combine(_dir, "income.sqlite"), "101");
            _incomes = new IncomeDataSourceSqlite(_dbCreator, Path.Combine(_dir, "income.sqlite"), Path.Combine(_dir, "income.local.sqlite"));
            var sprav = new SpravDataSourceSqlite(_dbCreator, Path.Combine(_dir, "sprav.sqlite"));
            var machine = new Fake<IViewStateMachine>().On("MoveNext", a => { _moves.Add((Command)a[0]); return ViewState.PageStart; });
            var licence = new Fake<ILicenseManager>().On("HasLicense", a => _licensed);
            var settingsFactory = new SettingsFactory(_settings, new Version(1, 0), _dir, ScreenResolution.Resolution240);
            _dialogs.On("ShowQuestion", a => true).On("ShowTransmit", a => { ((Action)a[2])(); return null; });
            _container.On("ResolveIncomeDataSource", a => _incomes).On("ResolveSpravDataSource", a => sprav)
                      .On("ResolveState", a => _state).On("ResolveSettingsRepository", a => _settings)
                      .On("ResolveSettingsFactory", a => settingsFactory).On("ResolveDialogPresenter", a => _dialogs.Object)
                      .On("ResolveViewStateMachine", a => machine.Object).On("ResolveLicenseManager", a => licence.Object)
                      .On("ResolveExternalDataSource", a => _external.Object).On("ResolveDbCommands", a => _dbCreator.DbCommands);
            ContainerKernel.SetContainer<IRunMobileContainer, IRunMobileContainer>(_container.Object);
            ContainerKernel.SetContainer<IDomainContainer, IRunMobileContainer>(_container.Object);
            ContainerKernel.SetContainer<IDalContainer, IRunMobileContainer>(_container.Object);
            ContainerKernel.SetContainer<IUiLogicContainer, IRunMobileContainer>(_container.Object);
            _state.AddOrReplaceState("Division", _division);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // As the back office writes the file the terminal downloads.
        private void WriteReceivedFile(string file, string number)
        {
            _dbCreator.CreateIfNotExists(file, IncomeDataSourceSqlite.Schema);
            using (var context = _dbCreator.Open(file))
            {
                context.Execute("INSERT INTO income (id, number, date, contractorId, contractorName, barcode, expectedRowCount) " +
                                "VALUES (7, @p0, '2024-03-01 00:00:00.000', 3, 'Молокозавод', '4600007', 2), (8, '102', '2024-03-02 00:00:00.000', 4, 'Хлебозавод', NULL, 1)", number);
                context.Execute("INSERT INTO incomeItem (id, incomeId, assortmentId, assortmentExtCode, assortmentName, qtyNeed, priceNeed, vatNeed) " +
                                "VALUES (70, 7, 10, '10', 'Молоко', 12, 50, 10), (71, 7, 11, '11', 'Сыр', 1, 400, 10), (80, 8, 20, '20', 'Хлеб', 5, 30, 10)");
                context.Execute("INSERT INTO incomeBarcode (id, incomeId, barcode, assortmentId, multiplier) VALUES (1, 7, '2900001', 10, 6)");
            }
        }

        private Income Loaded(long id)
        {
            var income = _incomes.GetIncomes().Single(i => i.Key.GetLongValue() == id);
            _incomes.LoadIncome(income);
            return income;
        }

        private static Fake<T> View<T>() where T : class
        {
            var values = new Dictionary<string, object>();
            var view = new Fake<T>();
            foreach (var property in new[] { "SelectedIncome", "Barcode", "Qty", "Multiplier", "Date" })
            {
                var name = property;
                view.On("set_" + name, a => { values[name] = a[0]; return null; }).On("get_" + name, a => values.ContainsKey(name) ? values[name] : null);
            }
            view.On("SetQty", a => { values["Qty"] = a[0]; return null; }).On("SetMultiplier", a => { values["Multiplier"] = a[0]; return null; });
            return view;
        }

        private static TArg Last<T, TArg>(Fake<T> fake, string method) where T : class
        {
            return (TArg)fake.Calls.Last(c => c.Key == method).Value[0];
        }

        [Fact]
        public void IncomeListOpensTheIncomeOfAScannedDocumentBarcode()
        {
            var view = View<IPageIncomeListView>();
            var presenter = new PageIncomeListPresenter(view.Object);

            presenter.Activate(ViewState.PageChooseMode);
            view.Raise("BarcodeEntered", new BarcodeEnteredEventArgs(TimeSpan.Zero, "4600007"));

            Assert.Equal(new[] { "101", "102" }, Last<IPageIncomeListView, IList<Income>>(view, "SetIncomes").Select(i => i.Number));
            var opened = _state.Get<Income>("Income");
            Assert.Equal(7, opened.Key.GetLongValue());
            Assert.Equal(2, opened.IncomeItems.Count);
            Assert.Equal(new List<Command> { Command.OpenSelectIncomeItem }, _moves);
        }

        [Fact]
        public void ScanningAnIncomeBarcodeAddsItsMultiplierToTheLineAndStoresIt()
        {
            _state.AddOrReplaceState("Income", Loaded(7));
            var view = View<IPagePersistentIncomeItemView>();
            var presenter = new PagePersistentIncomeItemPresenter(view.Object);

            presenter.Activate(ViewState.PageIncomeInfo);
            view.Raise("BarcodeEntered", new BarcodeEnteredEventArgs(TimeSpan.Zero, "2900001"));
            view.Raise("BarcodeEntered", new BarcodeEnteredEventArgs(TimeSpan.Zero, "2900001"));

            var line = Loaded(7).IncomeItems.Single(i => i.Key.GetLongValue() == 70);
            Assert.Equal(12m, line.QtyFact);
            Assert.NotNull(Loaded(7).Lds);
            view.Raise("BackEvent", EventArgs.Empty);
            Assert.Equal(new List<Command> { Command.None }, _moves);
        }

        [Fact]
        public void TransmitWithoutLicenceIsLimitedAndWithLicenceStoresTheServerCodes()
        {
            var income = Loaded(7);
            income.IncomeItems[0].QtyFact = 12m;
            income.IncomeItems[0].PriceFact = 50m;
            _incomes.UpdateIncomeItem(income.IncomeItems[0]);
            income.IsApproved = true;
            _incomes.UpdateIncome(income);
            var sent = new List<string>();
            _external.On("SendIncome", a =>
            {
                using (var reader = new StreamReader(((DataSerializer)a[0]).OpenRead()))
                    sent.Add(reader.ReadToEnd());
                var result = new DocumentSaveResult { ExternalCode = "EXT-7" };
                result.Params["row_id:70"] = "R70";
                return result;
            });
            var view = View<IPageIncomeTransmitView>();
            view.On("GetSelectedHeaders", a => Last<IPageIncomeTransmitView, IEnumerable<Income>>(view, "SetHeaders"));
            var presenter = new PageIncomeTransmitPresenter(view.Object);
            presenter.Activate(ViewState.PageIncomeList);

            _licensed = false;
            view.Raise("NextEvent", EventArgs.Empty);
            Assert.Empty(sent);
            Assert.Contains(_dialogs.Calls, c => c.Key == "ShowErrorMessage" && ((string)c.Value[0]).Contains("не лицензирована"));

            _licensed = true;
            view.Raise("SendAndAcceptEvent", EventArgs.Empty);
            Assert.Single(sent);
            Assert.Contains("qtyFact=\"12\"", sent[0]);
            Assert.DoesNotContain("assortmentName", sent[0]);
            var read = Loaded(7);
            Assert.Equal("EXT-7", read.ExtCode);
            Assert.Equal("R70", read.IncomeItems[0].ExtCode);
            Assert.Equal(new List<Command> { Command.TransmittedIncomesSuccessfull }, _moves);
        }

        [Fact]
        public void ReplaceAllPutsTheReceivedIncomesInPlaceOfEverythingOnTheTerminal()
        {
            var income = Loaded(8);
            income.IsApproved = true;
            _incomes.UpdateIncome(income);
            _incomes.CreateIncome(new Income { Number = "Т-1", Date = DateTime.Today });
            _external.On("GetIncomeDbAll", a =>
            {
                WriteReceivedFile((string)a[0], "201");
                return true;
            });
            var view = View<IPageIncomeReceiveDateView>();
            var presenter = new PageIncomeReceiveDatePresenter(view.Object);
            presenter.Activate(ViewState.PageIncomeList);

            view.Raise("GetAllEvent", EventArgs.Empty);

            var incomes = _incomes.GetIncomes().OrderBy(i => i.Key.GetLongValue()).ToList();
            Assert.Equal(new[] { "201", "102" }, incomes.Select(i => i.Number));
            Assert.False(incomes[1].IsApproved);
            Assert.Equal(new List<Command> { Command.IncomesReceiveIncomes }, _moves);
        }

        [Fact]
        public void SummaryMarksTheRowsWhereFactDiffersFromTheDocument()
        {
            var income = Loaded(7);
            income.IncomeItems[0].QtyFact = 12m;
            income.IncomeItems[0].PriceFact = 50m;
            _state.AddOrReplaceState("Income", income);
            var view = View<IPageIncomeSummaryView>();

            new PageIncomeSummaryPresenter(view.Object).Activate(ViewState.PageIncomeInfo);

            var rows = Last<IPageIncomeSummaryView, IEnumerable<InfoRow>>(view, "SetInformation").ToList();
            Assert.Equal(7, rows.Count);
            Assert.Equal(new[] { true, false, true, true, true, true, false }, rows.Select(r => r.InError));
            Assert.Equal("Сумма", rows[3].Items[0].Text);
        }

        [Fact]
        public void TrustedAcceptanceSendsTheDocumentBarcodeAndReportsTheServersVerdict()
        {
            _external.On("SendAndAcceptDocumentByBarcode", a => new DocumentSaveResult
            {
                Validations = (string)a[0] == "ok" ? new Validation[0] : new[] { Validation.CreateError("ШК", "Документ не найден") }
            });
            var view = View<ITrustedAcceptanceView>();
            new PageTrustedAcceptancePresenter(view.Object);

            view.Object.Barcode = "ok";
            view.Raise("TransmitEvent", EventArgs.Empty);
            view.Object.Barcode = "bad";
            view.Raise("TransmitEvent", EventArgs.Empty);

            Assert.Contains(_dialogs.Calls, c => c.Key == "ShowInfoMessage" && (string)c.Value[0] == "Документ по ШК проведён успешно.");
            Assert.Contains(_dialogs.Calls, c => c.Key == "ShowErrorMessage" && ((string)c.Value[0]).StartsWith("Документ по ШК не проведён"));
        }
    }
}
#endif
