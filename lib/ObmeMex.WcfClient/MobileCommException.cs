using System;

namespace ObmeMex.WcfClient
{
    /// <summary>
    /// Обмен с сервером не удался: нет связи, истекло время ожидания, ошибка на сервере.
    /// Message - причина для пользователя.
    /// </summary>
    public class MobileCommException : Exception
    {
        public MobileCommException(string message)
            : base(message)
        {
        }

        public MobileCommException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
