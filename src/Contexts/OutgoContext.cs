namespace ObmeMex.Contexts
{
    using System;
    using Domain.Abstract;
    using Domain.Data.Outgoes;

    /// <summary>
    /// Контекст работы с расходной накладной.
    /// </summary>
    public class OutgoContext : DivisionContext
    {
        /// <summary>
        /// Создает контекст расходной накладной.
        /// </summary>
        /// <param name="state">Текущее состояние приложения.</param>
        /// <returns>Контекст расходной накладной.</returns>
        public static OutgoContext Create(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            return new OutgoContext
                       {
                           Division = GetDivision(state),
                           Outgo = GetOutgo(state)
                       };
        }

        /// <summary>
        /// Throws instead of returning null, so derived contexts and callers need no null check.
        /// </summary>
        protected static Outgo GetOutgo(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            // A missing "Outgo" entry and a stored null are both treated as no selected invoice,
            // so a created context never holds a null Outgo.
            var outgo = state.GetOrDefault<Outgo>("Outgo", null);
            if (outgo == null)
                throw new InvalidOperationException("Не выбрана расходная накладная с которой ведётся работа.");

            return outgo;
        }

        /// <summary>
        /// Получает расходную накладную, с которой ведется работа.
        /// </summary>
        public Outgo Outgo { get; protected set; }
    }
}
