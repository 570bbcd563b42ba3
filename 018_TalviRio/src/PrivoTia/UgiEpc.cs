using System;

namespace PrivoTia
{
	public class UgiEpc
	{
		// For the lower-level things you may be working with in Android, the EPC
		// to subsequently be converted to an EPC TAG URI is limited for some reason
		// to 12 words, or 27 bytes.
		public const int MAX_EPC_LENGTH = 27;

	    internal TalviRio.UgiEpc internalUgiEpc;

		internal static UgiEpc FromInternalEpc(TalviRio.UgiEpc internalEpc)
		{
			return new UgiEpc() { internalUgiEpc = internalEpc };
		}

		public static UgiEpc FromBytes(byte[] rawEpc)
		{
			return new UgiEpc() { internalUgiEpc = new TalviRio.UgiEpc(rawEpc) };
		}

		public static UgiEpc FromString(string s)
		{
			return new UgiEpc() { internalUgiEpc = new TalviRio.UgiEpc(s) };
		}

        /// <summary>
        /// Equality and hashing both delegate to the native EPC, so instances stay consistent as
        /// dictionary keys. An instance whose native EPC is null throws here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is UgiEpc)
            {
                UgiEpc u = (UgiEpc)obj;
                return internalUgiEpc.Equals(u.internalUgiEpc);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return internalUgiEpc.GetHashCode();
        }

        public override string ToString()
        {
            return internalUgiEpc.ToString();
        }

        public byte[] Bytes
		{
			get
			{
				return internalUgiEpc.ToBytes();
			}
		}

		public string ToTagURI()
		{
			return internalUgiEpc.ToTagURI();
		}
	}
}
