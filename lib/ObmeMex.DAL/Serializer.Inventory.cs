/*
 * Reads one inventory from the SQLite file into an "inventory" document with three tables: the
 * header, its item rows and its product groups. All three queries filter by the same id, taken
 * from the key and bound as @p0.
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
        /// Опись для передачи на сервер: документ "inventory" с таблицами inventory (шапка, с кодом и именем
        /// ведомости), inventoryItem (строки) и inventoryGroup (группы товаров описи).
        /// </summary>
        public static void SerializeInventory(IExecutionContextFactory contextFactory, Key inventoryKey, string dbFullFileName,
                                              IWriterFilter filter, Stream stream)
        {
            // A null key is rejected before the database file is checked or opened.
            if (inventoryKey == null) throw new ArgumentNullException("inventoryKey");
            var id = inventoryKey.GetLongValue();
            WriteFile(contextFactory, dbFullFileName, stream, "inventory", filter, (writer, context) =>
            {
                // The LEFT JOIN keeps the header even when its sheet row is missing; sheet code
                // and name then come out null.
                writer.WriteTable(context, "inventory",
                    "SELECT i.id, i.inventorySheetId, s.extCode AS inventorySheetExtCode, s.name AS inventorySheetName, i.extCode, i.number, " +
                    "i.mode, i.hasAssortmentGroups, i.canAddAssortments, i.fio, i.comment, i.isApproved " +
                    "FROM inventory i LEFT JOIN inventorySheet s ON s.id = i.inventorySheetId WHERE i.id = @p0", id);
                // Item rows are written in id order.
                writer.WriteTable(context, "inventoryItem",
                    "SELECT id, inventoryId, assortmentId, assortmentExtCode, assortmentName, price, qtyNeed, qtyFact " +
                    "FROM inventoryItem WHERE inventoryId = @p0 ORDER BY id", id);
                // Ordered by id, although id is not among the selected columns.
                writer.WriteTable(context, "inventoryGroup",
                    "SELECT inventoryId, assortmentGroupId, name FROM inventoryGroup WHERE inventoryId = @p0 ORDER BY id", id);
            });
        }
    }
}
