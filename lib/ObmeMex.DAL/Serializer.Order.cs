/*
 * Reads one order and its item rows from the SQLite file into an "order" document. Both queries
 * filter by the id taken from the key.
 */
using System;
using System.IO;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.DAL
{
    public static partial class Serializer
    {
        /// <summary>
        /// Заказ для передачи на сервер: документ "order" с таблицами orders (шапка) и orderItem (строки).
        /// </summary>
        public static void SerializeOrder(IExecutionContextFactory contextFactory, Key orderKey, string dbFullFileName,
                                          IWriterFilter filter, Stream stream)
        {
            // Checked before WriteFile runs, so a null key fails without touching the database
            // file.
            if (orderKey == null) throw new ArgumentNullException("orderKey");
            var id = orderKey.GetLongValue();
            WriteFile(contextFactory, dbFullFileName, stream, "order", filter, (writer, context) =>
            {
                // Only the orders rows whose id matches are selected; the table name "orders" is
                // used both in SQL and in the document.
                writer.WriteTable(context, "orders",
                    "SELECT id, number, dateOrder, dateDelivery, hourDelivery, contractorName, divisionName, agreementName, " +
                    "comment, isApproved, extCode FROM orders WHERE id = @p0", id);
                // Items are matched by orderId and kept in id order.
                writer.WriteTable(context, "orderItem",
                    "SELECT id, orderId, assortmentId, assortmentExtCode, assortmentName, assortmentName2, assortmentName3, " +
                    "qtyNeed, qtyFact, price, priceTotal, extCode FROM orderItem WHERE orderId = @p0 ORDER BY id", id);
            });
        }
    }
}
