/*
 * Builds a division context that also carries the pay check currently being worked on, with both
 * values taken from the shared state.
 */
using System;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.QBuster;


namespace ObmeMex.Contexts
{
    public class PayCheckContext : DivisionContext
    {

        /// <summary>
        /// Fails fast on a null state. The division and the pay check are read by separate helpers,
        /// and each helper throws if its entry is missing.
        /// </summary>
        public static PayCheckContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            return new PayCheckContext
                       {
                           Division = GetDivision(state),
                           PayCheck = GetPayCheck(state),
                       };
        }

        /// <summary>
        /// Reads the "PayCheck" entry with a null default and turns a missing entry into an
        /// InvalidOperationException, so a context is never built without a check.
        /// </summary>
        protected static PayCheck GetPayCheck(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            var payCheck = state.GetOrDefault("PayCheck", (PayCheck)null);
            if (payCheck == null)
            {
                throw new InvalidOperationException(@"Не выбран чек с которым ведётся работа.");
            }

            return payCheck;
        }


        public PayCheck PayCheck { get; protected set; }
    }
}
