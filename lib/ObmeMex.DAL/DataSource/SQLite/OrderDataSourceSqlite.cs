/*
 * Stores a division's supplier orders in SQLite: order headers in orders, their lines in orderItem
 * and per-order barcodes in orderBarcode. Every public method opens its own context with Open()
 * and disposes it before returning, so no connection is held between calls. GetOrders gives
 * headers only, and LoadOrder then fills one order's item collection. The terminal writes back
 * just a header's comment, approval flag and extCode, or a line's fact quantity, total and
 * extCode, and new lines get their ids from NewKey. Barcode lookups and the quantity and money
 * totals are always limited to one order id.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// Заказы поставщикам подразделения в order.sqlite. Файл получается с сервера целиком (заказы, их строки
    /// и штрих-коды заказов) и заменяет имеющийся; на терминале правятся факт строк, примечание и утверждение.
    /// </summary>
    public class OrderDataSourceSqlite : SqliteDataSource, IOrderDataSource
    {
        /// <summary>
        /// Passed to the base constructor as the file layout: file name, three tables and two
        /// indexes. The orderId index serves LoadOrder, DeleteOrder and the totals, and the
        /// (orderId, barcode) index matches the WHERE clause of GetBarcode. An inserted row that
        /// omits isApproved or isCountable gets 0 or 1 from the defaults.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("order.sqlite",
            new DbTable("orders",
                "id INTEGER PRIMARY KEY",
                "number TEXT",
                "dateOrder TEXT",
                "dateDelivery TEXT",
                "hourDelivery INTEGER",
                "contractorName TEXT",
                "divisionName TEXT",
                "agreementName TEXT",
                "comment TEXT",
                "isApproved INTEGER NOT NULL DEFAULT 0",
                "extCode TEXT"),
            new DbTable("orderItem",
                "id INTEGER PRIMARY KEY",
                "orderId INTEGER NOT NULL",
                "assortmentId INTEGER",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "assortmentName2 TEXT",
                "assortmentName3 TEXT",
                "measureName TEXT",
                "isCountable INTEGER NOT NULL DEFAULT 1",
                "qtyNeed REAL",
                "qtyFact REAL",
                "mpp REAL",
                "price REAL",
                "priceTotal REAL",
                "saleSpeed REAL",
                "reminder REAL",
                "extCode TEXT"),
            new DbTable("orderBarcode",
                "id INTEGER PRIMARY KEY",
                "orderId INTEGER NOT NULL",
                "barcode TEXT NOT NULL",
                "assortmentId INTEGER NOT NULL",
                "multiplier REAL NOT NULL DEFAULT 1"))
            .Index("CREATE INDEX IF NOT EXISTS ix_orderItem_orderId ON orderItem (orderId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_orderBarcode_barcode ON orderBarcode (orderId, barcode)");

        public OrderDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public IEnumerable<Order> GetOrders()
        {
            using (var context = Open())
            {
                // Headers come in id order with empty item collections. A missing dateOrder is
                // replaced by default(DateTime), which is DateTime.MinValue, while a missing
                // dateDelivery or hourDelivery stays null.
                return context.Query(
                    "SELECT id, number, dateOrder, dateDelivery, hourDelivery, contractorName, divisionName, agreementName, " +
                    "comment, isApproved, extCode FROM orders ORDER BY id",
                    r => new Order
                             {
                                 Key = new Key(r.GetLong("id")),
                                 Number = r.GetText("number"),
                                 DateOrder = r.GetDateOrNull("dateOrder") ?? default(System.DateTime),
                                 DateDelivery = r.GetDateOrNull("dateDelivery"),
                                 HourDelivery = r.GetIntOrNull("hourDelivery"),
                                 ContractorName = r.GetText("contractorName"),
                                 DivisionName = r.GetText("divisionName"),
                                 AgreementName = r.GetText("agreementName"),
                                 Comment = r.GetText("comment"),
                                 IsApproved = r.GetBool("isApproved"),
                                 ExtCode = r.GetText("extCode"),
                             });
            }
        }

        /// <summary>
        /// Replaces the order's lines with the rows stored under its key, in id order; nothing else
        /// on the order is reread. The query finishes and its context is disposed before the
        /// collection is touched, so an exception during the read leaves the existing lines in
        /// place.
        /// </summary>
        public void LoadOrder(Order order)
        {
            if (order == null) throw new System.ArgumentNullException("order");
            var orderId = order.Key.GetLongValue();
            IList<OrderItem> items;
            using (var context = Open())
            {
                items = context.Query("SELECT * FROM orderItem WHERE orderId = @p0 ORDER BY id", ReadItem, orderId);
            }
            // The clear before the adds means calling LoadOrder twice does not duplicate lines.
            order.OrderItems.Clear();
            foreach (var item in items)
            {
                order.OrderItems.Add(item);
            }
        }

        public void DeleteOrder(long orderId)
        {
            using (var context = Open())
            {
                // Barcodes and lines are deleted before the header, and all three statements run
                // inside one InTransaction call. An id with no rows simply deletes nothing.
                context.InTransaction(() =>
                {
                    context.Execute("DELETE FROM orderBarcode WHERE orderId = @p0", orderId);
                    context.Execute("DELETE FROM orderItem WHERE orderId = @p0", orderId);
                    context.Execute("DELETE FROM orders WHERE id = @p0", orderId);
                });
            }
        }

        public void UpdateOrder(Order order)
        {
            if (order == null) throw new System.ArgumentNullException("order");
            using (var context = Open())
            {
                // @p0 is the id; only comment, isApproved and extCode are written. Number, dates,
                // contractor and the lines stay as stored, and an unknown id matches no row.
                context.Execute("UPDATE orders SET comment = @p1, isApproved = @p2, extCode = @p3 WHERE id = @p0",
                    order.Key.GetLongValue(), order.Comment, order.IsApproved, order.ExtCode);
            }
        }

        public void CreateOrderItem(OrderItem orderItem)
        {
            if (orderItem == null) throw new System.ArgumentNullException("orderItem");
            using (var context = Open())
            {
                // The id comes from NewKey on the same context just before the INSERT and is bound
                // as @p0. orderItem.Key is set only after Execute returns, so a failed insert
                // leaves the key as it was. OrderId is written as given and is not checked against
                // orders.
                var id = NewKey(context, "orderItem");
                context.Execute(
                    "INSERT INTO orderItem (id, orderId, assortmentId, assortmentExtCode, assortmentName, assortmentName2, " +
                    "assortmentName3, measureName, isCountable, qtyNeed, qtyFact, mpp, price, priceTotal, saleSpeed, reminder, extCode) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16)",
                    id, orderItem.OrderId, orderItem.AssortmentId, orderItem.AssortmentExtCode, orderItem.AssortmentName,
                    orderItem.AssortmentName2, orderItem.AssortmentName3, orderItem.MeasureName, orderItem.IsCountable,
                    orderItem.QtyNeed, orderItem.QtyFact, orderItem.Mpp, orderItem.Price, orderItem.PriceTotal,
                    orderItem.SaleSpeed, orderItem.Reminder, orderItem.ExtCode);
                orderItem.Key = new Key(id);
            }
        }

        public void UpdateOrderItem(OrderItem orderItem)
        {
            if (orderItem == null) throw new System.ArgumentNullException("orderItem");
            using (var context = Open())
            {
                // Only qtyFact, priceTotal and extCode change. priceTotal is stored exactly as
                // passed; this method does not recompute it from qtyFact and price.
                context.Execute("UPDATE orderItem SET qtyFact = @p1, priceTotal = @p2, extCode = @p3 WHERE id = @p0",
                    orderItem.Key.GetLongValue(), orderItem.QtyFact, orderItem.PriceTotal, orderItem.ExtCode);
            }
        }

        public OrderBarcode GetBarcode(long orderId, string barcode)
        {
            using (var context = Open())
            {
                // The search covers one order only. If a barcode is listed more than once for that
                // order, ORDER BY id LIMIT 1 picks the row with the lowest id, and no match gives
                // null through FirstOrDefault.
                return context.Query(
                    "SELECT barcode, assortmentId, multiplier FROM orderBarcode WHERE orderId = @p0 AND barcode = @p1 ORDER BY id LIMIT 1",
                    r => new OrderBarcode
                             {
                                 Barcode = r.GetText("barcode"),
                                 AssortmentId = r.GetLong("assortmentId"),
                                 Multiplier = r.GetDec("multiplier"),
                             },
                    orderId, barcode).FirstOrDefault();
            }
        }

        public decimal GetOrderItemSum(long orderId)
        {
            using (var context = Open())
            {
                // Each row counts a missing quantity or price as zero. Example: rows (qtyFact 2,
                // price 10.5) and (qtyFact null, price 3) give 2 × 10.5 + 0 × 3 = 21. An order
                // with no lines makes SUM return NULL, which ToDecimal maps to 0 when it arrives
                // as null.
                return ToDecimal(context.Scalar(
                    "SELECT SUM(IFNULL(qtyFact, 0) * IFNULL(price, 0)) FROM orderItem WHERE orderId = @p0", orderId));
            }
        }

        public decimal GetOrderItemQty(long orderId)
        {
            using (var context = Open())
            {
                // Adds fact quantities with null as 0 and ignores price, so piece and weighed
                // lines are summed together.
                return ToDecimal(context.Scalar("SELECT SUM(IFNULL(qtyFact, 0)) FROM orderItem WHERE orderId = @p0", orderId));
            }
        }

        /// <summary>
        /// Maps one orderItem row for LoadOrder. A null assortmentId becomes 0, while the quantity
        /// and money fields stay nullable.
        /// </summary>
        private static OrderItem ReadItem(IDataRecord r)
        {
            return new OrderItem
                       {
                           Key = new Key(r.GetLong("id")),
                           OrderId = r.GetLong("orderId"),
                           AssortmentId = r.GetLongOrNull("assortmentId") ?? 0,
                           AssortmentExtCode = r.GetText("assortmentExtCode"),
                           AssortmentName = r.GetText("assortmentName"),
                           AssortmentName2 = r.GetText("assortmentName2"),
                           AssortmentName3 = r.GetText("assortmentName3"),
                           MeasureName = r.GetText("measureName"),
                           IsCountable = r.GetBool("isCountable"),
                           QtyNeed = r.GetDecOrNull("qtyNeed"),
                           QtyFact = r.GetDecOrNull("qtyFact"),
                           Mpp = r.GetDecOrNull("mpp"),
                           Price = r.GetDecOrNull("price"),
                           PriceTotal = r.GetDecOrNull("priceTotal"),
                           SaleSpeed = r.GetDecOrNull("saleSpeed"),
                           Reminder = r.GetDecOrNull("reminder"),
                           ExtCode = r.GetText("extCode"),
                       };
        }

        /// <summary>
        /// Uses invariant culture, so a value that arrives as text is parsed with '.' as the
        /// decimal point whatever the device locale; null gives 0.
        /// </summary>
        private static decimal ToDecimal(object value)
        {
            return value == null ? 0m : System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }
}
