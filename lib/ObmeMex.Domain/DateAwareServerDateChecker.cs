using System;
using ObmeMex.Ambient;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Лицензия со сроком проверяется по часам терминала, поэтому часы терминала не должны отставать
    /// от даты сервера: перевод часов назад продлил бы лицензию. Допускается расхождение в сутки (часовые пояса).
    /// </summary>
    public class DateAwareServerDateChecker : IServerDateChecker
    {
        public bool Check(DateTime serverDateTime)
        {
            return TimeProvider.Current.Now.Date >= serverDateTime.Date.AddDays(-1);
        }
    }
}
