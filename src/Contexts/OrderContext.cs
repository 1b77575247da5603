namespace ObmeMex.Contexts
{
    using System;
    using Domain.Abstract;
    using Domain.Data.Orders;

    /// <summary>
    /// Контекст работы с заказом.
    /// </summary>
    public class OrderContext : DivisionContext
    {
        /// <summary>
        /// Создает контекст заказа.
        /// </summary>
        /// <param name="state">Текущее состояние приложения.</param>
        /// <returns>Контекст заказа.</returns>
        public static OrderContext Create(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            return new OrderContext
                       {
                           Division = GetDivision(state),
                           Order = GetOrder(state)
                       };
        }

        protected static Order GetOrder(IState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            var order = state.GetOrDefault<Order>("Order", null);
            if (order == null)
                throw new InvalidOperationException("Не выбран заказ с которым ведётся работа.");

            return order;
        }

        /// <summary>
        /// Получает заказ, с которым ведется работа.
        /// </summary>
        public Order Order { get; protected set; }
    }
}
