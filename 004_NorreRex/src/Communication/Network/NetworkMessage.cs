using System;
using System.Text;

namespace NorreRex.Communication
{
    /// <summary>
    /// One message as received by a NetworkServer: the bytes one NetworkClient.Send wrote.
    /// </summary>
    public class NetworkMessage
    {
        public byte[] Bytes { get; private set; }

        public NetworkMessage(byte[] _bytes)
        {
            Bytes = _bytes;
        }

        public string GetBytesAsString()
        {
            return Encoding.UTF8.GetString(Bytes);
        }
    }
}
