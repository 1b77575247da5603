using ObmeMex.Domain.Abstract;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Дата сервера проверяется (лицензия со сроком).
    /// </summary>
    public class DateAwareServerDateChecker : IServerDateChecker
    {
    }
}
