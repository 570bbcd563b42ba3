/*
 * Carries a request and the result of its dispatch to handlers of a dispatch event.
 */
using System;

namespace NorreRex.DisconnectedAgent
{
    public class RequestDispatchedEventArgs : EventArgs
    {
        public RequestDispatchedEventArgs(Request _request, DispatchResult _result)
        {
            Request = _request;
            Result = _result;
        }

        public Request Request { get; private set; }

        public DispatchResult Result { get; private set; }
    }
}
