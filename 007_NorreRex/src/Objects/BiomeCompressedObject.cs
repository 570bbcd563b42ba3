/*
 * Keeps an object as compressed XML bytes: setObject serializes then compresses, and getObject
 * decompresses then deserializes. A null object is stored as null Data and read back as null.
 */
using System;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
	[Serializable]
	public class BiomeCompressedObject<U> where U : AbstractObject
	{
		private Byte[] mData;

		public Byte[] Data
		{
			get { return mData; }
			set { mData = value; }
		}

		public U getObject()
		{
			if (mData != null)
				return XmlSerializationHelper.DeSerializeObject<U>(CompressionHelper.Decompress(mData));
			else
				return null;
		}

		public void setObject(U obj)
		{
			if (obj == null)
				mData = null;
			else
			{
				Byte[] bytes = XmlSerializationHelper.SerializeObjectToArray(obj);
				mData = CompressionHelper.Compress(bytes);
			}
		}

	}
}
