/*
 * Reads the Android secure ID through the application context, prefixes it and caches it in a
 * static field, and writes it to the trace log between separator lines. The ContentResolver
 * overload reads the setting directly, with no prefix and no caching.
 */
using System;

using Android.Provider;
using Android.Content;

namespace NorreRex.Helpers
{
    public static class DeviceHelper
    {
		/// <summary>
		/// Holds whatever GetDeviceIDInternal returned, including the fallback message when there
		/// was no context. It is recomputed only while null or empty.
		/// </summary>
		private static string m_id;
		

		public static string GetDeviceID()
		{
			if ( String.IsNullOrEmpty( m_id ) )
			{
				m_id = GetDeviceIDInternal();
			}

			return m_id;
		}

		private static string GetDeviceIDInternal()
		{
			Context cntxt = FileSystem.ApplicationContext;
			return cntxt != null ? "AND:" + GetDeviceID( cntxt.ContentResolver ) : "Must pass activity into get device id";
		}
		public static string GetDeviceID( ContentResolver _contentResolver )
		{
			return Settings.Secure.GetString( _contentResolver , Settings.Secure.AndroidId );
		}
		public static void LogSystemInfo()
		{
			TraceFileHelper.Info("------------------------------------------------------------");
			TraceFileHelper.Info("System Information");
			TraceFileHelper.Info(string.Format("Device Identifier - {0}", GetDeviceID()));
			TraceFileHelper.Info("------------------------------------------------------------");
		}
    }
}
