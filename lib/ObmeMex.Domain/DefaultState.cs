/*
 * Keeps named values of any type in one dictionary. Every read and write takes the same lock, so
 * calls from several threads don't interleave. Get throws when a key is absent, while GetOrDefault
 * returns a fallback instead.
 */
using System.Collections.Generic;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Состояние приложения в памяти (потокобезопасно).
    /// </summary>
    public class DefaultState : IState
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void AddOrReplaceState<T>(string key, T value)
        {
            lock (_sync)
            {
                // Indexer assignment overwrites an existing key rather than throwing as Add would.
                _values[key] = value;
            }
        }

        public T Get<T>(string key)
        {
            lock (_sync)
            {
                object value;
                if (!_values.TryGetValue(key, out value))
                    throw new KeyNotFoundException(string.Format("В состоянии нет значения '{0}'.", key));
                // A stored value of another type makes this cast throw InvalidCastException,
                // unlike GetOrDefault.
                return (T)value;
            }
        }

        public T GetOrDefault<T>(string key)
        {
            return GetOrDefault(key, default(T));
        }

        public T GetOrDefault<T>(string key, T defaultValue)
        {
            lock (_sync)
            {
                object value;
                // The 'is T' test is false for a stored null or a value of another type, so both
                // yield defaultValue.
                if (_values.TryGetValue(key, out value) && value is T)
                    return (T)value;
                return defaultValue;
            }
        }

        public void Remove(string key)
        {
            lock (_sync)
            {
                _values.Remove(key);
            }
        }

        public bool ContainsKey(string key)
        {
            lock (_sync)
            {
                return _values.ContainsKey(key);
            }
        }
    }
}
