/*
 * Computes a value on the first read of Value and caches it. Reads go through one lock, so
 * concurrent first readers cause at most one successful factory run.
 */
using System;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Значение, создаваемое при первом обращении (потокобезопасно).
    /// </summary>
    public class Lazy<T>
    {
        private readonly object _sync = new object();
        private Func<T> _factory;
        private T _value;
        private bool _created;

        public Lazy(Func<T> factory)
        {
            if (factory == null) throw new ArgumentNullException("factory");
            _factory = factory;
        }

        public T Value
        {
            get
            {
                lock (_sync)
                {
                    if (!_created)
                    {
                        // If the factory throws, _created stays false and the next read calls it
                        // again.
                        _value = _factory();
                        _created = true;
                        // Dropping the factory releases whatever it captured once the value
                        // exists.
                        _factory = null;
                    }
                    return _value;
                }
            }
        }
    }
}
