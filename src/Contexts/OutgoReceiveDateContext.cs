using System;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Contexts
{
    ///<summary>
    /// Контекст для получения расходных накладных с сервера на дату
    ///</summary>
    public class OutgoReceiveDateContext : DivisionContext
    {
        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime DateTime { get; protected set;}

        /// <summary>
        /// Создает контекст работы из хранилища состояний. Инициализирует поля контекста.
        /// </summary>
        /// <param name="state">Хранилище состояний</param>
        /// <returns>Контекст работы</returns>
        public static OutgoReceiveDateContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            return new OutgoReceiveDateContext
                       {
                           Division = GetDivision(state),
                           DateTime = GetDateTime(state)
                       };
        }

        protected static DateTime GetDateTime(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            DateTime? dateTime = state.GetOrDefault<DateTime?>("OutgoReceiveDate");

            if (dateTime == null)
            {
                throw new InvalidOperationException("Не выбрана дата с которой ведётся работа.");
            }

            return dateTime.Value;
        }
    }
}
