using System;

namespace NorreRex.DisconnectedAgent.EventArguments
{
    /// <summary>
    /// RequestExceptionEventArgs class.
    /// </summary>
    public class RequestExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="request">
        /// The <see cref="Request"/>
        /// </param>
        /// <param name="exception">
        /// The <see cref="Exception"/>
        /// </param>
        /// <param name="exceptionAction">The action to take when an exception is received.</param>
        public RequestExceptionEventArgs(Request request, Exception exception, OnExceptionAction exceptionAction)
        {
            // ExceptionAction and OnExceptionAction share one value, so a handler may change the
            // action through ExceptionAction even though the other setter is private.
            this.Request = request;
            this.Exception = exception;
            this.ExceptionAction = exceptionAction;
        }

        /// <summary>
        /// Gets the Exception.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the Request.
        /// </summary>
        public Request Request { get; private set; }

        /// <summary>
        /// Gets the OnExceptionAction.
        /// </summary>
        public OnExceptionAction ExceptionAction { get { return this.OnExceptionAction; } set{ this.OnExceptionAction = value;} }
        public OnExceptionAction OnExceptionAction { get; private set; }
    }
}
