using System;
using System.Linq;
using ObmeMex.DAL.DataSource.SQLite;
using Xunit;

namespace ObmeMex.Tests.Dal
{
    public class SpravDataSourceTests : IDisposable
    {
        private readonly TestDal _dal = new TestDal();
        private readonly SpravDataSourceSqlite _sprav;

        public SpravDataSourceTests()
        {
            var file = _dal.File("sprav.sqlite");
            // Built as the back office builds it: the schema of the DAL, then rows.
            _dal.DbCreator.CreateIfNotExists(file, SpravDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
            {
                _dal.DbCreator.SetInfo(context, SpravDataSourceSqlite.SpravDateTimeInfo, "2024-03-01 08:30:00.000");
                context.Execute("INSERT INTO assortmentGroup (id, name, parentId) VALUES (1, 'Напитки', NULL), (2, 'Соки', 1), (3, 'Вода', 1)");
                context.Execute("INSERT INTO assortment (id, code, extCode, name, measureName, isCountable, price, reportId, assortmentGroupId) " +
                                "VALUES (10, 110, 'A-10', 'Сок яблочный', 'шт', 1, 89.9, 4, 2), (11, 111, 'A-11', 'Вода', 'шт', 1, 30, NULL, 3)");
                context.Execute("INSERT INTO assortmentBarcode (id, barcode, assortmentId, multiplier) VALUES (1, '4600000000010', 10, 1), (2, '4600000000027', 10, 6)");
                context.Execute("INSERT INTO contractor (id, name, inn, extCode, denyManualCreate) VALUES (1, 'Садовод', '7700000001', 'C1', 0), (2, 'Родник', '7700000002', 'C2', 1)");
                context.Execute("INSERT INTO contractorAssortment (id, contractorId, assortmentId, price) VALUES (1, 1, 10, 70.5), (2, 2, 11, NULL)");
                context.Execute("INSERT INTO vat (id, vatRate) VALUES (1, 20), (2, 10)");
                context.Execute("INSERT INTO assortmentBarcodeTemplate (id, assortmentId, template) VALUES (1, 10, '22CCCCCWWWWWK')");
                context.Execute("INSERT INTO badPricesReport (id, nameLong) VALUES (4, 'Ценник малый'), (5, 'Ценник большой')");
                context.Execute("INSERT INTO badPricesReportAssortment (id, reportId, assortmentId) VALUES (1, 5, 10)");
                context.Execute("INSERT INTO badMobilePricesReport (id, nameLong) VALUES (7, 'Пополнение')");
            }
            _sprav = new SpravDataSourceSqlite(_dal.DbCreator, file);
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        [Fact]
        public void ReadsTheReferenceBooksDateAndSchemaVersion()
        {
            Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), _sprav.GetSpravDateTime());
            Assert.Equal(_dal.DbCreator.DbCommands.Version, _sprav.GetSchemaVersion());
        }

        [Fact]
        public void FindsGoodsByIdExtCodeAndBarcode()
        {
            var byId = _sprav.GetAssortmentById(10);
            var byExtCode = _sprav.GetAssortmentByExtCode("A-11");
            var barcode = _sprav.GetAssortmentBarcode("4600000000027");

            Assert.Equal("Сок яблочный", byId.Name);
            Assert.Equal(89.9m, byId.Price);
            Assert.Equal(4, byId.ReportId);
            Assert.Equal(2L, byId.AssortmentGroupId);
            Assert.Equal(11L, byExtCode.Key.GetLongValue());
            Assert.Null(byExtCode.ReportId);
            Assert.Equal(10L, barcode.AssortmentId);
            Assert.Equal(6m, barcode.Multiplier);
            Assert.Null(_sprav.GetAssortmentById(99));
            Assert.Null(_sprav.GetAssortmentBarcode("0000"));
        }

        [Fact]
        public void WalksTheGroupTree()
        {
            Assert.Equal(new[] { "Напитки" }, _sprav.GetAssortmentGroupsOf(null).Select(g => g.Name));
            Assert.Equal(new[] { "Вода", "Соки" }, _sprav.GetAssortmentGroupsOf(1).Select(g => g.Name));
            Assert.Equal(1L, _sprav.GetAssortmentGroup(2).ParentId.GetLongValue());
            Assert.Null(_sprav.GetAssortmentGroup(1).ParentId);
            Assert.Equal(2L, _sprav.GetAssortmentGroup(1).ChildCount);
        }

        [Fact]
        public void FiltersContractorsByNameOrInnAndByGoods()
        {
            Assert.Equal(new[] { "Родник", "Садовод" }, _sprav.GetContractors("", "").Select(c => c.Name));
            Assert.Equal(new[] { "Родник" }, _sprav.GetContractors("0002", "").Select(c => c.Name));
            Assert.Equal(new[] { "Садовод" }, _sprav.GetContractors(null, 10L).Select(c => c.Name));
            Assert.Equal(new[] { "Садовод" }, _sprav.GetContractors("", "4600000000010").Select(c => c.Name));
            Assert.Equal(new[] { "Родник" }, _sprav.GetContractors("", "A-11").Select(c => c.Name));
            Assert.True(_sprav.GetContractors("Родник", "").Single().DenyManualCreate_Type_1);
            Assert.Equal(70.5m, _sprav.GetContractorPrice(10, 1).Price);
            Assert.Null(_sprav.GetContractorPrice(10, 2));
        }

        [Fact]
        public void ReadsVatsTemplatesAndReports()
        {
            Assert.Equal(new[] { 10m, 20m }, _sprav.GetVats().Select(v => v.VatRate));
            Assert.Equal(new[] { "22CCCCCWWWWWK" }, _sprav.GetAssortmentBarcodeTemplates().Select(t => t.Template));
            Assert.Equal(new[] { 5 }, _sprav.GetBadPricesReportsByAssortmentId(10).Select(r => r.Id));
            Assert.Equal(2, _sprav.GetBadPricesReports().Count());
            Assert.Equal("Ценник малый", _sprav.GetBadPricesReport(4).NameLong);
            Assert.Equal("Пополнение", _sprav.GetBadMobilePricesReport(7).NameLong);
            Assert.Null(_sprav.GetBadMobilePricesReport(8));
        }

        [Fact]
        public void ReplacingWithAReceivedFileShowsItsData()
        {
            var received = _dal.File("received.sqlite");
            _dal.DbCreator.CreateIfNotExists(received, SpravDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(received))
                context.Execute("INSERT INTO assortment (id, extCode, name) VALUES (20, 'B-20', 'Хлеб')");

            _sprav.Replace(received);

            Assert.Null(_sprav.GetAssortmentById(10));
            Assert.Equal("Хлеб", _sprav.GetAssortmentByExtCode("B-20").Name);
            Assert.Null(_sprav.GetSpravDateTime());
        }
    }
}
