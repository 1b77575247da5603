using System;
using ObmeMex.Domain.Abstract;
using ObmeMex.Ambient;

namespace ObmeMex.Contexts
{
    /// <summary>
    /// Контекст создания накладной приходе
    /// </summary>
    public class IncomeCreateDateContext : DivisionContext
    {
        /// <summary>
        /// Составной метод создания контекста
        /// </summary>
        /// <param name="state">Текущее состояние</param>
        /// <returns>Контекст создания накладной</returns>
        public static IncomeCreateDateContext Create(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            // Division and date are read from the same state at the moment the context is created.
            return new IncomeCreateDateContext
            {
                Division = GetDivision(state),
                DateTime = GetDateTime(state)
            };
        }

        /// <summary>
        /// [CompositeMethod] Получение текущей даты и времени из состояния
        /// </summary>
        /// <param name="state">Текущее состояние</param>
        /// <returns>Текущая даты и время из состояния</returns>
        protected static DateTime GetDateTime(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            // The income create page writes "IncomeCreateDate" into state. Until that has
            // happened, the current time from TimeProvider is the default.
            return state.GetOrDefault("IncomeCreateDate", TimeProvider.Current.Now);
        }

        private DateTime _dateTime;
        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }
            protected set
            {
                _dateTime = value;
            }
        }
    }
}
