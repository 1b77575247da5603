/*
 * Reads one outgo header and its item rows from the SQLite file into an "outgo" document. Both
 * queries are bound to the same id taken from the key.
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
        /// Расходная накладная для передачи на сервер: документ "outgo" с таблицами outgo (заголовок)
        /// и outgoItem (строки; id строки сервер возвращает как "row_id:&lt;id&gt;" с кодом строки).
        /// </summary>
        public static void SerializeOutgo(IExecutionContextFactory contextFactory, Key outgoKey, string dbFullFileName,
                                          IWriterFilter filter, Stream stream)
        {
            // A null key is rejected before the database file is looked at.
            if (outgoKey == null) throw new ArgumentNullException("outgoKey");
            // Converted once, so the header and item queries share the same value.
            var id = outgoKey.GetLongValue();
            WriteFile(contextFactory, dbFullFileName, stream, "outgo", filter, (writer, context) =>
            {
                writer.WriteTable(context, "outgo",
                    "SELECT id, extCode, number, date, contractorId, contractorName, contractorExtCode, divisionInName, " +
                    "contractorBuyerName, canAddAssortments, comment, isApproved, fds, lds FROM outgo WHERE id = @p0", id);
                // Items are the rows whose outgoId equals the header id, in id order; fdm and ldm
                // are sent as stored.
                writer.WriteTable(context, "outgoItem",
                    "SELECT id, outgoId, extCode, assortmentId, assortmentExtCode, assortmentName, qtyNeed, qtyFact, fdm, ldm " +
                    "FROM outgoItem WHERE outgoId = @p0 ORDER BY id", id);
            });
        }
    }
}
