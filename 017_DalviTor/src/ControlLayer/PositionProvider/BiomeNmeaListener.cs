/*
 * Receives NMEA sentences from Android's GPS status callbacks and keeps the latest sentence of
 * each type, keyed by its first comma-separated field. The timestamp of the most recent callback
 * is also recorded. Toasting and logging of each update stay off until their flags are set, since
 * both default to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Android.Locations;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.Helpers;

namespace DalviTor.ControlLayer.PositionProvider
{
    public class BiomeNmeaListener : Java.Lang.Object, GpsStatus.INmeaListener
    {
        public bool ToastNmeaChanges { get; set; }
        public bool LogNmeaChanges { get; set; }
        public Dictionary<string, string[]> MostRecentNmeaStrings { get; private set; }
        public long MostRecentTimeStamp { get; private set; }
        public BiomeNmeaListener()
        {
            MostRecentNmeaStrings = new Dictionary<string, string[]>();
        }

        public void OnNmeaReceived(long timestamp, string nmea)
        {
            if (nmea != null)
            {
                string[] explodedNmea = nmea.Split(',');
                // The sentence identifier (the text before the first comma) becomes the key, and
                // the remaining fields become the value. A newer sentence of the same type
                // replaces the older one. The last field keeps the NMEA checksum suffix, because
                // nothing strips it.
                MostRecentNmeaStrings[explodedNmea[0]] = explodedNmea.Skip(1).ToArray();
            }

            // Updated even when the sentence is null, so the timestamp can be newer than every
            // stored sentence.
            MostRecentTimeStamp = timestamp;
            
            if (ToastNmeaChanges)
            {
                ToastHelper.ShowToast((Android.Content.Context)PageController.Instance.CurrentPage, string.Format("Nmea string update timestamp: {0} Nmea string: {1}", timestamp, nmea));
            }
            if (LogNmeaChanges)
            {
                TraceFileHelper.Info("Nmea string update timestamp: {0} Nmea string: {1}", timestamp, nmea);
            }
        }
    }
}
