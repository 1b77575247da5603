/*
 * Converts a list of weight-barcode templates to and from the settings string. FromString parses
 * into a temporary list first and appends only when every entry is valid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ObmeMex.Domain.Extensions
{
    /// <summary>
    /// Список шаблонов весовых штрих-кодов в строке настроек: "префикс:длина кода" через ';' (например "22:5;27:6").
    /// </summary>
    public static class BarcodeTemplateExtension
    {
        public static string AsString(this List<BarcodeTemplate> templates)
        {
            if (templates == null) throw new ArgumentNullException("templates");
            return string.Join(";", templates.Select(t => string.Format(CultureInfo.InvariantCulture, "{0:00}:{1}", t.Prefix, t.CodeLength)).ToArray());
        }

        /// <summary>Добавляет шаблоны из строки; FormatException при ошибке формата.</summary>
        public static void FromString(this List<BarcodeTemplate> templates, string text)
        {
            if (templates == null) throw new ArgumentNullException("templates");
            // Null or empty text adds nothing and is not an error.
            if (string.IsNullOrEmpty(text)) return;
            var parsed = new List<BarcodeTemplate>();
            // Empty entries are dropped, so a trailing ';' as in "22:5;" is accepted.
            foreach (var part in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split(':');
                int codeLength;
                // NumberStyles.None rejects signs, separators and surrounding whitespace, which is
                // why Trim comes first. "22: 5" parses, but "22:-5" or "22:5x" throws. The prefix
                // part is passed on as written.
                if (pair.Length != 2 || !int.TryParse(pair[1].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out codeLength))
                    throw new FormatException(string.Format("Неверный шаблон штрих-кода '{0}'.", part));
                parsed.Add(new BarcodeTemplate(codeLength, pair[0]));
            }
            // The list changes only after all entries parse, so a FormatException leaves it as it
            // was.
            templates.AddRange(parsed);
        }
    }
}
