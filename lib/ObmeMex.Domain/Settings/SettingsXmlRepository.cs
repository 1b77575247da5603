/*
 * Keeps settings as a name-to-text dictionary behind one lock, fills it from an XML stream in Load
 * and writes it back in Save. Text is converted to a typed value only when GetSetting is called,
 * through DataConversion. Until Load or SetSetting stores a name, reads of that name return the
 * caller's default. The SettingName overloads use the enum member's name as the key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ObmeMex.Dtos.Conversion;

namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Настройки в XML (settings.xml):
    /// &lt;settings&gt;&lt;setting name="..."&gt;значение&lt;/setting&gt;...&lt;/settings&gt;.
    /// Значения разбираются разборщиками DataConversion.
    /// </summary>
    public class SettingsXmlRepository : ISettingsRepository
    {
        private const string RootElement = "settings";
        private const string SettingElement = "setting";
        private const string NameAttribute = "name";

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public T GetSetting<T>(SettingName name, T defaultValue)
        {
            return GetSetting(name.ToString(), defaultValue);
        }

        public void SetSetting(SettingName name, string value)
        {
            SetSetting(name.ToString(), value);
        }

        /// <summary>
        /// A missing name, unparsable text or a type without a DataConversion parser all give
        /// defaultValue. For nullable types, empty text gives null instead: "" read as int? returns
        /// null, not the default. Parsing runs outside the lock.
        /// </summary>
        public T GetSetting<T>(string name, T defaultValue)
        {
            string text;
            lock (_sync)
            {
                if (!_values.TryGetValue(name, out text))
                    return defaultValue;
            }
            T value;
            return DataConversion.TryConvert(text, out value) ? value : defaultValue;
        }

        public void SetSetting(string name, string value)
        {
            if (name == null) throw new ArgumentNullException("name");
            lock (_sync)
            {
                // A null value removes the name, so later reads fall back to their defaults.
                if (value == null)
                    _values.Remove(name);
                else
                    _values[name] = value;
            }
        }

        public void Load(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            // Parsing into a local dictionary first means a malformed file throws before the
            // current values are touched. Only direct child setting elements with a non-empty name
            // count, and a repeated name keeps its last value.
            var values = new Dictionary<string, string>();
            var document = new XmlDocument();
            document.Load(stream);
            if (document.DocumentElement == null || document.DocumentElement.Name != RootElement)
                throw new FormatException("Файл настроек не содержит элемента settings.");
            foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (element.Name != SettingElement) continue;
                var name = element.GetAttribute(NameAttribute);
                if (string.IsNullOrEmpty(name)) continue;
                values[name] = element.InnerText;
            }
            lock (_sync)
            {
                // Clearing drops names absent from the file, so Load replaces the stored values
                // rather than merging with them.
                _values.Clear();
                foreach (var pair in values)
                    _values[pair.Key] = pair.Value;
            }
        }

        public void Save(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            List<KeyValuePair<string, string>> values;
            lock (_sync)
            {
                // The snapshot is taken under the lock and written outside it, and ordinal sorting
                // keeps the output order stable.
                values = _values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
            }
            // UTF8Encoding(false) writes no byte-order mark, and the stream stays open after the
            // writer is disposed because CloseOutput is not set.
            var xmlSettings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var writer = XmlWriter.Create(stream, xmlSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(RootElement);
                foreach (var pair in values)
                {
                    writer.WriteStartElement(SettingElement);
                    writer.WriteAttributeString(NameAttribute, pair.Key);
                    writer.WriteString(pair.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
