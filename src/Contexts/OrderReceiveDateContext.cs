/*
 * Builds a division context that also carries the order receive date, both read from the shared
 * state. Create throws when the state holds no date under the "OrderReceiveDate" key, so callers
 * must set that key first.
 */
using System;
using JetBrains.Annotations;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Contexts
{
    public class OrderReceiveDateContext : DivisionContext
    {
        [NotNull]
        public new DateTime DateTime { get; protected set; }

        [NotNull]
        public static OrderReceiveDateContext Create([NotNull] IState state)
        {
            if (state == null) throw new ArgumentNullException("state");
            return new OrderReceiveDateContext
            {
                Division = GetDivision(state),
                DateTime = GetDateTime(state),
            };
        }

        [NotNull]
        protected new static DateTime GetDateTime([NotNull] IState state)
        {
            if (state == null) throw new ArgumentNullException("state");
            // Read as nullable, so a missing key yields null and can be told apart from a stored
            // date.
            var result = state.GetOrDefault<DateTime?>("OrderReceiveDate");
            if (result == null)
                throw new InvalidOperationException("Не выбрана дата с которой ведётся работа.");
            return result.GetValueOrDefault();
        }
    }
}
