/*
 * Wraps one detailed per-read record from the TalviRio inventory layer. Each property reads the
 * wrapped object again on every access, and Timestamp goes through Utils.FromJavaTime.
 */
using System;

namespace PrivoTia
{
	public class UgiDetailedPerReadData
	{
		internal TalviRio.UgiInventory.DetailedPerReadData internalDetailedPerReadData;

		internal static UgiDetailedPerReadData FromInternal(TalviRio.UgiInventory.DetailedPerReadData internalPRD)
		{
			// Only the reference is stored, so a null argument is accepted here and throws later,
			// on the first property access or ToString.
			return new UgiDetailedPerReadData { internalDetailedPerReadData = internalPRD };
		}

		public DateTime Timestamp => Utils.FromJavaTime(internalDetailedPerReadData.Timestamp);

		public int Frequency => internalDetailedPerReadData.Frequency;

		public double RssiI => internalDetailedPerReadData.RssiI;

		public double RssiQ => internalDetailedPerReadData.RssiQ;

		public int ReadData1 => internalDetailedPerReadData.ReadData1;

		public int ReadData2 => internalDetailedPerReadData.ReadData2;


		public override string ToString()
		{
			return internalDetailedPerReadData.ToString();
		}
	}
}
