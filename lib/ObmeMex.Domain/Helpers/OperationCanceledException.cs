/*
 * Exception for an operation cancelled by the user. It derives from Exception, not
 * System.OperationCanceledException, so a catch must name this type.
 */
using System;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Операция отменена пользователем.
    /// </summary>
    public class OperationCanceledException : Exception
    {
        public OperationCanceledException()
            : base("Операция отменена.")
        {
        }

        public OperationCanceledException(string message)
            : base(message)
        {
        }
    }
}
