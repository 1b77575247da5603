/*
 * Ambient clock: a static Current, replaceable but never null, that defaults to DateTime.Now.
 */
using System;

namespace ObmeMex.Ambient
{
    /// <summary>
    /// Текущее время (подменяется в тестах).
    /// </summary>
    public abstract class TimeProvider
    {
        private static TimeProvider _current = new DefaultTimeProvider();

        public static TimeProvider Current
        {
            get { return _current; }
            set
            {
                // Null is refused, so callers can read Current.Now without a check.
                if (value == null) throw new ArgumentNullException("value");
                _current = value;
            }
        }

        public abstract DateTime Now { get; }

        private class DefaultTimeProvider : TimeProvider
        {
            public override DateTime Now
            {
                // Local machine time, as DateTime.Now gives it.
                get { return DateTime.Now; }
            }
        }
    }
}
