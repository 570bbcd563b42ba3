/*
 * Holds reader configuration as plain managed properties and converts it to and from the TalviRio
 * configuration objects. Presets come from TalviRio by inventory type and are copied field by
 * field into the managed class by FromInternal. ToInternal copies the managed values back onto a
 * freshly built internal preset. Enum fields cross the boundary as integer codes, so each managed
 * enum value must equal the matching internal code. UgiRfMicron builds its sensor and temperature
 * configurations with one pipeline: a preset goes through ToInternal, then a TalviRio helper, then
 * FromInternal. UgiBarcodeConfiguration does the same for its two barcode settings.
 */
using System;
using System.Collections.Generic;
using Java.Lang;
using TalviRio;

namespace PrivoTia
{
	/// <summary>
	/// Managed mirror of TalviRio.UgiRfidConfiguration; every value here is copied, never linked,
	/// so edits take effect only after ToInternal builds a new internal object.
	/// </summary>
	public class UgiRfidConfiguration
	{
		// These are in dBm.
		public double InitialPowerLevel { get; set; }
		/// <summary>
		/// The allowed range for these comes from the static MinAllowablePowerLevel and
		/// MaxAllowablePowerLevel below, which read the library's limits.
		/// </summary>
		public double MinPowerLevel { get; set; }
		public double MaxPowerLevel { get; set; }

		/// <summary>
		/// The library's bounds for these are exposed by MinAllowableQValue and MaxAllowableQValue.
		/// </summary>
		public int InitialQValue { get; set; }
		public int MinQValue { get; set; }
		public int MaxQValue { get; set; }

		public int Session { get; set; }

		// If a round goes by without a find, this is the number of consecutive such
		// rounds to wait before toggling the default A/B flag in the query command.
		public int RoundsWithNoFindsToToggleAB { get; set; }

		public int Sensitivity { get; set; }

		public double PowerLevelWrite { get; set; }
		public int SensitivityWrite { get; set; }

		public bool SetListenBeforeTalk { get; set; }
		public bool ListenBeforeTalk { get; set; }

		public int MaxRoundsPerSecond { get; set; }

		/// <summary>
		/// The library's upper limit for these byte counts is exposed as
		/// MaxAllowableMemoryBankBytes.
		/// </summary>
		public int MinTidBytes { get; set; }
		public int MaxTidBytes { get; set; }
		public int MinUserBytes { get; set; }
		public int MaxUserBytes { get; set; }
		public int MinReservedBytes { get; set; }
		public int MaxReservedBytes { get; set; }

		// You can specify either a specific EPC or a partial EPC.
		public byte[] SelectMask { get; set; }
		/// <summary>
		/// Together with SelectOffset and SelectBank these are copied unchanged in both directions;
		/// only SelectBank needs an integer-code conversion.
		/// </summary>
		public int SelectMaskBitLength { get; set; }
		public int SelectOffset { get; set; }
		public MemoryBank SelectBank { get; set; }

		public bool Continual { get; set; }

		//! If true, the tag must report RSSI values.
		public bool ReportRssi { get; set; }

		//! If true, and if there's a per-read operation configured, it gets executed for every read
		//! during an inventory operation.
		public bool DetailedPerReadData { get; set; }
		public int DetailedPerReadNumReads { get; set; }
		/// <summary>
		/// Bank fields travel to the library as their integer code via MemoryBank.FromInt and come
		/// back by casting InternalCode, for example User is 3 both ways.
		/// </summary>
		public MemoryBank DetailedPerReadMemoryBank1 { get; set; }
		public int DetailedPerReadWordOffset1 { get; set; }
		public MemoryBank DetailedPerReadMemoryBank2 { get; set; }
		public int DetailedPerReadWordOffset2 { get; set; }

		public bool ReportSubsequentFinds { get; set; }
		public bool ForceTari25 { get; set; }

		public bool DelayAfterSelect { get; set; }

		//! If true, only report one tag during inventory.
		public bool SingleFindMode { get; set; }

		//! Only valid when SingleFindMode is true.
		public bool SingleFindContinueInventory { get; set; }

		//! Ramping pattern to use in single find mode.
		public SingleFindRampPowerModes SingleFindRampPowerMode { get; set; }

		public SoundTypes SoundType { get; set; }

		public double Volume { get; set; }

		public int HistoryIntervalMSec { get; set; }
		public int HistoryDepth { get; set; }

		public bool UseLocalSoundIfPossible { get; set; }

		public bool Hf { get; set; }
		public bool HfInventoryISO15693 { get; set; }
		public bool HfInventoryISO14443A { get; set; }
		public bool HfInventoryTopaz { get; set; }
		public bool HfInventoryFelica { get; set; }
		public bool HfIso15693use16slots { get; set; }

		/// <summary>
		/// The numeric values must stay equal to the library's memory bank codes, because both
		/// conversion methods cast the raw integer rather than matching by name.
		/// </summary>
		public enum MemoryBank
		{
			Reserved = 0x0,
			Epc = 0x1,
			Tid = 0x2,
			User = 0x3,
		}

		/// <summary>
		/// Converted by integer in both directions like MemoryBank, so the values 0 to 3 must line
		/// up with the library's ramp modes.
		/// </summary>
		public enum SingleFindRampPowerModes
		{
			NoRamp = 0,
			Slow = 1,
			Medium = 2,
			Fast = 3,
		}

		/// <summary>
		/// No explicit values, so these are 0 to 3 in declaration order; reordering them would
		/// change the code sent through SoundTypes.FromInt.
		/// </summary>
		public enum SoundTypes
		{
			None,
			GeigerCounter,
			FirstFind,
			FirstFindAndLast,
		}

		/// <summary>
		/// Numbering starts at 1, so the later members follow on: LocateDistance is 1 and
		/// HfSingleFind is 8. This integer is what ConfigWithInventoryType passes to the library.
		/// </summary>
		public enum InventoryTypes {
			LocateDistance = 1,
			InventoryShortRange,
			InventoryDistance,
			LocateShortRange,
			LocateVeryShortRange,
			SingleFind,
			HfInventory,
			HfSingleFind,
		}

		/// <summary>
		/// Gets the library's preset for the type as an integer code, then copies it into a new
		/// managed object, for example InventoryDistance sends 3.
		/// </summary>
		public static UgiRfidConfiguration ConfigWithInventoryType(InventoryTypes type) {
			return FromInternal(TalviRio.UgiRfidConfiguration.ForInventoryType((int)type));
		}

		/// <summary>
		/// These static properties read the library's limits on each access and store nothing here.
		/// </summary>
		public static double MinAllowablePowerLevel {
			get { return TalviRio.UgiRfidConfiguration.MinAllowablePowerLevel; }
		}

		public static double MaxAllowablePowerLevel {
			get { return TalviRio.UgiRfidConfiguration.MaxAllowablePowerLevel; }
		}

		public static int MinAllowableQValue {
			get { return TalviRio.UgiRfidConfiguration.MinAllowableQValue; }
		}

		public static int MaxAllowableQValue {
			get { return TalviRio.UgiRfidConfiguration.MaxAllowableQValue; }
		}

		public static int MaxAllowableRoundsWithNoFindsToToggleAB {
			get { return TalviRio.UgiRfidConfiguration.MaxAllowableRoundsWithNoFindsToToggleAB; }
		}

		public static int MaxAllowableMemoryBankBytes {
			get { return TalviRio.UgiRfidConfiguration.MaxAllowableMemoryBankBytes; }
		}

		public static int NumInventoryTypes {
			get { return TalviRio.UgiRfidConfiguration.NumInventoryTypes; }
		}

		/// <summary>
		/// Takes a raw int, not InventoryTypes, so callers can loop from 1 using NumInventoryTypes.
		/// </summary>
		public static string GetNameForInventoryType(int inventoryType)
		{
			return TalviRio.UgiRfidConfiguration.GetNameForInventoryType(inventoryType);
		}

		/// <summary>
		/// Builds a new managed object and copies each mirrored field from source; enum fields are
		/// cast from the internal object's InternalCode.
		/// </summary>
		internal static UgiRfidConfiguration FromInternal(TalviRio.UgiRfidConfiguration source)
		{
			var c = new UgiRfidConfiguration();

			c.InitialPowerLevel = source.InitialPowerLevel;
			c.MinPowerLevel = source.MinPowerLevel;
			c.MaxPowerLevel = source.MaxPowerLevel;
			c.InitialQValue = source.InitialQValue;
			c.MinQValue = source.MinQValue;
			c.MaxQValue = source.MaxQValue;
			c.Session = source.Session;
			c.RoundsWithNoFindsToToggleAB = source.RoundsWithNoFindsToToggleAB;
			c.Sensitivity = source.Sensitivity;
			c.PowerLevelWrite = source.PowerLevelWrite;
			c.SensitivityWrite = source.SensitivityWrite;
			c.SetListenBeforeTalk = source.SetListenBeforeTalk;
			c.ListenBeforeTalk = source.ListenBeforeTalk;
			c.MaxRoundsPerSecond = source.MaxRoundsPerSecond;
			c.MinTidBytes = source.MinTidBytes;
			c.MaxTidBytes = source.MaxTidBytes;
			c.MinUserBytes = source.MinUserBytes;
			c.MaxUserBytes = source.MaxUserBytes;
			c.MinReservedBytes = source.MinReservedBytes;
			c.MaxReservedBytes = source.MaxReservedBytes;
			c.Continual = source.Continual;
			c.ReportRssi = source.ReportRssi;
			c.DetailedPerReadData = source.DetailedPerReadData;
			c.DetailedPerReadNumReads = source.DetailedPerReadNumReads;
			c.DetailedPerReadMemoryBank1 = (MemoryBank)source.DetailedPerReadMemoryBank1.InternalCode;
			c.DetailedPerReadWordOffset1 = source.DetailedPerReadWordOffset1;
			c.DetailedPerReadMemoryBank2 = (MemoryBank)source.DetailedPerReadMemoryBank2.InternalCode;
			c.DetailedPerReadWordOffset2 = source.DetailedPerReadWordOffset2;
			c.ReportSubsequentFinds = source.ReportSubsequentFinds;
			c.ForceTari25 = source.ForceTari25;
			c.DelayAfterSelect = source.DelayAfterSelect;
			c.SingleFindMode = source.SingleFindMode;
			c.SingleFindContinueInventory = source.SingleFindContinueInventory;
			c.SingleFindRampPowerMode = (SingleFindRampPowerModes)source.SingleFindRampPowerMode.InternalCode;
			c.SoundType = (SoundTypes)source.SoundType.InternalCode;
			c.Volume = source.Volume;

			c.HistoryIntervalMSec = source.HistoryIntervalMSec;
			c.HistoryDepth = source.HistoryDepth;

			// A null mask stays null; otherwise a new byte array of the source's Count is
			// allocated and filled from index 0.
			if(source.SelectMask != null)
			{
				c.SelectMask = new byte[source.SelectMask.Count];
				source.SelectMask.CopyTo(c.SelectMask, 0);
			} else {
				c.SelectMask = null;
			}

			c.SelectMaskBitLength = source.SelectMaskBitLength;
			c.SelectOffset = source.SelectOffset;
			c.SelectBank = (MemoryBank)source.SelectBank.InternalCode;

			c.UseLocalSoundIfPossible = source.UseLocalSoundIfPossible;
			c.Hf = source.Hf;
			c.HfInventoryISO15693 = source.HfInventoryISO15693;
			c.HfInventoryISO14443A = source.HfInventoryISO14443A;
			c.HfInventoryTopaz = source.HfInventoryTopaz;
			c.HfInventoryFelica = source.HfInventoryFelica;
			c.HfIso15693use16slots = source.HfIso15693use16slots;
			return c;
		}

		/// <summary>
		/// Starts from the LocateDistance preset and overwrites every field this class exposes, so
		/// any internal setting not mirrored here keeps its LocateDistance value regardless of
		/// which preset the managed object came from.
		/// </summary>
		internal TalviRio.UgiRfidConfiguration ToInternal() {
			var c = TalviRio.UgiRfidConfiguration.ForInventoryType(TalviRio.UgiRfidConfiguration.InventoryTypes.LocateDistance);
			c.InitialPowerLevel = this.InitialPowerLevel;
			c.MinPowerLevel = this.MinPowerLevel;
			c.MaxPowerLevel = this.MaxPowerLevel;
			c.InitialQValue = this.InitialQValue;
			c.MinQValue = this.MinQValue;
			c.MaxQValue = this.MaxQValue;
			c.Session = this.Session;
			c.RoundsWithNoFindsToToggleAB = this.RoundsWithNoFindsToToggleAB;
			c.Sensitivity = this.Sensitivity;
			c.PowerLevelWrite = this.PowerLevelWrite;
			c.SensitivityWrite = this.SensitivityWrite;
			c.SetListenBeforeTalk = this.SetListenBeforeTalk;
			c.ListenBeforeTalk = this.ListenBeforeTalk;
			c.MaxRoundsPerSecond = this.MaxRoundsPerSecond;
			c.MinTidBytes = this.MinTidBytes;
			c.MaxTidBytes = this.MaxTidBytes;
			c.MinUserBytes = this.MinUserBytes;
			c.MaxUserBytes = this.MaxUserBytes;
			c.MinReservedBytes = this.MinReservedBytes;
			c.MaxReservedBytes = this.MaxReservedBytes;
			c.Continual = this.Continual;
			c.ReportRssi = this.ReportRssi;
			c.DetailedPerReadData = this.DetailedPerReadData;
			c.ReportSubsequentFinds = this.ReportSubsequentFinds;
			c.ForceTari25 = this.ForceTari25;
			c.DelayAfterSelect = this.DelayAfterSelect;
			c.SingleFindMode = this.SingleFindMode;
			c.SingleFindContinueInventory = this.SingleFindContinueInventory;
			// Enums go back through the library's FromInt with the managed integer value, the
			// reverse of the InternalCode casts in FromInternal.
			c.SingleFindRampPowerMode = TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes.FromInt((int)this.SingleFindRampPowerMode);
			c.SoundType = TalviRio.UgiRfidConfiguration.SoundTypes.FromInt((int)this.SoundType);
			c.Volume = this.Volume;
            c.HistoryIntervalMSec = this.HistoryIntervalMSec;
            c.HistoryDepth = this.HistoryDepth;

			c.SelectMask = this.SelectMask;
			c.SelectMaskBitLength = this.SelectMaskBitLength;
			c.SelectOffset = this.SelectOffset;
			c.SelectBank = TalviRio.UgiRfidConfiguration.MemoryBank.FromInt((int)this.SelectBank);

			c.DetailedPerReadNumReads = this.DetailedPerReadNumReads;
			c.DetailedPerReadMemoryBank1 = TalviRio.UgiRfidConfiguration.MemoryBank.FromInt((int)this.DetailedPerReadMemoryBank1);
			c.DetailedPerReadWordOffset1 = this.DetailedPerReadWordOffset1;
			c.DetailedPerReadMemoryBank2 = TalviRio.UgiRfidConfiguration.MemoryBank.FromInt((int)this.DetailedPerReadMemoryBank2);
			c.DetailedPerReadWordOffset2 = this.DetailedPerReadWordOffset2;

			c.UseLocalSoundIfPossible = this.UseLocalSoundIfPossible;
			c.Hf = this.Hf;
			c.HfInventoryISO15693 = this.HfInventoryISO15693;
			c.HfInventoryISO14443A = this.HfInventoryISO14443A;
			c.HfInventoryTopaz = this.HfInventoryTopaz;
			c.HfInventoryFelica = this.HfInventoryFelica;
			c.HfIso15693use16slots = this.HfIso15693use16slots;
			return c;
		}
	}

	/// <summary>
	/// Managed mirror of the barcode settings; only volume and local-sound preference are exposed.
	/// </summary>
	public class UgiBarcodeConfiguration
	{
		public double Volume { get; set; }
		public bool UseLocalSoundIfPossible { get; set; }

		/// <summary>
		/// Reads the library's default configuration and copies its two fields into a new managed
		/// object.
		/// </summary>
		public static UgiBarcodeConfiguration GetDefaultConfiguration() {
			return FromInternal(TalviRio.UgiBarcodeConfiguration.DefaultConfiguration);
		}

		internal static UgiBarcodeConfiguration FromInternal(TalviRio.UgiBarcodeConfiguration source)
		{
			return new UgiBarcodeConfiguration
			{
				Volume = source.Volume,
				UseLocalSoundIfPossible = source.UseLocalSoundIfPossible,
			};
		}

		internal TalviRio.UgiBarcodeConfiguration ToInternal()
		{
			// Starts from the library's default configuration, so every barcode setting other than
			// these two comes from those defaults.
			var c = TalviRio.UgiBarcodeConfiguration.DefaultConfiguration;
			c.Volume = this.Volume;
			c.UseLocalSoundIfPossible = this.UseLocalSoundIfPossible;
			return c;
		}
	}

	public class UgiRfMicron
	{
		public enum MagnusModels
		{
			Model401 = 0,
			Model402 = 1,
			Model403 = 2,
		}

		public enum RssiLimitTypes
		{
			None,
			LessThanOrEqual,
			GreaterThanOrEqual,
		}

		/// <summary>
		/// Builds the preset for type and converts it to the internal form. It passes that to the
		/// library's Magnus sensor helper and converts the result back to a managed object. Any
		/// tagModel other than Model401 or Model402 maps to Model403. Any rssiLimitType other than
		/// None or LessThanOrEqual maps to GreaterThanOrEqual.
		/// </summary>
		public static UgiRfidConfiguration ConfigToReadMagnusSensorValue(UgiRfidConfiguration.InventoryTypes type, MagnusModels tagModel, RssiLimitTypes rssiLimitType, int limitRssiThreshold)
		{
			var c = UgiRfidConfiguration.ConfigWithInventoryType(type);

			var tm = (tagModel == MagnusModels.Model402 ? TalviRio.UgiRfMicron.MagnusModels.Model402 :
				tagModel == MagnusModels.Model401 ? TalviRio.UgiRfMicron.MagnusModels.Model401 :
				TalviRio.UgiRfMicron.MagnusModels.Model403);

			var rt = (rssiLimitType == RssiLimitTypes.LessThanOrEqual ? TalviRio.UgiRfMicron.RssiLimitTypes.LessThanOrEqual :
				rssiLimitType == RssiLimitTypes.None ? TalviRio.UgiRfMicron.RssiLimitTypes.None :
				TalviRio.UgiRfMicron.RssiLimitTypes.GreaterThanOrEqual);

			return UgiRfidConfiguration.FromInternal(TalviRio.UgiRfMicron.ConfigToReadMagnusSensorValue(c.ToInternal(), tm, rt, limitRssiThreshold));
		}

		/// <summary>
		/// Reads from the wrapped internal per-read data, so perReadData must come from an
		/// inventory run with a configuration that requests the Magnus sensor read.
		/// </summary>
		public static int GetMagnusSensorCode(UgiDetailedPerReadData perReadData)
		{
			return TalviRio.UgiRfMicron.GetMagnusSensorCode(perReadData.internalDetailedPerReadData);
		}

		public static int GetMagnusOnChipRssi(UgiDetailedPerReadData perReadData)
		{
			return TalviRio.UgiRfMicron.GetMagnusOnChipRssi(perReadData.internalDetailedPerReadData);
		}

		/// <summary>
		/// Same pipeline as the sensor version, without model or RSSI options: managed preset, then
		/// ToInternal, then the library's temperature helper, then FromInternal.
		/// </summary>
		public static UgiRfidConfiguration ConfigToReadMagnusTemperature(UgiRfidConfiguration.InventoryTypes type)
		{
			var c = UgiRfidConfiguration.ConfigWithInventoryType(type);

			return UgiRfidConfiguration.FromInternal(TalviRio.UgiRfMicron.ConfigToReadMagnusTemperature(c.ToInternal()));
        }

		/// <summary>
		/// Needs both the tag and its per-read data; both are unwrapped to their internal objects
		/// before the library computes the value.
		/// </summary>
		public static double GetMagnusTemperature(UgiTag tag, UgiDetailedPerReadData perReadData)
		{
			return TalviRio.UgiRfMicron.GetMagnusTemperature(tag.internalUgiTag, perReadData.internalDetailedPerReadData);
		}
	}
}
