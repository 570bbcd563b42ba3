/*
 * Adapts a running TalviRio inventory to the PrivoTia API. StartInventory converts the caller's
 * EPC list and starts the internal inventory with this object as its callback receiver, then keeps
 * the returned handle in internalUgiInventory. The internal layer then calls the Inventory*
 * methods, which wrap internal tags and per-read data and pass them on to Delegate. Two maps hold
 * the shared state: tagMap, filled when a tag is first found, lets later callbacks and tag-access
 * completions reuse the same UgiTag wrapper, while tagsByEpc, filled on tag changes, backs
 * TagByEpc and Tags. Tag operations wrap the caller's callbacks in small Java.Lang.Object helper
 * classes, which convert the internal results back before invoking them.
 */
using System;
using System.Collections.Generic;

namespace PrivoTia
{
	public class UgiInventory : Java.Lang.Object, TalviRio.IUgiInventoryDelegate
	{
		private Ugi ugi;
		private TalviRio.UgiInventory internalUgiInventory;
		/// <summary>
		/// Keyed by the internal tag object. Entries are added only in InventoryTagFound, so every
		/// indexer lookup below throws KeyNotFoundException for a tag that has not been found
		/// first.
		/// </summary>
		private Dictionary<TalviRio.UgiTag, UgiTag> tagMap = new Dictionary<TalviRio.UgiTag, UgiTag>();
		/// <summary>
		/// Filled only in InventoryTagChanged and updated by a successful ProgramTag, so a tag
		/// shows up in TagByEpc and Tags only after a change callback for it.
		/// </summary>
		private Dictionary<UgiEpc, UgiTag> tagsByEpc = new Dictionary<UgiEpc, UgiTag>();

		/// <summary>
		/// Zero, the same value the shorter ReadTag overload passes as its password.
		/// </summary>
		public const int NO_PASSWORD = 0;

		/// <summary>
		/// Every callback method dereferences this without a null check, so it must be set while
		/// the inventory is running.
		/// </summary>
		public IUgiInventoryDelegate Delegate { get; set; }

		internal static UgiInventory StartInventory(Ugi ugi, IUgiInventoryDelegate del, UgiRfidConfiguration configuration, List<UgiEpc> epcs, bool epcsAreIgnoreList)
		{
			// ugi and Delegate are set before the internal start call because the callback methods
			// on this object use both.
			var retval = new UgiInventory();
			retval.ugi = ugi;
			retval.Delegate = del;
			List<TalviRio.UgiEpc> ugiEpcs;
			// A null list is passed on as null, not as an empty list. Otherwise each UgiEpc is
			// replaced by its internal EPC, in the same order.
			if (epcs != null)
			{
				ugiEpcs = new List<TalviRio.UgiEpc>();
				foreach (var epc in epcs)
				{
					ugiEpcs.Add(epc.internalUgiEpc);
				}
			}
			else
			{
				ugiEpcs = null;
			}
			// The flag picks one of the two internal start methods. Both receive this wrapper as
			// the callback receiver, together with the converted configuration.
			if (epcsAreIgnoreList)
			{
				retval.internalUgiInventory = ugi.internalUgi.StartInventoryIgnoringEpcs(retval, configuration.ToInternal(), ugiEpcs);
			}
			else
			{
				retval.internalUgiInventory = ugi.internalUgi.StartInventory(retval, configuration.ToInternal(), ugiEpcs);
			}

			return retval;
		}

		/// <summary>
		/// The internal stop completes through a callback, and the caller's action runs from
		/// StopInventoryDelegateHelper.Exec.
		/// </summary>
		public void StopInventory(Action del)
		{
			internalUgiInventory.StopInventory(new StopInventoryDelegateHelper(del));
		}

		internal class StopInventoryDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.IStopInventoryCompletion
		{
			private Action del;

			public StopInventoryDelegateHelper(Action d)
			{
				del = d;
			}

			public void Exec()
			{
				// Clears the singleton's active inventory first, so that has already happened by
				// the time the caller's action runs.
				Ugi.Singleton().ClearActiveInventoryIfNeeded();
				del();
			}
		}

		public void InventoryDidStart()
		{
			Delegate.InventoryDidStart();
		}

		public void InventoryDidStop(int completedResult)
		{
			// This is a plain cast, so an internal code not listed in InventoryResults still
			// converts, giving an unnamed enum value rather than an error.
			var convertedResult = (InventoryResults)completedResult;
			// Clears the active inventory before Delegate is notified.
			ugi.ClearActiveInventoryIfNeeded();
			Delegate.InventoryDidStop(convertedResult);
		}

		public bool InventoryFilter(TalviRio.UgiEpc internalEpc)
		{
			// Builds a new UgiEpc wrapper on each call, and the boolean from Delegate goes
			// straight back to the internal layer.
			var epc = UgiEpc.FromInternalEpc(internalEpc);
			return Delegate.InventoryFilter(epc);
		}

		public void InventoryTagChanged(TalviRio.UgiTag internalTag, bool firstFind)
		{
			// Looks up the wrapper created in InventoryTagFound. Assigning by EPC inserts or
			// overwrites, so repeated change callbacks for one tag never add a second entry.
			var uditag = tagMap[internalTag];
			tagsByEpc[uditag.Epc] = uditag;
			Delegate.InventoryTagChanged(uditag, firstFind);
		}

		private UgiDetailedPerReadData[] WrapPrdArray(TalviRio.UgiInventory.DetailedPerReadData[] internalDprd)
		{
			// A null array stays null, while an empty array becomes an empty wrapper array. Each
			// element is wrapped one-to-one, in order.
			if (internalDprd != null)
			{
				var prdArray = new UgiDetailedPerReadData[internalDprd.Length];
				for (int i = 0; i < prdArray.Length; i++)
				{
					prdArray[i] = UgiDetailedPerReadData.FromInternal(internalDprd[i]);
				}
				return prdArray;
			}
			return null;
		}

		public void InventoryTagFound(TalviRio.UgiTag internalTag, TalviRio.UgiInventory.DetailedPerReadData[] internalDprd)
		{
			var prdArray = WrapPrdArray(internalDprd);
			// Each first find creates a new UgiTag and stores it under the internal tag, replacing
			// any earlier entry for that key.
			var uditag = UgiTag.FromInternalTag(internalTag);
			tagMap[internalTag] = uditag;
			Delegate.InventoryTagFound(uditag, prdArray);
		}

		public void InventoryTagSubsequentFinds(TalviRio.UgiTag internalTag, int count, TalviRio.UgiInventory.DetailedPerReadData[] internalDprd)
		{
			var prdArray = WrapPrdArray(internalDprd);
			// Needs the entry added by InventoryTagFound; count and the wrapped reads are passed
			// on unchanged.
			var uditag = tagMap[internalTag];
			Delegate.InventoryTagSubsequentFinds(uditag, count, prdArray);
		}

		public void InventoryHistoryInterval()
		{
			Delegate.InventoryHistoryInterval();
		}



		/// <summary>
		/// Builds a new configuration wrapper from the internal one on each access.
		/// </summary>
		public UgiRfidConfiguration Configuration => UgiRfidConfiguration.FromInternal(internalUgiInventory.RfidConfiguration);

		public DateTime StartTime => Utils.FromJavaTime(internalUgiInventory.StartTime);

		public UgiTag TagByEpc(UgiEpc epc)
		{
			// Dictionary indexer, so it throws KeyNotFoundException if no tag is stored under that
			// EPC. Whether two EPCs match depends on UgiEpc's equality.
			return tagsByEpc[epc];
		}

		/// <summary>
		/// Returns a fresh copy of the values, so changing the list does not change the map. The
		/// order follows the dictionary's enumeration.
		/// </summary>
		public List<UgiTag> Tags => new List<UgiTag>(tagsByEpc.Values);

		public bool IsPaused => internalUgiInventory.IsPaused;

		public bool IsScanning => internalUgiInventory.IsScanning;

		public int NumInventoryRounds => internalUgiInventory.NumInventoryRounds;

		public void PauseInventory()
		{
			internalUgiInventory.PauseInventory();
		}

		public void ResumeInventory()
		{
			internalUgiInventory.ResumeInventory();
		}

		public void ResumeInventory(UgiRfidConfiguration configuration)
		{
			// Converts the configuration to its internal form before resuming.
			internalUgiInventory.ResumeInventory(configuration.ToInternal());
		}

		/// <summary>
		/// InventoryDidStop casts the raw int straight to this type, so these numbers must match
		/// the internal codes.
		/// </summary>
		public enum InventoryResults
		{
			Ok = 0,
			ErrorSending = 98,
			LostConnection = 99,
			HfNotSupported = 4,
			BatteryTooLow = 7,
			TemperatureTooHigh = 8,
			NotProvisioned = 9,
			RegionNotSet = 10
		}

		public enum TagAccessReturnValues
		{
			Ok = 0,
			WrongPassword = 1,
			PasswordRequired = 2,
			MemoryOverrun = 3,
			TagNotFound = 4,
			GeneralError = 5,
			InventoryStopped = 6,
			RequiresAuthentication = 7
		}

		/// <summary>
		/// Compares against each named internal value in turn. Anything unmatched, including the
		/// internal GeneralError, becomes GeneralError.
		/// </summary>
		internal static TagAccessReturnValues MapTagAccessReturnValue (TalviRio.UgiInventory.TagAccessReturnValues v)
		{
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.Ok) return TagAccessReturnValues.Ok;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.WrongPassword) return TagAccessReturnValues.WrongPassword;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.PasswordRequired) return TagAccessReturnValues.PasswordRequired;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.MemoryOverrun) return TagAccessReturnValues.MemoryOverrun;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.TagNotFound) return TagAccessReturnValues.TagNotFound;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.InventoryStopped) return TagAccessReturnValues.InventoryStopped;
			if (v == TalviRio.UgiInventory.TagAccessReturnValues.RequiresAuthentication) return TagAccessReturnValues.RequiresAuthentication;
			return TagAccessReturnValues.GeneralError;
		}

		/// <summary>
		/// Mirror of MapTagAccessReturnValue, with the same fallback to GeneralError.
		/// </summary>
		internal static TalviRio.UgiInventory.TagAccessReturnValues ReverseMapTagAccessReturnValue(TagAccessReturnValues v)
		{
			if (v == TagAccessReturnValues.Ok) return TalviRio.UgiInventory.TagAccessReturnValues.Ok;
			if (v == TagAccessReturnValues.WrongPassword) return TalviRio.UgiInventory.TagAccessReturnValues.WrongPassword;
			if (v == TagAccessReturnValues.PasswordRequired) return TalviRio.UgiInventory.TagAccessReturnValues.PasswordRequired;
			if (v == TagAccessReturnValues.MemoryOverrun) return TalviRio.UgiInventory.TagAccessReturnValues.MemoryOverrun;
			if (v == TagAccessReturnValues.TagNotFound) return TalviRio.UgiInventory.TagAccessReturnValues.TagNotFound;
			if (v == TagAccessReturnValues.InventoryStopped) return TalviRio.UgiInventory.TagAccessReturnValues.InventoryStopped;
			if (v == TagAccessReturnValues.RequiresAuthentication) return TalviRio.UgiInventory.TagAccessReturnValues.RequiresAuthentication;
			return TalviRio.UgiInventory.TagAccessReturnValues.GeneralError;
		}

		/// <summary>
		/// Bridges an internal tag-access completion to a TagAccessDelegate. It resolves the
		/// internal tag to its wrapper in the owning inventory's tagMap and maps the result code.
		/// </summary>
		private class TagAccessDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.ITagAccessCompletion
		{
			private readonly UgiInventory inventory;
			private readonly TagAccessDelegate del;

			public TagAccessDelegateHelper(UgiInventory inventory, TagAccessDelegate d)
			{
				this.inventory = inventory;
				del = d;
			}

			public void Exec(TalviRio.UgiTag internalTag, TalviRio.UgiInventory.TagAccessReturnValues result)
			{
				UgiTag uditag = null;
				// A null internal tag gives a null UgiTag, while a non-null tag missing from
				// tagMap makes the lookup throw.
				if (internalTag != null)
				{
					uditag = inventory.tagMap[internalTag];
				}
				del (uditag, MapTagAccessReturnValue(result));
			}
		}

		public delegate void TagAccessDelegate(UgiTag tag, TagAccessReturnValues result);

		public void ProgramTag (UgiEpc oldEpc, UgiEpc newEpc, int password, TagAccessDelegate completionDelegate)
		{
			// The inner lambda runs on completion before the caller's delegate, so the wrapper's
			// EPC and the EPC index are already updated when completionDelegate receives the tag.
			internalUgiInventory.ProgramTag(oldEpc.internalUgiEpc, newEpc.internalUgiEpc, password, new TagAccessDelegateHelper (this, (UgiTag tag, TagAccessReturnValues result) =>	{
				if (result == TagAccessReturnValues.Ok) 
				{
					// Removes the old key, changes the wrapper's EPC, then adds the new key; Add
					// throws ArgumentException if newEpc is already indexed. Any other result
					// leaves both the map and the wrapper untouched.
					tagsByEpc.Remove(oldEpc);
					tag.ChangeEpc(newEpc);
					tagsByEpc.Add(newEpc, tag);
				}
				completionDelegate(tag, result);
			}));
		}

		public void WriteTag(UgiEpc epc, UgiRfidConfiguration.MemoryBank memoryBank, int offset, byte[] data, byte[] previousData, int password, TagAccessDelegate completionDelegate)
		{
			// The public memory-bank enum is converted through its integer value, so its numbering
			// must match the internal MemoryBank codes.
			internalUgiInventory.WriteTag(epc.internalUgiEpc, TalviRio.UgiRfidConfiguration.MemoryBank.FromInt((int)memoryBank), offset, data, previousData, password, new TagAccessDelegateHelper(this, completionDelegate));
		}

		public void SetTagAccessPassword(UgiEpc epc, int currentPassword, int newPassword, TagAccessDelegate completionDelegate)
		{
			internalUgiInventory.SetTagAccessPassword(epc.internalUgiEpc, currentPassword, newPassword, new TagAccessDelegateHelper(this, completionDelegate));
		}

		public void SetTagKillPassword(UgiEpc epc, int currentPassword, int killPassword, TagAccessDelegate completionDelegate)
		{
			internalUgiInventory.SetTagKillPassword(epc.internalUgiEpc, currentPassword, killPassword, new TagAccessDelegateHelper(this, completionDelegate));
		}

		/// <summary>
		/// Bit offsets and two-bit values for building the maskAndAction argument of LockUnlockTag.
		/// Mask fields sit at offsets 18 down to 10 and action fields at 8 down to 0, two bits
		/// apart. Example: (MASK_CHANGE_WRITABLE_AND_PERMALOCK &lt;&lt; EPC_MASK_BIT_OFFSET) |
		/// (ACTION_PERMANENTLY_NOT_WRITABLE &lt;&lt; EPC_ACTION_BIT_OFFSET) is 3&lt;&lt;14 |
		/// 3&lt;&lt;4 = 49152 + 48 = 49200.
		/// </summary>
		public static class LockUnlockMaskAndAction
		{
			public const int KILL_PASSWORD_MASK_BIT_OFFSET = 18;
			public const int ACCESS_PASSWORD_MASK_BIT_OFFSET = 16;
			public const int EPC_MASK_BIT_OFFSET = 14;
			public const int TID_MASK_BIT_OFFSET = 12;
			public const int USER_MASK_BIT_OFFSET = 10;
			public const int KILL_PASSWORD_ACTION_BIT_OFFSET = 8;
			public const int ACCESS_PASSWORD_ACTION_BIT_OFFSET = 6;
			public const int EPC_ACTION_BIT_OFFSET = 4;
			public const int TID_ACTION_BIT_OFFSET = 2;
			public const int USER_ACTION_BIT_OFFSET = 0;

			public const int MASK_CHANGE_NONE = 0;
			public const int MASK_CHANGE_PERMALOCK = 1;
			public const int MASK_CHANGE_WRITABLE = 2;
			public const int MASK_CHANGE_WRITABLE_AND_PERMALOCK = 3;

			public const int ACTION_WRITABLE = 0;
			public const int ACTION_PERMANENTLY_WRITABLE = 1;
			public const int ACTION_WRITE_RESTRICTED = 2;
			public const int ACTION_PERMANENTLY_NOT_WRITABLE = 3;
		}

		public void LockUnlockTag (UgiEpc epc, int maskAndAction, int password, TagAccessDelegate completionDelegate)
		{
			// maskAndAction is passed on unchanged, so build it from the LockUnlockMaskAndAction
			// constants.
			internalUgiInventory.LockUnlockTag(epc.internalUgiEpc, maskAndAction, password,
				new TagAccessDelegateHelper(this, completionDelegate));
		}

		public void KillTag (UgiEpc epc, int password, TagAccessDelegate completionDelegate)
		{
			internalUgiInventory.KillTag(epc.internalUgiEpc, password, new TagAccessDelegateHelper(this, completionDelegate));
		}

		/// <summary>
		/// Same tag resolution and result mapping as TagAccessDelegateHelper, and it passes the
		/// read bytes through unchanged.
		/// </summary>
		private class TagReadDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.ITagReadCompletion
		{
			private readonly UgiInventory inventory;
			private readonly TagReadDelegate del;

			public TagReadDelegateHelper(UgiInventory inventory, TagReadDelegate d)
			{
				this.inventory = inventory;
				del = d;
			}

			public void Exec(TalviRio.UgiTag internalTag, byte[] data, TalviRio.UgiInventory.TagAccessReturnValues result)
			{
				UgiTag uditag = null;
				if (internalTag != null)
				{
					uditag = inventory.tagMap[internalTag];
				}
				del(uditag, data, MapTagAccessReturnValue(result));
			}
		}

		public delegate void TagReadDelegate(UgiTag tag, byte[] data, TagAccessReturnValues result);

		public void ReadTag (UgiEpc epc, UgiRfidConfiguration.MemoryBank memoryBank, int offset, int minNumBytes, int maxNumBytes, int password, TagReadDelegate completionDelegate)
		{
			internalUgiInventory.ReadTag(epc.internalUgiEpc,
				TalviRio.UgiRfidConfiguration.MemoryBank.FromInt((int)memoryBank), offset, minNumBytes, maxNumBytes,
				password, new TagReadDelegateHelper (this, completionDelegate));
		}

		public void ReadTag(UgiEpc epc, UgiRfidConfiguration.MemoryBank memoryBank, int offset, int minNumBytes, int maxNumBytes, TagReadDelegate completionDelegate)
		{
			// Passes 0, the value of NO_PASSWORD.
			ReadTag(epc, memoryBank, offset, minNumBytes, maxNumBytes, 0, completionDelegate);
		}

		public delegate void TagCustomCommandDelegate(UgiTag tag, bool headerBit, byte[] response, TagAccessReturnValues result);

		/// <summary>
		/// Same lookup and mapping pattern, passing the header bit and response bytes through
		/// untouched.
		/// </summary>
		private class TagCustomCommandDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.ITagCustomCommandCompletion
		{
			private readonly UgiInventory inventory;
			private readonly TagCustomCommandDelegate del;

			public TagCustomCommandDelegateHelper(UgiInventory inventory, TagCustomCommandDelegate d)
			{
				this.inventory = inventory;
				del = d;
			}

			public void Exec(TalviRio.UgiTag internalTag, bool headerBit, byte[] response, TalviRio.UgiInventory.TagAccessReturnValues result)
			{
				UgiTag uditag = null;
				if (internalTag != null)
				{
					uditag = inventory.tagMap[internalTag];
				}
				del (uditag, headerBit, response, MapTagAccessReturnValue(result));
			}
		}

		public void CustomCommandToTag (UgiEpc epc, byte[] command, int commandBits, int responseBitLengthNoHeaderBit, int responseBitLengthWithHeaderBit, int receiveTimeoutUsec, TagCustomCommandDelegate completionDelegate)
		{
			// The bit lengths and the microsecond timeout go to the internal call unchanged.
			internalUgiInventory.CustomCommandToTag(epc.internalUgiEpc, command, commandBits, responseBitLengthNoHeaderBit, responseBitLengthWithHeaderBit, receiveTimeoutUsec, new TagCustomCommandDelegateHelper (this, completionDelegate));
		}

		public delegate void ChangePowerDelegate(bool success);
	
		/// <summary>
		/// Passes the success flag through without conversion.
		/// </summary>
		private class ChangePowerDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.IChangePowerCompletion
		{
			private readonly ChangePowerDelegate del;

			public ChangePowerDelegateHelper (ChangePowerDelegate d)
			{
				del = d;
			}

			public void Exec(bool success)
			{
				del (success);
			}
		}

		public void ChangePower(double initialPowerLevel, double minPowerLevel, double maxPowerLevel, ChangePowerDelegate completionDelegate)
		{
			internalUgiInventory.ChangePower(initialPowerLevel, minPowerLevel, maxPowerLevel, new ChangePowerDelegateHelper(completionDelegate));
		}

		/// <summary>
		/// Converts the internal battery info through Ugi.BatteryInfoFromInternal before calling
		/// the completion.
		/// </summary>
		private class GetBatteryInfoDelegateHelper : Java.Lang.Object, TalviRio.UgiInventory.IGetBatteryInfoCompletion
		{
			private readonly Action<Ugi.BatteryInfo> completion;

			public GetBatteryInfoDelegateHelper (Action<Ugi.BatteryInfo> completion)
			{
				this.completion = completion;
			}

			public void Exec(TalviRio.Ugi.BatteryInfo b)
			{
				completion(Ugi.BatteryInfoFromInternal(b));
			}
		}

		public void GetBatteryInfo(Action<Ugi.BatteryInfo> completion)
		{
			internalUgiInventory.GetBatteryInfo(new GetBatteryInfoDelegateHelper(completion));
		}
	}
}
