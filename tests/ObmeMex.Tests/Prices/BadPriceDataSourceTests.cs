/*
 * Tests the SQLite store that holds price labels to reprint and replenishment goods, using a file
 * that does not exist when each test begins. A label row is keyed by goods and report format,
 * while a replenishment row is keyed by goods alone, and two counters live in the same file. Each
 * test builds rows with Label or inline objects and writes them through BadPriceDataSourceSqlite.
 * It then reads them back through the same source, through a second source opened on the file, or
 * by serializing both lists and parsing the output again with Send.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Dtos;
using ObmeMex.Tests.Dal;
using Xunit;

namespace ObmeMex.Tests.Prices
{
    public class BadPriceDataSourceTests : IDisposable
    {
        /// <summary>
        /// Supplies the database creator and the file path for the source. xUnit builds a new
        /// instance for each test and calls Dispose after it, which releases _dal.
        /// </summary>
        private readonly TestDal _dal = new TestDal();
        private readonly BadPriceDataSourceSqlite _source;

        public BadPriceDataSourceTests()
        {
            // The file is only named here. The first test shows it does not exist yet, and the
            // other tests write to it without calling CreateIfNotExists first.
            _source = new BadPriceDataSourceSqlite(_dal.DbCreator, _dal.File("badprices.sqlite"));
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        /// <summary>
        /// Uses a fixed date so round trips compare exactly. The ext code is the id as text, and a
        /// null reportId is a label with no format chosen.
        /// </summary>
        private static BadPrice Label(int assortmentId, int? reportId, int labels, decimal price)
        {
            return new BadPrice
            {
                AssortmentId = assortmentId, AssortmentExtCode = assortmentId.ToString(), AssortmentName = "Товар " + assortmentId,
                Datetime = new DateTime(2024, 3, 1, 10, 0, 0), LabelsToPrint = labels, Price = price, ReportId = reportId,
            };
        }

        [Fact]
        public void ListPresenterEntryCreatesTheFileWithTheCurrentSchema()
        {
            Assert.False(_source.IsExists());
            // Creation and upgrade run in this order, after which the schema version must equal
            // DefaultCrud's Version.
            _source.CreateIfNotExists();
            _source.Upgrade();
            Assert.True(_source.IsExists());
            Assert.Equal(new DefaultCrud().Version, _source.GetSchemaVersion());
            // A new file has no labels, and both counters read as zero.
            Assert.Empty(_source.GetBadPrices());
            Assert.Equal(0, _source.GetPricesReadTotal());
            Assert.Equal(0, _source.GetSelectedMobilePricesReportId());
        }

        [Fact]
        public void ALabelIsOneRowPerGoodsAndFormatAndSavingAgainUpdatesIt()
        {
            _source.SaveBadPrice(Label(10, null, 1, 25.5m));
            // Goods 10 with no format and goods 10 with format 3 make two separate rows.
            _source.SaveBadPrice(Label(10, 3, 2, 25.5m));

            // As PageCheckPricesInputPresenter adds to an existing label: read it, raise the count, save.
            var again = _source.GetBadPrice(10, 3);
            again.LabelsToPrint += 4;
            // Saving a row that already exists for goods 10 and format 3 replaces it: 2 + 4 = 6
            // labels, still in two rows.
            _source.SaveBadPrice(again);

            var all = _source.GetBadPrices().ToList();
            Assert.Equal(2, all.Count);
            Assert.Equal(6, all.Single(p => p.ReportId == 3).LabelsToPrint);
            Assert.Equal(1, all.Single(p => p.ReportId == null).LabelsToPrint);
            Assert.Equal(25.5m, all[0].Price);
            Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), all[0].Datetime);
            // Looking up a format or goods with no row returns null.
            Assert.Null(_source.GetBadPrice(10, 4));
            Assert.Null(_source.GetBadPrice(11, null));
        }

        [Fact]
        public void DeletingALabelWithoutFormatLeavesTheOtherFormatsAndClearingEmptiesTheList()
        {
            _source.SaveBadPrice(Label(10, null, 1, 1m));
            _source.SaveBadPrice(Label(10, 3, 1, 1m));
            _source.SaveBadPrice(Label(11, null, 1, 1m));

            _source.DeleteBadPrice(10, null);
            // A null ReportId concatenates as nothing, so goods 11 without a format reads "11:".
            Assert.Equal(new[] { "10:3", "11:" }, _source.GetBadPrices().Select(p => p.AssortmentId + ":" + p.ReportId).ToArray());

            _source.DeleteAllBadPrices();
            Assert.Empty(_source.GetBadPrices());
        }

        [Fact]
        public void CountersAreKeptInTheFile()
        {
            _source.SetPricesReadTotal(17);
            _source.SetSelectedMobilePricesReportId(5);

            // A second source over the same file sees both values, so the counters are stored in
            // the file and not in the source object.
            var reopened = new BadPriceDataSourceSqlite(_dal.DbCreator, _source.FullFileName);
            Assert.Equal(17, reopened.GetPricesReadTotal());
            Assert.Equal(5, reopened.GetSelectedMobilePricesReportId());
        }

        [Fact]
        public void ReplenishmentIsOneRowPerGoods()
        {
            _source.SaveBadMobilePrice(new BadMobilePrice { AssortmentId = 10, AssortmentName = "Молоко", LabelsToPrint = 1.5m, Price = 2m });
            _source.SaveBadMobilePrice(new BadMobilePrice { AssortmentId = 11, AssortmentName = "Кефир", LabelsToPrint = 1m, Price = 3m });
            var milk = _source.GetBadMobilePrice(10);
            milk.LabelsToPrint += 2m;
            _source.SaveBadMobilePrice(milk);

            // Replenishment quantities are decimal: 1.5 + 2 = 3.5 on the single row for goods 10,
            // followed by goods 11.
            Assert.Equal(new[] { 3.5m, 1m }, _source.GetBadMobilePrices().Select(p => p.LabelsToPrint).ToArray());

            _source.DeleteBadMobilePrice(10);
            Assert.Equal(11L, _source.GetBadMobilePrices().Single().AssortmentId);
            _source.DeleteAllBadMobilePrices();
            Assert.Empty(_source.GetBadMobilePrices());
            // After clearing, a lookup by goods returns null.
            Assert.Null(_source.GetBadMobilePrice(11));
        }

        [Fact]
        public void LabelsAreSerializedForSendingWithThePrintFlagAndWithoutFilteredColumns()
        {
            _source.SaveBadPrice(Label(10, 3, 2, 25.5m));
            _source.SaveBadMobilePrice(new BadMobilePrice { AssortmentId = 11, AssortmentName = "Кефир", LabelsToPrint = 4m, Price = 3m });
            var filter = new KeyedWriterFilter();
            // Keys added to the filter name the columns that are left out of the serialized rows.
            filter.AddKey("assortmentName");

            // The last argument, true, is written as the print parameter "1".
            var labels = Send(s => Serializer.SerializeBadPrices(new Factory(), _source.FullFileName, filter, s, true));
            Assert.Equal("badPrices", labels.Kind);
            Assert.Equal("1", labels.Params["print"]);
            var row = labels.GetRows("badPrice").Single();
            Assert.Equal("10", row["assortmentId"]);
            Assert.Equal("3", row["reportId"]);
            Assert.Equal("2", row["labelsToPrint"]);
            Assert.False(row.ContainsKey("assortmentName"));

            // The extra argument 7 is written as the document's reportId parameter.
            var mobile = Send(s => Serializer.SerializeBadMobilePrices(new Factory(), _source.FullFileName, filter, s, true, 7));
            Assert.Equal("7", mobile.Params["reportId"]);
            Assert.Equal("4", mobile.GetRows("badMobilePrice").Single()["labelsToPrint"]);
        }

        private static DataDocument Send(Action<Stream> write)
        {
            using (var stream = new MemoryStream())
            {
                write(stream);
                // Rewinds after writing so that DataDocument.Load reads from the start of the
                // output.
                stream.Position = 0;
                return DataDocument.Load(stream);
            }
        }

        /// <summary>
        /// Gives the serializer a SQLite execution context over whatever file name it is handed.
        /// </summary>
        private class Factory : IExecutionContextFactory
        {
            public IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
