/*
 * Builds header text for outgo documents from the configured header fields. Each call re-reads the
 * fields through the supplied delegate, keeps used non-null ones ordered by SortOrder and then by
 * field, and falls back to number and date when none are used. The single-string form joins
 * non-empty parts with spaces and decorates number and date. The indexed methods return one
 * field's plain text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Outgoes;

namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Заголовки расходных накладных по полям, включённым в настройках (Settings.OutgoHeaderFields),
    /// в порядке их SortOrder.
    /// </summary>
    public class OutgoHeaderService : IOutgoHeaderService
    {
        private readonly Func<IEnumerable<OutgoHeaderField>> _headerFields;

        /// <summary>
        /// The default delegate asks the container's settings factory to create settings on every
        /// call, so header field changes take effect without recreating the service.
        /// </summary>
        public OutgoHeaderService()
            : this(() => ContainerKernel.GetContainer<IDomainContainer>().ResolveSettingsFactory().Create().OutgoHeaderFields)
        {
        }

        public OutgoHeaderService(Func<IEnumerable<OutgoHeaderField>> headerFields)
        {
            if (headerFields == null)
                throw new ArgumentNullException("headerFields");

            _headerFields = headerFields;
        }

        public string GetHeaderAsSingleString(Outgo outgo)
        {
            if (outgo == null)
                throw new ArgumentNullException("outgo");

            // Empty parts are dropped before joining, so a missing number leaves just "от
            // dd.MM.yyyy" with no double space. With both present the result is "№12 от
            // dd.MM.yyyy".
            var parts = GetUsedFields()
                .Select(field => GetSingleStringPart(outgo, field.Field))
                .Where(part => !string.IsNullOrEmpty(part))
                .ToArray();

            return string.Join(" ", parts);
        }

        public int GetHeaderFieldCount()
        {
            // Includes the fallback pair, so the count is at least 2.
            return GetUsedFields().Count;
        }

        public string GetHeaderField(Outgo outgo, int index)
        {
            if (outgo == null)
                throw new ArgumentNullException("outgo");

            return GetFieldText(outgo, GetOutgoHeaderField(index).Field);
        }

        public OutgoHeaderField GetOutgoHeaderField(int index)
        {
            // The index must be in 0 to GetHeaderFieldCount()-1, or the list indexer throws. The
            // list is rebuilt on every call, so a settings change between calls can shift indexes.
            return GetUsedFields()[index];
        }

        private IList<OutgoHeaderField> GetUsedFields()
        {
            // A null field set from the delegate is treated as empty.
            var fields = (_headerFields() ?? Enumerable.Empty<OutgoHeaderField>())
                .Where(field => field != null && field.IsUsed)
                .OrderBy(field => field.SortOrder)
                .ThenBy(field => field.Field)
                .ToList();

            if (fields.Count == 0)
            {
                // Fallback when no field is used: number at position 0, date at 1.
                fields.Add(new OutgoHeaderField(OutgoHeaderFields.Num, true, 0));
                fields.Add(new OutgoHeaderField(OutgoHeaderFields.Date, true, 1));
            }

            return fields;
        }

        private static string GetSingleStringPart(Outgo outgo, OutgoHeaderFields field)
        {
            var text = GetFieldText(outgo, field);
            if (string.IsNullOrEmpty(text))
                return text;

            // Only number and date get a prefix; other fields are used as they are.
            switch (field)
            {
                case OutgoHeaderFields.Num:
                    return "№" + text;
                case OutgoHeaderFields.Date:
                    return "от " + text;
                default:
                    return text;
            }
        }

        private static string GetFieldText(Outgo outgo, OutgoHeaderFields field)
        {
            switch (field)
            {
                case OutgoHeaderFields.Num:
                    return outgo.Number;
                case OutgoHeaderFields.Date:
                    // The fixed dd.MM.yyyy format with the invariant culture keeps the date
                    // independent of the device locale.
                    return outgo.Date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                case OutgoHeaderFields.Supply:
                    return outgo.ContractorName;
                case OutgoHeaderFields.Status:
                    return outgo.IsApproved ? "Утв." : "Не утв.";
                case OutgoHeaderFields.Address:
                    return outgo.DivisionInName;
                case OutgoHeaderFields.ContragentCode:
                    return outgo.ContractorExtCode;
                default:
                    // Enum values not listed here give empty text, which the single-string form
                    // drops.
                    return string.Empty;
            }
        }
    }
}
