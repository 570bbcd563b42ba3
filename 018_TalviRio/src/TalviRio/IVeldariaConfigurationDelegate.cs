using System;
using Android.Runtime;
using PrivoTia;

namespace TalviRio
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']"
	[Register("com/dratanex/api/UgiConfigurationDelegate", "", "TalviRio.IUgiConfigurationDelegateInvoker")]
	public interface IUgiConfigurationDelegate : IJavaObject, IDisposable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='abortFirmwareUpdateInteraction' and count(parameter)=0]"
		[Register ("abortFirmwareUpdateInteraction", "()V", "GetAbortFirmwareUpdateInteractionHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void AbortFirmwareUpdateInteraction ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='afterFirmwareUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("afterFirmwareUpdate", "(Z)V", "GetAfterFirmwareUpdate_ZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void AfterFirmwareUpdate (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='autoConfigurationCompleted' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.AudioConnectionParams'] and parameter[3][@type='int']]"
		[Register ("autoConfigurationCompleted", "(ZLcom/dratanex/api/AudioConnectionParams;I)V", "GetAutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_IHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void AutoConfigurationCompleted (bool p0, AudioConnectionParams p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='autoConfigurationProgress' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.AudioConnectionParams'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("autoConfigurationProgress", "(ZLcom/dratanex/api/AudioConnectionParams;III)V", "GetAutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_IIIHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void AutoConfigurationProgress (bool p0, AudioConnectionParams p1, int p2, int p3, int p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='cancelNotifyCantSetVolume' and count(parameter)=0]"
		[Register ("cancelNotifyCantSetVolume", "()V", "GetCancelNotifyCantSetVolumeHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void CancelNotifyCantSetVolume ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='displayFirmwareUpdateProgress' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("displayFirmwareUpdateProgress", "(Ljava/lang/Runnable;)V", "GetDisplayFirmwareUpdateProgress_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void DisplayFirmwareUpdateProgress (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='finishBackgroundAction' and count(parameter)=0]"
		[Register ("finishBackgroundAction", "()V", "GetFinishBackgroundActionHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void FinishBackgroundAction ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyAutoRotateOff' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyAutoRotateOff", "(Ljava/lang/Runnable;)V", "GetNotifyAutoRotateOff_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyAutoRotateOff (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyCantSetVolume' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyCantSetVolume", "(Ljava/lang/Runnable;)V", "GetNotifyCantSetVolume_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyCantSetVolume (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyFirmwareUpdateErrorLoadingUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyFirmwareUpdateErrorLoadingUpdate", "(Ljava/lang/Runnable;)V", "GetNotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyFirmwareUpdateErrorLoadingUpdate (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyFirmwareUpdateFailure' and count(parameter)=4 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.Veldaria.FirmwareUpdateReturnValues&#10;']]"
		[Register ("notifyFirmwareUpdateFailure", "(ZLcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;Ljava/lang/Runnable;Ljava/lang/Runnable;)V", "GetNotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyFirmwareUpdateFailure (bool p0, Ugi.FirmwareUpdateReturnValues p1, Java.Lang.IRunnable p2, Java.Lang.IRunnable p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyFirmwareUpdateSuccess' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("notifyFirmwareUpdateSuccess", "(ILjava/lang/Runnable;)V", "GetNotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyFirmwareUpdateSuccess (int p0, Java.Lang.IRunnable p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='notifyPermissionRequestFailed' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyPermissionRequestFailed", "(Ljava/lang/Runnable;)V", "GetNotifyPermissionRequestFailed_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void NotifyPermissionRequestFailed (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='permissionNeeded' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("permissionNeeded", "(Ljava/lang/Runnable;)V", "GetPermissionNeeded_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void PermissionNeeded (Java.Lang.IRunnable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='promptAudioJackLocation' and count(parameter)=0]"
		[Register ("promptAudioJackLocation", "()V", "GetPromptAudioJackLocationHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void PromptAudioJackLocation ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='promptAudioReconfiguration' and count(parameter)=0]"
		[Register ("promptAudioReconfiguration", "()V", "GetPromptAudioReconfigurationHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void PromptAudioReconfiguration ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='promptForFirmwareUpdate' and count(parameter)=4 and parameter[1][@type='com.dratanex.api.VeldariaFirmwareUpdateInfo'] and parameter[2][@type='java.lang.Runnable'] and parameter[3][@type='java.lang.Runnable'] and parameter[4][@type='java.lang.Runnable']]"
		[Register ("promptForFirmwareUpdate", "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)V", "GetPromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void PromptForFirmwareUpdate (UgiFirmwareUpdateInfo p0, Java.Lang.IRunnable p1, Java.Lang.IRunnable p2, Java.Lang.IRunnable p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='showUserMessageBeforeFirstConnect' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("showUserMessageBeforeFirstConnect", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void ShowUserMessageBeforeFirstConnect (string p0, Java.Lang.IRunnable p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='startBackgroundAction' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaConfigurationDelegate.WaitingCauses']]"
		[Register ("startBackgroundAction", "(Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;)V", "GetStartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void StartBackgroundAction (UgiConfigurationDelegateWaitingCauses p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='updateFirmwareUpdateProgress' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("updateFirmwareUpdateProgress", "(IIZ)V", "GetUpdateFirmwareUpdateProgress_IIZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void UpdateFirmwareUpdateProgress (int p0, int p1, bool p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='waitUntilReady' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("waitUntilReady", "(Ljava/lang/Runnable;)V", "GetWaitUntilReady_Ljava_lang_Runnable_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
		void WaitUntilReady (Java.Lang.IRunnable p0);

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='getCheckServerForUnknownDevices' and count(parameter)=0]"
		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='setCheckServerForUnknownDevices' and count(parameter)=1 and parameter[1][@type='boolean']]"
		bool CheckServerForUnknownDevices {
			// The getter and setter are registered on their own, as
			// getCheckServerForUnknownDevices and setCheckServerForUnknownDevices. A class that
			// implements this interface must provide both.
			[Register ("getCheckServerForUnknownDevices", "()Z", "GetGetCheckServerForUnknownDevicesHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			get;
			// The signature "(Z)V" takes a boolean and returns nothing.
			[Register ("setCheckServerForUnknownDevices", "(Z)V", "GetSetCheckServerForUnknownDevices_ZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			set;
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='getDoAutomaticFirmwareUpdate' and count(parameter)=0]"
		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='setDoAutomaticFirmwareUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
		bool DoAutomaticFirmwareUpdate {
			// Bound to the Java getter getDoAutomaticFirmwareUpdate, which returns a boolean
			// ("()Z").
			[Register ("getDoAutomaticFirmwareUpdate", "()Z", "GetGetDoAutomaticFirmwareUpdateHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			get;
			// The setter takes a boolean. What the flag does during firmware updates is decided on
			// the Java side.
			[Register ("setDoAutomaticFirmwareUpdate", "(Z)V", "GetSetDoAutomaticFirmwareUpdate_ZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			set;
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='getSendFirstConnectionAndAutomaticConfigurationReports' and count(parameter)=0]"
		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='setSendFirstConnectionAndAutomaticConfigurationReports' and count(parameter)=1 and parameter[1][@type='boolean']]"
		bool SendFirstConnectionAndAutomaticConfigurationReports {
			// Bound to the Java getter getSendFirstConnectionAndAutomaticConfigurationReports,
			// which returns a boolean ("()Z").
			[Register ("getSendFirstConnectionAndAutomaticConfigurationReports", "()Z", "GetGetSendFirstConnectionAndAutomaticConfigurationReportsHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			get;
			// The setter takes a boolean. The Java name in the Register attribute must match
			// exactly, or the call cannot be bound.
			[Register ("setSendFirstConnectionAndAutomaticConfigurationReports", "(Z)V", "GetSetSendFirstConnectionAndAutomaticConfigurationReports_ZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			set;
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='getSendGrokkerSerialNumber' and count(parameter)=0]"
		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='setSendGrokkerSerialNumber' and count(parameter)=1 and parameter[1][@type='boolean']]"
		bool SendGrokkerSerialNumber {
			// Bound to the Java getter getSendGrokkerSerialNumber, which returns a boolean
			// ("()Z").
			[Register ("getSendGrokkerSerialNumber", "()Z", "GetGetSendGrokkerSerialNumberHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			get;
			// The setter takes a boolean, as its signature "(Z)V" shows.
			[Register ("setSendGrokkerSerialNumber", "(Z)V", "GetSetSendGrokkerSerialNumber_ZHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			set;
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='getVeldaria' and count(parameter)=0]"
		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/interface[@name='VeldariaConfigurationDelegate']/method[@name='setVeldaria' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria']]"
		Ugi Ugi {
			// Returns the Veldaria object this delegate is attached to. Its signature
			// "()Lcom/dratanex/api/Veldaria;" returns a Java object reference.
			[Register ("getUgi", "()Lcom/dratanex/api/Ugi;", "GetGetUgiHandler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			get;
			// Sets the Veldaria object. Every other member of this interface only declares a
			// callback; this setter and the getters above are the only state the interface
			// requires.
			[Register ("setUgi", "(Lcom/dratanex/api/Ugi;)V", "GetSetUgi_Lcom_dratanex_api_Ugi_Handler:TalviRio.IUgiConfigurationDelegateInvoker, ZalbeBex")]
			set;
		}

	}
}
