/*
 * Stores inventory sheets with their inventories, planned and counted items, assortment groups and
 * barcodes in one SQLite file, and keeps an integer counter in a text file beside it.
 * GetInventorySheets builds the sheet tree with its inventories from two queries. LoadInventory
 * fills one inventory's items and groups, completing names, prices and groups from the given
 * ISpravDataSource when one is passed. Inventory and sheet deletions remove child rows in a single
 * transaction through a shared helper. New rows take their keys from NewKey, and each key is
 * written back to the object only after the insert.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>
    /// Ведомости и описи подразделения в inventory.sqlite. Файл получается с сервера целиком (ведомости,
    /// описи, плановые строки и штрих-коды описей); описи, их группы и строки создаются и правятся на терминале.
    /// </summary>
    public class InventoryDataSourceSqlite : SqliteDataSource, IInventoryDataSource
    {
        /// <summary>
        /// inventoryItem holds both planned (qtyNeed) and counted (qtyFact) quantities, and
        /// inventoryBarcode is indexed on (inventoryId, barcode) to serve GetBarcode.
        /// </summary>
        public static readonly DbSchema Schema = new DbSchema("inventory.sqlite",
            new DbTable("inventorySheet",
                "id INTEGER PRIMARY KEY",
                "extCode TEXT",
                "name TEXT",
                "date TEXT"),
            new DbTable("inventory",
                "id INTEGER PRIMARY KEY",
                "inventorySheetId INTEGER NOT NULL",
                "extCode TEXT",
                "number TEXT",
                "mode INTEGER NOT NULL DEFAULT 0",
                "hasAssortmentGroups INTEGER NOT NULL DEFAULT 0",
                "canAddAssortments INTEGER NOT NULL DEFAULT 0",
                "fio TEXT",
                "comment TEXT",
                "isApproved INTEGER NOT NULL DEFAULT 0"),
            new DbTable("inventoryItem",
                "id INTEGER PRIMARY KEY",
                "inventoryId INTEGER NOT NULL",
                "assortmentId INTEGER",
                "assortmentExtCode TEXT",
                "assortmentName TEXT",
                "assortmentName2 TEXT",
                "assortmentName3 TEXT",
                "price REAL",
                "qtyNeed REAL",
                "qtyFact REAL",
                "priceTotal REAL"),
            new DbTable("inventoryGroup",
                "id INTEGER PRIMARY KEY",
                "inventoryId INTEGER NOT NULL",
                "assortmentGroupId INTEGER NOT NULL",
                "name TEXT"),
            new DbTable("inventoryBarcode",
                "id INTEGER PRIMARY KEY",
                "inventoryId INTEGER NOT NULL",
                "barcode TEXT NOT NULL",
                "assortmentId INTEGER NOT NULL",
                "multiplier REAL NOT NULL DEFAULT 1"))
            .Index("CREATE INDEX IF NOT EXISTS ix_inventory_inventorySheetId ON inventory (inventorySheetId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_inventoryItem_inventoryId ON inventoryItem (inventoryId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_inventoryGroup_inventoryId ON inventoryGroup (inventoryId)")
            .Index("CREATE INDEX IF NOT EXISTS ix_inventoryBarcode_barcode ON inventoryBarcode (inventoryId, barcode)");

        public InventoryDataSourceSqlite(IDbCreator dbCreator, string fullFileName)
            : base(dbCreator, fullFileName, Schema)
        {
        }

        public IEnumerable<InventorySheet> GetInventorySheets()
        {
            using (var context = Open())
            {
                // Sheets are sorted by name, then id, and this list is what the caller receives;
                // the dictionary only lets inventories find their sheet.
                var sheets = context.Query("SELECT id, name FROM inventorySheet ORDER BY name, id",
                    r => new InventorySheet { Key = new Key(r.GetLong("id")), Name = r.GetText("name") });
                var byId = sheets.ToDictionary(s => s.Key.GetLongValue());
                // This query runs for its side effect: the lambda attaches each row to its sheet,
                // and the returned list is discarded. Query returns a list, so the lambda has run
                // for every row before the method returns.
                context.Query(
                    "SELECT id, inventorySheetId, extCode, number, mode, hasAssortmentGroups, canAddAssortments, fio, comment, isApproved " +
                    "FROM inventory ORDER BY id",
                    r =>
                    {
                        InventorySheet sheet;
                        // An inventory whose sheet id matches no sheet row yields null and is
                        // attached nowhere, so it is left out of the result.
                        if (!byId.TryGetValue(r.GetLong("inventorySheetId"), out sheet))
                            return (Inventory)null;
                        var inventory = new Inventory(sheet)
                        {
                            Key = new Key(r.GetLong("id")),
                            ExtCode = r.GetText("extCode"),
                            Number = r.GetText("number"),
                            Mode = (InventoryMode)r.GetInt("mode"),
                            HasAssortmentGroups = r.GetBool("hasAssortmentGroups"),
                            CanAddAssortments = r.GetBool("canAddAssortments"),
                            Fio = r.GetText("fio"),
                            Comment = r.GetText("comment"),
                            IsApproved = r.GetBool("isApproved"),
                        };
                        sheet.Inventories.Add(inventory);
                        return inventory;
                    });
                return sheets;
            }
        }

        public void LoadInventory(Inventory inventory, ISpravDataSource spravDataSource)
        {
            if (inventory == null) throw new System.ArgumentNullException("inventory");
            var id = inventory.Key.GetLongValue();
            IList<InventoryItem> items;
            IList<KeyValuePair<long, string>> groups;
            using (var context = Open())
            {
                // Items and group pairs are read over one connection; the ISpravDataSource lookups
                // happen after it is closed.
                items = context.Query(
                    "SELECT id, assortmentId, assortmentExtCode, assortmentName, assortmentName2, assortmentName3, price, qtyNeed, qtyFact, priceTotal " +
                    "FROM inventoryItem WHERE inventoryId = @p0 ORDER BY id",
                    r => new InventoryItem(inventory)
                    {
                        Key = new Key(r.GetLong("id")),
                        AssortmentId = r.GetLong("assortmentId"),
                        AssortmentExtCode = r.GetText("assortmentExtCode"),
                        AssortmentName = r.GetText("assortmentName"),
                        AssortmentName2 = r.GetText("assortmentName2"),
                        AssortmentName3 = r.GetText("assortmentName3"),
                        Price = r.GetDecOrNull("price"),
                        QtyNeed = r.GetDecOrNull("qtyNeed"),
                        QtyFact = r.GetDecOrNull("qtyFact"),
                        PriceTotal = r.GetDecOrNull("priceTotal"),
                    }, id);
                groups = context.Query("SELECT assortmentGroupId, name FROM inventoryGroup WHERE inventoryId = @p0 ORDER BY id",
                    r => new KeyValuePair<long, string>(r.GetLong("assortmentGroupId"), r.GetText("name")), id);
            }

            // Existing items are cleared so that a reload replaces them rather than adding
            // duplicates.
            inventory.InventoryItems.Clear();
            foreach (var item in items)
            {
                // Плановые строки с сервера могут нести только товар: недостающее берётся из справочника.
                if (spravDataSource != null && item.AssortmentName == null)
                {
                    // Only rows without a name are completed. Ext code and price are filled only
                    // when missing, while all three names are taken from the assortment. If the
                    // lookup returns null, the row keeps what it had.
                    var assortment = spravDataSource.GetAssortmentById(item.AssortmentId);
                    if (assortment != null)
                    {
                        item.AssortmentExtCode = item.AssortmentExtCode ?? assortment.ExtCode;
                        item.AssortmentName = assortment.Name;
                        item.AssortmentName2 = assortment.Name2;
                        item.AssortmentName3 = assortment.Name3;
                        item.Price = item.Price ?? assortment.Price;
                    }
                }
                inventory.InventoryItems.Add(item);
            }

            // Groups already on the object are removed first so that the stored list replaces
            // them.
            foreach (var group in inventory.GetAssortmentGroups())
                inventory.RemoveAssortmentGroup(group.Key);
            foreach (var pair in groups)
            {
                // A group from ISpravDataSource is preferred; without a source, or when it returns
                // null, a new AssortmentGroup is built from the stored id and name, so the group
                // is still kept.
                var group = spravDataSource != null ? spravDataSource.GetAssortmentGroup(pair.Key) : null;
                inventory.AddAssortmentGroup(group ?? new AssortmentGroup { Key = new Key(pair.Key), Name = pair.Value });
            }
        }

        public void DeleteInventory(long inventoryId)
        {
            using (var context = Open())
                context.InTransaction(() => DeleteInventory(context, "= @p0", inventoryId));
        }

        public void DeleteInventorySheet(long inventorySheetId)
        {
            using (var context = Open())
                context.InTransaction(() =>
                {
                    // Child rows go before inventory rows because the IN subquery reads the
                    // inventory table. For sheet 7 with inventories 10 and 11, the items, groups
                    // and barcodes of both are deleted, then inventories 10 and 11, then sheet 7.
                    DeleteInventory(context, "IN (SELECT id FROM inventory WHERE inventorySheetId = @p0)", inventorySheetId);
                    context.Execute("DELETE FROM inventorySheet WHERE id = @p0", inventorySheetId);
                });
        }

        public decimal GetInventoryItemSum(long inventoryId)
        {
            using (var context = Open())
                return ToDecimal(context.Scalar(
                    "SELECT SUM(IFNULL(qtyFact, 0) * IFNULL(price, 0)) FROM inventoryItem WHERE inventoryId = @p0", inventoryId));
        }

        public decimal GetInventoryItemQty(long inventoryId)
        {
            using (var context = Open())
                return ToDecimal(context.Scalar("SELECT SUM(IFNULL(qtyFact, 0)) FROM inventoryItem WHERE inventoryId = @p0", inventoryId));
        }

        public void UpdateInventory(Inventory inventory)
        {
            if (inventory == null) throw new System.ArgumentNullException("inventory");
            using (var context = Open())
                context.Execute(
                    "UPDATE inventory SET extCode = @p1, number = @p2, mode = @p3, hasAssortmentGroups = @p4, canAddAssortments = @p5, " +
                    "fio = @p6, comment = @p7, isApproved = @p8 WHERE id = @p0",
                    inventory.Key.GetLongValue(), inventory.ExtCode, inventory.Number, inventory.Mode, inventory.HasAssortmentGroups,
                    inventory.CanAddAssortments, inventory.Fio, inventory.Comment, inventory.IsApproved);
        }

        public void CreateInventory(Inventory inventory)
        {
            if (inventory == null) throw new System.ArgumentNullException("inventory");
            // The sheet must already be saved, since its key is stored as inventorySheetId.
            if (inventory.InventorySheet == null || inventory.InventorySheet.Key == null)
                throw new System.ArgumentException("Опись не принадлежит сохранённой ведомости.", "inventory");
            using (var context = Open())
            {
                // Unlike IncomeDataSourceSqlite, the key is used as NewKey returns it, without
                // negation.
                var id = NewKey(context, "inventory");
                context.Execute(
                    "INSERT INTO inventory (id, inventorySheetId, extCode, number, mode, hasAssortmentGroups, canAddAssortments, fio, comment, isApproved) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    id, inventory.InventorySheet.Key.GetLongValue(), inventory.ExtCode, inventory.Number, inventory.Mode,
                    inventory.HasAssortmentGroups, inventory.CanAddAssortments, inventory.Fio, inventory.Comment, inventory.IsApproved);
                inventory.Key = new Key(id);
            }
        }

        public int GetInventoryCounter()
        {
            int value;
            // A missing file, or text that does not parse as an integer, gives 0; invariant
            // culture keeps the stored text independent of the device locale.
            var text = System.IO.File.Exists(CounterFile) ? System.IO.File.ReadAllText(CounterFile) : null;
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public void SetInventoryCounter(int value)
        {
            // Overwrites the whole file with the value in invariant culture, matching the parsing
            // in GetInventoryCounter.
            System.IO.File.WriteAllText(CounterFile, value.ToString(CultureInfo.InvariantCulture));
        }

        // Счётчик лежит рядом с файлом (inventory.counter): получение описей заменяет inventory.sqlite целиком.
        private string CounterFile
        {
            get { return System.IO.Path.ChangeExtension(FullFileName, ".counter"); }
        }

        public void AddAssortmentGroup(Inventory inventory, AssortmentGroup assortmentGroup)
        {
            if (inventory == null) throw new System.ArgumentNullException("inventory");
            if (assortmentGroup == null) throw new System.ArgumentNullException("assortmentGroup");
            using (var context = Open())
            {
                // No existing row is checked, so adding the same group twice stores two rows, and
                // DeleteAssortmentGroup removes all rows for that pair at once. The name is stored
                // so that LoadInventory can rebuild the group without an ISpravDataSource.
                var id = NewKey(context, "inventoryGroup");
                context.Execute("INSERT INTO inventoryGroup (id, inventoryId, assortmentGroupId, name) VALUES (@p0, @p1, @p2, @p3)",
                    id, inventory.Key.GetLongValue(), assortmentGroup.Key.GetLongValue(), assortmentGroup.Name);
            }
        }

        public void DeleteAssortmentGroup(Inventory inventory, AssortmentGroup assortmentGroup)
        {
            if (inventory == null) throw new System.ArgumentNullException("inventory");
            if (assortmentGroup == null) throw new System.ArgumentNullException("assortmentGroup");
            using (var context = Open())
                context.Execute("DELETE FROM inventoryGroup WHERE inventoryId = @p0 AND assortmentGroupId = @p1",
                    inventory.Key.GetLongValue(), assortmentGroup.Key.GetLongValue());
        }

        public void DeleteInventoryItem(long inventoryItemId)
        {
            using (var context = Open())
                context.Execute("DELETE FROM inventoryItem WHERE id = @p0", inventoryItemId);
        }

        public InventoryBarcode GetBarcode(long inventoryId, string barcode)
        {
            using (var context = Open())
                return context.Query(
                    "SELECT barcode, assortmentId, multiplier FROM inventoryBarcode WHERE inventoryId = @p0 AND barcode = @p1 ORDER BY id LIMIT 1",
                    r => new InventoryBarcode
                    {
                        Barcode = r.GetText("barcode"),
                        AssortmentId = r.GetLong("assortmentId"),
                        Multiplier = r.GetDec("multiplier"),
                    }, inventoryId, barcode).FirstOrDefault();
        }

        public void CreateInventoryItem(InventoryItem inventoryItem)
        {
            if (inventoryItem == null) throw new System.ArgumentNullException("inventoryItem");
            using (var context = Open())
            {
                // The owning inventory must already be saved, since its key becomes inventoryId;
                // the new key is set on the item only after the insert.
                var id = NewKey(context, "inventoryItem");
                context.Execute(
                    "INSERT INTO inventoryItem (id, inventoryId, assortmentId, assortmentExtCode, assortmentName, assortmentName2, assortmentName3, " +
                    "price, qtyNeed, qtyFact, priceTotal) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                    id, inventoryItem.Inventory.Key.GetLongValue(), inventoryItem.AssortmentId, inventoryItem.AssortmentExtCode,
                    inventoryItem.AssortmentName, inventoryItem.AssortmentName2, inventoryItem.AssortmentName3, inventoryItem.Price,
                    inventoryItem.QtyNeed, inventoryItem.QtyFact, inventoryItem.PriceTotal);
                inventoryItem.Key = new Key(id);
            }
        }

        public void UpdateInventoryItem(InventoryItem inventoryItem)
        {
            if (inventoryItem == null) throw new System.ArgumentNullException("inventoryItem");
            using (var context = Open())
                context.Execute(
                    "UPDATE inventoryItem SET assortmentId = @p1, assortmentExtCode = @p2, assortmentName = @p3, assortmentName2 = @p4, " +
                    "assortmentName3 = @p5, price = @p6, qtyNeed = @p7, qtyFact = @p8, priceTotal = @p9 WHERE id = @p0",
                    inventoryItem.Key.GetLongValue(), inventoryItem.AssortmentId, inventoryItem.AssortmentExtCode, inventoryItem.AssortmentName,
                    inventoryItem.AssortmentName2, inventoryItem.AssortmentName3, inventoryItem.Price, inventoryItem.QtyNeed,
                    inventoryItem.QtyFact, inventoryItem.PriceTotal);
        }

        private static void DeleteInventory(IExecutionContext context, string idCondition, long id)
        {
            // idCondition is spliced into every statement and always compares against @p0; the
            // inventory table goes last because a subquery condition selects from it.
            context.Execute("DELETE FROM inventoryItem WHERE inventoryId " + idCondition, id);
            context.Execute("DELETE FROM inventoryGroup WHERE inventoryId " + idCondition, id);
            context.Execute("DELETE FROM inventoryBarcode WHERE inventoryId " + idCondition, id);
            context.Execute("DELETE FROM inventory WHERE id " + idCondition, id);
        }

        private static decimal ToDecimal(object value)
        {
            // A null scalar becomes 0; any other value is converted with invariant culture.
            return value == null ? 0m : System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }
}
