/*
 * Event data carrying one text message, set in the constructor and read-only afterwards.
 */
using System;

namespace ObmeMex.Domain.Helpers
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
