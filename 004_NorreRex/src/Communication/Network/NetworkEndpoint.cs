using System;
using System.Net;

namespace NorreRex.Communication
{
    /// <summary>
    /// A named meeting point for two programs on this machine. The port is worked out from the
    /// name alone, so the sender and the listener that resolve the same name meet on one socket.
    /// </summary>
    public class NetworkEndpoint
    {
        private const int FIRST_PORT = 49152;
        private const int PORT_COUNT = 16384;

        public string Name { get; private set; }
        public IPEndPoint EndPoint { get; private set; }

        private NetworkEndpoint(string _name, IPEndPoint _endPoint)
        {
            Name = _name;
            EndPoint = _endPoint;
        }

        public static NetworkEndpoint GetEndPoint(string _name)
        {
            // A fixed hash (string.GetHashCode differs between runtimes and processes).
            uint hash = 2166136261;
            foreach (char c in _name.ToUpperInvariant())
            {
                hash = (hash ^ c) * 16777619;
            }

            return new NetworkEndpoint(_name, new IPEndPoint(IPAddress.Loopback, FIRST_PORT + (int)(hash % PORT_COUNT)));
        }
    }
}
