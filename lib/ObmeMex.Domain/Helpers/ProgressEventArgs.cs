using System;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Ход операции: Value между Min и Max.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(long min, long max, long value)
        {
            Min = min;
            Max = max;
            Value = value;
        }

        public long Min { get; private set; }

        public long Max { get; private set; }

        public long Value { get; private set; }
    }
}
