namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Разрешение экрана терминала (выбор набора представлений).
    /// </summary>
    public enum ScreenResolution
    {
        Resolution240 = 0,
        Resolution480 = 1
    }
}
