/*
 * Wraps one internal tag. The EPC is copied into a wrapper when the UgiTag is created and kept
 * separately, so ChangeEpc can replace it after reprogramming. Every other property reads the
 * internal tag again on each access.
 */
using System;
using Android.Runtime;

namespace PrivoTia
{
	public class UgiTag
	{
		internal TalviRio.UgiTag internalUgiTag;

		private UgiEpc epc;

		internal static UgiTag FromInternalTag(TalviRio.UgiTag internalTag)
		{
			// Reads internalTag.Epc only once, here, and a null internalTag throws at this point.
			return new UgiTag { internalUgiTag = internalTag, epc = UgiEpc.FromInternalEpc(internalTag.Epc) };
		}

		/// <summary>
		/// Changes only the cached wrapper EPC, not the internal tag. UgiInventory.ProgramTag calls
		/// this while also updating its EPC index.
		/// </summary>
		internal void ChangeEpc(UgiEpc newEpc)
		{
			epc = newEpc;
		}

		public UgiEpc Epc => epc;

		public DateTime FirstRead => Utils.FromJavaTime(internalUgiTag.FirstRead);

		public byte[] TidBytes => internalUgiTag.GetTidBytes();

		public byte[] UserBytes => internalUgiTag.GetUserBytes();

		public byte[] ReservedBytes => internalUgiTag.GetReservedBytes();

		/// <summary>
		/// Each value is a single bit: 1, 2, 4, 8.
		/// </summary>
		public enum HfTagTypes
		{
			Iso15693 = 0x0000001,
			Iso14443A = 0x0000002,
			Topaz = 0x0000004,
			Felica = 0x0000008
		}

		public HfTagTypes HfTagType
		{
			get
			{
				// A plain cast of the internal code, so an unlisted code, or one combining bits,
				// gives an unnamed enum value.
				return (HfTagTypes)internalUgiTag.HfTagType.InternalCode;
			}
		}

		public string HfName
		{
			get
			{
				return internalUgiTag.HfName;
			}
		}

		public string HfShortDescription
		{
			get
			{
				return internalUgiTag.HfShortDescription;
			}
		}

		public string HfLongDescription
		{
			get
			{
				return internalUgiTag.HfLongDescription;
			}
		}

		public int HfIso15693dsfid
		{
			get
			{
				return internalUgiTag.HfIso15693dsfid;
			}
		}

		public int HfIso15693afi
		{
			get
			{
				return internalUgiTag.HfIso15693afi;
			}
		}

		public int HfIso15693infoFlags
		{
			get
			{
				return internalUgiTag.HfIso15693infoFlags;
			}
		}

		public int HfIso15693icReference
		{
			get
			{
				return internalUgiTag.HfIso15693icReference;
			}
		}

		public int HfIso15693numBlocks
		{
			get
			{
				return internalUgiTag.HfIso15693numBlocks;
			}
		}

		public int HfIso15693blockSize
		{
			get
			{
				return internalUgiTag.HfIso15693blockSize;
			}
		}

		public int HfIso14443Aatqa
		{
			get
			{
				return internalUgiTag.HfIso14443Aatqa;
			}
		}

		public int HfIso14443Asak
		{
			get
			{
				return internalUgiTag.HfIso14443Asak;
			}
		}

		public int HfIso14443AmemorySize
		{
			get
			{
				return internalUgiTag.HfIso14443AmemorySize;
			}
		}

		public int HfTopazAtqa
		{
			get
			{
				return internalUgiTag.HfTopazAtqa;
			}
		}

		public int HfTopazHr
		{
			get
			{
				return internalUgiTag.HfTopazHr;
			}
		}

		public int HfFelicaIcCode
		{
			get
			{
				return internalUgiTag.HfFelicaIcCode;
			}
		}

		public int HfFelicaSystemCode
		{
			get
			{
				return internalUgiTag.HfFelicaSystemCode;
			}
		}

		/// <summary>
		/// Passes this wrapper along with the internal read state, building a new UgiTagReadState
		/// on each access.
		/// </summary>
		public UgiTagReadState ReadState => UgiTagReadState.FromInternalTagReadState(internalUgiTag.TagReadState, this);

		public bool IsVisible => internalUgiTag.IsVisible;
	}
}
