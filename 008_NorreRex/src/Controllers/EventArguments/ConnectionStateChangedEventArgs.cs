/*
 * Event data that reports whether a connection is now up. The public constructor sets the
 * IsConnected flag, which handlers can only read.
 */
using System;

namespace NorreRex.Controllers.EventArguments
{
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; private set; }

        public ConnectionStateChangedEventArgs(bool isConnected)
        {
            IsConnected = isConnected;
        }
    }
}
