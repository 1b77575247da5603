/*
 * Reads the division's reference data from sprav.sqlite: goods with their barcodes and groups,
 * barcode templates, contractors and their prices for each good, VAT rates and two lists of report
 * forms. No method in this class changes the tables. Each one that queries opens its own context,
 * runs a single SELECT and disposes the context. Single-object lookups go through private helpers
 * that add a caller's WHERE text to a fixed column list and take the first row, so they return
 * null when nothing matches. Contractor searches combine an optional name-or-INN filter with an
 * optional assortment condition in one statement built by QueryContractors.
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
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// sprav.sqlite: the division's reference books (goods, their barcodes and groups, contractors and their prices,
    /// VAT rates, supplier barcode templates, label report forms) and, in db_info, when the back office made them.
    /// </summary>
    public class SpravDataSourceSqlite : SqliteDataSource, ISpravDataSource
    {
        /// <summary>The db_info name of the reference books' date (written by whoever builds the file).</summary>
        public const string SpravDateTimeInfo = "spravDateTime";

        /// <summary>
        /// The indexes match the lookups below: goods by extCode or barcode, groups by parentId,
        /// and the assortmentId filters on contractorAssortment and badPricesReportAssortment.
        /// price is NOT NULL DEFAULT 0, unlike the other quantities and prices, which may be null.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("sprav.sqlite",
            new DbTable("assortment",
                "id INTEGER PRIMARY KEY",
                "code INTEGER NOT NULL DEFAULT 0",
                "extCode TEXT",
                "name TEXT",
                "name2 TEXT",
                "name3 TEXT",
                "measureName TEXT",
                "isCountable INTEGER NOT NULL DEFAULT 1",
                "price REAL NOT NULL DEFAULT 0",
                "priceDiscount REAL",
                "restQty REAL",
                "inTransitQty REAL",
                "reportId INTEGER",
                "isDenyIncome INTEGER NOT NULL DEFAULT 0",
                "assortmentGroupId INTEGER"),
            new DbTable("assortmentBarcode",
                "id INTEGER PRIMARY KEY",
                "barcode TEXT NOT NULL",
                "assortmentId INTEGER NOT NULL",
                "multiplier REAL NOT NULL DEFAULT 1"),
            new DbTable("assortmentGroup",
                "id INTEGER PRIMARY KEY",
                "name TEXT",
                "parentId INTEGER"),
            new DbTable("assortmentBarcodeTemplate",
                "id INTEGER PRIMARY KEY",
                "assortmentId INTEGER NOT NULL",
                "template TEXT NOT NULL"),
            new DbTable("contractor",
                "id INTEGER PRIMARY KEY",
                "name TEXT",
                "inn TEXT",
                "extCode TEXT",
                "denyManualCreate INTEGER NOT NULL DEFAULT 0"),
            new DbTable("contractorAssortment",
                "id INTEGER PRIMARY KEY",
                "contractorId INTEGER NOT NULL",
                "assortmentId INTEGER NOT NULL",
                "price REAL"),
            new DbTable("vat",
                "id INTEGER PRIMARY KEY",
                "vatRate REAL NOT NULL"),
            new DbTable("badPricesReport",
                "id INTEGER PRIMARY KEY",
                "nameLong TEXT"),
            new DbTable("badPricesReportAssortment",
                "id INTEGER PRIMARY KEY",
                "reportId INTEGER NOT NULL",
                "assortmentId INTEGER NOT NULL"),
            new DbTable("badMobilePricesReport",
                "id INTEGER PRIMARY KEY",
                "nameLong TEXT"))
            .Index("CREATE INDEX IF NOT EXISTS ix_assortment_extCode ON assortment (extCode)")
            .Index("CREATE INDEX IF NOT EXISTS ix_assortmentBarcode_barcode ON assortmentBarcode (barcode)")
            .Index("CREATE INDEX IF NOT EXISTS ix_assortmentGroup_parentId ON assortmentGroup (parentId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_contractorAssortment_assortmentId ON contractorAssortment (assortmentId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_badPricesReportAssortment_assortmentId ON badPricesReportAssortment (assortmentId)");

        /// <summary>
        /// The column list for every assortment read. ReadAssortment looks the values up by name,
        /// so each name it reads must appear here.
        /// </summary>
        private const string AssortmentColumns =
            "id, code, extCode, name, name2, name3, measureName, isCountable, price, priceDiscount, restQty, inTransitQty, reportId, isDenyIncome, assortmentGroupId";

        /// <summary>
        /// Prefixed with c, the alias QueryContractors gives the contractor table.
        /// </summary>
        private const string ContractorColumns = "c.id, c.name, c.inn, c.extCode, c.denyManualCreate";

        public SpravDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public DateTime? GetSpravDateTime()
        {
            // Returns what ParseDate makes of the db_info text stored under SpravDateTimeInfo, as
            // a nullable date.
            return DataRecordExtensions.ParseDate(GetInfo(SpravDateTimeInfo));
        }

        public Assortment GetAssortmentById(long assortmentId)
        {
            return QueryAssortment("WHERE id = @p0", assortmentId);
        }

        public Assortment GetAssortmentByExtCode(string extCode)
        {
            // A null extCode returns null without opening the file. In SQL, extCode = NULL would
            // match no row anyway.
            return extCode == null ? null : QueryAssortment("WHERE extCode = @p0", extCode);
        }

        public AssortmentBarcode GetAssortmentBarcode(string barcode)
        {
            // Unlike the extCode lookup, a null barcode throws an exception. The search covers all
            // goods; if a barcode is listed twice, the row with the lowest id is used, and no
            // match returns null.
            if (barcode == null) throw new ArgumentNullException("barcode");
            using (var context = Open())
            {
                return context.Query("SELECT barcode, assortmentId, multiplier FROM assortmentBarcode WHERE barcode = @p0 ORDER BY id LIMIT 1",
                    r => new AssortmentBarcode { Barcode = r.GetText("barcode"), AssortmentId = r.GetLong("assortmentId"), Multiplier = r.GetDec("multiplier") },
                    barcode).FirstOrDefault();
            }
        }

        public IEnumerable<AssortmentBarcodeTemplate> GetAssortmentBarcodeTemplates()
        {
            using (var context = Open())
            {
                // All templates in id order, with no filter by good.
                return context.Query("SELECT assortmentId, template FROM assortmentBarcodeTemplate ORDER BY id",
                    r => new AssortmentBarcodeTemplate { AssortmentId = r.GetLong("assortmentId"), Template = r.GetText("template") });
            }
        }

        public AssortmentGroup GetAssortmentGroup(long assortmentGroupId)
        {
            // id is the primary key, so at most one row matches; with none the result is null.
            // ChildCount is filled the same way as in the list queries.
            return QueryGroups("WHERE id = @p0", assortmentGroupId).FirstOrDefault();
        }

        public IEnumerable<AssortmentGroup> GetAssortmentGroupsOf(long? parentId)
        {
            // With a parent, returns its direct children sorted by name. With null, returns the
            // top level: groups with no parent plus groups whose parentId names no existing group.
            // Example: a group with parentId 99 when no group 99 exists is listed at the top.
            return parentId.HasValue
                ? QueryGroups("WHERE parentId = @p0 ORDER BY name", parentId.Value)
                : QueryGroups("WHERE parentId IS NULL OR parentId NOT IN (SELECT id FROM assortmentGroup) ORDER BY name");
        }

        public IEnumerable<Contractor> GetContractors(string nameOrInnFilter, long assortmentId)
        {
            // @p1 is the assortment id. Only contractors with a contractorAssortment row for that
            // good are returned, and the text filter narrows them further.
            return QueryContractors(nameOrInnFilter,
                "c.id IN (SELECT contractorId FROM contractorAssortment WHERE assortmentId = @p1)", assortmentId);
        }

        public IEnumerable<Contractor> GetContractors(string nameOrInnFilter, string barcodeOrExtCodeFilter)
        {
            // A null or empty second filter drops the assortment condition, so only the
            // name-or-INN filter applies.
            if (string.IsNullOrEmpty(barcodeOrExtCodeFilter))
                return QueryContractors(nameOrInnFilter, null, null);

            // The one @p1 value is tried both as a good's extCode and as one of its barcodes, so
            // either entry finds the contractors linked to that good.
            return QueryContractors(nameOrInnFilter,
                "c.id IN (SELECT ca.contractorId FROM contractorAssortment ca JOIN assortment a ON a.id = ca.assortmentId " +
                "WHERE a.extCode = @p1 OR a.id IN (SELECT assortmentId FROM assortmentBarcode WHERE barcode = @p1))",
                barcodeOrExtCodeFilter);
        }

        public ContractorPrice GetContractorPrice(long assortmentId, long contractorId)
        {
            using (var context = Open())
            {
                // The first link by id for the pair, or null if the contractor has no row for the
                // good. Price itself may be null.
                return context.Query("SELECT assortmentId, contractorId, price FROM contractorAssortment WHERE assortmentId = @p0 AND contractorId = @p1 ORDER BY id LIMIT 1",
                    r => new ContractorPrice { AssortmentId = r.GetLong("assortmentId"), ContractorId = r.GetLong("contractorId"), Price = r.GetDecOrNull("price") },
                    assortmentId, contractorId).FirstOrDefault();
            }
        }

        public IEnumerable<Vat> GetVats()
        {
            using (var context = Open())
            {
                // Rates come in ascending order; only vatRate is read.
                return context.Query("SELECT vatRate FROM vat ORDER BY vatRate", r => new Vat { VatRate = r.GetDec("vatRate") });
            }
        }

        public IEnumerable<BadPricesReport> GetBadPricesReports()
        {
            return QueryBadPricesReports("ORDER BY id");
        }

        public IEnumerable<BadPricesReport> GetBadPricesReportsByAssortmentId(long assortmentId)
        {
            // Only report forms linked to the good through badPricesReportAssortment.
            return QueryBadPricesReports(
                "WHERE id IN (SELECT reportId FROM badPricesReportAssortment WHERE assortmentId = @p0) ORDER BY id", assortmentId);
        }

        public BadPricesReport GetBadPricesReport(long reportId)
        {
            return QueryBadPricesReports("WHERE id = @p0", reportId).FirstOrDefault();
        }

        public IEnumerable<BadMobilePricesReport> GetBadMobilePricesReports()
        {
            return QueryBadMobilePricesReports("ORDER BY id");
        }

        public BadMobilePricesReport GetBadMobilePricesReport(int reportId)
        {
            return QueryBadMobilePricesReports("WHERE id = @p0", reportId).FirstOrDefault();
        }

        private Assortment QueryAssortment(string where, params object[] args)
        {
            using (var context = Open())
            {
                // The caller's text must be a bare WHERE clause because ORDER BY id LIMIT 1 is
                // added after it. With several matches the lowest id is returned, and with none
                // the result is null.
                return context.Query("SELECT " + AssortmentColumns + " FROM assortment " + where + " ORDER BY id LIMIT 1", ReadAssortment, args)
                    .FirstOrDefault();
            }
        }

        private static Assortment ReadAssortment(System.Data.IDataRecord r)
        {
            // IsCountableStr comes from the same isCountable value as IsCountable, so the two
            // always agree. A null assortmentGroupId becomes 0.
            return new Assortment
            {
                Key = new Key(r.GetLong("id")),
                Code = r.GetInt("code"),
                ExtCode = r.GetText("extCode"),
                Name = r.GetText("name"),
                Name2 = r.GetText("name2"),
                Name3 = r.GetText("name3"),
                MeasureName = r.GetText("measureName"),
                IsCountable = r.GetBool("isCountable"),
                IsCountableStr = r.GetBool("isCountable") ? "штучный" : "весовой",
                Price = r.GetDec("price"),
                PriceDiscount = r.GetDecOrNull("priceDiscount"),
                RestQty = r.GetDecOrNull("restQty"),
                InTransitQty = r.GetDecOrNull("inTransitQty"),
                ReportId = r.GetIntOrNull("reportId"),
                IsDenyIncome = r.GetBool("isDenyIncome"),
                AssortmentGroupId = r.GetLongOrNull("assortmentGroupId") ?? 0
            };
        }

        private IList<AssortmentGroup> QueryGroups(string where, params object[] args)
        {
            using (var context = Open())
            {
                // childCount is a correlated subquery that counts each group's direct children
                // only, not deeper levels. The where text is appended as is, so callers add their
                // own ORDER BY. parentId is read once to test for null and again to build the Key.
                return context.Query("SELECT id, name, parentId, (SELECT COUNT(*) FROM assortmentGroup c WHERE c.parentId = g.id) AS childCount FROM assortmentGroup g " + where,
                    r => new AssortmentGroup
                    {
                        Key = new Key(r.GetLong("id")), Name = r.GetText("name"),
                        ParentId = r.GetLongOrNull("parentId").HasValue ? new Key(r.GetLong("parentId")) : null,
                        ChildCount = r.GetLong("childCount")
                    },
                    args);
            }
        }

        private IList<Contractor> QueryContractors(string nameOrInnFilter, string condition, object conditionArg)
        {
            // @p0 IS NULL makes the text filter optional: a null pattern lets every row pass.
            var sql = "SELECT " + ContractorColumns + " FROM contractor c WHERE (@p0 IS NULL OR c.name LIKE @p0 OR c.inn LIKE @p0)";
            if (condition != null)
                sql += " AND " + condition;
            // c.id breaks ties between contractors with the same name, so the order stays the same
            // from call to call.
            sql += " ORDER BY c.name, c.id";

            // Example: a filter of 77 becomes %77%, which matches any name or INN containing 77.
            // Null or empty gives null, which turns the filter off.
            var like = string.IsNullOrEmpty(nameOrInnFilter) ? null : "%" + nameOrInnFilter + "%";
            // The array must match the placeholders: with a condition it binds @p0 and @p1, and
            // without one only @p0.
            var args = condition != null ? new[] { like, conditionArg } : new object[] { like };
            using (var context = Open())
            {
                return context.Query(sql, r => new Contractor
                {
                    Key = new Key(r.GetLong("id")),
                    Name = r.GetText("name"),
                    Inn = r.GetText("inn"),
                    ExtCode = r.GetText("extCode"),
                    DenyManualCreate_Type_1 = r.GetBool("denyManualCreate")
                }, args);
            }
        }

        private IList<BadPricesReport> QueryBadPricesReports(string where, params object[] args)
        {
            using (var context = Open())
            {
                // The where text is appended as is; ids are read as int.
                return context.Query("SELECT id, nameLong FROM badPricesReport " + where,
                    r => new BadPricesReport { Id = r.GetInt("id"), NameLong = r.GetText("nameLong") }, args);
            }
        }

        private IList<BadMobilePricesReport> QueryBadMobilePricesReports(string where, params object[] args)
        {
            using (var context = Open())
            {
                // Same shape as QueryBadPricesReports, but reading badMobilePricesReport.
                return context.Query("SELECT id, nameLong FROM badMobilePricesReport " + where,
                    r => new BadMobilePricesReport { Id = r.GetInt("id"), NameLong = r.GetText("nameLong") }, args);
            }
        }
    }
}
