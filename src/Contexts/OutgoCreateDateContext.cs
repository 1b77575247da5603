/*
 * Builds a division context that also carries a date. The date is read from the state under the
 * key OutgoCreateDate, or comes from the ambient time provider when the state lacks that key.
 */
using System;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Contexts
{
    public class OutgoCreateDateContext : DivisionContext
    {

        public static OutgoCreateDateContext Create(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }


            var result = new OutgoCreateDateContext();

            result.Division =  DivisionContext.GetDivision(state);
            result.DateTime =  GetDateTime(state);
            return result;
        }


        protected static DateTime GetDateTime(IState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            // GetOrDefault falls back to the ambient provider's current time, so a state without
            // the key yields the moment of this call.
            return state.GetOrDefault("OutgoCreateDate", Ambient.TimeProvider.Current.Now);

        }

        DateTime  dateTime;
        public DateTime DateTime
        {
            get
            {
                return dateTime;
            }
            protected set
            {
                dateTime = value;
            }
        }


    }
}
