/*
 * Record key made of a long plus an optional refinement, compared by both parts. The hash uses
 * only the main value, so keys differing only in refinement share a hash but still compare
 * unequal.
 */
using System;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Ключ записи в базе данных терминала. Сравнивается по значению.
    /// </summary>
    public class Key : IEquatable<Key>
    {
        private readonly long _value;
        private readonly long? _subValue;

        public Key(long value)
        {
            _value = value;
        }

        /// <summary>Составной ключ: значение и уточнение (например, товар и формат ценника).</summary>
        public Key(long value, int? subValue)
        {
            _value = value;
            _subValue = subValue;
        }

        public long GetLongValue()
        {
            return _value;
        }

        public bool Equals(Key other)
        {
            // Null refinements match each other: Key(5) equals Key(5, null) but not Key(5, 1).
            return !ReferenceEquals(other, null) && other._value == _value && other._subValue == _subValue;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Key);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public static bool operator ==(Key left, Key right)
        {
            // The reference check comes first, so two nulls are equal without calling Equals on
            // null.
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            return left.Equals(right);
        }

        public static bool operator !=(Key left, Key right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Only the main value is printed, so Key(5, 1) and Key(5) both show "5". The invariant
            // culture keeps the text the same on any locale.
            return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
