namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Состояние приложения: данные, передаваемые между экранами, по ключу.
    /// </summary>
    public interface IState
    {
        void AddOrReplaceState<T>(string key, T value);

        /// <summary>Значение по ключу; исключение, если ключа нет.</summary>
        T Get<T>(string key);

        /// <summary>Значение по ключу или значение по умолчанию типа, если ключа нет.</summary>
        T GetOrDefault<T>(string key);

        T GetOrDefault<T>(string key, T defaultValue);

        void Remove(string key);

        bool ContainsKey(string key);
    }
}
