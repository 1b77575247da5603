/*
 * Writes an in-memory Income as an "income" document without opening a database. It writes one
 * header row in the "income" table, then one "incomeItem" row per item. Every item row carries the
 * header's id as incomeId, which links the two tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.DAL
{
    public static partial class Serializer
    {
        /// <summary>Пишет накладную (таблицы "income" и "incomeItem") для передачи на сервер.</summary>
        public static void SerializeIncome(Income income, IWriterFilter filter, Stream stream)
        {
            // Thrown before the writer is created, so nothing is written for a null income.
            if (income == null) throw new ArgumentNullException("income");
            using (var writer = new DataWriter(stream, "income", filter))
            {
                // Computed once and reused as the header id and as every item's incomeId.
                var id = income.Key.GetLongValue();
                // The header goes out as a one-element array because WriteRows takes a sequence of
                // rows.
                writer.WriteRows("income", new[]
                    {
                        new Dictionary<string, object>
                            {
                                {"id", id}, {"number", income.Number}, {"date", income.Date},
                                {"contractorId", income.ContractorId}, {"contractorName", income.ContractorName},
                                {"contractorExtCode", income.ContractorExtCode}, {"extCode", income.ExtCode},
                                {"comment", income.Comment}, {"barcode", income.Barcode},
                                {"canAddAssortments", income.CanAddAssortments}, {"isApproved", income.IsApproved},
                                {"isLocallyCreated", income.IsLocallyCreated}, {"fds", income.Fds}, {"lds", income.Lds}
                            }
                    });
                // Item rows are gathered first. With no items the list stays empty, and WriteRows
                // is still called with it.
                var rows = new List<IEnumerable<KeyValuePair<string, object>>>();
                foreach (var item in income.IncomeItems)
                    rows.Add(new Dictionary<string, object>
                                 {
                                     {"id", item.Key.GetLongValue()}, {"incomeId", id}, {"assortmentId", item.AssortmentId},
                                     {"assortmentExtCode", item.AssortmentExtCode}, {"assortmentName", item.AssortmentName},
                                     {"assortmentName2", item.AssortmentName2}, {"assortmentName3", item.AssortmentName3},
                                     {"veDateBirth", item.veDateBirth}, {"dPost", item.dPost},
                                     {"qtyNeed", item.QtyNeed}, {"qtyFact", item.QtyFact},
                                     {"priceNeed", item.PriceNeed}, {"priceFact", item.PriceFact},
                                     {"priceFactTotal", item.PriceFactTotal}, {"vatNeed", item.VatNeed},
                                     {"vatFact", item.VatFact}, {"isCountable", item.IsCountable},
                                     {"extCode", item.ExtCode}, {"fdm", item.Fdm}, {"ldm", item.Ldm}
                                 });
                // Written after the header, so the income table precedes incomeItem in the stream.
                writer.WriteRows("incomeItem", rows);
            }
        }
    }
}
