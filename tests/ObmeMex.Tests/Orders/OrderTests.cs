/*
 * Checks the order document's domain rules on one fixed three-line order from CreateOrder: which
 * barcode kinds find a line, how lines sort by column and direction, and when PropertyChanged
 * fires. Each test builds its own order, so the tests share no state.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Orders;
using Xunit;

namespace ObmeMex.Tests.Orders
{
    public class OrderTests
    {
        /// <summary>
        /// The extension codes "10", "9" and "100" make string order and numeric order differ, and
        /// the middle line's null QtyFact shows where empty quantities sort.
        /// </summary>
        private static Order CreateOrder()
        {
            var order = new Order { Key = new Key(7), Number = "101" };
            order.OrderItems.Add(new OrderItem { Key = new Key(1), AssortmentId = 10, AssortmentExtCode = "10", AssortmentName = "Молоко", QtyFact = 5m });
            order.OrderItems.Add(new OrderItem { Key = new Key(2), AssortmentId = 11, AssortmentExtCode = "9", AssortmentName = "Кефир", QtyFact = null });
            order.OrderItems.Add(new OrderItem { Key = new Key(3), AssortmentId = 12, AssortmentExtCode = "100", AssortmentName = "Сыр", QtyFact = 2m });
            return order;
        }

        [Fact]
        public void LineIsFoundByGoodsOfTheBarcodeAndByCodeOnlyWhenAllowed()
        {
            var order = CreateOrder();

            Assert.Equal(11, order.FindItem(new SpravBarcodeData("4600001", 6, 11), false).AssortmentId);
            Assert.Equal(12, order.FindItem(new SupplierBarcodeData("2200001", 1, 12, 1.5m), false).AssortmentId);
            // Goods id 99 has no line, so the result is null even with code lookup allowed.
            Assert.Null(order.FindItem(new SpravBarcodeData("4600002", 1, 99), true));
            // The second argument decides whether a local-code barcode may match by
            // AssortmentExtCode: false gives null here, and true finds the "9" line.
            Assert.Null(order.FindItem(new ExtCodeBarcodeData("9", 1, "9"), false));
            Assert.Equal(11, order.FindItem(new ExtCodeBarcodeData("9", 1, "9"), true).AssortmentId);
            // a weight barcode carries the goods code itself
            Assert.Equal(12, order.FindItem(new WeightBarcodeData("2100100", 1, "100", 0.5m), false).AssortmentId);
        }

        [Fact]
        public void LinesSortByTheChosenColumnAndDirection()
        {
            var order = CreateOrder();

            // Plain ordinal string order would give "10", "100", "9", so the code column is not
            // compared as plain text.
            Assert.Equal(new[] { "9", "10", "100" }, order.GetSortedItems(OrderItemSortOrderParam.AssortmentExtCode, SortOrder.Asc).Select(i => i.AssortmentExtCode));
            // Descending by QtyFact gives 5, then 2, then the line with a null quantity last.
            Assert.Equal(new long[] { 10, 12, 11 }, order.GetSortedItems(OrderItemSortOrderParam.QtyFact, SortOrder.Descending).Select(i => i.AssortmentId));
            // WithoutSort keeps insertion order whatever direction is passed.
            Assert.Equal(new long[] { 10, 11, 12 }, order.GetSortedItems(OrderItemSortOrderParam.WithoutSort, SortOrder.Descending).Select(i => i.AssortmentId));
        }

        [Fact]
        public void OnlyARealChangeOfApprovalOrCommentIsReported()
        {
            var order = CreateOrder();
            var changed = new List<string>();
            order.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The second, identical assignment of each property must raise nothing, so exactly two
            // names are recorded.
            order.IsApproved = true;
            order.IsApproved = true;
            order.Comment = "срочно";
            order.Comment = "срочно";

            Assert.Equal(new[] { "IsApproved", "Comment" }, changed);
        }
    }
}
