/*
 * Presents one tag's read state from the internal layer as managed values, paired with the UgiTag
 * it belongs to. FromInternalTagReadState fills both fields; every property except Tag reads the
 * internal object on access, converting the two times with Utils.FromJavaTime.
 */
using System;

namespace PrivoTia
{
	public class UgiTagReadState
	{
		private UgiTag ugiTag;

		private TalviRio.UgiTagReadState internalUgiTagReadState;

		/// <summary>
		/// The tag is stored as given and is not checked against the internal state.
		/// </summary>
		internal static UgiTagReadState FromInternalTagReadState(TalviRio.UgiTagReadState internalTagReadState, UgiTag tag)
		{
			return new UgiTagReadState() { internalUgiTagReadState = internalTagReadState, ugiTag = tag };
		}

		public UgiTag Tag
		{
			get
			{
				return ugiTag;
			}
		}

		public DateTime Timestamp
		{
			get
			{
				return Utils.FromJavaTime(internalUgiTagReadState.Timestamp);
			}
		}
		public bool IsVisible
		{
			get
			{
				return internalUgiTagReadState.IsVisible;
			}
		}
		public int TotalReads
		{
			get
			{
				return internalUgiTagReadState.TotalReads;
			}
		}
		public DateTime MostRecentRead
		{
			get
			{
				return Utils.FromJavaTime(internalUgiTagReadState.MostRecentRead);
			}
		}
		public double MostRecentRssiI
		{
			get
			{
				return internalUgiTagReadState.MostRecentRssiI;
			}
		}
		public double MostRecentRssiQ
		{
			get
			{
				return internalUgiTagReadState.MostRecentRssiQ;
			}
		}

		public int[] ReadHistory
		{
			get
			{
				return internalUgiTagReadState.GetReadHistory();
			}
		}

		public string ReadHistoryString
		{
			get
			{
				return internalUgiTagReadState.ReadHistoryString;
			}
		}
	}
}
