/*
 * Runs the SQLite outgo data source against a temporary database file seeded like one received
 * from the back office: two outgoes, three lines and one barcode for each outgo. The constructor
 * writes that file before the source is created over it, and Dispose releases the TestDal that
 * owns the file. Tests read through GetOutgoes and then LoadOutgo, because the header list alone
 * carries no lines. They cover reading, creating, updating, deleting and serializing to a keyed
 * document.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Dtos;
using ObmeMex.Tests.Dal;
using Xunit;

namespace ObmeMex.Tests.Outgoes
{
    public class OutgoDataSourceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own TestDal and
        /// starts from the same seeded file.
        /// </summary>
        private readonly TestDal _dal = new TestDal();
        private readonly string _file;
        private readonly OutgoDataSourceSqlite _source;

        public OutgoDataSourceTests()
        {
            _file = _dal.File("outgo.sqlite");
            WriteReceivedFile(_file);
            _source = new OutgoDataSourceSqlite(_dal.DbCreator, _file);
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        // As the back office writes the file the terminal downloads: the DAL's schema, then rows.
        private void WriteReceivedFile(string file)
        {
            // The schema comes from the data source itself, so the seeded tables match what it
            // queries; rows are inserted only after the tables exist.
            _dal.DbCreator.CreateIfNotExists(file, OutgoDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("INSERT INTO outgo (id, extCode, number, date, contractorId, contractorName, divisionInName, canAddAssortments) " +
                                "VALUES (5, 'R-5', '501', '2024-05-02 00:00:00.000', 3, 'Магазин 1', 'Склад 2', 0), " +
                                "(6, 'R-6', '502', '2024-05-02 00:00:00.000', 4, 'Магазин 2', NULL, 1)");
                context.Execute("INSERT INTO outgoItem (id, outgoId, assortmentId, assortmentExtCode, assortmentName, isCountable, qtyNeed) " +
                                "VALUES (50, 5, 10, '10', 'Сок', 1, 12), (51, 5, 11, '11', 'Сыр', 0, 2.5), (60, 6, 10, '10', 'Сок', 1, 1)");
                // Each barcode row is tied to one outgo, so the same goods can carry a different
                // barcode and multiplier in each document.
                context.Execute("INSERT INTO outgoBarcode (id, outgoId, barcode, assortmentId, multiplier) VALUES (1, 5, '2900005', 10, 6), (2, 6, '2900006', 10, 1)");
            }
        }

        private Outgo LoadedOutgo(long id)
        {
            // Single throws when the id is absent or repeated, so a missing outgo fails the test
            // here.
            var outgo = _source.GetOutgoes().Single(o => o.Key.GetLongValue() == id);
            _source.LoadOutgo(outgo);
            return outgo;
        }

        [Fact]
        public void ReceivedOutgoIsReadWithItsLinesAndItsOwnBarcodes()
        {
            var outgo = LoadedOutgo(5);

            Assert.Equal("501", outgo.Number);
            // The date text stored in the column is read back as a DateTime with no time part.
            Assert.Equal(new DateTime(2024, 5, 2), outgo.Date);
            Assert.Equal("Склад 2", outgo.DivisionInName);
            Assert.False(outgo.CanAddAssortments);
            Assert.Equal(new[] { 50L, 51L }, outgo.OutgoItems.Select(i => i.Key.GetLongValue()));
            Assert.Equal(2.5m, outgo.OutgoItems[1].QtyNeed);
            Assert.False(outgo.OutgoItems[1].IsCountable);
            Assert.Null(outgo.OutgoItems[1].QtyFact);

            var barcode = _source.GetBarcode(5, "2900005");
            Assert.Equal(10, barcode.AssortmentId);
            Assert.Equal(6m, barcode.Multiplier);
            // Barcode 2900006 belongs to outgo 6, so a lookup under outgo 5 returns null: barcodes
            // are searched per outgo.
            Assert.Null(_source.GetBarcode(5, "2900006"));
        }

        [Fact]
        public void CreatedOutgoAndLinesGetNewKeysAndComeBack()
        {
            var outgo = new Outgo { Number = "7", Date = new DateTime(2024, 6, 1), ContractorId = 3, ContractorName = "Магазин 1", CanAddAssortments = true };
            _source.CreateOutgo(outgo);
            // The domain call only builds the line for this outgo; the source's CreateOutgoItem
            // writes it, and UpdateOutgoItem then changes that same row from 1.5 to 2.
            var item = outgo.CreateOutgoItem(new Domain.Data.Sprav.Assortment { Key = new Key(11), ExtCode = "11", Name = "Сыр" });
            item.QtyFact = 1.5m;
            _source.CreateOutgoItem(item);
            item.QtyFact = 2m;
            _source.UpdateOutgoItem(item);

            // Both keys are assigned by the storage on create, so they must differ from every
            // seeded id.
            Assert.DoesNotContain(outgo.Key.GetLongValue(), new[] { 5L, 6L });
            Assert.DoesNotContain(item.Key.GetLongValue(), new[] { 50L, 51L, 60L });
            var read = LoadedOutgo(outgo.Key.GetLongValue());
            Assert.Equal("Магазин 1", read.ContractorName);
            Assert.True(read.CanAddAssortments);
            Assert.Equal(2m, read.OutgoItems.Single().QtyFact);
            // GetOutgoItemQty sums counted quantities: 2 for the new outgo, and 0 rather than null
            // for outgo 6, whose only line has qtyNeed 1 but no QtyFact.
            Assert.Equal(2m, _source.GetOutgoItemQty(outgo.Key.GetLongValue()));
            Assert.Equal(0m, _source.GetOutgoItemQty(6));
        }

        [Fact]
        public void SavingAnEditedCopyKeepsSaveTimesAndServerFields()
        {
            var outgo = LoadedOutgo(5);
            outgo.Fds = new DateTime(2024, 5, 3, 10, 0, 0);
            outgo.Lds = new DateTime(2024, 5, 3, 11, 0, 0);
            _source.UpdateOutgo(outgo);

            // PageOutgoInfoEditPresenter saves a copy without Fds, Lds, DivisionInName and ContractorBuyerName.
            var copy = new Outgo { Key = new Key(5), Number = "501a", Date = outgo.Date, ContractorId = 4, ContractorName = "Магазин 2", IsApproved = true };
            // Fields the copy leaves empty keep their stored values, while the number, contractor
            // and approval are overwritten.
            _source.UpdateOutgo(copy);

            var read = LoadedOutgo(5);
            Assert.Equal("501a", read.Number);
            Assert.Equal("Магазин 2", read.ContractorName);
            Assert.True(read.IsApproved);
            Assert.Equal(outgo.Fds, read.Fds);
            Assert.Equal(outgo.Lds, read.Lds);
            Assert.Equal("Склад 2", read.DivisionInName);
        }

        [Fact]
        public void DeletingRemovesTheOutgoWithItsLinesAndBarcodesOnly()
        {
            _source.DeleteOutgoItem(51);
            Assert.Equal(new[] { 50L }, LoadedOutgo(5).OutgoItems.Select(i => i.Key.GetLongValue()));

            _source.DeleteOutgo(5);

            // Outgo 6's header, line and barcode all survive, so the delete touches only rows of
            // outgo 5.
            Assert.Equal(new[] { 6L }, _source.GetOutgoes().Select(o => o.Key.GetLongValue()));
            Assert.Null(_source.GetBarcode(5, "2900005"));
            Assert.Single(LoadedOutgo(6).OutgoItems);
            Assert.NotNull(_source.GetBarcode(6, "2900006"));
        }

        [Fact]
        public void SerializedOutgoHoldsOnlyItsRowsWithoutFilteredKeys()
        {
            // The keys PageOutgoTransmitPresenter filters out.
            var filter = new KeyedWriterFilter();
            // Each added key is dropped from every row written, whether the row is the header or a
            // line.
            foreach (var key in new[] { "assortmentName", "inventoryId", "isApproved", "canAddAssortments", "hasAssortmentGroups", "assortmentId" })
                filter.AddKey(key);
            var stream = new MemoryStream();

            Serializer.SerializeOutgo(new SqLiteExecutionContextFactoryForTests(), new Key(5), _file, filter, stream);
            stream.Position = 0;
            var document = DataDocument.Load(stream);

            Assert.Equal("outgo", document.Kind);
            var header = document.GetRows("outgo").Single();
            Assert.Equal("R-5", header["extCode"]);
            Assert.False(header.ContainsKey("isApproved"));
            var rows = document.GetRows("outgoItem");
            // Values come back as strings, and lines follow id order.
            Assert.Equal(new[] { "50", "51" }, rows.Select(r => r["id"]));
            Assert.Equal("10", rows[0]["assortmentExtCode"]);
            Assert.False(rows[0].ContainsKey("assortmentName"));
            Assert.False(rows[0].ContainsKey("assortmentId"));
        }

        /// <summary>
        /// Gives the serializer a new SQLite execution context for each file path it opens.
        /// </summary>
        private class SqLiteExecutionContextFactoryForTests : DatabaseCreation.SQLite.Abstract.IExecutionContextFactory
        {
            public DatabaseCreation.SQLite.Abstract.IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
