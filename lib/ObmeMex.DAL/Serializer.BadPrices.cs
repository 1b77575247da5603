/*
 * Builds three outgoing documents. The two price-list methods read rows from a SQLite file through
 * WriteFile, which checks that the file exists, opens it, creates a DataWriter for the given kind
 * and filter, and passes both to the lambda. The pay check is written straight from an in-memory
 * PayCheck. In each document, parameters are written before the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.DAL
{
    public static partial class Serializer
    {
        /// <summary>
        /// 'Плохие' ценники для передачи на сервер: документ "badPrices" с параметром print (печатать ли их) и
        /// таблицей badPrice.
        /// </summary>
        public static void SerializeBadPrices(IExecutionContextFactory contextFactory, string dbFullFileName, IWriterFilter filter,
                                              Stream stream, bool print)
        {
            WriteFile(contextFactory, dbFullFileName, stream, "badPrices", filter, (writer, context) =>
            {
                // Written as a document parameter, so the flag applies to the whole batch rather
                // than to single rows.
                writer.Param("print", print);
                // Each row carries its own reportId, so one batch can mix label formats. Rows come
                // out in id order, though id itself is not selected.
                writer.WriteTable(context, "badPrice",
                    "SELECT assortmentId, assortmentExtCode, assortmentName, datetime, labelsToPrint, price, reportId " +
                    "FROM badPrice ORDER BY id");
            });
        }

        /// <summary>
        /// Пополнение для печати на сервере: документ "badMobilePrices" с параметрами print и reportId (отчёт для печати)
        /// и таблицей badMobilePrice.
        /// </summary>
        public static void SerializeBadMobilePrices(IExecutionContextFactory contextFactory, string dbFullFileName, IWriterFilter filter,
                                                    Stream stream, bool print, int reportId)
        {
            WriteFile(contextFactory, dbFullFileName, stream, "badMobilePrices", filter, (writer, context) =>
            {
                writer.Param("print", print);
                // Here the report is one parameter for the whole list, which is why the
                // badMobilePrice query selects no reportId column.
                writer.Param("reportId", reportId);
                writer.WriteTable(context, "badMobilePrice",
                    "SELECT assortmentId, assortmentExtCode, assortmentName, datetime, labelsToPrint, price " +
                    "FROM badMobilePrice ORDER BY id");
            });
        }

        /// <summary>
        /// Предварительный чек (в памяти) для фиксации на сервере: документ "payCheck" с параметрами itemsCount и totalSum
        /// и таблицей payCheckItem.
        /// </summary>
        public static void SerializePayCheck(PayCheck payCheck, Stream stream)
        {
            // Thrown before the writer is created, so this method writes nothing to the stream for
            // a null check.
            if (payCheck == null) throw new ArgumentNullException("payCheck");
            // No database is opened here, and the writer gets null instead of a filter.
            using (var writer = new DataWriter(stream, "payCheck", null))
            {
                writer.Param("itemsCount", payCheck.ItemsCount);
                writer.Param("totalSum", payCheck.TotalSum);
                // Each item becomes one row of pairs in fixed column order. An assortment with no
                // key is sent with a null assortmentId rather than calling GetLongValue. Price
                // comes from the assortment and sum from the item.
                writer.WriteRows("payCheckItem", payCheck.GetPayCheckItems().Select(i => new[]
                {
                    new KeyValuePair<string, object>("assortmentId", i.Assortment.Key != null ? (object)i.Assortment.Key.GetLongValue() : null),
                    new KeyValuePair<string, object>("assortmentExtCode", i.Assortment.ExtCode),
                    new KeyValuePair<string, object>("assortmentName", i.Assortment.Name),
                    new KeyValuePair<string, object>("barcode", i.Barcode),
                    new KeyValuePair<string, object>("qty", i.Qty),
                    new KeyValuePair<string, object>("price", i.Assortment.Price),
                    new KeyValuePair<string, object>("sum", i.Sum),
                }));
            }
        }
    }
}
