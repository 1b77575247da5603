/*
 * Models rows of an income summary. A row holds a list of cells and an error flag. Each cell
 * yields display text that is either stored or formatted from a typed value in the current
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Строка сводки: ячейки (заголовок, "надо", "факт") и признак расхождения.
    /// </summary>
    public class InfoRow
    {
        public InfoRow(IEnumerable<InfoRowItem> items, bool inError)
        {
            if (items == null) throw new ArgumentNullException("items");
            // ToList copies the sequence once, so a lazy query is not re-run and later changes to
            // the source do not alter the row.
            Items = items.ToList();
            InError = inError;
        }

        public IList<InfoRowItem> Items { get; private set; }

        public bool InError { get; private set; }
    }

    /// <summary>Ячейка строки сводки.</summary>
    public abstract class InfoRowItem
    {
        public abstract string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>Ячейка с готовым текстом.</summary>
    public class TextInfoRowItem : InfoRowItem
    {
        private readonly string _text;

        public TextInfoRowItem(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Parameterless constructor for subclasses such as FormatInfoRowItem, which leave _text
        /// null and override Text instead.
        /// </summary>
        protected TextInfoRowItem()
        {
        }

        public override string Text
        {
            get { return _text; }
        }
    }

    /// <summary>Ячейка со значением, выводимым по формату.</summary>
    public class FormatInfoRowItem<T> : TextInfoRowItem
    {
        public FormatInfoRowItem(string format, T value)
        {
            Format = format;
            Value = value;
        }

        public string Format { get; private set; }

        public T Value { get; private set; }

        public override string Text
        {
            // Formats in the current culture and trims padding. For example, format "{0,10:N2}"
            // with 1234.5 gives "  1,234.50" in en-US, which trims to "1,234.50". A null Format
            // throws ArgumentNullException.
            get { return string.Format(CultureInfo.CurrentCulture, Format, Value).Trim(); }
        }
    }
}
