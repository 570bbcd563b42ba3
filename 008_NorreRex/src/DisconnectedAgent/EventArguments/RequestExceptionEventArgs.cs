namespace NorreRex.DisconnectedAgent.EventArguments
{
    using System;

    /// <summary>
    /// Event arguments for the RequestError event.
    /// </summary>
    public class RequestExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the RequestExceptionEventArgs class.
        /// </summary>
        public RequestExceptionEventArgs(Request request, Exception exception, OnExceptionAction exceptionAction)
        {
            this.Request = request;
            this.Exception = exception;
            this.OnExceptionAction = exceptionAction;
        }

        /// <summary>
        /// Gets the Exception that was raised while dispatching the request.
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Request that caused the exception.
        /// </summary>
        public Request Request
        {
            get;
            private set;
        }

        /// <summary>
        /// ExceptionAction is a read/write alias for this property, so a handler can change the
        /// action that follows the exception.
        /// </summary>
        public OnExceptionAction OnExceptionAction { get; private set; }

        public OnExceptionAction ExceptionAction
        {
            get { return OnExceptionAction; }
            set { OnExceptionAction = value; }
        }
    }
}
