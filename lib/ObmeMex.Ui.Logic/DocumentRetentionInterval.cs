/*
 * Pairs each DocumentRetentionIntervals value with the label shown for it in the retention
 * drop-down list.
 */
using System.Collections.Generic;
using ObmeMex.Domain;

namespace ObmeMex.Ui.Logic
{
    /// <summary>An element of the documents' retention drop-down list (DisplayMember "Text").</summary>
    public class DocumentRetentionInterval
    {
        public DocumentRetentionInterval(DocumentRetentionIntervals interval, string text)
        {
            Interval = interval;
            Text = text;
        }

        public DocumentRetentionIntervals Interval { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Builds a new list on each call, ordered Never, Day, Week, Month. Callers may change
        /// their copy without touching another list.
        /// </summary>
        public static IList<DocumentRetentionInterval> CreateList()
        {
            return new List<DocumentRetentionInterval>
                       {
                           new DocumentRetentionInterval(DocumentRetentionIntervals.Never, "Не удалять"),
                           new DocumentRetentionInterval(DocumentRetentionIntervals.Day, "1 день"),
                           new DocumentRetentionInterval(DocumentRetentionIntervals.Week, "1 неделя"),
                           new DocumentRetentionInterval(DocumentRetentionIntervals.Month, "1 месяц")
                       };
        }

        /// <summary>
        /// Returns the label, so a list control without DisplayMember still shows the right text.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
