/*
 * Holds one location fix together with its motion, time, source and quality figures. It can be
 * built from coordinates or from a platform location, printed for display, turned into and read
 * from point well-known text, and moved to and from a QueuedObject. The geometry text puts
 * longitude before latitude, and GetGeometryText and ParseGeometryText use that same order. Every
 * number is formatted and parsed with the invariant culture, so the text does not depend on the
 * device's language settings.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A GPS fix: where (latitude, longitude and elevation in meters), how it moved (heading in
    /// degrees, speed), when (UTC), from what source and device, and how good it is (satellites
    /// and dilutions of precision).
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class Position : AbstractObject, ISpatialObject
    {
        public Position()
        {
            // A fix made without an explicit time carries the moment of its creation;
            // LoadFromQueuedObject later overwrites this with the stored time, or with
            // DateTime.MinValue when the record has none.
            UTCDateTime = DateTime.UtcNow;
        }

        public Position(double _latitude, double _longitude)
            : this()
        {
            Latitude = _latitude;
            Longitude = _longitude;
        }

        public Position(double _latitude, double _longitude, double _elevation)
            : this(_latitude, _longitude)
        {
            Elevation = _elevation;
        }

        /// <summary>
        /// A fix from the device's location manager: place, height, heading and speed.
        /// </summary>
        public Position(Android.Locations.Location _location)
            : this(_location.Latitude, _location.Longitude, _location.Altitude)
        {
            // Bearing and speed come from the platform fix as they are; the satellite and dilution
            // figures are left at zero by this constructor.
            Heading = _location.Bearing;
            Speed = _location.Speed;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
        public DateTime UTCDateTime { get; set; }
        public PositionDataSource DataSource { get; set; }
        public int NumberOfSatellites { get; set; }
        public double HorizontalDilutionOfPrecision { get; set; }
        public double VerticalDilutionOfPrecision { get; set; }
        public double PositionDilutionOfPrecision { get; set; }
        public double TimeDilutionOfPrecision { get; set; }
        public string DeviceId { get; set; }

        public Position Copy()
        {
            return Helpers.QueuedObjectHelper.CopyObject(this);
        }

        /// <summary>
        /// "lat, lon" to six places; with details also the elevation and the horizontal dilution of
        /// precision.
        /// </summary>
        public string ToString(bool _bDetails)
        {
            // Example: latitude 45.2 and longitude -93.1 give "45.200000, -93.100000".
            string text = string.Format(CultureInfo.InvariantCulture, "{0:0.000000}, {1:0.000000}", Latitude, Longitude);
            // Example: with elevation 250.27 and an HDOP of 1.04, " (250.3 m, HDOP 1)" is
            // appended, because the 0.# format keeps at most one decimal and drops a trailing
            // zero.
            if (_bDetails)
                text += string.Format(CultureInfo.InvariantCulture, " ({0:0.#} m, HDOP {1:0.#})", Elevation, HorizontalDilutionOfPrecision);
            return text;
        }

        #region ISpatialObject Members
        /// <summary>
        /// Well-known text, longitude first as in Line: "POINT (-93.1 45.2)".
        /// </summary>
        public string GetGeometryText()
        {
            // Longitude comes first because well-known text orders coordinates as x then y. The
            // numbers use the default double format, and elevation is not included.
            return string.Format(CultureInfo.InvariantCulture, "POINT ({0} {1})", Longitude, Latitude);
        }

        public void ParseGeometryText(string _geometryText)
        {
            // Reads the text between the first '(' and the last ')' and takes its first two
            // space-separated numbers. Example: in "POINT (-93.1 45.2)" open is 6 and close is 17,
            // so the substring from 7 with length 10 is "-93.1 45.2", giving longitude -93.1 and
            // latitude 45.2.
            string text = _geometryText.Trim();
            int open = text.IndexOf('(');
            int close = text.LastIndexOf(')');
            // RemoveEmptyEntries lets several spaces between the numbers still yield exactly two
            // parts; any third number, such as a height, is ignored.
            string[] parts = text.Substring(open + 1, close - open - 1).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Longitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
            Latitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
        }
        #endregion

        #region IQueueSerializable Members
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            // GetType() names the runtime type so QueuedObject.GetObject can rebuild the right
            // class.
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Latitude", Latitude);
            queuedObject.Add("Longitude", Longitude);
            queuedObject.Add("Elevation", Elevation);
            queuedObject.Add("Heading", Heading);
            queuedObject.Add("Speed", Speed);
            queuedObject.Add("UTCDateTime", UTCDateTime);
            // The source is stored as its enum number and read back through GetEnum.
            queuedObject.Add("DataSource", DataSource);
            queuedObject.Add("NumberOfSatellites", NumberOfSatellites);
            queuedObject.Add("HorizontalDilutionOfPrecision", HorizontalDilutionOfPrecision);
            queuedObject.Add("VerticalDilutionOfPrecision", VerticalDilutionOfPrecision);
            queuedObject.Add("PositionDilutionOfPrecision", PositionDilutionOfPrecision);
            queuedObject.Add("TimeDilutionOfPrecision", TimeDilutionOfPrecision);
            queuedObject.Add("DeviceId", DeviceId);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // The base keys load first; every key after that falls back to zero, an empty value or
            // MinValue when it is missing, so older or partial records still load.
            base.LoadFromQueuedObject(_queuedObject);
            Latitude = _queuedObject.GetDouble("Latitude");
            Longitude = _queuedObject.GetDouble("Longitude");
            Elevation = _queuedObject.GetDouble("Elevation");
            Heading = _queuedObject.GetDouble("Heading");
            Speed = _queuedObject.GetDouble("Speed");
            UTCDateTime = _queuedObject.GetDate("UTCDateTime");
            DataSource = _queuedObject.GetEnum<PositionDataSource>("DataSource");
            NumberOfSatellites = _queuedObject.GetInt("NumberOfSatellites");
            HorizontalDilutionOfPrecision = _queuedObject.GetDouble("HorizontalDilutionOfPrecision");
            VerticalDilutionOfPrecision = _queuedObject.GetDouble("VerticalDilutionOfPrecision");
            PositionDilutionOfPrecision = _queuedObject.GetDouble("PositionDilutionOfPrecision");
            TimeDilutionOfPrecision = _queuedObject.GetDouble("TimeDilutionOfPrecision");
            DeviceId = _queuedObject.GetString("DeviceId");
        }
        #endregion
    }
}
