/*
 * Temp provider whose folder is fixed from settings when it is constructed.
 */
using System;
using System.IO;
using ObmeMex.Domain.Settings;

namespace ObmeMex.Domain.Ambient
{
    /// <summary>
    /// Временные файлы в папке из настроек (TempDirectoryPath), иначе в системной.
    /// </summary>
    public class OptionsTempProvider : TempProvider
    {
        private readonly string _tempDirectory;

        public OptionsTempProvider(SettingsObject settings)
        {
            if (settings == null) throw new ArgumentNullException("settings");
            // A null or empty TempDirectoryPath falls back to the system temp path. The choice is
            // made once, so later settings changes do not reach this instance.
            _tempDirectory = string.IsNullOrEmpty(settings.TempDirectoryPath) ? Path.GetTempPath() : settings.TempDirectoryPath;
        }

        public override string TempDirectory
        {
            get { return _tempDirectory; }
        }
    }
}
