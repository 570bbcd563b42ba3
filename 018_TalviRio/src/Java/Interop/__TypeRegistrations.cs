/*
 * Registers a resolver that turns Java class names under one package prefix into managed types.
 * `RegisterPackages` gives `TypeManager` the prefix together with a lookup delegate. When a class
 * in that package must be resolved, the delegate builds its mapping table on first use. It then
 * passes the table and the class name to `Lookup`, which gets a managed type name and loads it
 * with `Type.GetType`. Java nested classes written with `$` mostly map to managed names written
 * with `/`, though one entry maps to a flat name instead.
 */
using System;
using Android.Runtime;
using Com.Econ.Gpio;

namespace Java.Interop
{
	internal class __TypeRegistrations {
		/// <summary>
		/// Stays null until the first lookup fills it. There is no lock, so concurrent first calls
		/// may each build the array; every build has the same contents.
		/// </summary>
		static string[] package_com_dratanex_api_mappings;

		public static void RegisterPackages ()
		{
			// The prefix array and the converter array are matched by position: the converter at
			// index 0 serves the prefix at index 0. Only one package is registered.
			TypeManager.RegisterPackages (
					new []{ "com/dratanex/api" },
					new[]{ new Converter<string, Type>(lookup_com_dratanex_api_package) }
			);

		}
		/// <summary>
		/// Shared helper for any package resolver: a mapping string first, then a loaded type.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			// `t` is null when `javaType` has no entry in `mappings`; in that case `Lookup`
			// returns null instead of calling `Type.GetType`.
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// `Type.GetType(string)` returns null when the name cannot be resolved, so a listed
			// class can still give null if its managed type fails to load.
			return t == null ? null : Type.GetType (t);
		}

		/// <summary>
		/// `klass` is the slash-separated Java class name, and nested classes carry a `$` suffix.
		/// </summary>
		static Type lookup_com_dratanex_api_package (string klass)
		{
			// Builds the table lazily, so a process that never asks about this package pays
			// nothing for it.
			if (package_com_dratanex_api_mappings == null) {
				// Each entry is "Java name:managed name". For an entry written as "A$B:C/B", a
				// request for "A$B" is answered with the managed name "C/B". The entries are not
				// in ordinal order, so the code must not rely on a sorted search.
				package_com_dratanex_api_mappings = new string [] {
					"com/dratanex/api/AudioConnectionParams:TalviRio.AudioConnectionParams",
					"com/dratanex/api/BuildConfig:TalviRio.BuildConfig",
					"com/dratanex/api/DeviceConfiguration:TalviRio.DeviceConfiguration",
					"com/dratanex/api/Ugi:TalviRio.Ugi",
					"com/dratanex/api/Ugi$AudioConfigurationSource:TalviRio.Ugi/AudioConfigurationSource",
					"com/dratanex/api/Ugi$AudioJackLocation:TalviRio.Ugi/AudioJackLocation",
					"com/dratanex/api/Ugi$BatteryInfo:TalviRio.Ugi/BatteryInfo",
					"com/dratanex/api/Ugi$CompatibilityValues:TalviRio.Ugi/CompatibilityValues",
					"com/dratanex/api/Ugi$ConnectionStates:TalviRio.Ugi/ConnectionStates",
					"com/dratanex/api/Ugi$FirmwareEntry:TalviRio.Ugi/FirmwareEntry",
					"com/dratanex/api/Ugi$FirmwareFile:TalviRio.Ugi/FirmwareFile",
					"com/dratanex/api/Ugi$FirmwareUpdateDelegateImpl:TalviRio.Ugi/FirmwareUpdateDelegateImpl",
					"com/dratanex/api/Ugi$FirmwareUpdateReturnValues:TalviRio.Ugi/FirmwareUpdateReturnValues",
					"com/dratanex/api/Ugi$GeigerCounterSound:TalviRio.Ugi/GeigerCounterSound",
					"com/dratanex/api/Ugi$GrokkerPasswordReturnValues:TalviRio.Ugi/GrokkerPasswordReturnValues",
					"com/dratanex/api/Ugi$LoggingTypes:TalviRio.Ugi/LoggingTypes",
					"com/dratanex/api/Ugi$OngoingOperations:TalviRio.Ugi/OngoingOperations",
					"com/dratanex/api/Ugi$ReaderHardwareTypes:TalviRio.Ugi/ReaderHardwareTypes",
					"com/dratanex/api/Ugi$RegionEntry:TalviRio.Ugi/RegionEntry",
					"com/dratanex/api/Ugi$RegionFile:TalviRio.Ugi/RegionFile",
					"com/dratanex/api/Ugi$SpeakerTone:TalviRio.Ugi/SpeakerTone",
					"com/dratanex/api/Ugi$TestConnectionResults:TalviRio.Ugi/TestConnectionResults",
					"com/dratanex/api/Ugi$UgiTuningInfo:TalviRio.Ugi/UgiTuningInfo",
					"com/dratanex/api/UgiActivity:TalviRio.UgiActivity",
					"com/dratanex/api/UgiBarcodeConfiguration:TalviRio.UgiBarcodeConfiguration",
					"com/dratanex/api/UgiButton:TalviRio.UgiButton",
					"com/dratanex/api/UgiConfigurationDelegate$WaitingCauses:TalviRio.UgiConfigurationDelegateWaitingCauses",
					"com/dratanex/api/UgiDefaultConfigurationUi:TalviRio.UgiDefaultConfigurationUi",
					"com/dratanex/api/UgiEpc:TalviRio.UgiEpc",
					"com/dratanex/api/UgiFarsens:TalviRio.UgiFarsens",
					"com/dratanex/api/UgiFarsens$UgiFarsensSetup:TalviRio.UgiFarsens/UgiFarsensSetup",
					"com/dratanex/api/UgiFirmwareUpdateInfo:TalviRio.UgiFirmwareUpdateInfo",
					"com/dratanex/api/UgiFooterView:TalviRio.UgiFooterView",
					"com/dratanex/api/UgiInventory:TalviRio.UgiInventory",
					"com/dratanex/api/UgiInventory$DetailedPerReadData:TalviRio.UgiInventory/DetailedPerReadData",
					"com/dratanex/api/UgiInventory$LockUnlockMaskAndAction:TalviRio.UgiInventory/LockUnlockMaskAndAction",
					"com/dratanex/api/UgiInventory$TagAccessReturnValues:TalviRio.UgiInventory/TagAccessReturnValues",
					"com/dratanex/api/UgiListViewMaxHeight:TalviRio.UgiListViewMaxHeight",
					"com/dratanex/api/UgiMarshmallowPermissionActivity:TalviRio.UgiMarshmallowPermissionActivity",
					"com/dratanex/api/UgiRfidConfiguration:TalviRio.UgiRfidConfiguration",
					"com/dratanex/api/UgiRfidConfiguration$Builder:TalviRio.UgiRfidConfiguration/Builder",
					"com/dratanex/api/UgiRfidConfiguration$InventoryTypes:TalviRio.UgiRfidConfiguration/InventoryTypes",
					"com/dratanex/api/UgiRfidConfiguration$MemoryBank:TalviRio.UgiRfidConfiguration/MemoryBank",
					"com/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes:TalviRio.UgiRfidConfiguration/SingleFindRampPowerModes",
					"com/dratanex/api/UgiRfidConfiguration$SoundTypes:TalviRio.UgiRfidConfiguration/SoundTypes",
					"com/dratanex/api/UgiRfMicron:TalviRio.UgiRfMicron",
					"com/dratanex/api/UgiRfMicron$MagnusModels:TalviRio.UgiRfMicron/MagnusModels",
					"com/dratanex/api/UgiRfMicron$RssiLimitTypes:TalviRio.UgiRfMicron/RssiLimitTypes",
					"com/dratanex/api/UgiSegmentedControl:TalviRio.UgiSegmentedControl",
					"com/dratanex/api/UgiSegmentedControl$SegmentedControlButton:TalviRio.UgiSegmentedControl/SegmentedControlButton",
					"com/dratanex/api/UgiServer:TalviRio.UgiServer",
					"com/dratanex/api/UgiServer$DebugLevels:TalviRio.UgiServer/DebugLevels",
					"com/dratanex/api/UgiServer$FileLoader:TalviRio.UgiServer/FileLoader",
					"com/dratanex/api/UgiSpinnerArrayAdapter:TalviRio.UgiSpinnerArrayAdapter",
					"com/dratanex/api/UgiStatusImageView:TalviRio.UgiStatusImageView",
					"com/dratanex/api/UgiTag:TalviRio.UgiTag",
					"com/dratanex/api/UgiTag$HfTagTypes:TalviRio.UgiTag/HfTagTypes",
					"com/dratanex/api/UgiTagCell:TalviRio.UgiTagCell",
					"com/dratanex/api/UgiTagReadHistoryView:TalviRio.UgiTagReadHistoryView",
					"com/dratanex/api/UgiTagReadState:TalviRio.UgiTagReadState",
					"com/dratanex/api/UgiTitleView:TalviRio.UgiTitleView",
					"com/dratanex/api/UgiUiActivity:TalviRio.UgiUiActivity",
					"com/dratanex/api/UgiUiUtil:TalviRio.UgiUiUtil",
					"com/dratanex/api/UgiUiUtil$DefaultUiDelegate:TalviRio.UgiUiUtil/DefaultUiDelegate",
					"com/dratanex/api/UgiUiUtil$MenuTitleAndHandler:TalviRio.UgiUiUtil/MenuTitleAndHandler",
					"com/dratanex/api/UgiUiUtil$ShowChoicesIndex:TalviRio.UgiUiUtil/ShowChoicesIndex",
					"com/dratanex/api/Util:TalviRio.Util",
				};
			}
			// Every call goes through the shared helper, so a Java class missing from the table
			// resolves to null here rather than throwing.
			return Lookup (package_com_dratanex_api_mappings, klass);
		}
	}
}
