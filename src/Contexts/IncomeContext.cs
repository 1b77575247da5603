/*
 * Builds the context for work on one income document from the shared state. Create rejects a null
 * state, fills Division through the base class's GetDivision and fills Income through GetIncome.
 * GetIncome throws InvalidOperationException when nothing is stored under the "Income" key.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Incomes;

namespace ObmeMex.Contexts
{
    public class IncomeContext : DivisionContext
    {
        /// <summary>
        /// These are key names for values kept in IState. GetIncome reads the same string as
        /// IncomeStateKey.
        /// </summary>
        public const string IncomeStateKey = "Income";
        public const string IncomeItemStateKey = "IncomeItem";
        public const string LastSelectedIncomeKeyStateKey = "LastSelectedIncomeKey";
        public const string IncomesSortedStateKey = "IncomesSorted";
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
