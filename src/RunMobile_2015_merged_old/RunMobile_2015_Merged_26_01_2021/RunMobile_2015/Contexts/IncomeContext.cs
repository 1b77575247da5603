using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Incomes;

namespace ObmeMex.Contexts
{
    public class IncomeContext : DivisionContext
    {
        public static IncomeContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            return new IncomeContext()
            {
                Division = GetDivision(state),
                Income = GetIncome(state),
            };
        }

        protected static Income GetIncome(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            Income income = state.GetOrDefault<Income>("Income", null);
            if (income == null)
            {
                throw new InvalidOperationException("Не выбрана приходная накладная с которой ведётся работа.");
            }
            return income;
        }

        public Income Income { get; protected set; }
    }
}
