using System;

namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Проверка часов терминала по дате сервера (для лицензии, ограниченной датой).
    /// </summary>
    public interface IServerDateChecker
    {
        /// <summary>Истина, если часы терминала согласуются с датой сервера.</summary>
        bool Check(DateTime serverDateTime);
    }
}
