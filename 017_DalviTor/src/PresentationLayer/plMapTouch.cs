/*
 * Polls for a GPS position on a repeating timer and reports each tick through one of two events:
 * position acquired or position not acquired. The same object can show a yes/no dialog announcing
 * an accurate fix and pass the answer on as its own positive or negative event. Static helpers
 * check that Google Play Services is available, center a map on the current position, and stop and
 * dispose a map. Disposing detaches the dialog handlers and stops and releases the timer.
 */
using Android.Content;
using Android.Gms.Common;
using Android.Locations;
using Android.Widget;
using NorreRex.Application;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer;
using Java.Lang;
using System;
using static NorreRex.UI.InterfaceLayer.Dialogs.BiomeMessageDialog;
using JavaException = Java.Lang.Exception;

namespace DalviTor.PresentationLayer
{
    public class plMapTouch : IDisposable
    {
        private BiomeMessageDialog m_dlgGps;
        private BiomeTimerProcess m_gpsWorker;
        private bool m_stoppedTimer = false;

        public delegate void GpsAcquiredDelegate(Position position);
        public delegate void GpsNotAcquiredDelegate();
        public event GpsAcquiredDelegate OnGpsPositionAcquired;
        public event GpsNotAcquiredDelegate OnGpsPositionNotAcquired;

        public delegate void DialogueGpsPositive();
        public delegate void DialogueGpsNegative();
        
        public event DialogueGpsPositive OnPositiveGpsDialogueResponse;
        public event DialogueGpsNegative OnNegativeGpsDialogueResponse;
        
        public plMapTouch(bool _start = true)
        {
            // The timer is created with an interval argument of 500 and is started here unless the
            // caller passes false and calls StartTimer later.
            m_gpsWorker = new BiomeTimerProcess(500);
            m_gpsWorker.Elapsed += m_timer_Elapsed;

            if (_start)
                m_gpsWorker.Start();
        }

        public void StopTimer()
        {
            m_stoppedTimer = true;
            if (m_gpsWorker != null)
                m_gpsWorker.Stop();
        }

        public void StartTimer(bool _force = false)
        {
            if (m_gpsWorker != null)
                m_gpsWorker.Start();

            m_stoppedTimer = false;
        }

        private void M_dlgGps_NegativeEvent()
        {
            OnNegativeGpsDialogueResponse?.Invoke();
        }

        private void M_dlgGps_PositiveEvent()
        {
            OnPositiveGpsDialogueResponse?.Invoke();
        }

        public void ShowGoodGpsDialogue()
        {
            // The dialog opens over the page that is current at the moment of the call, and its
            // Yes and No buttons are relayed through this object's own events.
            m_dlgGps = BiomeMessageDialog.Show("Press \"Next\" to accept\r\nor\r\nPress \"Cancel\" then \"Center\" to restart GPS scanning.", "Accurate GPS Acquired", Buttons.YesNo, PageController.Instance.CurrentPage);
            m_dlgGps.PositiveEvent += M_dlgGps_PositiveEvent;
            m_dlgGps.NegativeEvent += M_dlgGps_NegativeEvent;
        }

        public void HideGoodGpsDialogue()
        {
            // This only works after ShowGoodGpsDialogue has run, because m_dlgGps is null until
            // then.
            m_dlgGps.Hide();
        }

        private void CleanDialogs()
        {
            if (m_dlgGps != null)
            {
                // Unsubscribing stops a dialog that is still alive from raising events on this
                // object once it is disposed.
                m_dlgGps.PositiveEvent -= M_dlgGps_PositiveEvent;
                m_dlgGps.NegativeEvent -= M_dlgGps_NegativeEvent;
                m_dlgGps = null;
            }
        }


		public static bool CheckPlayServices(Android.App.Activity _activity)
		{
			var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable((Context)_activity);
			// The method returns true only when the result is Success. A user-resolvable error
			// shows Google's own resolution dialog, any other error shows a toast, and both of
			// those paths return false.
			if (resultCode != ConnectionResult.Success)
			{
				if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
				{
					ShowErrorDialog(resultCode, _activity);
				}
				else
				{
					Toast.MakeText((Context)_activity, "This device is not supported.", ToastLength.Long).Show();
				}
				return false;
			}
			return true;
		}

		public static void ShowErrorDialog(int code, Android.App.Activity _activity)
		{
			var requestCode = 1001;
			GoogleApiAvailability.Instance.GetErrorDialog(_activity, code, requestCode).Show();
		}
        public static Position CenterOnMe(SlippyMap _sMap)
        {
            // When no position is available the map is left as it is and null is returned, so
            // callers must handle that case.
            Position PositionResult = plCore.GetGeoPositionForUIMap(0);

            if (PositionResult != null)
            {
                _sMap.ClearPosition();
                _sMap.CenterOn(PositionResult);
            }
            return PositionResult;
        }
        private void m_timer_Elapsed()
        {
            // Exactly one of the two events is raised on each tick, depending on whether a
            // position was read, and nothing is raised if that event has no subscribers.
            Position position = plCore.GetGeoPosition();

            if (position != null && OnGpsPositionAcquired != null)
                OnGpsPositionAcquired(position);

            if (position == null && OnGpsPositionNotAcquired != null)
                OnGpsPositionNotAcquired();
        }
        public static void Dispose(SlippyMap _sMap)
        {
            if (_sMap != null)
            {
                _sMap.Stop();
                _sMap.Dispose();
                _sMap = null;
            }
        }
        public void Dispose()
        {        
            CleanDialogs();

            // The worker is stopped before it is disposed, and the field is set to null so that
            // later StopTimer or StartTimer calls skip it.
            if (m_gpsWorker != null)
            {
                m_gpsWorker.Stop();
                m_gpsWorker.Dispose();
                m_gpsWorker = null;
            }
        }

        
    }
}
