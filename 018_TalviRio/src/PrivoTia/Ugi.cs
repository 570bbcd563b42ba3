/*
 * Wraps a TalviRio.Ugi instance behind a managed facade: most members forward straight to
 * internalUgi, while enums, battery data and completion callbacks are translated between the two
 * sides. One static instance is built through CreateSingleton, which creates the internal object,
 * and is then handed out by Singleton. Callbacks from the internal layer reach managed code
 * through small Java.Lang.Object helper classes, each holding a managed delegate that it invokes
 * after mapping the arguments. OpenConnection registers connection-state and inventory-state
 * listeners whose handles CloseConnection later removes, so the two are meant to be called as a
 * pair. The wrapper also caches the active UgiInventory so that a second concurrent start is
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Android.Content;
using Android.Runtime;
using Android.App;
using TalviRio;

using ConnectionStates = PrivoTia.Ugi.ConnectionStates;
using System.Threading.Tasks;

namespace PrivoTia
{
	public class Ugi
	{
		/// <summary>
		/// Every forwarding member dereferences this object; it is set once by the private
		/// constructor and is not reassigned anywhere in this class.
		/// </summary>
		internal TalviRio.Ugi internalUgi;

		//
		// An instance of this class is created within this assembly to handle this type of Java delegate conversion
		//
		internal class ConnectionStateListenerHelper : Java.Lang.Object, TalviRio.Ugi.IConnectionStateListener
		{
			/// <summary>
			/// Invoked on each state change; the state passed in by the internal layer is
			/// discarded, so the action has to read the current state itself.
			/// </summary>
			private Action action;

			public ConnectionStateListenerHelper(Action a)
			{
				action = a;
			}

			public void ConnectionStateChanged(TalviRio.Ugi.ConnectionStates cs)
			{
				action();
			}
		}

		/// <summary>
		/// Null until one of the CreateSingleton overloads runs; each call replaces it with a new
		/// wrapper around whatever TalviRio.Ugi.CreateSingleton returns.
		/// </summary>
		private static Ugi singleton;
		/// <summary>
		/// Kept so CloseConnection can unregister the exact listener instance that OpenConnection
		/// registered; null before OpenConnection and after CloseConnection.
		/// </summary>
		private ConnectionStateListenerHelper internalListener;
		/// <summary>
		/// Opaque handle returned by AddInventoryStateListener; CloseConnection casts it back to
		/// Java.Lang.Object to remove the listener.
		/// </summary>
		private object objFromAddInventoryStateListener;

		public delegate void ConnectionStateDelegate(ConnectionStates state);

		/// <summary>
		/// A public delegate field rather than an event; the listener lambda reads it at each state
		/// change, so handlers assigned after OpenConnection are still called, and a null field
		/// just skips the notification.
		/// </summary>
		public ConnectionStateDelegate ConnectionStateChanged;


		/// <summary>
		/// Lifecycle hooks hand the host activity to the internal object; the rotation flags are
		/// passed through unchanged.
		/// </summary>
		public void ActivityOnCreate(Activity activity, bool handleScreenRotation, bool allowRotationOnTablet)
		{
			internalUgi.ActivityOnCreate(activity, handleScreenRotation, allowRotationOnTablet);
		}

		public void ActivityOnDestroy(Activity activity)
		{
			internalUgi.ActivityOnDestroy(activity);
		}

		public void ActivityOnResume(Activity activity)
		{
			internalUgi.ActivityOnResume(activity);
		}
		public void ActivityOnPause(Activity activity)
		{
			internalUgi.ActivityOnPause(activity);
		}

		public Activity CurrentActivity
		{
			get
			{
				return internalUgi.CurrentActivity;
			}

		}
		public void ActivityUpdateHandleScreenRotation(Activity activity, bool handleScreenRotation, bool allowRotationOnTablet)
		{
			internalUgi.ActivityUpdateHandleScreenRotation(activity, handleScreenRotation, allowRotationOnTablet);
		}

		/// <summary>
		/// The numbers matter: the preference setter converts by integer, so Top=1 and Bottom=2
		/// have to line up with what TalviRio.Ugi.AudioJackLocation.FromInt expects.
		/// </summary>
		public enum AudioJackLocation { Default = 0, Top=1, Bottom=2 }

		public AudioJackLocation  GetAudioJackLocationPreference
		{
			get
			{
				// Only Top and Bottom are matched; any other internal value comes back as Default.
				TalviRio.Ugi.AudioJackLocation internalAJL = internalUgi.AudioJackLocationPreference;
				if(internalAJL == TalviRio.Ugi.AudioJackLocation.Top)
				{
					return AudioJackLocation.Top;
				}
				else if(internalAJL == TalviRio.Ugi.AudioJackLocation.Bottom)
				{
					return AudioJackLocation.Bottom;
				}
				else
				{
					return AudioJackLocation.Default;
				}
			}
			set
			{
				// Converted by number rather than by name, e.g. Bottom is cast to 2 and passed as
				// FromInt(2).
				TalviRio.Ugi.AudioJackLocation internalAJL = TalviRio.Ugi.AudioJackLocation.FromInt((int)value);
				internalUgi.SetAudioJackLocation(internalAJL);
			}
		}

		/// <summary>
		/// Runs once before the first static member access or instance construction, so
		/// UgiUiUtil.Touch is called before Singleton or CreateSingleton does any work.
		/// </summary>
		static Ugi()
		{
			UgiUiUtil.Touch();
		}

		/// <summary>
		/// Returns null until CreateSingleton has been called.
		/// </summary>
		public static Ugi Singleton()
		{
			return singleton;
		}

		public static void CreateSingleton(Context context)
		{
			singleton = new Ugi(context);
		}

		/// <summary>
		/// Uses Application.Context, so a caller with no context at hand can still create the
		/// wrapper.
		/// </summary>
		public static void CreateSingleton()
		{
			singleton = new Ugi(Application.Context);
		}
		
		/// <summary>
		/// Private, so within this class instances only come from the CreateSingleton overloads.
		/// </summary>
		private Ugi(Context app)
		{
			internalUgi = TalviRio.Ugi.CreateSingleton(app);
		}
	    
		/// <summary>
		/// The getter reads a static property of the internal type, while the internal setter goes
		/// through the instance's Debug_setIsTablet; the public Debug_setIsTablet below routes into
		/// this setter.
		/// </summary>
		public bool IsTablet
		{
			get
			{
				return TalviRio.Ugi.IsTablet;
			}
			internal set
			{
				internalUgi.Debug_setIsTablet(value);
			}
		}
		public void Debug_setIsTablet(bool isTablet)
		{
			IsTablet = isTablet;
		}

		public static bool IsPD67
		{
			get
			{
				return TalviRio.Ugi.IsPD67;
			}
		}

		/// <summary>
		/// Order: the internal connection is opened first, then the state and inventory listeners
		/// are registered and their handles stored for CloseConnection. A second call without
		/// CloseConnection replaces both stored handles with new ones.
		/// </summary>
		public void OpenConnection()
		{
			internalUgi.OpenConnection();

			// Translates the state by reading ConnectionState at callback time rather than using
			// the value the internal layer passed; the null check lets the listener stay
			// registered with no handler set.
			internalListener = new ConnectionStateListenerHelper(() => {
																	if (ConnectionStateChanged != null)
                                                                	{
                                                                    	ConnectionStateChanged(ConnectionState);
                                                                	}
																}
																);
			
			internalUgi.AddConnectionStateListener(internalListener);

			// This monitors for the inventory events arriving on the background thread,
      // and puts us back on the UI thread
			UgiUiUtil.RunnableHelper helper = new UgiUiUtil.RunnableHelper(() =>
			{
				// With no handler set the notification is dropped here and no task is started.
				if(InventoryStateChanged != null)
				{
					// Starts a task and from it posts to the current activity's UI thread, so the
					// handler runs on the UI thread rather than on the thread that raised the
					// event.
					Task.Factory.StartNew(() => {
						CurrentActivity.RunOnUiThread(() => { InventoryStateChanged(); });
					});
				}
			});
			// The returned object is the only way to unregister this helper later, hence it is
			// kept.
			objFromAddInventoryStateListener = internalUgi.AddInventoryStateListener(helper);
		}

		/// <summary>
		/// Listeners are removed before the connection is closed, using the instances stored by
		/// OpenConnection, and the fields are cleared so a later OpenConnection starts from empty
		/// handles.
		/// </summary>
		public void CloseConnection()
		{
			internalUgi.RemoveConnectionStateListener(internalListener);
			internalListener = null;
			internalUgi.RemoveInventoryStateListener((Java.Lang.Object)objFromAddInventoryStateListener);
			objFromAddInventoryStateListener = null;
			
			internalUgi.CloseConnection();
		}

		public bool IsInOpenConnection
		{
			get
			{
				return internalUgi.IsInOpenConnection;
			}
		}

		public bool IsAnythingPluggedIntoAudioJack
		{
			get
			{
				return internalUgi.IsAnythingPluggedIntoAudioJack;
			}
		}

		/// <summary>
		/// Checks three known values and treats every other internal state as Connected; the else
		/// belongs to the last if, but the earlier branches return, so the chain acts as one.
		/// Example: NotConnected maps to NotConnected, an unmatched value maps to Connected.
		/// </summary>
		static ConnectionStates ConnectionStateFromInternal(TalviRio.Ugi.ConnectionStates cs)
		{
			if(cs == TalviRio.Ugi.ConnectionStates.NotConnected)
			{
				return ConnectionStates.NotConnected;
			}
			if(cs == TalviRio.Ugi.ConnectionStates.Connecting)
			{
				return ConnectionStates.Connecting;
			}
			if(cs == TalviRio.Ugi.ConnectionStates.IncompatibleReader)
			{
				return ConnectionStates.IncompatibleReader;
			}
			else
			{
				return ConnectionStates.Connected;
			}
		}

		/// <summary>
		/// Numbered 0 to 3; the mapping above compares against internal values directly, not by
		/// these numbers.
		/// </summary>
		public enum ConnectionStates { NotConnected=0, Connecting=1, IncompatibleReader=2, Connected=3  }


		/// <summary>
		/// Read fresh on each access and translated through ConnectionStateFromInternal.
		/// </summary>
		public ConnectionStates ConnectionState
		{
			get
			{
				return ConnectionStateFromInternal(internalUgi.ConnectionState);
			}
		}

		public bool IsConnected
		{
			get
			{
				return internalUgi.IsConnected;
			}
		}

		public bool IsGrokkerAuthenticationRequired
		{
			get
			{
				return internalUgi.IsGrokkerAuthenticationRequired;
			}
		}

		public bool GrokkerPasswordExists
		{
			get
			{
				return internalUgi.GrokkerPasswordExists();
			}
		}

		/// <summary>
		/// Five outcomes have a matching internal value; OtherError is what the mapping below
		/// returns for anything else.
		/// </summary>
		public enum GrokkerPasswordReturnValues { Success, NotAuthenticated, WrongPassword, NoPasswordSet, NotConnected, OtherError }
		/// <summary>
		/// Compares against each known internal value in turn; an unmatched value falls through to
		/// OtherError.
		/// </summary>
		internal static GrokkerPasswordReturnValues MapGrokkerPasswordReturnValue(TalviRio.Ugi.GrokkerPasswordReturnValues v)
		{
			if(v == TalviRio.Ugi.GrokkerPasswordReturnValues.Success)
				return GrokkerPasswordReturnValues.Success;
			if(v == TalviRio.Ugi.GrokkerPasswordReturnValues.NotAuthenticated)
				return GrokkerPasswordReturnValues.NotAuthenticated;
			if(v == TalviRio.Ugi.GrokkerPasswordReturnValues.WrongPassword)
				return GrokkerPasswordReturnValues.WrongPassword;
			if(v == TalviRio.Ugi.GrokkerPasswordReturnValues.NoPasswordSet)
				return GrokkerPasswordReturnValues.NoPasswordSet;
			if(v == TalviRio.Ugi.GrokkerPasswordReturnValues.NotConnected)
				return GrokkerPasswordReturnValues.NotConnected;
			else
				return GrokkerPasswordReturnValues.OtherError;
		}

		//
		// An instance of this class is created within this assembly to handle this type of Java delegate conversion
		//
		private class SetGrokkerPasswordCompletionDelegateHelper : Java.Lang.Object, TalviRio.Ugi.ISetGrokkerPasswordCompletion
		{
			private readonly Action<GrokkerPasswordReturnValues> completion;

			public SetGrokkerPasswordCompletionDelegateHelper(Action<GrokkerPasswordReturnValues> completion)
			{
				this.completion = completion;
			}

			/// <summary>
			/// Maps the internal result before calling the managed completion, so callers only ever
			/// see the public enum.
			/// </summary>
			public void Exec(TalviRio.Ugi.GrokkerPasswordReturnValues value)
			{
				completion(MapGrokkerPasswordReturnValue(value));
			}
		}

		public void SetGrokkerPassword(string password, Action<GrokkerPasswordReturnValues> completion)
		{
			internalUgi.SetGrokkerPassword(password, new SetGrokkerPasswordCompletionDelegateHelper(completion));
		}

		/// <summary>
		/// Reuses the set-password helper because both operations report the same
		/// GrokkerPasswordReturnValues result.
		/// </summary>
		public void AuthenticateGrokker(string password, Action<GrokkerPasswordReturnValues> completion)
		{
			internalUgi.AuthenticateGrokker(password, new SetGrokkerPasswordCompletionDelegateHelper(completion));
		}

		//
		// An instance of this class is created within this assembly to handle this type of Java delegate conversion
		//
		private class ResetGrokkerCompletionDelegateHelper : Java.Lang.Object, TalviRio.Ugi.IResetGrokkerCompletion
		{
			private readonly Action<bool> completion;

			public ResetGrokkerCompletionDelegateHelper(Action<bool> completion)
			{
				this.completion = completion;
			}

			public void Exec(bool value)
			{
				completion(value);
			}
		}

		/// <summary>
		/// A new helper is created per call; the completion receives the internal bool unchanged.
		/// </summary>
		public void ResetGrokker(Action<bool> completion)
		{
			internalUgi.ResetGrokker(new ResetGrokkerCompletionDelegateHelper(completion));
		}



		// An inventory list will be returned if an inventory has successfully started
		private UgiInventory activeInventory;
		/// <summary>
		/// Holds the wrapper from the last successful start; only ClearActiveInventoryIfNeeded sets
		/// it back to null.
		/// </summary>
		public UgiInventory ActiveInventory
		{
			get
			{
				return activeInventory;
			}
		}
		/// <summary>
		/// All public StartInventory overloads funnel here; epcsAreIgnoreList is true only from
		/// StartInventoryIgnoringEpcs, and a null epcs list is passed on as is.
		/// </summary>
		private UgiInventory StartInventory(IUgiInventoryDelegate inventoryDelegate, UgiRfidConfiguration configuration, List<UgiEpc> epcs, bool epcsAreIgnoreList)
		{
			// Guards on the cached wrapper, not on internal state, so while the cache is set a new
			// start throws even if the internal object no longer has an inventory.
			if(activeInventory != null)
			{
				throw new Exception("Can't start an inventory when one is running");
			}
			// The cache is set only after UgiInventory.StartInventory returns; if that call
			// throws, activeInventory keeps its previous null value.
			activeInventory = UgiInventory.StartInventory(this, inventoryDelegate, configuration, epcs, epcsAreIgnoreList);
			return activeInventory;
		}

		/// <summary>
		/// Clears the cache only when the internal object reports no active inventory; otherwise
		/// the cached wrapper is kept.
		/// </summary>
		internal void ClearActiveInventoryIfNeeded()
		{
			if(internalUgi.ActiveInventory == null)
			{
				activeInventory = null;
			}
		}

		public UgiInventory StartInventory(IUgiInventoryDelegate inventoryDelegate, UgiRfidConfiguration configuration, List<UgiEpc> epcs)
		{
			return StartInventory(inventoryDelegate, configuration, epcs, false);
		}
		public UgiInventory StartInventoryIgnoringEpcs(IUgiInventoryDelegate inventoryDelegate, UgiRfidConfiguration configuration, List<UgiEpc> epcsToIgnore)
		{
			return StartInventory(inventoryDelegate, configuration, epcsToIgnore, true);
		}
		/// <summary>
		/// Passes a null EPC list with epcsAreIgnoreList false.
		/// </summary>
		public UgiInventory StartInventory(IUgiInventoryDelegate inventoryDelegate, UgiRfidConfiguration configuration)
		{
			return StartInventory(inventoryDelegate, configuration, null, false);
		}
		/// <summary>
		/// Wraps the single EPC in a one-element list, e.g. one tag becomes a list of count 1
		/// passed with epcsAreIgnoreList false.
		/// </summary>
		public UgiInventory StartInventory(IUgiInventoryDelegate inventoryDelegate, UgiRfidConfiguration configuration, UgiEpc epc)
		{
			List<UgiEpc> epcs = new List<UgiEpc>();
			epcs.Add(epc);
			
			return StartInventory(inventoryDelegate, configuration, epcs, false);
		}


		/// <summary>
		/// This and the version and hardware properties below are read from the internal object on
		/// every access; nothing is cached here.
		/// </summary>
		public int RequiredProtocolVersion
		{
			get
			{
				return internalUgi.RequiredProtocolVersion;
			}
		}

		public int SupportedProtocolVersion
		{
			get
			{
				return internalUgi.SupportedProtocolVersion;
			}
		}

		public int ReaderProtocolVersion
		{
			get
			{
				return internalUgi.ReaderProtocolVersion;
			}
		}

		public string ReaderHardwareModel
		{
			get
			{
				return internalUgi.ReaderHardwareModel;
			}
		}

		public int ReaderHardwareRevision
		{
			get
			{
				return internalUgi.ReaderHardwareRevision;
			}
		}

		public int FirmwareVersionMajor
		{
			get
			{
				return internalUgi.FirmwareVersionMajor;
			}
		}

		public int FirmwareVersionMinor
		{
			get
			{
				return internalUgi.FirmwareVersionMinor;
			}
		}

		public int FirmwareVersionBuild
		{
			get
			{
				return internalUgi.FirmwareVersionBuild;
			}
		}

		public int ReaderSerialNumber
		{
			get
			{
				return internalUgi.ReaderSerialNumber;
			}
		}

		public string UnlocalizedRegionName
		{
			get
			{
				return internalUgi.UnlocalizedRegionName;
			}
		}

		public string GetLocalizedRegionName(string unlocalizedRegionName)
		{
			return internalUgi.GetLocalizedRegionName(unlocalizedRegionName);
		}

		public double MaxPower
		{
			get
			{
				return internalUgi.MaxPower;
			}
		}

		public int MaxSensitivity
		{
			get
			{
				return internalUgi.MaxSensitivity;
			}
		}
		
		/// <summary>
		/// Forwards to GetUserMustSetRegion with the flag unchanged.
		/// </summary>
		public bool UserMustSetRegion(bool returnTrueIfNotEnforcingRegionSetting)
		{
			return internalUgi.GetUserMustSetRegion(returnTrueIfNotEnforcingRegionSetting);
		}

		public bool EnforceRegionSetting
		{
			get
			{
				return internalUgi.EnforceRegionSetting;
			}
			set
			{
				internalUgi.EnforceRegionSetting = value;
			}
		}

		public bool UserCanSetRegion
		{
			get
			{
				return internalUgi.UserCanSetRegion;
			}
		}

		public bool DeviceInitializedSuccessfully
		{
			get
			{
				return internalUgi.DeviceInitializedSuccessfully;
			}
		}

		public bool HasHfReader
		{
			get
			{
				return internalUgi.HasHfReader;
			}
		}

		public bool HasBarcodeReader
		{
			get
			{
				return internalUgi.HasBarcodeReader;
			}
		}

		public string ReaderDescription
		{
			get
			{
				return internalUgi.ReaderDescription;
			}
		}

		/// <summary>
		/// The SDK version numbers are constants in this wrapper, together 1.16.13, and are not
		/// read from internalUgi, unlike SdkVersionDateTime.
		/// </summary>
		public int SdkVersionMajor
		{
			get
			{
				return 1;
			}
		}
		public int SdkVersionMinor
		{
			get
			{
				return 16;
			}
		}
		public int SdkVersionBuild
		{
			get
			{
				return 13;
			}
		}

		/// <summary>
		/// Converts the internal timestamp through Utils.FromJavaTime on each read.
		/// </summary>
		public DateTime SdkVersionDateTime
		{
			get
			{
				return Utils.FromJavaTime(internalUgi.SdkVersionDateTime);
			}
		}

		public void RequiresFirmwareVersion(string firmwareVersion)
		{
			internalUgi.RequiresFirmwareVersion(firmwareVersion);
		}

		/// <summary>
		/// Plain managed copy of battery state, filled field by field in BatteryInfoFromInternal.
		/// </summary>
		public class BatteryInfo
		{
			public bool CanScan;
			public bool ExternalPowerIsConnected;
			public bool IsCharging;
			public bool TemperatureAtOrAboveThreshold;
			public bool TemperatureWithin5DegreesOfThreshold;
			public bool TemperatureWithin10DegreesOfThreshold;
			public bool TemperatureWithin20DegreesOfThreshold;
			public int MinutesRemaining;
			public int PercentRemaining;
			public double Voltage;
		}

        //
        // An instance of this class is created within this assembly to handle this type of Java delegate conversion
        //
        private class GetBatteryInfoDelegateHelper : Java.Lang.Object, TalviRio.Ugi.IGetBatteryInfoCompletion
        {
            private readonly Action<BatteryInfo> completion;

            public GetBatteryInfoDelegateHelper(Action<BatteryInfo> completion)
            {
                this.completion = completion;
            }

            /// <summary>
            /// Converts before invoking, so a null internal result reaches the completion as null.
            /// </summary>
            public void Exec(TalviRio.Ugi.BatteryInfo b)
            {
                completion(BatteryInfoFromInternal(b));
            }
        }

		public void GetBatteryInfo(Action<BatteryInfo> completion)
		{
            internalUgi.GetBatteryInfo(new GetBatteryInfoDelegateHelper(completion));
		}

        /// <summary>
        /// Returns null for null input; otherwise copies all ten fields into a new managed object,
        /// so the result keeps no reference to the internal one.
        /// </summary>
        internal static BatteryInfo BatteryInfoFromInternal(TalviRio.Ugi.BatteryInfo b)
		{
			if(b == null)
			{
				return null;
			}
			else
			{
				return new BatteryInfo() { CanScan = b.CanScan,
										ExternalPowerIsConnected = b.ExternalPowerIsConnected,
										IsCharging = b.IsCharging,
										TemperatureAtOrAboveThreshold = b.TemperatureAtOrAboveThreshold,
										TemperatureWithin5DegreesOfThreshold = b.TemperatureWithin5DegreesOfThreshold,
										TemperatureWithin10DegreesOfThreshold = b.TemperatureWithin10DegreesOfThreshold,
										TemperatureWithin20DegreesOfThreshold = b.TemperatureWithin20DegreesOfThreshold,
										MinutesRemaining = b.MinutesRemaining,
										PercentRemaining = b.PercentRemaining,
										Voltage = b.Voltage };   
			}
		}

		/// <summary>
		/// BarcodeScan=4 is declared here, but OngoingOperationFromInternal never returns it.
		/// </summary>
		public enum OngoingOperations { Inactive = 0, Inventory= 1, FirmwareUpdate=2, Other=3,BarcodeScan=4}

    	/// <summary>
    	/// Matches Inactive, Inventory and FirmwareUpdate; every other internal value becomes
    	/// Other.
    	/// </summary>
    	static OngoingOperations OngoingOperationFromInternal(TalviRio.Ugi.OngoingOperations oo)
		{
			if(oo == TalviRio.Ugi.OngoingOperations.Inactive)
			{
				return OngoingOperations.Inactive;
			}
			if(oo == TalviRio.Ugi.OngoingOperations.Inventory)
			{
				return OngoingOperations.Inventory;
			}
			if(oo == TalviRio.Ugi.OngoingOperations.FirmwareUpdate)
			{
				return OngoingOperations.FirmwareUpdate;
			}
			else
			{
				return OngoingOperations.Other;
			}
		}

		/// <summary>
		/// The parameter list mirrors the internal callback's Exec; only the first two parameters
		/// are translated.
		/// </summary>
		public delegate void ReportConnectionStateAndBatteryInfoPeriodicallyDelegate(
            ConnectionStates connectionState,
			OngoingOperations ongoingOperation,
			bool batteryInformationIsValid,
			bool externalPowerIsConnected,
			bool isCharging,
			bool canScan,
			bool canGetBatteryWhileScanning,
			bool temperatureAtOrAboveThreshold,
			bool temperatureWithin5DegreesOfThreshold,
			bool temperatureWithin10DegreesOfThreshold,
			bool temperatureWithin20DegreesOfThreshold,
			int averagedBatteryPercentage,
			String statusDescription);

        //
        // An instance of this class is created within this assembly to handle this type of Java delegate conversion
        //
        class ReportPeriodicallDelegateHelper : Java.Lang.Object, TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback
		{
			private readonly ReportConnectionStateAndBatteryInfoPeriodicallyDelegate del;

			public ReportPeriodicallDelegateHelper(ReportConnectionStateAndBatteryInfoPeriodicallyDelegate d)
			{
				del = d;
			}

			public void Exec(TalviRio.Ugi.ConnectionStates connectionState, TalviRio.Ugi.OngoingOperations ongoingOperation, bool batteryInformationIsValid, bool externalPowerIsConnected, bool isCharging, bool canScan, bool canGetBatteryWhileScanning, bool temperatureAtOrAboveThreshold, bool temperatureWithin5DegreesOfThreshold, bool temperatureWithin10DegreesOfThreshold, bool temperatureWithin20DegreesOfThreshold, int averagedBatteryPercentage, System.String statusDescription)
            {
				// The two enum arguments go through their mapping methods; every other argument is
				// passed in the same position unchanged.
				del(ConnectionStateFromInternal(connectionState),OngoingOperationFromInternal(ongoingOperation),batteryInformationIsValid, externalPowerIsConnected,isCharging,canScan,canGetBatteryWhileScanning,temperatureAtOrAboveThreshold,temperatureWithin5DegreesOfThreshold,temperatureWithin10DegreesOfThreshold,temperatureWithin20DegreesOfThreshold,averagedBatteryPercentage,statusDescription);
            }
        }

        // Delegate that returns the following info periodically:  connectionState, "inactive,inventory,firmware" which are operations on the UGI object, batteryInfoValid, batteryInfo
        // Returned value is an object you should pass to EndReportConnectionStateAndBatteryInfoPeriodically when you no longer want reports.
		public object ReportConnectionStateAndBatteryInfoPeriodically(ReportConnectionStateAndBatteryInfoPeriodicallyDelegate callback)
		{
			// The returned object is the internal handle; keep it and pass it back to
			// EndReportConnectionStateAndBatteryInfoPeriodically to stop the reports.
			return internalUgi.ReportConnectionStateAndBatteryInfoPeriodically(new ReportPeriodicallDelegateHelper(callback));
		}

		public void EndReportConnectionStateAndBatteryInfoPeriodically(object objectFromReportConnectionStateAndBatteryInfoPeriodically)
		{
            // Casts to Java.Lang.Object, so an argument of any other type throws
            // InvalidCastException before reaching the internal layer.
            internalUgi.EndReportConnectionStateAndBatteryInfoPeriodically((Java.Lang.Object)objectFromReportConnectionStateAndBatteryInfoPeriodically);
		}

        //
        // An instance of this class is created within this assembly to handle this type of Java delegate conversion
        //
        class DebugBattTempCompletionDelegateHelper : Java.Lang.Object, TalviRio.Ugi.IDebugBattTempCompletion
        {
            private readonly Action<bool> completion;

            public DebugBattTempCompletionDelegateHelper(Action<bool> completion)
            {
                this.completion = completion;
            }

            public void Exec(bool b)
            {
                completion(b);
            }
        }

        /// <summary>
        /// Both debug setters share one helper type because each reports a single bool.
        /// </summary>
        public void Debug_setBatteryPercentageAdjustment(int adjustment, Action<bool> completion)
		{
            internalUgi.Debug_setBatteryPercentageAdjustment(adjustment, new DebugBattTempCompletionDelegateHelper(completion));
		}

		public void Debug_setTemperatureAdjustment(int adjustment, Action<bool> completion)
		{
            internalUgi.Debug_setTemperatureAdjustment(adjustment, new DebugBattTempCompletionDelegateHelper(completion));
        }

        //
        // An instance of this class is created within this assembly to handle this type of Java delegate conversion
        //
        class BarcodeScanCompletionDelegateHelper : Java.Lang.Object, TalviRio.Ugi.IBarcodeScanCompletion
        {
            private readonly Action<byte[]> completion;

            public BarcodeScanCompletionDelegateHelper(Action<byte[]> completion)
            {
                this.completion = completion;
            }

            public void Exec(byte[] barcode)
            {
                completion(barcode);
            }
        }

		public bool BarcodeScan(UgiBarcodeConfiguration config, Action<byte[]> completion)
		{
            // The configuration is converted with ToInternal before the call, and the bool from
            // the internal BarcodeScan is returned to the caller.
            return internalUgi.BarcodeScan(config.ToInternal(), new BarcodeScanCompletionDelegateHelper(completion));
		}

		public void CancelBarcodeScan()
		{
			internalUgi.CancelBarcodeScan();
		}

		/// <summary>
		/// Values are powers of two so they can be combined, e.g. State | Inventory = 4096 + 8192 =
		/// 12288.
		/// </summary>
		[Flags]
		public enum LoggingTypes {InternalByteProtocol = 1,
			InternalConnectionErrors = 2,
			InternalConnectionState = 4,
			InternalPacketProtocol = 8,
			InternalCommand = 16,
			InternalInventory = 32,
			InternalFirmwareUpdate = 64,
			InternalBatteryStatus = 128,
			InternalPlatformSpecific = 256,
			State = 4096,
			Inventory = 8192,
			InventoryDetail = 16384,
			BatteryStatus = 32768 }

		/// <summary>
		/// Held on the internal side as a plain int and cast both ways, so combined flags survive
		/// the round trip.
		/// </summary>
		public LoggingTypes LoggingStatus
		{
			get
			{
				return (LoggingTypes) internalUgi.LoggingStatus;
			}
			set
			{
				internalUgi.LoggingStatus = (int)value;
			}
		}

		public static void Log(string s)
		{
			TalviRio.Ugi.Log(s);
		}

        //
        // An instance of this class is created within this assembly to handle this type of Java delegate conversion
        //
        class LoggingCallbackHelper : Java.Lang.Object, TalviRio.Ugi.ILoggingCallback
        {
            private readonly Action<string> completion;

            public LoggingCallbackHelper(Action<string> completion)
            {
                this.completion = completion;
            }

            public void Log(string s)
            {
                completion(s);
            }
        }

        /// <summary>
        /// Static, so the callback applies process-wide rather than per wrapper instance.
        /// </summary>
        private static Action<string> _loggingCallback;
		public static Action<string> LoggingCallback
		{
			get
			{
				return _loggingCallback;
			}
			set
			{
				// Each set stores the managed delegate and installs a new helper wrapping it on
				// the static internal LoggingCallback; the getter returns only the stored managed
				// delegate.
				_loggingCallback = value;
				TalviRio.Ugi.LoggingCallback = new LoggingCallbackHelper(value);
			}
		}

		public void InvokeSetRegion(bool allowTestingRegions)
		{
			internalUgi.InvokeSetRegion(allowTestingRegions);
		}

    //
    // An instance of this class is created within this assembly to handle this type of Java delegate conversion
    //
    class GetRegionNamesCompletionHelper : Java.Lang.Object, TalviRio.Ugi.IGetRegionNamesCompletion
    {
      private readonly Action<string[], int, HttpStatusCode> completion;

      public GetRegionNamesCompletionHelper(Action<string[], int, HttpStatusCode> completion)
      {
        this.completion = completion;
      }

      /// <summary>
      /// The int code is cast to HttpStatusCode, e.g. 200 becomes HttpStatusCode.OK; a code with no
      /// named member keeps its numeric value.
      /// </summary>
      public void Exec(string[] names, int selectedIndex, int responseCode)
      {
        completion(names, selectedIndex, (HttpStatusCode)responseCode);
      }
    }

    /// <summary>
    /// Every argument except the completion is forwarded unchanged.
    /// </summary>
    public void GetRegionNames(bool includeTestingRegions, bool includeAllRegions, int hardwareRevision, string password, Action<string[], int, HttpStatusCode> completion)
		{
      internalUgi.GetRegionNames(includeTestingRegions, includeAllRegions, hardwareRevision, password, new GetRegionNamesCompletionHelper(completion));
    }

    //
    // An instance of this class is created within this assembly to handle this type of Java delegate conversion
    //
    class SetRegionCompletionHelper : Java.Lang.Object, TalviRio.Ugi.ISetRegionCompletion
    {
      private readonly Action<bool> completion;

      public SetRegionCompletionHelper(Action<bool> completion)
      {
        this.completion = completion;
      }

      public void Exec(bool success)
      {
        completion(success);
      }
    }

    public void SetRegion(string regionName, Action<bool> completion)
		{
      internalUgi.SetRegion(regionName, new SetRegionCompletionHelper(completion));
		}

		public void InvokeAudioReconfiguration()
		{
			internalUgi.InvokeAudioReconfiguration();
		}

		public void InvokeAudioJackLocation()
		{
			internalUgi.InvokeAudioJackLocation();
		}

		/// <summary>
		/// This and the following configuration properties read and write
		/// internalUgi.ConfigurationDelegate on each access rather than holding a value here.
		/// </summary>
		public bool SendGrokkerSerialNumber
		{
			get
			{
				return internalUgi.ConfigurationDelegate.SendGrokkerSerialNumber;
			}
			set
			{
				internalUgi.ConfigurationDelegate.SendGrokkerSerialNumber = value;
			}
		}

		public bool CheckServerForUnknownDevices
		{
			get
			{
				return internalUgi.ConfigurationDelegate.CheckServerForUnknownDevices;
			}
			set
			{
				internalUgi.ConfigurationDelegate.CheckServerForUnknownDevices = value;
			}
		}

		public bool SendFirstConnectionAndAutomaticConfigurationReports
		{
			get
			{
				return internalUgi.ConfigurationDelegate.SendFirstConnectionAndAutomaticConfigurationReports;
			}
			set
			{
				internalUgi.ConfigurationDelegate.SendFirstConnectionAndAutomaticConfigurationReports = value;
			}
		}

		public bool DoAutomaticFirmwareUpdate
		{
			get
			{
				return internalUgi.ConfigurationDelegate.DoAutomaticFirmwareUpdate;
			}
			set
			{
				internalUgi.ConfigurationDelegate.DoAutomaticFirmwareUpdate = value;
			}
		}

    public delegate void InventoryStateDelegate();


    /// <summary>
    /// Read by the inventory callback registered in OpenConnection; the handler runs on
    /// CurrentActivity's UI thread.
    /// </summary>
    public Ugi.InventoryStateDelegate InventoryStateChanged;
    
    public bool DoAutoRotationCheck
		{
			get
			{
				return internalUgi.DoAutoRotationCheck;
			}
			set
			{
				internalUgi.DoAutoRotationCheck = value;
			}
		}
	}
}
