/*
 * Event data carrying one string message, set in the constructor and read-only afterwards.
 */
using System;

namespace NorreRex.Objects.EventArguments
{
    public class StringMessageEventArgs : EventArgs
    {
        public StringMessageEventArgs(string _message)
        {
            Message = _message;
        }

        public string Message { get; private set; }
    }
}
