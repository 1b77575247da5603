namespace ObmeMex.Domain.Settings
{
    public interface ISettingsFactory
    {
        /// <summary>Настройки, прочитанные из хранилища сейчас.</summary>
        SettingsObject Create();
    }
}
