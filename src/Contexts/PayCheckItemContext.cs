namespace ObmeMex.Contexts
{
    using System;
    using Domain.Abstract;
    using Domain.Data.QBuster;

    /// <summary>Класс реализует работу с контекстом на странице сопроводительного листа.</summary>
    public class PayCheckItemContext : PayCheckContext
    {
        private PayCheckItem ciq;

        /// <summary>Создать контекст из состояния.</summary>
        /// <param name="state">Состояние откуда получаем данные.</param>
        /// <returns>Созданный контекст.</returns>
        public static PayCheckItemContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            return new PayCheckItemContext
            {
                Division = DivisionContext.GetDivision(state),
                PayCheck = GetPayCheck(state),
                PayCheckItem = GetPayCheckItem(state)
            };
        }

        /// <summary>Получить из состояния выделенную строку сопроводительного листа.</summary>
        /// <param name="state">Состояние.</param>
        /// <returns>Данные выделенной строки сопроводительного листа.</returns>
        protected static PayCheckItem GetPayCheckItem(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            // The cast gives the default its type, so the value is read as a PayCheckItem.
            var payCheckItem = state.GetOrDefault("PayCheckItem", (PayCheckItem)null);
            if (payCheckItem == null)
            {
                throw new InvalidOperationException("Не выбрана строка чека с которой ведётся работа.");
            }

            return payCheckItem;
        }

        /// <summary>Выделенная строка чека.</summary>
        public PayCheckItem PayCheckItem { get { return this.ciq; } protected set { this.ciq = value; } }
    }
}
