/*
 * Exercises the SQLite inventory data source against a file laid out by the source's own schema.
 * The file is seeded with two sheets, inventory 5 on sheet 1 with two lines, and one barcode.
 * xUnit builds a new instance for each test, so each test gets freshly seeded rows and disposes
 * its TestDal afterwards. The tests create, update, read back and delete sheets, inventories,
 * lines and barcodes, and check sums and counts. They also check the counter that outlives the
 * file, merging with the reference books on load, and serialization to a data document with
 * filtered keys.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Dtos;
using ObmeMex.Tests.Dal;
using Xunit;

namespace ObmeMex.Tests.Inventories
{
    public class InventoryDataSourceTests : IDisposable
    {
        /// <summary>
        /// Supplies the files and the database creator, used both to seed the rows and by the
        /// source; it is disposed with the test.
        /// </summary>
        private readonly TestDal _dal = new TestDal();
        private readonly InventoryDataSourceSqlite _source;

        public InventoryDataSourceTests()
        {
            var file = _dal.File("inventory.sqlite");
            // As the back office writes the file the terminal downloads: the DAL's schema, then rows.
            _dal.DbCreator.CreateIfNotExists(file, InventoryDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("INSERT INTO inventorySheet (id, extCode, name) VALUES (1, 'S1', 'Склад'), (2, 'S2', 'Зал')");
                context.Execute("INSERT INTO inventory (id, inventorySheetId, extCode, number, mode, canAddAssortments) VALUES (5, 1, 'E5', '5', 1, 0)");
                context.Execute("INSERT INTO inventoryItem (id, inventoryId, assortmentId, assortmentExtCode, price, qtyNeed, qtyFact) " +
                                "VALUES (50, 5, 10, '10', 2.5, 4, 3), (51, 5, 11, '11', 10, 1, NULL)");
                context.Execute("INSERT INTO inventoryBarcode (id, inventoryId, barcode, assortmentId, multiplier) VALUES (1, 5, '2900001', 11, 6)");
            }
            // The source is opened only after seeding, on the same file the rows were written to.
            _source = new InventoryDataSourceSqlite(_dal.DbCreator, file);
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        private InventorySheet Sheet(string name)
        {
            // Queries the sheets afresh on each call, so their Inventories lists reflect what has
            // been written so far. Single throws unless exactly one sheet has the name.
            return _source.GetInventorySheets().Single(s => s.Name == name);
        }

        [Fact]
        public void CreatedInventoryAndCountedItemComeBackWithTheirSheet()
        {
            var sheet = Sheet("Зал");
            var inventory = new Inventory(sheet) { Number = "T-1", Mode = InventoryMode.New, CanAddAssortments = true };
            _source.CreateInventory(inventory);
            var item = new InventoryItem(inventory) { AssortmentId = 10, AssortmentExtCode = "10", AssortmentName = "Сок", Price = 2m, QtyFact = 7m };
            _source.CreateInventoryItem(item);
            item.QtyFact = 9m;
            _source.UpdateInventoryItem(item);
            inventory.IsApproved = true;
            inventory.Fio = "Иванов";
            _source.UpdateInventory(inventory);

            // The inventory is read back through a new sheet query and loaded with no
            // reference-book source, so its items come from the inventory file alone.
            var read = Sheet("Зал").Inventories.Single();
            _source.LoadInventory(read, null);

            Assert.NotNull(inventory.Key);
            Assert.NotNull(item.Key);
            Assert.Equal("Зал", read.InventorySheet.Name);
            Assert.Equal(inventory.Key, read.Key);
            Assert.Equal("T-1", read.Number);
            Assert.True(read.IsApproved);
            Assert.True(read.CanAddAssortments);
            Assert.Equal("Иванов", read.Fio);
            Assert.Equal(9m, read.InventoryItems.Single().QtyFact);
            Assert.Equal(item.Key, read.InventoryItems.Single().Key);
            // The created inventory is listed under the Зал sheet only, not under Склад.
            Assert.DoesNotContain(Sheet("Склад").Inventories, i => i.Key == inventory.Key);
        }

        [Fact]
        public void NewKeysAreNotThoseOfReceivedRows()
        {
            var inventory = new Inventory(Sheet("Склад"));
            _source.CreateInventory(inventory);
            var item = new InventoryItem(inventory) { AssortmentId = 12 };
            _source.CreateInventoryItem(item);

            // Keys handed out on create must lie above the highest received ids, 5 and 51, so they
            // never collide with downloaded rows.
            Assert.True(inventory.Key.GetLongValue() > 5);
            Assert.True(item.Key.GetLongValue() > 51);
        }

        [Fact]
        public void SumAndQtyCountFactOnly()
        {
            Assert.Equal(7.5m, _source.GetInventoryItemSum(5));
            Assert.Equal(3m, _source.GetInventoryItemQty(5));
            Assert.Equal(0m, _source.GetInventoryItemQty(99));
        }

        [Fact]
        public void DeletingASheetDeletesItsInventoriesAndLeavesTheOthers()
        {
            var other = new Inventory(Sheet("Зал")) { Number = "keep" };
            _source.CreateInventory(other);

            // Sheet 1 holds inventory 5, so deleting the sheet takes that inventory's lines and
            // barcode with it. Sheet 2 and the inventory created above stay.
            _source.DeleteInventorySheet(1);

            Assert.Equal(new[] { "Зал" }, _source.GetInventorySheets().Select(s => s.Name).ToArray());
            Assert.Equal(0m, _source.GetInventoryItemQty(5));
            Assert.Null(_source.GetBarcode(5, "2900001"));
            Assert.Equal("keep", Sheet("Зал").Inventories.Single().Number);
        }

        [Fact]
        public void DeletingAnInventoryAndAnItem()
        {
            _source.DeleteInventoryItem(50);
            Assert.Equal(0m, _source.GetInventoryItemQty(5));

            _source.DeleteInventory(5);
            Assert.Empty(Sheet("Склад").Inventories);
        }

        [Fact]
        public void BarcodesAreLookedUpWithinTheInventory()
        {
            var barcode = _source.GetBarcode(5, "2900001");

            Assert.Equal(11L, barcode.AssortmentId);
            Assert.Equal(6m, barcode.Multiplier);
            // The lookup is keyed by inventory id and barcode together: the same barcode under
            // inventory 6, or an unknown barcode under 5, both give null.
            Assert.Null(_source.GetBarcode(6, "2900001"));
            Assert.Null(_source.GetBarcode(5, "000"));
        }

        [Fact]
        public void CounterStartsAtZeroAndIsKeptWhenTheFileIsReceivedAgain()
        {
            Assert.Equal(0, _source.GetInventoryCounter());
            _source.SetInventoryCounter(3);
            File.Delete(_source.FullFileName); // receiving inventories puts another file in its place
            // A new source on the same path still reads 3, so the counter is not kept in the
            // deleted file.
            Assert.Equal(3, new InventoryDataSourceSqlite(_dal.DbCreator, _source.FullFileName).GetInventoryCounter());
        }

        [Fact]
        public void LoadingFillsGoodsAndGroupsFromTheReferenceBooks()
        {
            var spravFile = _dal.File("sprav.sqlite");
            // A reference-book file built from its own schema, holding group 2 and goods 11 priced
            // at 30.
            _dal.DbCreator.CreateIfNotExists(spravFile, SpravDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(spravFile))
            {
                context.Execute("INSERT INTO assortmentGroup (id, name, parentId) VALUES (2, 'Соки', NULL)");
                context.Execute("INSERT INTO assortment (id, code, extCode, name, measureName, isCountable, price, assortmentGroupId) " +
                                "VALUES (11, 111, '11', 'Сок', 'шт', 1, 30, 2)");
            }
            var sprav = new SpravDataSourceSqlite(_dal.DbCreator, spravFile);
            var inventory = Sheet("Склад").Inventories.Single();
            // Group 2 is stored under a name that loading must replace. Group 3 is added and then
            // deleted, so it must not come back.
            _source.AddAssortmentGroup(inventory, new AssortmentGroup { Key = new Key(2), Name = "старое" });
            _source.AddAssortmentGroup(inventory, new AssortmentGroup { Key = new Key(3), Name = "Вода" });
            _source.DeleteAssortmentGroup(inventory, new AssortmentGroup { Key = new Key(3) });

            _source.LoadInventory(inventory, sprav);
            // Loading twice shows that a second load duplicates neither lines nor groups: the item
            // count stays at 2.
            _source.LoadInventory(inventory, sprav);

            Assert.Equal(2, inventory.ItemsCount);
            var item = inventory.InventoryItems.Single(i => i.AssortmentId == 11);
            Assert.Equal("Сок", item.AssortmentName);
            // The name comes from the reference book, but the price stays the inventory's own 10
            // rather than the book's 30.
            Assert.Equal(10m, item.Price);
            // Only group 2 remains, under the name "Соки" taken from the reference book.
            Assert.Equal(new[] { "Соки" }, inventory.GetAssortmentGroups().Select(g => g.Name).ToArray());
        }

        [Fact]
        public void SerializedInventoryLeavesOutTheFilteredKeys()
        {
            // Every key added to the filter is left out of the written rows, in the header and in
            // the lines alike.
            var filter = new KeyedWriterFilter();
            filter.AddKey("assortmentName");
            filter.AddKey("inventoryId");
            filter.AddKey("isApproved");
            filter.AddKey("assortmentId");
            using (var stream = new MemoryStream())
            {
                Serializer.SerializeInventory(new ContextFactory(), new Key(5), _source.FullFileName, filter, stream);
                // Rewound so the document is read from the start of what was written.
                stream.Position = 0;
                var document = DataDocument.Load(stream);

                Assert.Equal("inventory", document.Kind);
                var header = document.GetRows("inventory").Single();
                Assert.Equal("E5", header["extCode"]);
                // The header carries the sheet's external code, although the inventory row stores
                // only the sheet id.
                Assert.Equal("S1", header["inventorySheetExtCode"]);
                Assert.False(header.ContainsKey("isApproved"));
                var items = document.GetRows("inventoryItem");
                Assert.Equal(new[] { "10", "11" }, items.Select(r => r["assortmentExtCode"]).ToArray());
                // Decimal 3 from the file is written as "3", with no fractional digits.
                Assert.Equal("3", items[0]["qtyFact"]);
                Assert.False(items[0].ContainsKey("assortmentId"));
                Assert.False(items[0].ContainsKey("inventoryId"));
            }
        }

        /// <summary>
        /// Gives the serializer an SQLite execution context on whatever file path it passes in.
        /// </summary>
        private class ContextFactory : IExecutionContextFactory
        {
            public IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
