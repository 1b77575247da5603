/*
 * Tests the SQLite order data source on a file laid out by its schema and seeded with orders 7 and
 * 8, their lines and one barcode each. Orders are listed by GetOrders and filled with lines by
 * LoadOrder, and LoadedOrder combines the two. Updates, creates and deletes go through the source
 * and are checked by reading back. The tests also check that a file swapped under the source is
 * read anew, and that an order serializes to a data document with the filtered keys left out.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Dtos;
using ObmeMex.Tests.Dal;
using Xunit;

namespace ObmeMex.Tests.Orders
{
    public class OrderDataSourceTests : IDisposable
    {
        private readonly TestDal _dal = new TestDal();
        /// <summary>
        /// Path of the seeded file, kept for the serializer, which takes a path rather than the
        /// source.
        /// </summary>
        private readonly string _file;
        private readonly OrderDataSourceSqlite _source;

        public OrderDataSourceTests()
        {
            _file = _dal.File("order.sqlite");
            WriteReceivedFile(_file, "101");
            _source = new OrderDataSourceSqlite(_dal.DbCreator, _file);
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        // As the back office writes the file the terminal downloads: the DAL's schema, then rows.
        private void WriteReceivedFile(string file, string firstNumber)
        {
            _dal.DbCreator.CreateIfNotExists(file, OrderDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
            {
                // The first order's number is a parameter so that a second file can be told apart
                // from the first. Dates are stored as text, and order 8 has no delivery date or
                // hour.
                context.Execute("INSERT INTO orders (id, number, dateOrder, dateDelivery, hourDelivery, contractorName) " +
                                "VALUES (7, @p0, '2024-03-01 00:00:00.000', '2024-03-04 00:00:00.000', 9, 'Молокозавод'), " +
                                "(8, '102', '2024-03-02 00:00:00.000', NULL, NULL, 'Хлебозавод')", firstNumber);
                context.Execute("INSERT INTO orderItem (id, orderId, assortmentId, assortmentExtCode, assortmentName, qtyNeed, qtyFact, price, isCountable) " +
                                "VALUES (70, 7, 10, '10', 'Молоко', 12, NULL, 2.5, 1), (71, 7, 11, '11', 'Кефир', 6, 4, 10, 1), " +
                                "(80, 8, 20, '20', 'Хлеб', 5, 5, 1, 1)");
                context.Execute("INSERT INTO orderBarcode (id, orderId, barcode, assortmentId, multiplier) VALUES (1, 7, '2900001', 11, 6), (2, 8, '2900002', 20, 1)");
            }
        }

        private Order LoadedOrder(long id)
        {
            // Single throws unless exactly one order has this id.
            var order = _source.GetOrders().Single(o => o.Key.GetLongValue() == id);
            _source.LoadOrder(order);
            return order;
        }

        [Fact]
        public void EnteredQuantitiesApprovalAndCommentComeBack()
        {
            var order = LoadedOrder(7);
            var line = order.OrderItems.Single(i => i.AssortmentId == 10);
            line.QtyFact = 12m;
            line.PriceTotal = 30m;
            _source.UpdateOrderItem(line);
            order.IsApproved = true;
            order.Comment = "до обеда";
            _source.UpdateOrder(order);

            // A fresh list and load, so the values come from the file and not from the objects
            // changed above.
            var read = LoadedOrder(7);

            Assert.Equal("101", read.Number);
            Assert.Equal(new DateTime(2024, 3, 1), read.DateOrder);
            Assert.Equal(new DateTime(2024, 3, 4), read.DateDelivery);
            Assert.Equal(9, read.HourDelivery);
            Assert.True(read.IsApproved);
            Assert.Equal("до обеда", read.Comment);
            Assert.Equal(new[] { 70L, 71L }, read.OrderItems.Select(i => i.Key.GetLongValue()));
            Assert.Equal(12m, read.OrderItems[0].QtyFact);
            Assert.Equal(30m, read.OrderItems[0].PriceTotal);
            Assert.Equal(12m, read.OrderItems[0].QtyNeed);
            // Order 8 is not approved by the update of order 7.
            Assert.False(LoadedOrder(8).IsApproved);
        }

        [Fact]
        public void DeletedOrderTakesItsLinesAndBarcodesOnly()
        {
            // Only order 7's lines and barcode go; order 8 keeps its line and barcode.
            _source.DeleteOrder(7);

            Assert.Equal(new[] { 8L }, _source.GetOrders().Select(o => o.Key.GetLongValue()));
            Assert.Null(_source.GetBarcode(7, "2900001"));
            Assert.Equal(0m, _source.GetOrderItemQty(7));
            Assert.Single(LoadedOrder(8).OrderItems);
            Assert.NotNull(_source.GetBarcode(8, "2900002"));
        }

        [Fact]
        public void OrderBarcodeIsFoundInItsOwnOrderOnly()
        {
            var barcode = _source.GetBarcode(7, "2900001");

            Assert.Equal(11L, barcode.AssortmentId);
            Assert.Equal(6m, barcode.Multiplier);
            Assert.Null(_source.GetBarcode(8, "2900001"));
            Assert.Null(_source.GetBarcode(7, "404"));
        }

        [Fact]
        public void SumAndQtyCountFactTimesPriceWithEmptyFactAsZero()
        {
            Assert.Equal(40m, _source.GetOrderItemSum(7));
            Assert.Equal(4m, _source.GetOrderItemQty(7));
        }

        [Fact]
        public void CreatedLineGetsANewKeyOfItsOwn()
        {
            var item = new OrderItem { OrderId = 8, AssortmentId = 21, AssortmentName = "Батон", QtyFact = 2m };

            _source.CreateOrderItem(item);

            Assert.NotNull(item.Key);
            // The new key must not reuse any received line id.
            Assert.DoesNotContain(item.Key.GetLongValue(), new[] { 70L, 71L, 80L });
            // The new line is listed after the received one.
            Assert.Equal(new[] { 20L, 21L }, LoadedOrder(8).OrderItems.Select(i => i.AssortmentId));
        }

        [Fact]
        public void AFileReplacedUnderTheSourceIsReadAfresh()
        {
            // Reads the file once before it is replaced, so a cached copy would show in the final
            // assertion.
            Assert.Equal(2, _source.GetOrders().Count());
            var received = _dal.File("received.sqlite");
            WriteReceivedFile(received, "555");

            // as PageOrderReceiveDatePresenter replaces the local file by the downloaded one
            File.Delete(_source.FullFileName);
            File.Move(received, _source.FullFileName);

            // Order 7 now carries the number written into the replacement file.
            Assert.Equal("555", _source.GetOrders().Single(o => o.Key.GetLongValue() == 7).Number);
        }

        [Fact]
        public void SerializedOrderHoldsItsHeaderAndLinesWithoutFilteredKeys()
        {
            var filter = new KeyedWriterFilter();
            filter.AddKey("assortmentName");
            filter.AddKey("orderId");
            filter.AddKey("isApproved");
            filter.AddKey("assortmentId");
            var stream = new MemoryStream();

            Serializer.SerializeOrder(new TestContextFactory(), new Key(7), _file, filter, stream);
            stream.Position = 0;
            var document = DataDocument.Load(stream);

            Assert.Equal("order", document.Kind);
            var header = document.GetRows("orders").Single();
            Assert.Equal("101", header["number"]);
            Assert.False(header.ContainsKey("isApproved"));
            var lines = document.GetRows("orderItem");
            // Lines appear in id order, and id stays even though assortmentId is filtered.
            Assert.Equal(new[] { "70", "71" }, lines.Select(l => l["id"]));
            Assert.Equal("4", lines[1]["qtyFact"]);
            Assert.False(lines[0].ContainsKey("qtyFact"));
            Assert.False(lines[0].ContainsKey("assortmentName"));
            Assert.False(lines[0].ContainsKey("orderId"));
        }

        /// <summary>
        /// Opens an SQLite execution context on the path the serializer passes in.
        /// </summary>
        private class TestContextFactory : DatabaseCreation.SQLite.Abstract.IExecutionContextFactory
        {
            public DatabaseCreation.SQLite.Abstract.IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
