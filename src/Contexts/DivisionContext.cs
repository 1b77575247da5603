using System;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Contexts
{
    /// <summary>
    /// Контекст содержит данные о подразделении, с которым производится работа
    /// </summary>
    public class DivisionContext
    {
        /// <summary>
        /// Подразделение
        /// </summary>
        public Division Division { get; protected set; }

        /// <summary>
        /// Создает контекст работы из хранилища состояний. Инициализирует поля контекста.
        /// </summary>
        /// <param name="state">Хранилище состояний</param>
        /// <returns>Контекст работы</returns>
        public static DivisionContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            // GetDivision's exception propagates out of Create, so no half-filled context is ever
            // returned.
            return new DivisionContext
                       {
                           Division = GetDivision(state)
                       };
        }

        /// <summary>
        /// Reads the division stored under the "Division" key. It never returns null and throws
        /// InvalidOperationException when nothing is stored, so every context built with it has a
        /// division.
        /// </summary>
        protected static Division GetDivision(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            var division = state.GetOrDefault<Division>("Division");

            if (division == null)
            {
                throw new InvalidOperationException("Не выбрано подразделение с которым ведётся работа.");
            }

            return division;
        }
    }
}
