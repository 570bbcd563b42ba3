using System;
using NorreRex.DisconnectedAgent;

namespace NorreRex.DisconnectedAgent.EventArguments
{
    /// <summary>
    /// Event arguments for the AddedRequest event.
    /// </summary>
    public class PersistEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the PersistEventArgs class.
        /// </summary>
        public PersistEventArgs(Request request)
        {
            // The request is stored as given, with no null check.
            this.Request = request;
        }

        /// <summary>
        /// Gets the Request that was added to the request manager.
        /// </summary>
        public Request Request
        {
            get;
            private set;
        }
    }
}
