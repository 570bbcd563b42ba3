/*
 * Converts between the program's own Position and Distance types and GeoFramework types so that
 * distance and movement math is done by GeoFramework, then converted back. It also merges
 * already-split NMEA sentence fields into a Position. GetDistance and TranslatePosition each
 * convert their inputs, make one or two GeoFramework calls, and convert the result back.
 * ProcessNmeaStrings checks sentence types in a fixed order, so a field set by a later sentence
 * overwrites the same field set by an earlier one. The string helpers at the end turn ddmm.mmmm
 * text into signed decimal degrees.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Helpers;

namespace NorreRex.Helpers;

public static class GPSHelper
{
    /// <summary>
    /// Adds the leg between each consecutive pair of points; when _closeList is set it also adds
    /// the leg from the last point back to the first. For points A, B, C with closing on, the
    /// result is AB + BC + CA.
    /// </summary>
    public static Distance GetDistance(List<Position> _positions, bool _closeList)
    {
        Distance distance = new Distance();

        // Lists with zero or one point return a freshly constructed Distance; the guard also keeps
        // _positions[0] from being read on an empty list.
        if (_positions.Count > 1)
        {
            Position lastPosition = null;

            foreach (Position position in _positions)
            {
                if (lastPosition != null)
                {
                    distance += GPSHelper.GetDistance(lastPosition, position);
                }

                lastPosition = position;
            }

            if (_closeList)
            {
                Position firstPosition = _positions[0];

                // lastPosition is non-null here because the list held at least two points.
                distance += GPSHelper.GetDistance(lastPosition, firstPosition);
            }
        }

        return distance;
    }

    public static Distance GetDistance(Position _point1, Position _point2)
    {
        GeoFramework.Position geoPoint1 = GPSHelper.ConvertPosition(_point1);
        GeoFramework.Position geoPoint2 = GPSHelper.ConvertPosition(_point2);

        GeoFramework.Distance geoDistance = geoPoint1.DistanceTo(geoPoint2);

        Distance distance = GPSHelper.ConvertDistance(geoDistance);

        return distance;
    }

    public static Position TranslatePosition(Position _origin, double _angle, Distance _distance)
    {
        GeoFramework.Position geoPosition = GPSHelper.ConvertPosition(_origin);
        GeoFramework.Distance geoDistance = GPSHelper.ConvertDistance(_distance);
        // The heading is passed straight into GeoFramework.Angle, so it must use the same units as
        // the 0/90/180/270 headings chosen by the other overload.
        GeoFramework.Position geoTranslatedPosition = geoPosition.TranslateTo(new GeoFramework.Angle(_angle), geoDistance);

        Position translatedPosition = GPSHelper.ConvertPosition(geoTranslatedPosition);

        return translatedPosition;
    }

    /// <summary>
    /// Moves along the vertical heading first and then along the horizontal heading. Each sign only
    /// picks the heading; ConvertDistance drops the sign. Example: vertical -100 m and horizontal
    /// 50 m move 100 m at heading 180, then 50 m at heading 90.
    /// </summary>
    public static Position TranslatePosition(Position _origin, Distance _distanceVertical, Distance _distanceHorizontal)
    {
        GeoFramework.Position geoPosition = GPSHelper.ConvertPosition(_origin);

        double verticalAngle;
        if (_distanceVertical.Value < 0)
            verticalAngle = 180;
        else
            verticalAngle = 0;

        double horizontalAngle;
        if (_distanceHorizontal.Value < 0)
            horizontalAngle = 270;
        else
            horizontalAngle = 90;

        GeoFramework.Distance geoDistanceVertical = GPSHelper.ConvertDistance(_distanceVertical);
        GeoFramework.Distance geoDistanceHorizontal = GPSHelper.ConvertDistance(_distanceHorizontal);

        GeoFramework.Position geoTranslatedPosition = geoPosition.TranslateTo(new GeoFramework.Angle(verticalAngle), geoDistanceVertical)
                                                                 .TranslateTo(new GeoFramework.Angle(horizontalAngle), geoDistanceHorizontal);

        Position translatedPosition = GPSHelper.ConvertPosition(geoTranslatedPosition);

        return translatedPosition;
    }

    private static Distance ConvertDistance(GeoFramework.Distance _geoDistance)
    {
        Distance distance = new Distance();
        distance.FromMeters(_geoDistance.ToMeters().Value);

        return distance;
    }

    /// <summary>
    /// Math.Abs discards the sign, so any direction must be expressed by the angle the caller
    /// passes, not by a negative distance.
    /// </summary>
    private static GeoFramework.Distance ConvertDistance(Distance _distance)
    {
        return GeoFramework.Distance.FromMeters(Math.Abs(_distance.ToMeters()));
    }

    private static Position ConvertPosition(GeoFramework.Position _geoPosition)
    {
        double latidude = (double)_geoPosition.Latitude.DecimalDegrees;
        double longitude = (double)_geoPosition.Longitude.DecimalDegrees;

        Position position = new Position(latidude, longitude);

        return position;
    }

    private static GeoFramework.Position ConvertPosition(Position _position)
    {
        GeoFramework.Latitude latidude = new GeoFramework.Latitude(_position.Latitude);
        GeoFramework.Longitude longitude = new GeoFramework.Longitude(_position.Longitude);

        GeoFramework.Position geoPosition = new GeoFramework.Position(latidude, longitude);

        return geoPosition;
    }

    /// <summary>
    /// Mutates _p in place and returns the same instance. Position is written by GPGGA, then GPGLL,
    /// then GPRMC, so the last of these sentences present wins. HDOP can be overwritten by GPGSA
    /// and then PGRME, and elevation by PGRMZ. The array indices follow the field layout after the
    /// sentence tag.
    /// </summary>
    public static Position ProcessNmeaStrings(Position _p, Dictionary<string, string[]> _nmeaStrings)
    {
        if (_nmeaStrings.ContainsKey("$GPGGA"))
        {
            string[] gpgga = _nmeaStrings["$GPGGA"];

            // Coordinates are replaced only when both the latitude and longitude fields are
            // non-empty. The length check guarantees that index 4 exists.
            if (gpgga.Length > 4 && !string.IsNullOrEmpty(gpgga[1]) && !string.IsNullOrEmpty(gpgga[3]))
            {
                var lat = GPSHelper.StringToLatitude(gpgga[1], gpgga[2]);
                var lon = GPSHelper.StringToLongitude(gpgga[3], gpgga[4]);
                TraceFileHelper.Warning($"Position translated with NMEA $GPGGA from {_p.Latitude}, {_p.Longitude} to {lat}, {lon}");

                _p.Latitude = lat;
                _p.Longitude = lon;
            }

            // Each later field has its own length check, so a short sentence fills only the fields
            // it carries. StringToDouble turns an empty field into 0, so an empty HDOP or
            // elevation field still overwrites the value with 0.
            if (gpgga.Length > 6 && int.TryParse(gpgga[6], out int sats))
            {
                _p.NumberOfSatellites = sats;
            }

            if (gpgga.Length > 7)
            {
                _p.HorizontalDilutionOfPrecision = GPSHelper.StringToDouble(gpgga[7]);
            }

            if (gpgga.Length > 8)
            {
                _p.Elevation = GPSHelper.StringToDouble(gpgga[8]);
            }

            if (gpgga.Length > 12)
            {
                _p.TimeDilutionOfPrecision = GPSHelper.StringToDouble(gpgga[12]);
            }
        }

        if (_nmeaStrings.ContainsKey("$GPGLL"))
        {
            string[] gpgll = _nmeaStrings["$GPGLL"];

            if (gpgll.Length > 3 && !string.IsNullOrEmpty(gpgll[0]) && !string.IsNullOrEmpty(gpgll[2]))
            {
                var lat = GPSHelper.StringToLatitude(gpgll[0], gpgll[1]);
                var lon = GPSHelper.StringToLongitude(gpgll[2], gpgll[3]);
                TraceFileHelper.Warning($"Position translated with NMEA $GPGLL from {_p.Latitude}, {_p.Longitude} to {lat}, {lon}");

                _p.Latitude = lat;
                _p.Longitude = lon;
            }
        }

        if (_nmeaStrings.ContainsKey("$GPGSA"))
        {
            string[] gpgsa = _nmeaStrings["$GPGSA"];

            // TryParse is used here, so an empty or unparsable field leaves the earlier value
            // untouched instead of writing 0.
            if (gpgsa.Length > 14 && double.TryParse(gpgsa[14], NumberStyles.Float, CultureInfo.InvariantCulture, out double pdop))
            {
                _p.PositionDilutionOfPrecision = pdop;
            }

            if (gpgsa.Length > 15 && double.TryParse(gpgsa[15], NumberStyles.Float, CultureInfo.InvariantCulture, out double hdop))
            {
                _p.HorizontalDilutionOfPrecision = hdop;
            }
            
            if (gpgsa.Length > 16 && double.TryParse(gpgsa[16], NumberStyles.Float, CultureInfo.InvariantCulture, out double vdop))
            {
                _p.VerticalDilutionOfPrecision = vdop;
            }
        }

        if (_nmeaStrings.ContainsKey("$GPRMC"))
        {
            string[] gprmc = _nmeaStrings["$GPRMC"];

            if (gprmc.Length > 5 && !string.IsNullOrEmpty(gprmc[2]) && !string.IsNullOrEmpty(gprmc[4]))
            {
                var lat = GPSHelper.StringToLatitude(gprmc[2], gprmc[3]);
                var lon = GPSHelper.StringToLongitude(gprmc[4], gprmc[5]);
                TraceFileHelper.Warning($"Position translated with NMEA $GPRMC from {_p.Latitude}, {_p.Longitude} to {lat}, {lon}");

                _p.Latitude = lat;
                _p.Longitude = lon;
            }

            if (gprmc.Length > 6)
            {
                _p.Speed = GPSHelper.StringToDouble(gprmc[6]);
            }

            if (gprmc.Length > 7)
            {
                _p.Heading = GPSHelper.StringToDouble(gprmc[7]);
            }

        }

        // Both values go through StringToDouble, so an empty field sets the dilution to 0.
        if (_nmeaStrings.ContainsKey("$PGRME"))
        {
            string[] pgrme = _nmeaStrings["$PGRME"];

            if (pgrme.Length > 0)
            {
                _p.HorizontalDilutionOfPrecision = GPSHelper.StringToDouble(pgrme[0]);
            }

            if (pgrme.Length > 2)
            {
                _p.VerticalDilutionOfPrecision = GPSHelper.StringToDouble(pgrme[2]);
            }
        }

        if (_nmeaStrings.ContainsKey("$PGRMZ"))
        {
            string[] pgrme = _nmeaStrings["$PGRMZ"];

            // Elevation is replaced only when the first field is non-empty and parses as a number.
            if (pgrme[0].Length > 0 && double.TryParse(pgrme[0], out double ele))
            {
                _p.Elevation = ele;
            }
        }

        return _p;
    }

    /// <summary>
    /// The first two characters are whole degrees and the rest are minutes. Example: "4807.038"
    /// with "N" gives 48 + 7.038/60 ≈ 48.1173, and "S" negates it. Null, short or unparsable input
    /// returns 0.
    /// </summary>
    internal static Double StringToLatitude(String value, String ns)
    {
        if (value == null || value.Length < 3)
        {
            return 0;
        }

        int deg;
        double minutes;
        if (Int32.TryParse(value.Substring(0, 2), out deg) && Double.TryParse(value.Substring(2), out minutes))
        {
            var latitude = deg + (minutes / 60.0);
            if (ns == "S")
                latitude = latitude * -1;

            return latitude;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The same as StringToLatitude, but with three degree digits. Example: "01131.000" with "W"
    /// gives -(11 + 31/60) ≈ -11.5167. Input shorter than four characters, or input that fails to
    /// parse, returns 0.
    /// </summary>
    internal static Double StringToLongitude(String value, String ew)
    {
        if (value == null || value.Length < 4)
        {
            return 0;
        }

        Int32 deg;
        double minutes;
        if (Int32.TryParse(value.Substring(0, 3), out deg) && Double.TryParse(value.Substring(3), out minutes))
        {
            var longitude = deg + (minutes / 60.0);
            if (ew == "W")
                longitude = longitude * -1;

            return longitude;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// A null or unparsable value yields 0.0, because TryParse sets its out value to 0 on failure.
    /// Parsing uses the invariant culture, so '.' is the decimal separator.
    /// </summary>
    internal static Double StringToDouble(String value)
    {
        var ret = 0.0;
        if (value != null)
            double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out ret);
        return ret;
    }
}
