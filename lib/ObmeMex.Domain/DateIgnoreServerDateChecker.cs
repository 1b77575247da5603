using ObmeMex.Domain.Abstract;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Дата сервера не проверяется (лицензия без срока).
    /// </summary>
    public class DateIgnoreServerDateChecker : IServerDateChecker
    {
    }
}
