/*
 * Keeps goods-receipt invoices in two SQLite files and shows them as one set. The reference file
 * is refreshed from received files by Merge, while every create and update from the terminal goes
 * to the local file through OpenLocal. GetIncomes and GetItems combine the two: they load
 * reference rows first, then local rows with the same id replace them and local-only rows are
 * appended. Barcode lookups read the reference file alone, since only it has barcode data, and
 * deletions act on both files. The column-list constants are shared by readers and writers, so
 * their order must match the parameter order in WriteHeader and WriteItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Dtos;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// Приходные накладные в двух файлах: income.sqlite - как получено с сервера (Schema), income.local.sqlite -
    /// введённое на ТСД (LocalSchema). Строка заголовка или накладной в локальном файле - полная копия и заменяет
    /// полученную с тем же ключом; созданное на ТСД получает отрицательные ключи, чтобы не совпасть с ключами сервера.
    /// </summary>
    public class IncomeDataSourceSqlite : SqliteDataSource, IIncomeDataSource
    {
        private const string HeaderColumns = "id, number, date, contractorId, contractorName, contractorExtCode, extCode, comment, canAddAssortments";

        /// <summary>
        /// Item columns present in both files; reads of the reference file use only these because
        /// it has no fact columns.
        /// </summary>
        private const string ItemColumns = "id, incomeId, assortmentId, assortmentExtCode, assortmentName, assortmentName2, assortmentName3, " +
                                           "veDateBirth, dPost, qtyNeed, priceNeed, vatNeed, isCountable";

        private const string LocalItemColumns = ItemColumns + ", qtyFact, priceFact, priceFactTotal, vatFact, extCode, fdm, ldm";

        /// <summary>
        /// barcode, expectedRowCount and the incomeBarcode table exist only in this schema, so
        /// barcode lookups and those two header values always come from the reference file.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("income.sqlite",
            new DbTable("income",
                "id INTEGER PRIMARY KEY",
                "number TEXT",
                "date TEXT",
                "contractorId INTEGER",
                "contractorName TEXT",
                "contractorExtCode TEXT",
                "extCode TEXT",
                "comment TEXT",
                "canAddAssortments INTEGER NOT NULL DEFAULT 0",
                "barcode TEXT",
                "expectedRowCount INTEGER"),
            new DbTable("incomeItem",
                "id INTEGER PRIMARY KEY",
                "incomeId INTEGER NOT NULL",
                "assortmentId INTEGER",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "assortmentName2 TEXT",
                "assortmentName3 TEXT",
                "veDateBirth TEXT",
                "dPost TEXT",
                "qtyNeed REAL",
                "priceNeed REAL",
                "vatNeed REAL NOT NULL DEFAULT 0",
                "isCountable INTEGER NOT NULL DEFAULT 1"),
            new DbTable("incomeBarcode",
                "id INTEGER PRIMARY KEY",
                "incomeId INTEGER NOT NULL",
                "barcode TEXT",
                "assortmentId INTEGER",
                "multiplier REAL NOT NULL DEFAULT 1"))
            .Index("CREATE INDEX IF NOT EXISTS ix_incomeItem_incomeId ON incomeItem (incomeId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_incomeBarcode_barcode ON incomeBarcode (barcode)");

        /// <summary>
        /// Mirrors the reference tables but adds the approval flag and fds/lds dates on headers and
        /// the fact quantity, price, VAT and fdm/ldm columns on items; it has no barcode table.
        /// </summary>
        public static readonly DbSchema LocalSchema = new DbSchema("income.local.sqlite",
            new DbTable("income",
                "id INTEGER PRIMARY KEY",
                "number TEXT",
                "date TEXT",
                "contractorId INTEGER",
                "contractorName TEXT",
                "contractorExtCode TEXT",
                "extCode TEXT",
                "comment TEXT",
                "canAddAssortments INTEGER NOT NULL DEFAULT 0",
                "isApproved INTEGER NOT NULL DEFAULT 0",
                "fds TEXT",
                "lds TEXT"),
            new DbTable("incomeItem",
                "id INTEGER PRIMARY KEY",
                "incomeId INTEGER NOT NULL",
                "assortmentId INTEGER",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "assortmentName2 TEXT",
                "assortmentName3 TEXT",
                "veDateBirth TEXT",
                "dPost TEXT",
                "qtyNeed REAL",
                "priceNeed REAL",
                "vatNeed REAL NOT NULL DEFAULT 0",
                "isCountable INTEGER NOT NULL DEFAULT 1",
                "qtyFact REAL",
                "priceFact REAL",
                "priceFactTotal REAL",
                "vatFact REAL NOT NULL DEFAULT 0",
                "extCode TEXT",
                "fdm TEXT",
                "ldm TEXT"))
            .Index("CREATE INDEX IF NOT EXISTS ix_incomeItem_incomeId ON incomeItem (incomeId)");

        public IncomeDataSourceSqlite(IDbCreator dbCreator, string fullFileName, string localFullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
            // Only the local path is checked here; the reference path is handed to the base
            // constructor.
            if (localFullFileName == null) throw new ArgumentNullException("localFullFileName");
            LocalFullFileName = localFullFileName;
        }

        public string ReferenceFullFileName
        {
            get { return FullFileName; }
        }

        public string LocalFullFileName { get; private set; }

        /// <summary>
        /// Hides the base method rather than overriding it, so it runs only when called through
        /// this class's type; a call through a SqliteDataSource reference handles the reference
        /// file alone.
        /// </summary>
        public new void CreateIfNotExists()
        {
            base.CreateIfNotExists();
            DbCreator.CreateIfNotExists(LocalFullFileName, LocalSchema);
        }

        public new void Upgrade()
        {
            // Upgrades the reference file first, then the local one; like CreateIfNotExists, this
            // is reached only through this class's type.
            base.Upgrade();
            DbCreator.Upgrade(LocalFullFileName, LocalSchema);
        }

        public bool IsRefExists()
        {
            return IsExists();
        }

        public bool IsLocalExists()
        {
            // Checks the local file directly on disk, with no schema check of its own.
            return File.Exists(LocalFullFileName);
        }

        public Version GetRefSchemaVersion()
        {
            // Reports the reference file's version only; the local file's version is not read
            // here.
            return GetSchemaVersion();
        }

        /// <summary>
        /// Накладные полученного файла заменяют те же накладные (их строки и штрих-коды - целиком),
        /// остальные остаются; введённое на ТСД не трогается.
        /// </summary>
        public new void Merge(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            IList<long> received;
            // Ids are collected and the received file is closed before the reference file is
            // opened for the deletes.
            using (var source = DbCreator.Open(fileName))
                received = source.Query("SELECT id FROM income", r => r.GetLong("id"));
            // Existing item and barcode rows of every received invoice are removed in one
            // transaction before merging, so rows that the received file no longer lists for that
            // invoice do not survive; header rows are not deleted here.
            using (var context = Open())
                context.InTransaction(() =>
                {
                    foreach (var id in received)
                    {
                        context.Execute("DELETE FROM incomeItem WHERE incomeId = @p0", id);
                        context.Execute("DELETE FROM incomeBarcode WHERE incomeId = @p0", id);
                    }
                });
            // The local file is never touched, so terminal edits to a received invoice keep
            // overriding it after the merge.
            DbCreator.Merge(FullFileName, fileName, Schema);
        }

        public IEnumerable<Income> GetIncomes()
        {
            // Keyed by id so that a local row can replace the reference row with the same key.
            var incomes = new Dictionary<long, Income>();
            using (var context = Open())
                foreach (var income in context.Query("SELECT " + HeaderColumns + ", barcode, expectedRowCount FROM income ORDER BY id",
                    r =>
                    {
                        var income = ReadHeader(r);
                        income.Barcode = r.GetText("barcode");
                        var rows = r.GetLongOrNull("expectedRowCount");
                        income.ExpectedRowCount = rows.HasValue ? (uint?) rows.Value : null;
                        return income;
                    }))
                    incomes[income.Key.GetLongValue()] = income;

            // Local headers lack barcode and expectedRowCount, so those two values are copied from
            // the reference row with the same id before the local row replaces it; a local-only
            // invoice leaves them unset.
            using (var context = OpenLocal())
                foreach (var local in context.Query("SELECT " + HeaderColumns + ", isApproved, fds, lds FROM income ORDER BY id",
                    r =>
                    {
                        var income = ReadHeader(r);
                        income.IsApproved = r.GetBool("isApproved");
                        income.Fds = r.GetDateOrNull("fds");
                        income.Lds = r.GetDateOrNull("lds");
                        return income;
                    }))
                {
                    var id = local.Key.GetLongValue();
                    Income received;
                    if (incomes.TryGetValue(id, out received))
                    {
                        local.Barcode = received.Barcode;
                        local.ExpectedRowCount = received.ExpectedRowCount;
                    }
                    // CreateIncome gives new invoices negative ids, so the sign marks an invoice
                    // made on the terminal; for example, a local copy of received invoice 12 gets
                    // false and new invoice -3 gets true.
                    local.IsLocallyCreated = id < 0;
                    incomes[id] = local;
                }

            return incomes.Values.ToList();
        }

        public void LoadIncome(Income income)
        {
            if (income == null) throw new ArgumentNullException("income");
            // Items are replaced rather than appended, so a second call leaves a single set;
            // GetItems returns the list with local rows already applied.
            income.IncomeItems.Clear();
            foreach (var item in GetItems(income.Key.GetLongValue()))
                income.IncomeItems.Add(item);
        }

        public IEnumerable<long> GetIncomeKeysByIncomeItemBarcode(string barcode)
        {
            // Reads only the reference file, the only one with incomeBarcode rows, so invoices
            // created on the terminal are never found this way.
            using (var context = Open())
                return context.Query("SELECT DISTINCT incomeId FROM incomeBarcode WHERE barcode = @p0", r => r.GetLong("incomeId"), barcode);
        }

        public IEnumerable<long> GetIncomeKeysByAssortmentKey(long assortmentId)
        {
            const string sql = "SELECT DISTINCT incomeId FROM incomeItem WHERE assortmentId = @p0";
            IList<long> keys;
            using (var context = Open())
                keys = context.Query(sql, r => r.GetLong("incomeId"), assortmentId);
            // Both files are searched because items added on the terminal exist only locally;
            // Union drops an id found in both, so {5, 7} and {7, -2} give {5, 7, -2}.
            using (var context = OpenLocal())
                return keys.Union(context.Query(sql, r => r.GetLong("incomeId"), assortmentId)).ToList();
        }

        public void DeleteIncome(long key)
        {
            // The local copy is deleted first, and each file gets its own transaction. The
            // reference file's barcodes, items and header are then removed, so GetIncomes cannot
            // fall back to the received version.
            using (var context = OpenLocal())
                context.InTransaction(() =>
                {
                    context.Execute("DELETE FROM incomeItem WHERE incomeId = @p0", key);
                    context.Execute("DELETE FROM income WHERE id = @p0", key);
                });
            using (var context = Open())
                context.InTransaction(() =>
                {
                    context.Execute("DELETE FROM incomeBarcode WHERE incomeId = @p0", key);
                    context.Execute("DELETE FROM incomeItem WHERE incomeId = @p0", key);
                    context.Execute("DELETE FROM income WHERE id = @p0", key);
                });
        }

        public void CreateIncome(Income income)
        {
            if (income == null) throw new ArgumentNullException("income");
            using (var context = OpenLocal())
            {
                // NewKey's result is negated so that invoices made on the terminal get negative
                // ids, which GetIncomes marks as locally created; a key of 4 becomes -4.
                var id = -NewKey(context, "income");
                WriteHeader(context, id, income);
                // The key is set on the object only after the row is written, so a failed insert
                // leaves the object without a new key.
                income.Key = new Key(id);
                income.IsLocallyCreated = true;
            }
        }

        public void UpdateIncome(Income income)
        {
            if (income == null) throw new ArgumentNullException("income");
            // Writes a full header copy to the local file, even for a received invoice. From then
            // on that copy overrides the reference row in GetIncomes, while barcode and expected
            // row count still come from the reference file.
            using (var context = OpenLocal())
                WriteHeader(context, income.Key.GetLongValue(), income);
        }

        public IncomeBarcode GetBarcode(long incomeKey, string barcode)
        {
            // Returns null when the invoice has no such barcode; only the reference file is
            // searched.
            using (var context = Open())
                return context.Query("SELECT barcode, assortmentId, multiplier FROM incomeBarcode WHERE incomeId = @p0 AND barcode = @p1",
                    r => new IncomeBarcode
                             {
                                 Barcode = r.GetText("barcode"),
                                 AssortmentId = r.GetLong("assortmentId"),
                                 Multiplier = r.GetDec("multiplier")
                             }, incomeKey, barcode).FirstOrDefault();
        }

        public void CreateIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null) throw new ArgumentNullException("incomeItem");
            using (var context = OpenLocal())
            {
                // A negated key keeps the new row apart from received item ids, so GetItems
                // appends it after them.
                var id = -NewKey(context, "incomeItem");
                WriteItem(context, id, incomeItem);
                incomeItem.Key = new Key(id);
            }
        }

        public void UpdateIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null) throw new ArgumentNullException("incomeItem");
            // Writes the full row to the local file under the item's own id; for a received item
            // this creates a local copy that replaces it in GetItems.
            using (var context = OpenLocal())
                WriteItem(context, incomeItem.Key.GetLongValue(), incomeItem);
        }

        public void RemoveIncomeItem(IncomeItem incomeItem)
        {
            if (incomeItem == null) throw new ArgumentNullException("incomeItem");
            // The id is deleted from both files, so a received item loses its reference row as
            // well as any local copy.
            var id = incomeItem.Key.GetLongValue();
            using (var context = OpenLocal())
                context.Execute("DELETE FROM incomeItem WHERE id = @p0", id);
            using (var context = Open())
                context.Execute("DELETE FROM incomeItem WHERE id = @p0", id);
        }

        public IncomeItem GetIncomeItem(Income income, long rowId)
        {
            if (income == null) throw new ArgumentNullException("income");
            // Reloads every item of the invoice from both files and returns the merged row with
            // that id, or null if there is none.
            return GetItems(income.Key.GetLongValue()).FirstOrDefault(obj => obj.Key.GetLongValue() == rowId);
        }

        public decimal GetInvoiceItemSum(long incomeKey)
        {
            // For each row, a stored PriceFactTotal is used; only when it is null is the amount
            // computed from fact price and quantity by BuhHelper.GetSumm.
            return GetItems(incomeKey).Sum(obj => obj.PriceFactTotal ?? BuhHelper.GetSumm(obj.PriceFact, obj.QtyFact));
        }

        public decimal GetInvoiceItemCount(long incomeKey)
        {
            // Rows with a null QtyFact add 0; for example, fact quantities 2, null and 3.5 give
            // 5.5.
            return GetItems(incomeKey).Sum(obj => obj.QtyFact ?? 0);
        }

        public void SerializeIncome(long key, KeyedWriterFilter filter, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            // Looks the invoice up in the merged header list, so local copies and invoices made on
            // the terminal are found too; a missing key raises InvalidOperationException instead
            // of serializing nothing.
            var income = GetIncomes().FirstOrDefault(obj => obj.Key.GetLongValue() == key);
            if (income == null) throw new InvalidOperationException(string.Format("Приходная накладная с ключом {0} не найдена.", key));
            // Items are loaded separately because GetIncomes returns headers only.
            LoadIncome(income);
            Serializer.SerializeIncome(income, filter, stream);
        }

        private IExecutionContext OpenLocal()
        {
            // Creates the local file if it is missing before every open, so reads work before
            // anything has been written locally.
            DbCreator.CreateIfNotExists(LocalFullFileName, LocalSchema);
            return DbCreator.Open(LocalFullFileName);
        }

        /// <summary>Строки накладной: полученные, заменённые и дополненные введёнными на ТСД, в порядке ключей полученных.</summary>
        private IList<IncomeItem> GetItems(long incomeId)
        {
            // Both queries share this filter and ordering, so received rows come in key order and
            // local rows in ascending id order.
            var sql = "FROM incomeItem WHERE incomeId = @p0 ORDER BY id";
            var items = new List<IncomeItem>();
            using (var context = Open())
                items.AddRange(context.Query("SELECT " + ItemColumns + " " + sql, ReadItem, incomeId));
            using (var context = OpenLocal())
                foreach (var local in context.Query("SELECT " + LocalItemColumns + " " + sql, r =>
                    {
                        var item = ReadItem(r);
                        item.QtyFact = r.GetDecOrNull("qtyFact");
                        item.PriceFact = r.GetDecOrNull("priceFact");
                        item.PriceFactTotal = r.GetDecOrNull("priceFactTotal");
                        item.VatFact = r.GetDec("vatFact");
                        item.ExtCode = r.GetText("extCode");
                        item.Fdm = r.GetDateOrNull("fdm");
                        item.Ldm = r.GetDateOrNull("ldm");
                        return item;
                    }, incomeId))
                {
                    var id = local.Key.GetLongValue();
                    // A local row with a received id replaces that row in place, and any other
                    // local row is appended. For example, reference ids 1, 2, 3 with local ids -2,
                    // -1, 2 give 1, local 2, 3, -2, -1.
                    var index = items.FindIndex(obj => obj.Key.GetLongValue() == id);
                    if (index >= 0) items[index] = local;
                    else items.Add(local);
                }
            return items;
        }

        private static Income ReadHeader(System.Data.IDataRecord r)
        {
            return new Income
                       {
                           Key = new Key(r.GetLong("id")),
                           Number = r.GetText("number"),
                           Date = r.GetDate("date"),
                           ContractorId = r.GetLong("contractorId"),
                           ContractorName = r.GetText("contractorName"),
                           ContractorExtCode = r.GetText("contractorExtCode"),
                           ExtCode = r.GetText("extCode"),
                           Comment = r.GetText("comment"),
                           CanAddAssortments = r.GetBool("canAddAssortments"),
                       };
        }

        private static IncomeItem ReadItem(System.Data.IDataRecord r)
        {
            // Fact price and VAT start from the planned values, so a received row not yet edited
            // shows the planned price as fact. GetItems overwrites these with local values, and
            // QtyFact is not set here.
            var vatNeed = r.GetDec("vatNeed");
            return new IncomeItem
                       {
                           Key = new Key(r.GetLong("id")),
                           IncomeId = r.GetLong("incomeId"),
                           AssortmentId = r.GetLong("assortmentId"),
                           AssortmentExtCode = r.GetText("assortmentExtCode"),
                           AssortmentName = r.GetText("assortmentName"),
                           AssortmentName2 = r.GetText("assortmentName2"),
                           AssortmentName3 = r.GetText("assortmentName3"),
                           veDateBirth = r.GetText("veDateBirth"),
                           dPost = r.GetText("dPost"),
                           QtyNeed = r.GetDecOrNull("qtyNeed"),
                           PriceNeed = r.GetDecOrNull("priceNeed"),
                           PriceFact = r.GetDecOrNull("priceNeed"),
                           VatNeed = vatNeed,
                           VatFact = vatNeed,
                           IsCountable = r.GetBool("isCountable"),
                       };
        }

        private static void WriteHeader(IExecutionContext context, long id, Income income)
        {
            // INSERT OR REPLACE turns a write with an existing id into a full replacement, so
            // create and update share this method; isApproved, fds and lds follow the header
            // columns as @p9..@p11.
            context.Execute("INSERT OR REPLACE INTO income (" + HeaderColumns + ", isApproved, fds, lds) " +
                            "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                id, income.Number, income.Date, income.ContractorId, income.ContractorName, income.ContractorExtCode,
                income.ExtCode, income.Comment, income.CanAddAssortments, income.IsApproved, income.Fds, income.Lds);
        }

        private static void WriteItem(IExecutionContext context, long id, IncomeItem item)
        {
            // Uses the same replace behaviour as WriteHeader and writes every local column, so the
            // item must carry all of its values, not only the changed ones.
            context.Execute("INSERT OR REPLACE INTO incomeItem (" + LocalItemColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, " +
                            "@p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19)",
                id, item.IncomeId, item.AssortmentId, item.AssortmentExtCode, item.AssortmentName, item.AssortmentName2,
                item.AssortmentName3, item.veDateBirth, item.dPost, item.QtyNeed, item.PriceNeed, item.VatNeed, item.IsCountable,
                item.QtyFact, item.PriceFact, item.PriceFactTotal, item.VatFact, item.ExtCode, item.Fdm, item.Ldm);
        }
    }
}
