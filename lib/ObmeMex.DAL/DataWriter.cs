/*
 * Streams a document as XML. Param only collects parameters; the first table write, or Dispose,
 * calls Start, which opens the root element and writes those parameters as its attributes.
 * WriteTable reads every query row into name/value pairs and passes them to WriteRows, which
 * writes one element per row. Format turns each value into invariant text, and WriteAttributes
 * skips filtered names and null results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.DAL
{
    /// <summary>
    /// Writes a document for sending, as UTF-8 XML read back by <see cref="DataDocument"/>:
    /// &lt;data kind="outgo" param="value"&gt;&lt;table name="outgo"&gt;&lt;row column="value" .../&gt;&lt;/table&gt;&lt;/data&gt;.
    /// A null value is left out; so is every key the filter names. Parameters go before the first table.
    /// The stream is left open.
    /// </summary>
    public class DataWriter : IDisposable
    {
        private readonly XmlWriter _writer;
        private readonly IWriterFilter _filter;
        private readonly string _kind;
        private readonly List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
        /// <summary>
        /// Set by Start; from then on Param throws, because the root's attributes are already
        /// written.
        /// </summary>
        private bool _started;

        public DataWriter(Stream stream, string kind, IWriterFilter filter)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            if (kind == null) throw new ArgumentNullException("kind");
            _kind = kind;
            _filter = filter;
            // UTF-8 without a byte-order mark; CloseOutput false keeps the caller's stream open
            // after Dispose.
            _writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false });
        }

        public void Param(string name, object value)
        {
            if (_started) throw new InvalidOperationException("Параметры пишутся до таблиц.");
            _params.Add(new KeyValuePair<string, object>(name, value));
        }

        /// <summary>Writes every row the query returns, one attribute per column (name as the query gives it).</summary>
        public void WriteTable(IExecutionContext context, string name, string sql, params object[] args)
        {
            if (context == null) throw new ArgumentNullException("context");
            // Every row is read into memory before any XML is written for this table.
            var rows = context.Query(sql, r =>
            {
                var row = new List<KeyValuePair<string, object>>(r.FieldCount);
                for (var i = 0; i < r.FieldCount; i++)
                    row.Add(new KeyValuePair<string, object>(r.GetName(i), r.GetValue(i)));
                return row;
            }, args);
            WriteRows(name, rows);
        }

        public void WriteRows(string name, IEnumerable<IEnumerable<KeyValuePair<string, object>>> rows)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (rows == null) throw new ArgumentNullException("rows");
            Start();
            _writer.WriteStartElement("table");
            _writer.WriteAttributeString("name", name);
            foreach (var row in rows)
            {
                _writer.WriteStartElement("row");
                WriteAttributes(row);
                _writer.WriteEndElement();
            }
            _writer.WriteEndElement();
        }

        public void Dispose()
        {
            // Calling Start here keeps a document with no tables well-formed: it still gets a data
            // element with kind and the parameters.
            Start();
            _writer.WriteEndElement();
            _writer.WriteEndDocument();
            _writer.Flush();
            _writer.Close();
        }

        /// <summary>
        /// Returns invariant text for an attribute, or null for null and DBNull so the attribute is
        /// left out. bool gives "1" or "0", double and float use round-trip "R", and an enum gives
        /// its integer value. DateTime uses the stored date format, so the text matches what
        /// SqLiteExecutionContext stores.
        /// </summary>
        public static string Format(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            if (value is DateTime)
                return ((DateTime)value).ToString(SqLiteExecutionContext.DateTimeFormat, CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            // decimal, integers and strings end here; for example 12.50m gives "12.50".
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void Start()
        {
            if (_started)
                return;
            _started = true;
            _writer.WriteStartDocument();
            _writer.WriteStartElement("data");
            _writer.WriteAttributeString("kind", _kind);
            WriteAttributes(_params);
        }

        private void WriteAttributes(IEnumerable<KeyValuePair<string, object>> values)
        {
            foreach (var pair in values)
            {
                // Filtered names are dropped before formatting, for parameters and row columns
                // alike.
                if (_filter != null && _filter.IsFiltered(pair.Key))
                    continue;
                var text = Format(pair.Value);
                if (text != null)
                    _writer.WriteAttributeString(XmlConvert.EncodeLocalName(pair.Key), text);
            }
        }
    }
}
