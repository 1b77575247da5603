namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Проверка часов терминала по дате сервера (для лицензии, ограниченной датой). Программа её только передаёт.
    /// </summary>
    public interface IServerDateChecker
    {
    }
}
