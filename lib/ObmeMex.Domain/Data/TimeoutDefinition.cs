/*
 * Wraps a scan timeout so it can be offered as a choice in settings. Equality and the hash both
 * follow the TimeSpan, so two instances with the same span match in lists and lookups.
 */
using System;

namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Время ожидания сканирования для выбора в настройках.
    /// </summary>
    public class TimeoutDefinition
    {
        public TimeoutDefinition(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; private set; }

        public string Name
        {
            // The cast truncates to whole seconds, so 1.5 seconds shows as "1 сек.".
            get { return string.Format("{0} сек.", (int)TimeSpan.TotalSeconds); }
        }

        public override bool Equals(object obj)
        {
            var other = obj as TimeoutDefinition;
            return other != null && other.TimeSpan == TimeSpan;
        }

        public override int GetHashCode()
        {
            return TimeSpan.GetHashCode();
        }
    }
}
