// Part of the device service stand-in (see Program.cs): builds the files the terminal downloads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Dtos.Service;

namespace ObmeMex.DeviceService
{
    /// <summary>
    /// Writes the SQLite files the terminal asks for with the DAL's own schemas: divisions.sqlite, sprav.sqlite (only
    /// when the data is newer than the terminal's), and the documents of a date (all, or those of a list) with their
    /// lines, barcodes and groups. Document lines get the goods' codes and names from the goods data where the data
    /// leaves them out; a header row with a "division" value goes to that division only.
    /// </summary>
    public class FileBuilder
    {
        /// <summary>Per document kind: schema, header table, its date column, then (table, key column, parent table).</summary>
        private static readonly Dictionary<string, DocumentSet> Sets = new Dictionary<string, DocumentSet>
            {
                { DeviceRequest.Income, new DocumentSet(IncomeDataSourceSqlite.Schema, "income", "date",
                    "incomeItem", "incomeId", "income", "incomeBarcode", "incomeId", "income") },
                { DeviceRequest.Outgo, new DocumentSet(OutgoDataSourceSqlite.Schema, "outgo", "date",
                    "outgoItem", "outgoId", "outgo", "outgoBarcode", "outgoId", "outgo") },
                { DeviceRequest.Inventory, new DocumentSet(InventoryDataSourceSqlite.Schema, "inventorySheet", "date",
                    "inventory", "inventorySheetId", "inventorySheet", "inventoryItem", "inventoryId", "inventory",
                    "inventoryGroup", "inventoryId", "inventory", "inventoryBarcode", "inventoryId", "inventory") },
                { DeviceRequest.Order, new DocumentSet(OrderDataSourceSqlite.Schema, "orders", "dateOrder",
                    "orderItem", "orderId", "orders", "orderBarcode", "orderId", "orders") }
            };

        private static readonly Regex DatePattern = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d{1,3})?)?)?$");

        private readonly DataFolder _data;
        private readonly IDbCreator _dbCreator;
        private readonly DefaultCrud _crud = new DefaultCrud();

        public FileBuilder(DataFolder data)
        {
            if (data == null) throw new ArgumentNullException("data");
            _data = data;
            _dbCreator = new SqLiteDbCreator(new SqLiteDbCommands(_crud), new KeyProvider(), new ContextFactory());
        }

        /// <summary>Writes the file of the request into fullFileName; false when there is nothing (newer) to give.</summary>
        public bool Build(DeviceRequest request, string fullFileName)
        {
            switch (request.Kind)
            {
                case DeviceRequest.Divisions:
                    Write(fullFileName, DivisionDataSourceSqlite.Schema, t => _data.Rows(t));
                    return true;

                case DeviceRequest.Sprav:
                    var changed = _data.Changed(SpravDataSourceSqlite.Schema.Tables.Select(t => t.Name));
                    if (request.Since.HasValue && request.Since.Value >= changed)
                        return false;
                    Write(fullFileName, SpravDataSourceSqlite.Schema, t => _data.Rows(t));
                    using (var context = _dbCreator.Open(fullFileName))
                        _dbCreator.SetInfo(context, SpravDataSourceSqlite.SpravDateTimeInfo,
                            changed.ToString(SqLiteExecutionContext.DateTimeFormat, CultureInfo.InvariantCulture));
                    return true;

                default:
                    var set = GetSet(request.Kind);
                    var rows = Select(set, request);
                    if (rows[set.Header].Count == 0)
                        return false;
                    Write(fullFileName, set.Schema, t => rows.ContainsKey(t) ? rows[t] : new List<Dictionary<string, string>>());
                    return true;
            }
        }

        /// <summary>The document headers of the request (kind, date, list, division), completed from the data.</summary>
        public IList<Dictionary<string, string>> Headers(DeviceRequest request)
        {
            var set = GetSet(request.Kind);
            return Select(set, request)[set.Header];
        }

        /// <summary>The rows of the documents of the request, by table, completed from the data.</summary>
        public Dictionary<string, IList<Dictionary<string, string>>> Documents(DeviceRequest request)
        {
            return Select(GetSet(request.Kind), request);
        }

        private static DocumentSet GetSet(string kind)
        {
            DocumentSet set;
            if (kind == null || !Sets.TryGetValue(kind, out set))
                throw new FaultException(string.Format("Неизвестный вид данных '{0}'.", kind));
            return set;
        }

        private Dictionary<string, IList<Dictionary<string, string>>> Select(DocumentSet set, DeviceRequest request)
        {
            var goods = _data.Rows("assortment").Where(r => r.ContainsKey("id"))
                .GroupBy(r => r["id"]).ToDictionary(g => g.Key, g => g.First());
            var contractors = _data.Rows("contractor").Where(r => r.ContainsKey("id"))
                .GroupBy(r => r["id"]).ToDictionary(g => g.Key, g => g.First());

            var rows = new Dictionary<string, IList<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);
            rows[set.Header] = _data.Rows(set.Header)
                .Where(r => IsAsked(r, set.DateColumn, request))
                .Select(r => Complete(r, contractors, "contractorId", "contractorName", "name", "contractorExtCode", "extCode"))
                .ToList();
            foreach (var child in set.Children)
            {
                var parents = new HashSet<string>(rows[child[2]].Select(r => DataFolder.Text(r, "id")));
                rows[child[0]] = _data.Rows(child[0])
                    .Where(r => parents.Contains(DataFolder.Text(r, child[1])))
                    .Select(r => Complete(r, goods, "assortmentId", "assortmentExtCode", "extCode", "assortmentName", "name",
                        "assortmentName2", "name2", "assortmentName3", "name3", "measureName", "measureName",
                        "isCountable", "isCountable", "price", "price"))
                    .ToList();
            }
            return rows;
        }

        private static bool IsAsked(Dictionary<string, string> header, string dateColumn, DeviceRequest request)
        {
            if (request.Date.HasValue && DataFolder.Date(header, dateColumn).Date != request.Date.Value.Date)
                return false;
            if (request.Ids != null && !request.Ids.Contains(DataFolder.Long(header, "id")))
                return false;
            var division = DataFolder.Text(header, "division");
            return division == null || request.DivisionCode == null || division == request.DivisionCode;
        }

        /// <summary>A copy of the row with the values it lacks taken from the referenced row (pairs: own column, its column).</summary>
        private static Dictionary<string, string> Complete(Dictionary<string, string> row,
                                                          Dictionary<string, Dictionary<string, string>> referenced,
                                                          string keyColumn, params string[] pairs)
        {
            Dictionary<string, string> source;
            var key = DataFolder.Text(row, keyColumn);
            if (key == null || !referenced.TryGetValue(key, out source))
                return row;

            var result = new Dictionary<string, string>(row, StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < pairs.Length; i += 2)
            {
                var value = DataFolder.Text(source, pairs[i + 1]);
                if (!result.ContainsKey(pairs[i]) && value != null)
                    result[pairs[i]] = value;
            }
            return result;
        }

        /// <summary>Creates the file with the schema and inserts the rows of each schema table (only its columns).</summary>
        private void Write(string fullFileName, DbSchema schema, Func<string, IList<Dictionary<string, string>>> rowsOf)
        {
            _dbCreator.CreateIfNotExists(fullFileName, schema);
            using (var context = _dbCreator.Open(fullFileName))
            {
                context.InTransaction(() =>
                    {
                        foreach (var table in schema.Tables)
                        {
                            var columns = new HashSet<string>(table.ColumnNames, StringComparer.OrdinalIgnoreCase);
                            foreach (var row in rowsOf(table.Name))
                            {
                                var values = row.Where(c => columns.Contains(c.Key))
                                    .ToDictionary(c => c.Key, c => Value(c.Value));
                                if (values.Count > 0)
                                    _crud.Insert(context, table.Name, values);
                            }
                        }
                    });
            }
        }

        /// <summary>Dates as DateTime (so that they are stored as the DAL stores them); the rest as text (SQLite's column affinity converts numbers).</summary>
        private static object Value(string text)
        {
            return DatePattern.IsMatch(text) ? (object)DataRecordExtensions.ParseDate(text).Value : text;
        }

        private class DocumentSet
        {
            public DocumentSet(DbSchema schema, string header, string dateColumn, params string[] children)
            {
                Schema = schema;
                Header = header;
                DateColumn = dateColumn;
                Children = new List<string[]>();
                for (var i = 0; i < children.Length; i += 3)
                    Children.Add(new[] { children[i], children[i + 1], children[i + 2] });
            }

            public DbSchema Schema { get; private set; }

            public string Header { get; private set; }

            public string DateColumn { get; private set; }

            /// <summary>(table, key column, parent table), parents first.</summary>
            public List<string[]> Children { get; private set; }
        }

        private class ContextFactory : IExecutionContextFactory
        {
            public IExecutionContext Create(string fullFileName)
            {
                return new SqLiteExecutionContext(fullFileName);
            }
        }
    }
}
