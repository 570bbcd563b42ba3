/*
 * A CryptoStream whose Length reports the wrapped stream's length instead of the base class's
 * unsupported Length.
 */
using System.IO;
using System.Security.Cryptography;
using NorreRex.Helpers;

namespace NorreRex.Local.Objects
{
    public class BiomeCryptoStream : CryptoStream
    {
        private readonly Stream m_internalStream;

        public BiomeCryptoStream (Stream _s, ICryptoTransform _transform, CryptoStreamMode _mode) : base(_s, _transform, _mode)
        {
            m_internalStream = _s;
        }

        /// <summary>
        /// The value is the underlying stream's byte count, which need not equal the number of
        /// bytes read through the transform.
        /// </summary>
        public override long Length
        {
            get
            {
                return m_internalStream.Length;
            }
        }
    }
}
