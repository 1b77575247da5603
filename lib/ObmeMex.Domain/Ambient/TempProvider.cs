/*
 * Ambient temp-file location. The static, replaceable Current defaults to the system temp folder,
 * and GetTempFileName builds unique names in whatever folder the subclass reports.
 */
using System;
using System.IO;

namespace ObmeMex.Domain.Ambient
{
    /// <summary>
    /// Где создавать временные файлы.
    /// </summary>
    public abstract class TempProvider
    {
        private static TempProvider _current = new SystemTempProvider();

        public static TempProvider Current
        {
            get { return _current; }
            set
            {
                // Null is refused, so callers can use Current without a check.
                if (value == null) throw new ArgumentNullException("value");
                _current = value;
            }
        }

        /// <summary>Папка временных файлов.</summary>
        public abstract string TempDirectory { get; }

        /// <summary>Полное имя нового (несуществующего) временного файла; папка создаётся при необходимости.</summary>
        public string GetTempFileName()
        {
            var dir = TempDirectory;
            // The folder is created on demand, so a configured path need not exist beforehand.
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // Only a name is returned and no file is created; the GUID "N" format gives 32 hex
            // digits without hyphens, followed by .tmp.
            return Path.Combine(dir, Guid.NewGuid().ToString("N") + ".tmp");
        }

        private class SystemTempProvider : TempProvider
        {
            public override string TempDirectory
            {
                get { return Path.GetTempPath(); }
            }
        }
    }
}
