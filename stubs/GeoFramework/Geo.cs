// Stand-in for GeoFramework's value types (Position, Latitude, Longitude, Angle, Azimuth, Radian, Distance, Speed, DilutionOfPrecision): great-circle distance and translation on a spherical Earth.
namespace GeoFramework
{
    using System;

    public struct Angle
    {
        public Angle(double _decimalDegrees) { DecimalDegrees = _decimalDegrees; }

        public double DecimalDegrees { get; private set; }

        public Radian ToRadians() { return new Radian(DecimalDegrees * Math.PI / 180.0); }
    }

    /// <summary>A bearing in degrees clockwise from north.</summary>
    public struct Azimuth
    {
        public Azimuth(double _decimalDegrees) { DecimalDegrees = _decimalDegrees; }

        public double DecimalDegrees { get; private set; }

        public Radian ToRadians() { return new Radian(DecimalDegrees * Math.PI / 180.0); }
    }

    public struct Radian
    {
        public Radian(double _value) { Value = _value; }

        public double Value { get; private set; }
    }

    public struct Latitude
    {
        public Latitude(double _decimalDegrees) { DecimalDegrees = _decimalDegrees; }

        public double DecimalDegrees { get; private set; }
    }

    public struct Longitude
    {
        public Longitude(double _decimalDegrees) { DecimalDegrees = _decimalDegrees; }

        public double DecimalDegrees { get; private set; }
    }

    /// <summary>A distance kept in meters.</summary>
    public struct Distance
    {
        Distance(double _meters) { Value = _meters; }

        /// <summary>The distance in this value's unit (meters).</summary>
        public double Value { get; private set; }

        public static Distance FromMeters(double _meters) { return new Distance(_meters); }

        public Distance ToMeters() { return this; }

        public override string ToString() { return Value.ToString("0.###") + " m"; }
    }

    /// <summary>A speed, kept in kilometers per hour unless converted.</summary>
    public struct Speed
    {
        const double KmPerStatuteMile = 1.609344;
        readonly bool m_mph;

        Speed(double _value, bool _mph) { Value = _value; m_mph = _mph; }

        public double Value { get; private set; }

        public static Speed FromKilometersPerHour(double _kmh) { return new Speed(_kmh, false); }

        public Speed ToStatuteMilesPerHour() { return m_mph ? this : new Speed(Value / KmPerStatuteMile, true); }
    }

    public struct DilutionOfPrecision
    {
        public DilutionOfPrecision(double _value) { Value = _value; }

        public double Value { get; private set; }

        public static explicit operator double(DilutionOfPrecision _dop) { return _dop.Value; }
    }

    public struct Position
    {
        /// <summary>Mean Earth radius in meters (IUGG).</summary>
        const double EarthRadius = 6371008.8;

        public Position(Latitude _latitude, Longitude _longitude)
        {
            Latitude = _latitude;
            Longitude = _longitude;
        }

        public Latitude Latitude { get; private set; }

        public Longitude Longitude { get; private set; }

        /// <summary>Great-circle (haversine) distance to the other position.</summary>
        public Distance DistanceTo(Position _destination)
        {
            double lat1 = ToRad(Latitude.DecimalDegrees), lat2 = ToRad(_destination.Latitude.DecimalDegrees);
            double dLat = lat2 - lat1;
            double dLon = ToRad(_destination.Longitude.DecimalDegrees - Longitude.DecimalDegrees);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return Distance.FromMeters(EarthRadius * c);
        }

        /// <summary>The position reached by going the distance along the bearing (degrees from north).</summary>
        public Position TranslateTo(Angle _bearing, Distance _distance)
        {
            double d = _distance.ToMeters().Value / EarthRadius;
            double brg = ToRad(_bearing.DecimalDegrees);
            double lat1 = ToRad(Latitude.DecimalDegrees), lon1 = ToRad(Longitude.DecimalDegrees);
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
            double lon2 = lon1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
            double lonDeg = (lon2 * 180.0 / Math.PI + 540.0) % 360.0 - 180.0;
            return new Position(new Latitude(lat2 * 180.0 / Math.PI), new Longitude(lonDeg));
        }

        static double ToRad(double _degrees) { return _degrees * Math.PI / 180.0; }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception _exception) { Exception = _exception; }

        public Exception Exception { get; private set; }
    }

    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
}
