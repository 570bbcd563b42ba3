using System;

namespace NorreRex.DisconnectedAgent.EventArguments
{
    /// <summary>
    /// Carries whether the current connection was judged good.
    /// </summary>
    public class ConnectionStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ConnectionStatusEventArgs class.
        /// </summary>
        public ConnectionStatusEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConnectionStatusEventArgs class.
        /// </summary>
        public ConnectionStatusEventArgs(bool goodConnection)
        {
            // The parameterless constructor leaves GoodConnection false.
            this.GoodConnection = goodConnection;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="GoodConnection"/> property is "true" or "false".
        /// </summary>
        public bool GoodConnection
        {
            get;
            set;
        }
    }
}
