/*
 * Reads typed values from a data record by column name, treating null and DBNull alike as absent.
 * The OrNull readers return null for an absent column; GetText gives null, GetDec 0, GetBool false
 * and GetDate DateTime.MinValue, while GetLong and GetInt hand the value straight to Convert.
 * Dates may be stored either as DateTime or as text in several formats.
 */
using System;
using System.Data;
using System.Globalization;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>Reading columns by name the way <see cref="SqLiteExecutionContext"/> stores them.</summary>
    public static class DataRecordExtensions
    {
        public static bool IsNull(this IDataRecord record, string column)
        {
            var value = record[column];
            return value == null || value == DBNull.Value;
        }

        public static long GetLong(this IDataRecord record, string column)
        {
            return Convert.ToInt64(record[column], CultureInfo.InvariantCulture);
        }

        public static long? GetLongOrNull(this IDataRecord record, string column)
        {
            return record.IsNull(column) ? (long?)null : record.GetLong(column);
        }

        public static int GetInt(this IDataRecord record, string column)
        {
            return Convert.ToInt32(record[column], CultureInfo.InvariantCulture);
        }

        public static int? GetIntOrNull(this IDataRecord record, string column)
        {
            return record.IsNull(column) ? (int?)null : record.GetInt(column);
        }

        public static string GetText(this IDataRecord record, string column)
        {
            return record.IsNull(column) ? null : Convert.ToString(record[column], CultureInfo.InvariantCulture);
        }

        public static decimal GetDec(this IDataRecord record, string column)
        {
            return record.IsNull(column) ? 0m : Convert.ToDecimal(record[column], CultureInfo.InvariantCulture);
        }

        public static decimal? GetDecOrNull(this IDataRecord record, string column)
        {
            return record.IsNull(column) ? (decimal?)null : record.GetDec(column);
        }

        public static bool GetBool(this IDataRecord record, string column)
        {
            // Any nonzero integer reads as true; an absent value reads as false.
            return !record.IsNull(column) && Convert.ToInt64(record[column], CultureInfo.InvariantCulture) != 0;
        }

        public static DateTime GetDate(this IDataRecord record, string column)
        {
            var value = record.GetDateOrNull(column);
            return value.HasValue ? value.Value : DateTime.MinValue;
        }

        public static DateTime? GetDateOrNull(this IDataRecord record, string column)
        {
            if (record.IsNull(column))
                return null;
            var value = record[column];
            // A value already held as DateTime is returned unchanged; any other value is parsed
            // from its invariant text.
            if (value is DateTime)
                return (DateTime)value;
            return ParseDate(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            DateTime result;
            // Exact formats are tried first: the context's own format, then seconds precision with
            // a space or a T, then date only, which gives midnight of that day.
            if (DateTime.TryParseExact(text, new[] { SqLiteExecutionContext.DateTimeFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            // Text that fits none of them falls back to an invariant-culture Parse, which throws
            // FormatException if that fails too.
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
