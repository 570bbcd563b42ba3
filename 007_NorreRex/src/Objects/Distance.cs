using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A distance stored internally as meters, like Area; Units only picks the unit used for
    /// display and Value.
    /// </summary>
    [Serializable]
    public class Distance : IQueueSerializable, IComparable<Distance>
    {
        private const double CentimetersPerMeter = 100.0;
        private const double InchesPerMeter = 39.3700787;
        private const double FeetPerMeter = 3.2808399;
        private const double MetersPerKilometer = 1000.0;
        private const double MetersPerStatuteMile = 1609.344;
        private const double MetersPerNauticalMile = 1852.0;

        public Distance()
        { }

        public Distance(double _value, DistanceUnits _units)
        {
            Units = _units;
            switch (_units)
            {
                case DistanceUnits.Centimeters: MeterValue = _value / CentimetersPerMeter; break;
                case DistanceUnits.Kilometers: MeterValue = _value * MetersPerKilometer; break;
                case DistanceUnits.Inches: MeterValue = _value / InchesPerMeter; break;
                case DistanceUnits.Feet: MeterValue = _value / FeetPerMeter; break;
                case DistanceUnits.StatuteMiles: MeterValue = _value * MetersPerStatuteMile; break;
                case DistanceUnits.NauticalMiles: MeterValue = _value * MetersPerNauticalMile; break;
                default: MeterValue = _value; break;
            }
        }

        public DistanceUnits Units { get; set; }

        public double MeterValue { get; set; }

        /// <summary>
        /// The distance in its own Units.
        /// </summary>
        public double Value
        {
            get
            {
                switch (Units)
                {
                    case DistanceUnits.Centimeters: return MeterValue * CentimetersPerMeter;
                    case DistanceUnits.Kilometers: return ToKilometers();
                    case DistanceUnits.Inches: return MeterValue * InchesPerMeter;
                    case DistanceUnits.Feet: return ToFeet();
                    case DistanceUnits.StatuteMiles: return ToStatuteMiles();
                    case DistanceUnits.NauticalMiles: return ToNauticalMiles();
                    default: return ToMeters();
                }
            }
        }

        public void FromMeters(double _meters)
        {
            MeterValue = _meters;
        }

        public double ToMeters() { return MeterValue; }
        public double ToKilometers() { return MeterValue / MetersPerKilometer; }
        public double ToFeet() { return MeterValue * FeetPerMeter; }
        public double ToStatuteMiles() { return MeterValue / MetersPerStatuteMile; }
        public double ToNauticalMiles() { return MeterValue / MetersPerNauticalMile; }

        /// <summary>
        /// The sum keeps the units of the left side.
        /// </summary>
        public static Distance operator +(Distance _a, Distance _b)
        {
            Distance sum = new Distance();
            sum.Units = _a.Units;
            sum.MeterValue = _a.MeterValue + _b.MeterValue;
            return sum;
        }

        public static Distance operator *(Distance _a, double _factor)
        {
            Distance product = new Distance();
            product.Units = _a.Units;
            product.MeterValue = _a.MeterValue * _factor;
            return product;
        }

        /// <summary>
        /// The area of a rectangle with these sides, in square meters.
        /// </summary>
        public static Area operator *(Distance _a, Distance _b)
        {
            return new Area(_a.MeterValue * _b.MeterValue, AreaUnits.SquareMeters);
        }

        public int CompareTo(Distance _other)
        {
            return _other == null ? 1 : MeterValue.CompareTo(_other.MeterValue);
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Units", Units);
            queuedObject.Add("MeterValue", MeterValue);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            Units = _queuedObject.GetEnum<DistanceUnits>("Units");
            MeterValue = _queuedObject.GetDouble("MeterValue");
        }
    }
}
