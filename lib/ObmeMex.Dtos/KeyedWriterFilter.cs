using System;
using System.Collections.Generic;
using ObmeMex.Dtos.Abstract;

namespace ObmeMex.Dtos
{
    /// <summary>Leaves out the keys added to it (compared without regard to case).</summary>
    public class KeyedWriterFilter : IWriterFilter
    {
        private readonly HashSet<string> _keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public void AddKey(string key)
        {
            if (key == null) throw new ArgumentNullException("key");
            _keys.Add(key);
        }

        public bool IsFiltered(string key)
        {
            return key != null && _keys.Contains(key);
        }
    }
}
