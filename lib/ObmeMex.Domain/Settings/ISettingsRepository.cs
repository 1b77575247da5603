using System.IO;

namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Хранилище настроек: строковые значения по имени.
    /// </summary>
    public interface ISettingsRepository
    {
        /// <summary>Значение настройки, разобранное DataConversion; defaultValue, если настройки нет или она не разбирается.</summary>
        T GetSetting<T>(SettingName name, T defaultValue);

        /// <summary>Значение настройки по строковому имени.</summary>
        T GetSetting<T>(string name, T defaultValue);

        /// <summary>Записывает значение настройки; null удаляет настройку.</summary>
        void SetSetting(SettingName name, string value);

        /// <summary>Записывает значение настройки по строковому имени; null удаляет настройку.</summary>
        void SetSetting(string name, string value);

        /// <summary>Заменяет все настройки прочитанными из потока.</summary>
        void Load(Stream stream);

        /// <summary>Записывает все настройки в поток.</summary>
        void Save(Stream stream);
    }
}
