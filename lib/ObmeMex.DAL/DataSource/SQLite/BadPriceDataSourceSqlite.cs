/*
 * Stores price labels to reprint in badprices.sqlite: badPrice keeps one row per goods and label
 * format (reportId, which may be null), badMobilePrice one row per goods for replenishment. Each
 * call opens its own context from the SqliteDataSource base. Saves run an UPDATE keyed by goods
 * (and format) and, only when it changed no row, an INSERT with a fresh id from NewKey, both
 * inside one transaction. Two integer settings, the count of labels read and the chosen
 * replenishment report, live in the base's info values and read as 0 when absent or not a number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// 'Плохие' ценники (строка на пару товар - формат ценника) и пополнение (строка на товар) в badprices.sqlite,
    /// с счётчиком считанных ценников и выбранным отчётом пополнения.
    /// </summary>
    public class BadPriceDataSourceSqlite : SqliteDataSource, IBadPriceDataSource
    {
        /// <summary>
        /// Names under which the two settings are stored through GetInfo and SetInfo; existing
        /// files keep these names, so renaming them loses the stored values.
        /// </summary>
        public const string PricesReadTotalInfo = "pricesReadTotal";
        public const string SelectedMobilePricesReportIdInfo = "selectedMobilePricesReportId";

        /// <summary>
        /// Schema handed to the base for creating and upgrading the file. labelsToPrint is INTEGER
        /// in badPrice but REAL in badMobilePrice, matching the int and decimal reads below; both
        /// tables are indexed on assortmentId, the column every lookup, update and delete filters
        /// on.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("badprices.sqlite",
            new DbTable("badPrice",
                "id INTEGER PRIMARY KEY",
                "assortmentId INTEGER NOT NULL",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "datetime TEXT",
                "labelsToPrint INTEGER NOT NULL DEFAULT 0",
                "price REAL",
                "reportId INTEGER"),
            new DbTable("badMobilePrice",
                "id INTEGER PRIMARY KEY",
                "assortmentId INTEGER NOT NULL",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "datetime TEXT",
                "labelsToPrint REAL NOT NULL DEFAULT 0",
                "price REAL"))
            .Index("CREATE INDEX IF NOT EXISTS ix_badPrice_assortmentId ON badPrice (assortmentId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_badMobilePrice_assortmentId ON badMobilePrice (assortmentId)");

        private const string BadPriceColumns = "assortmentId, assortmentExtCode, assortmentName, datetime, labelsToPrint, price, reportId";
        private const string BadMobilePriceColumns = "assortmentId, assortmentExtCode, assortmentName, datetime, labelsToPrint, price";

        public BadPriceDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public IEnumerable<BadPrice> GetBadPrices()
        {
            using (var context = Open())
                return context.Query("SELECT " + BadPriceColumns + " FROM badPrice ORDER BY id", ReadBadPrice);
        }

        /// <summary>
        /// IS instead of = lets a null reportId match rows stored with a null format, which = never
        /// matches: reportId null finds the goods' label without a format, reportId 3 only the
        /// label of format 3.
        /// </summary>
        public BadPrice GetBadPrice(long assortmentId, int? reportId)
        {
            using (var context = Open())
                return context.Query("SELECT " + BadPriceColumns + " FROM badPrice WHERE assortmentId = @p0 AND reportId IS @p1",
                    ReadBadPrice, assortmentId, reportId).FirstOrDefault();
        }

        public void SaveBadPrice(BadPrice badPrice)
        {
            if (badPrice == null) throw new ArgumentNullException("badPrice");
            using (var context = Open())
                context.InTransaction(() =>
                {
                    // The UPDATE binds goods and format first as @p0 and @p1, the key, and the SET
                    // values after them. Example: goods 15 with format 3 already stored gets its
                    // fields overwritten and changed is 1, so no insert follows; goods 15 with
                    // format null is a separate row.
                    var changed = context.Execute(
                        "UPDATE badPrice SET assortmentExtCode = @p2, assortmentName = @p3, datetime = @p4, labelsToPrint = @p5, price = @p6 " +
                        "WHERE assortmentId = @p0 AND reportId IS @p1",
                        (long)badPrice.AssortmentId, badPrice.ReportId, badPrice.AssortmentExtCode, badPrice.AssortmentName,
                        badPrice.Datetime, badPrice.LabelsToPrint, badPrice.Price);
                    // No row for this goods and format, so one is inserted with a new id from
                    // NewKey inside the same transaction as the check.
                    if (changed == 0)
                        context.Execute("INSERT INTO badPrice (id, " + BadPriceColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                            NewKey(context, "badPrice"), (long)badPrice.AssortmentId, badPrice.AssortmentExtCode, badPrice.AssortmentName,
                            badPrice.Datetime, badPrice.LabelsToPrint, badPrice.Price, badPrice.ReportId);
                });
            // The key is built from goods and format, not the row id, the same way ReadBadPrice
            // builds it.
            badPrice.Key = new Key(badPrice.AssortmentId, badPrice.ReportId);
        }

        /// <summary>
        /// reportId is long? here but int? in GetBadPrice; through IS, null deletes only the goods'
        /// label with no format.
        /// </summary>
        public void DeleteBadPrice(long assortmentId, long? reportId)
        {
            using (var context = Open())
                context.Execute("DELETE FROM badPrice WHERE assortmentId = @p0 AND reportId IS @p1", assortmentId, reportId);
        }

        /// <summary>
        /// Clears the labels only; the read counter and the selected replenishment report stay.
        /// </summary>
        public void DeleteAllBadPrices()
        {
            using (var context = Open())
                context.Execute("DELETE FROM badPrice");
        }

        public int GetPricesReadTotal()
        {
            return GetIntInfo(PricesReadTotalInfo);
        }

        public void SetPricesReadTotal(int value)
        {
            SetInfo(PricesReadTotalInfo, value.ToString(CultureInfo.InvariantCulture));
        }

        public IEnumerable<BadMobilePrice> GetBadMobilePrices()
        {
            using (var context = Open())
                return context.Query("SELECT " + BadMobilePriceColumns + " FROM badMobilePrice ORDER BY id", ReadBadMobilePrice);
        }

        /// <summary>
        /// SaveBadMobilePrice updates before inserting, so one row per goods is expected;
        /// FirstOrDefault gives null when the goods has none.
        /// </summary>
        public BadMobilePrice GetBadMobilePrice(long assortmentId)
        {
            using (var context = Open())
                return context.Query("SELECT " + BadMobilePriceColumns + " FROM badMobilePrice WHERE assortmentId = @p0",
                    ReadBadMobilePrice, assortmentId).FirstOrDefault();
        }

        public void SaveBadMobilePrice(BadMobilePrice badMobilePrice)
        {
            if (badMobilePrice == null) throw new ArgumentNullException("badMobilePrice");
            using (var context = Open())
                context.InTransaction(() =>
                {
                    // Keyed on assortmentId alone, since replenishment rows have no format; unlike
                    // SaveBadPrice, no Key is set on the object.
                    var changed = context.Execute(
                        "UPDATE badMobilePrice SET assortmentExtCode = @p1, assortmentName = @p2, datetime = @p3, labelsToPrint = @p4, price = @p5 " +
                        "WHERE assortmentId = @p0",
                        badMobilePrice.AssortmentId, badMobilePrice.AssortmentExtCode, badMobilePrice.AssortmentName,
                        badMobilePrice.Datetime, badMobilePrice.LabelsToPrint, badMobilePrice.Price);
                    if (changed == 0)
                        context.Execute("INSERT INTO badMobilePrice (id, " + BadMobilePriceColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                            NewKey(context, "badMobilePrice"), badMobilePrice.AssortmentId, badMobilePrice.AssortmentExtCode,
                            badMobilePrice.AssortmentName, badMobilePrice.Datetime, badMobilePrice.LabelsToPrint, badMobilePrice.Price);
                });
        }

        public void DeleteBadMobilePrice(long assortmentId)
        {
            using (var context = Open())
                context.Execute("DELETE FROM badMobilePrice WHERE assortmentId = @p0", assortmentId);
        }

        public void DeleteAllBadMobilePrices()
        {
            using (var context = Open())
                context.Execute("DELETE FROM badMobilePrice");
        }

        public int GetSelectedMobilePricesReportId()
        {
            return GetIntInfo(SelectedMobilePricesReportIdInfo);
        }

        public void SetSelectedMobilePricesReportId(int reportId)
        {
            SetInfo(SelectedMobilePricesReportIdInfo, reportId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads an info value as an int in the invariant culture; a missing value or text such as
        /// "abc" gives 0, which for the selected report means none chosen.
        /// </summary>
        private int GetIntInfo(string name)
        {
            int value;
            var text = GetInfo(name);
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// assortmentId is read as long but narrowed to int for AssortmentId; a null price becomes
        /// 0 and a null datetime DateTime.MinValue.
        /// </summary>
        private static BadPrice ReadBadPrice(System.Data.IDataRecord r)
        {
            var assortmentId = r.GetLong("assortmentId");
            var reportId = r.GetIntOrNull("reportId");
            return new BadPrice
            {
                Key = new Key(assortmentId, reportId),
                AssortmentId = (int)assortmentId,
                AssortmentExtCode = r.GetText("assortmentExtCode"),
                AssortmentName = r.GetText("assortmentName"),
                Datetime = r.GetDate("datetime"),
                LabelsToPrint = r.GetInt("labelsToPrint"),
                Price = r.GetDecOrNull("price") ?? 0m,
                ReportId = reportId,
            };
        }

        /// <summary>
        /// labelsToPrint is read as a decimal from the REAL column, so fractional quantities are
        /// kept; no Key is set.
        /// </summary>
        private static BadMobilePrice ReadBadMobilePrice(System.Data.IDataRecord r)
        {
            return new BadMobilePrice
            {
                AssortmentId = r.GetLong("assortmentId"),
                AssortmentExtCode = r.GetText("assortmentExtCode"),
                AssortmentName = r.GetText("assortmentName"),
                Datetime = r.GetDate("datetime"),
                LabelsToPrint = r.GetDec("labelsToPrint"),
                Price = r.GetDecOrNull("price") ?? 0m,
            };
        }
    }
}
