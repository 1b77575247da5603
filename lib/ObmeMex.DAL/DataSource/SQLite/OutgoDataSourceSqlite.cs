/*
 * Stores a division's outgoing waybills in SQLite: headers in outgo, their lines in outgoItem and
 * per-waybill barcodes in outgoBarcode. Each public method opens a context with Open() and
 * disposes it before returning. GetOutgoes reads headers, LoadOutgo fills one header's line
 * collection, and the Create, Update and Delete methods write headers and lines back, with new ids
 * from NewKey before each insert. OutgoColumns is shared by the header SELECT and INSERT, so the
 * column list, the insert's argument order and the reader must change together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// Расходные накладные подразделения в outgo.sqlite. Файл получается с сервера целиком (заголовки, строки,
    /// штрих-коды накладных) и заменяет прежний; накладные и строки создаются и правятся на терминале.
    /// </summary>
    public class OutgoDataSourceSqlite : SqliteDataSource, IOutgoDataSource
    {
        /// <summary>
        /// fds, lds, fdm and ldm are TEXT columns that the readers turn into nullable dates. The
        /// outgoId index serves line loading, deletion and the quantity total, and the (outgoId,
        /// barcode) index matches GetBarcode.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("outgo.sqlite",
            new DbTable("outgo",
                "id INTEGER PRIMARY KEY",
                "extCode TEXT",
                "number TEXT",
                "date TEXT",
                "contractorId INTEGER",
                "contractorName TEXT",
                "contractorExtCode TEXT",
                "divisionInName TEXT",
                "contractorBuyerName TEXT",
                "canAddAssortments INTEGER NOT NULL DEFAULT 0",
                "comment TEXT",
                "isApproved INTEGER NOT NULL DEFAULT 0",
                "fds TEXT",
                "lds TEXT"),
            new DbTable("outgoItem",
                "id INTEGER PRIMARY KEY",
                "outgoId INTEGER NOT NULL",
                "extCode TEXT",
                "assortmentId INTEGER",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "assortmentName2 TEXT",
                "assortmentName3 TEXT",
                "isCountable INTEGER NOT NULL DEFAULT 1",
                "qtyNeed REAL",
                "qtyFact REAL",
                "fdm TEXT",
                "ldm TEXT"),
            new DbTable("outgoBarcode",
                "id INTEGER PRIMARY KEY",
                "outgoId INTEGER NOT NULL",
                "barcode TEXT NOT NULL",
                "assortmentId INTEGER NOT NULL",
                "multiplier REAL NOT NULL DEFAULT 1"))
            .Index("CREATE INDEX IF NOT EXISTS ix_outgoItem_outgoId ON outgoItem (outgoId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_outgoBarcode_barcode ON outgoBarcode (outgoId, barcode)");

        private const string OutgoColumns =
            "id, extCode, number, date, contractorId, contractorName, contractorExtCode, divisionInName, contractorBuyerName, " +
            "canAddAssortments, comment, isApproved, fds, lds";

        public OutgoDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public IEnumerable<Outgo> GetOutgoes()
        {
            // Headers come in id order with empty line collections. date is read with GetDate, not
            // the null-tolerant reader used for fds and lds, and a null contractorId becomes 0.
            using (var context = Open())
                return context.Query("SELECT " + OutgoColumns + " FROM outgo ORDER BY id",
                    r => new Outgo
                    {
                        Key = new Key(r.GetLong("id")),
                        ExtCode = r.GetText("extCode"),
                        Number = r.GetText("number"),
                        Date = r.GetDate("date"),
                        ContractorId = r.GetLongOrNull("contractorId") ?? 0,
                        ContractorName = r.GetText("contractorName"),
                        ContractorExtCode = r.GetText("contractorExtCode"),
                        DivisionInName = r.GetText("divisionInName"),
                        ContractorBuyerName = r.GetText("contractorBuyerName"),
                        CanAddAssortments = r.GetBool("canAddAssortments"),
                        Comment = r.GetText("comment"),
                        IsApproved = r.GetBool("isApproved"),
                        Fds = r.GetDateOrNull("fds"),
                        Lds = r.GetDateOrNull("lds"),
                    });
        }

        /// <summary>
        /// Reads the rows and disposes the context first, then clears OutgoItems and refills it in
        /// id order. A failed read leaves the old lines, and repeated calls do not duplicate them.
        /// </summary>
        public void LoadOutgo(Outgo outgo)
        {
            if (outgo == null) throw new ArgumentNullException("outgo");
            var id = outgo.Key.GetLongValue();
            IList<OutgoItem> items;
            using (var context = Open())
                items = context.Query(
                    "SELECT id, outgoId, extCode, assortmentId, assortmentExtCode, assortmentName, assortmentName2, assortmentName3, " +
                    "isCountable, qtyNeed, qtyFact, fdm, ldm FROM outgoItem WHERE outgoId = @p0 ORDER BY id",
                    r => new OutgoItem
                    {
                        Key = new Key(r.GetLong("id")),
                        OutgoId = r.GetLong("outgoId"),
                        ExtCode = r.GetText("extCode"),
                        AssortmentId = r.GetLongOrNull("assortmentId") ?? 0,
                        AssortmentExtCode = r.GetText("assortmentExtCode"),
                        AssortmentName = r.GetText("assortmentName"),
                        AssortmentName2 = r.GetText("assortmentName2"),
                        AssortmentName3 = r.GetText("assortmentName3"),
                        IsCountable = r.GetBool("isCountable"),
                        QtyNeed = r.GetDecOrNull("qtyNeed"),
                        QtyFact = r.GetDecOrNull("qtyFact"),
                        Fdm = r.GetDateOrNull("fdm"),
                        Ldm = r.GetDateOrNull("ldm"),
                    }, id);

            outgo.OutgoItems.Clear();
            foreach (var item in items)
                outgo.OutgoItems.Add(item);
        }

        public void CreateOutgo(Outgo outgo)
        {
            if (outgo == null) throw new ArgumentNullException("outgo");
            using (var context = Open())
            {
                // The id from NewKey is also @p0 of the insert, and outgo.Key is assigned only
                // after Execute succeeds. Lines are not written here; each goes through
                // CreateOutgoItem.
                var id = NewKey(context, "outgo");
                context.Execute(
                    "INSERT INTO outgo (" + OutgoColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                    id, outgo.ExtCode, outgo.Number, outgo.Date, outgo.ContractorId, outgo.ContractorName, outgo.ContractorExtCode,
                    outgo.DivisionInName, outgo.ContractorBuyerName, outgo.CanAddAssortments, outgo.Comment, outgo.IsApproved,
                    outgo.Fds, outgo.Lds);
                outgo.Key = new Key(id);
            }
        }

        /// <summary>
        /// Пишет то, что правится на терминале. Получатель и юр. лицо получателя приходят с сервера и не меняются;
        /// пустые времена сохранения не стирают записанные (правка заголовка идёт по копии без них).
        /// </summary>
        public void UpdateOutgo(Outgo outgo)
        {
            if (outgo == null) throw new ArgumentNullException("outgo");
            // divisionInName and contractorBuyerName are absent from the SET list. Example: a
            // stored fds with outgo.Fds null keeps the stored value through IFNULL(@p10, fds), and
            // a non-null Fds replaces it. This also means this method can never set fds or lds
            // back to null.
            using (var context = Open())
                context.Execute(
                    "UPDATE outgo SET extCode = @p1, number = @p2, date = @p3, contractorId = @p4, contractorName = @p5, " +
                    "contractorExtCode = @p6, canAddAssortments = @p7, comment = @p8, isApproved = @p9, " +
                    "fds = IFNULL(@p10, fds), lds = IFNULL(@p11, lds) WHERE id = @p0",
                    outgo.Key.GetLongValue(), outgo.ExtCode, outgo.Number, outgo.Date, outgo.ContractorId, outgo.ContractorName,
                    outgo.ContractorExtCode, outgo.CanAddAssortments, outgo.Comment, outgo.IsApproved, outgo.Fds, outgo.Lds);
        }

        public void DeleteOutgo(long outgoId)
        {
            // Lines first, then barcodes, then the header, all in one InTransaction call; an
            // unknown id deletes nothing.
            using (var context = Open())
                context.InTransaction(() =>
                {
                    context.Execute("DELETE FROM outgoItem WHERE outgoId = @p0", outgoId);
                    context.Execute("DELETE FROM outgoBarcode WHERE outgoId = @p0", outgoId);
                    context.Execute("DELETE FROM outgo WHERE id = @p0", outgoId);
                });
        }

        public void CreateOutgoItem(OutgoItem outgoItem)
        {
            if (outgoItem == null) throw new ArgumentNullException("outgoItem");
            using (var context = Open())
            {
                // Same pattern as CreateOutgo: the NewKey id is bound as @p0, and outgoItem.Key is
                // set only after the insert returns. OutgoId is written as given and is not
                // checked against outgo.
                var id = NewKey(context, "outgoItem");
                context.Execute(
                    "INSERT INTO outgoItem (id, outgoId, extCode, assortmentId, assortmentExtCode, assortmentName, assortmentName2, " +
                    "assortmentName3, isCountable, qtyNeed, qtyFact, fdm, ldm) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                    id, outgoItem.OutgoId, outgoItem.ExtCode, outgoItem.AssortmentId, outgoItem.AssortmentExtCode, outgoItem.AssortmentName,
                    outgoItem.AssortmentName2, outgoItem.AssortmentName3, outgoItem.IsCountable, outgoItem.QtyNeed, outgoItem.QtyFact,
                    outgoItem.Fdm, outgoItem.Ldm);
                outgoItem.Key = new Key(id);
            }
        }

        public void UpdateOutgoItem(OutgoItem outgoItem)
        {
            if (outgoItem == null) throw new ArgumentNullException("outgoItem");
            // Rewrites every column except id and outgoId, so an update can never move a line to
            // another waybill. @p0 is the id, and the other arguments follow the SET list in
            // order.
            using (var context = Open())
                context.Execute(
                    "UPDATE outgoItem SET extCode = @p1, assortmentId = @p2, assortmentExtCode = @p3, assortmentName = @p4, " +
                    "assortmentName2 = @p5, assortmentName3 = @p6, isCountable = @p7, qtyNeed = @p8, qtyFact = @p9, fdm = @p10, ldm = @p11 " +
                    "WHERE id = @p0",
                    outgoItem.Key.GetLongValue(), outgoItem.ExtCode, outgoItem.AssortmentId, outgoItem.AssortmentExtCode,
                    outgoItem.AssortmentName, outgoItem.AssortmentName2, outgoItem.AssortmentName3, outgoItem.IsCountable,
                    outgoItem.QtyNeed, outgoItem.QtyFact, outgoItem.Fdm, outgoItem.Ldm);
        }

        public void DeleteOutgoItem(long outgoItemId)
        {
            // Removes one line by id, with no transaction and no change to the header; an unknown
            // id deletes nothing.
            using (var context = Open())
                context.Execute("DELETE FROM outgoItem WHERE id = @p0", outgoItemId);
        }

        public OutgoBarcode GetBarcode(long outgoId, string barcode)
        {
            // Searches one waybill only. If a barcode is listed more than once for it, the lowest
            // id wins, and no match returns null.
            using (var context = Open())
                return context.Query(
                    "SELECT barcode, assortmentId, multiplier FROM outgoBarcode WHERE outgoId = @p0 AND barcode = @p1 ORDER BY id LIMIT 1",
                    r => new OutgoBarcode
                    {
                        Barcode = r.GetText("barcode"),
                        AssortmentId = r.GetLong("assortmentId"),
                        Multiplier = r.GetDec("multiplier"),
                    }, outgoId, barcode).FirstOrDefault();
        }

        public decimal GetOutgoItemQty(long outgoId)
        {
            using (var context = Open())
            {
                // Null quantities count as 0. Example: lines with 1.5, null and 2 give 3.5. A null
                // result, as with a waybill that has no lines, becomes 0, and any other value is
                // converted with invariant culture.
                var value = context.Scalar("SELECT SUM(IFNULL(qtyFact, 0)) FROM outgoItem WHERE outgoId = @p0", outgoId);
                return value == null ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
