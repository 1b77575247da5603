// Part of the device service stand-in (see Program.cs): its data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ObmeMex.DAL.DataSource.SQLite;

namespace ObmeMex.DeviceService
{
    /// <summary>
    /// The stand-in's data: data/&lt;table&gt;.csv per table of the terminal's files (UTF-8, ';' between values, the
    /// first line names the columns as the schema does, '#' lines are comments), and update.zip with update.version.
    /// </summary>
    public class DataFolder
    {
        private readonly string _directory;

        public DataFolder(string directory)
        {
            if (directory == null) throw new ArgumentNullException("directory");
            _directory = directory;
        }

        /// <summary>The rows of data/&lt;table&gt;.csv (column name to value; empty values left out); none without a file.</summary>
        public IList<Dictionary<string, string>> Rows(string table)
        {
            var file = Path.Combine(_directory, table + ".csv");
            var rows = new List<Dictionary<string, string>>();
            if (!File.Exists(file))
                return rows;

            var lines = File.ReadAllLines(file, Encoding.UTF8)
                .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")).ToList();
            if (lines.Count == 0)
                return rows;

            var names = lines[0].Split(';').Select(n => n.Trim()).ToArray();
            foreach (var line in lines.Skip(1))
            {
                var values = line.Split(';');
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (var i = 0; i < names.Length && i < values.Length; i++)
                {
                    if (values[i].Trim().Length > 0)
                        row[names[i]] = values[i].Trim();
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>When the tables' files last changed (to the second); DateTime.MinValue when there are none.</summary>
        public DateTime Changed(IEnumerable<string> tables)
        {
            var times = tables.Select(t => Path.Combine(_directory, t + ".csv")).Where(File.Exists)
                .Select(File.GetLastWriteTime).ToList();
            if (times.Count == 0)
                return DateTime.MinValue;
            var last = times.Max();
            return new DateTime(last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second);
        }

        /// <summary>update.zip when update.version (its version) is newer than version; otherwise null.</summary>
        public string GetUpdate(string version)
        {
            var zip = Path.Combine(_directory, "update.zip");
            var versionFile = Path.Combine(_directory, "update.version");
            if (!File.Exists(zip) || !File.Exists(versionFile))
                return null;

            Version current, update;
            if (!Version.TryParse(version ?? string.Empty, out current))
                current = new Version(0, 0);
            if (!Version.TryParse(File.ReadAllText(versionFile).Trim(), out update))
                return null;
            return update > current ? zip : null;
        }

        public static string Text(IDictionary<string, string> row, string column)
        {
            string value;
            return row.TryGetValue(column, out value) ? value : null;
        }

        public static long Long(IDictionary<string, string> row, string column)
        {
            return long.Parse(Text(row, column) ?? "0", CultureInfo.InvariantCulture);
        }

        public static int? IntOrNull(IDictionary<string, string> row, string column)
        {
            var text = Text(row, column);
            return text == null ? (int?)null : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static DateTime? DateOrNull(IDictionary<string, string> row, string column)
        {
            return DataRecordExtensions.ParseDate(Text(row, column));
        }

        public static DateTime Date(IDictionary<string, string> row, string column)
        {
            return DateOrNull(row, column) ?? DateTime.MinValue;
        }
    }
}
