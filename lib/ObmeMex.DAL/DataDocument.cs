/*
 * Parses an XML data document into a kind, a set of parameters and named tables of rows, each row
 * a map from column name to text value. Load takes the root element, which must be named "data":
 * its kind attribute becomes Kind, every other attribute becomes a parameter, and each child table
 * element adds its row elements to the list kept for that table name. Lookups of parameters,
 * tables and columns ignore case, and attribute names are XML-decoded before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace ObmeMex.DAL
{
    /// <summary>A document written by <see cref="DataWriter"/>, read back (by the receiving side).</summary>
    public class DataDocument
    {
        /// <summary>
        /// Table name to its rows; table elements whose names differ only in case end up in one
        /// list.
        /// </summary>
        private readonly Dictionary<string, List<Dictionary<string, string>>> _tables =
            new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

        private DataDocument()
        {
            Params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string Kind { get; private set; }

        public IDictionary<string, string> Params { get; private set; }

        public IEnumerable<string> TableNames
        {
            get { return _tables.Keys; }
        }

        /// <summary>The rows of the table (column name to value; absent columns were null or filtered), empty when none.</summary>
        public IList<Dictionary<string, string>> GetRows(string table)
        {
            List<Dictionary<string, string>> rows;
            // An unknown table gives a fresh empty list that is not kept in the document, so
            // adding rows to it changes nothing.
            return _tables.TryGetValue(table, out rows) ? rows : new List<Dictionary<string, string>>();
        }

        public static DataDocument Load(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            var xml = new XmlDocument();
            xml.Load(stream);
            var root = xml.DocumentElement;
            // A document with no root, or with a root not named "data", is rejected with
            // InvalidDataException.
            if (root == null || root.Name != "data")
                throw new InvalidDataException("Это не документ данных.");

            var document = new DataDocument { Kind = root.GetAttribute("kind") };
            foreach (XmlAttribute attribute in root.Attributes)
            {
                // kind is kept apart as Kind; other names pass through XmlConvert.DecodeName, so
                // an attribute a_x0020_b becomes the parameter "a b".
                if (attribute.Name != "kind")
                    document.Params[XmlConvert.DecodeName(attribute.Name)] = attribute.Value;
            }

            foreach (var table in root.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "table"))
            {
                var name = table.GetAttribute("name");
                List<Dictionary<string, string>> rows;
                // A repeated table element appends its rows to the list of the first one instead
                // of replacing it.
                if (!document._tables.TryGetValue(name, out rows))
                    document._tables[name] = rows = new List<Dictionary<string, string>>();
                foreach (var row in table.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "row"))
                {
                    // ToDictionary throws if two attributes of one row decode to names that differ
                    // only in case.
                    rows.Add(row.Attributes.Cast<XmlAttribute>()
                        .ToDictionary(a => XmlConvert.DecodeName(a.Name), a => a.Value, StringComparer.OrdinalIgnoreCase));
                }
            }
            return document;
        }
    }
}
