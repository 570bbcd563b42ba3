/*
 * Stores an area as a square meter value plus the unit it was given in. setArea records the unit
 * and converts the input to square meters through the matching From method; the To methods convert
 * back, and Value reads the area in the stored Units. Queue serialization saves both Units and
 * SquareMeterValue, so a round trip keeps the original unit. For example, setArea(1, Acre) stores
 * 43560 / 10.7639104 ≈ 4046.86 square meters, and Value returns it through ToAcres as 1.
 */
using System;
using System.Data;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public class Area : IQueueSerializable
    {
        /// <summary>
        /// Factors named "per square meter" are divided into a value when converting to square
        /// meters; factors named "square meters per" unit are multiplied in. The To methods apply
        /// the reverse operation.
        /// </summary>
        private const double SquareCentimetersPerSquareMeter = 10000.0;
        private const double SquareInchesPerSquareMeter = 1550.0031;
        private const double SquareFeetPerSquareMeter = 10.7639104;
        private const double SquareMetersPerSquareStatuteMile = 2589988.11;
        private const double SquareMetersPerSquareNauticalMile = 3429904;
        private const double SquareMetersPerSquareKilometer = 1000000.0;
        private const double SquareFeetPerAcre = 43560;

        public Area()
        { }
        /// <summary>
        /// Sets both Units and SquareMeterValue through setArea.
        /// </summary>
        public Area(double value, AreaUnits units)
        {
            setArea(value, units);
        }
        public AreaUnits Units
        {
            get;
            set;
        }
        public double SquareMeterValue
        {
            get;
            set;
        }
        /// <summary>
        /// Units is set before the switch, so a unit with no case changes Units but leaves
        /// SquareMeterValue as it was; Value then returns -1 for that unit.
        /// </summary>
        public void setArea(double value, AreaUnits AreaUnits)
        {
            Units = AreaUnits;
            switch (Units)
            {
                case AreaUnits.SquareCentimeters:
                    FromSquareCentimeters(value);
                    break;
                case AreaUnits.SquareFeet:
                    FromSquareFeet(value);
                    break;
                case AreaUnits.SquareInches:
                    FromSquareInches(value);
                    break;
                case AreaUnits.SquareKilometers:
                    FromSquareKilometers(value);
                    break;
                case AreaUnits.SquareMeters:
                    FromSquareMeters(value);
                    break;
                case AreaUnits.SquareNauticalMiles:
                    FromSquareNauticalMiles(value);
                    break;
                case AreaUnits.SquareStatuteMiles:
                    FromSquareStatuteMiles(value);
                    break;
                case AreaUnits.Acre:
                    FromAcre(value);
                    break;
            }
        }
        public void FromSquareCentimeters(double value)
        {
            SquareMeterValue = (value / SquareCentimetersPerSquareMeter);
        }
        public void FromSquareFeet(double value)
        {
            SquareMeterValue = (value / SquareFeetPerSquareMeter);
        }
        public void FromSquareInches(double value)
        {
            SquareMeterValue = (value / SquareInchesPerSquareMeter);
        }
        public void FromSquareKilometers(double value)
        {
            SquareMeterValue = (value * SquareMetersPerSquareKilometer);
        }
        public void FromSquareMeters(double value)
        {
            SquareMeterValue = value;
        }
        public void FromSquareNauticalMiles(double value)
        {
            SquareMeterValue = (value * SquareMetersPerSquareNauticalMile);
        }
        public void FromSquareStatuteMiles(double value)
        {
            SquareMeterValue = (value * SquareMetersPerSquareStatuteMile);
        }
        public void FromAcre(double value)
        {
            // Acres go through square feet: 2 acres is 87120 square feet, and 87120 / 10.7639104 ≈
            // 8093.71 square meters.
            SquareMeterValue = (value * SquareFeetPerAcre / SquareFeetPerSquareMeter);
        }
        public double ToSquareCentimeters()
        {
            return (SquareMeterValue * SquareCentimetersPerSquareMeter);
        }
        public double ToSquareFeet()
        {
            return (SquareMeterValue * SquareFeetPerSquareMeter);
        }
        public double ToSquareInches()
        {
            return (SquareMeterValue * SquareInchesPerSquareMeter);
        }
        public double ToSquareKilometers()
        {
            return (SquareMeterValue / SquareMetersPerSquareKilometer);
        }
        public double ToSquareMeters()
        {
            return (SquareMeterValue);
        }
        public double ToSquareNauticalMiles()
        {
            return (SquareMeterValue / SquareMetersPerSquareNauticalMile);
        }
        public double ToSquareStatuteMiles()
        {
            return (SquareMeterValue / SquareMetersPerSquareStatuteMile);
        }
        public double ToAcres()
        {
            // Reverse of FromAcre: square meters to square feet, then divided by square feet per
            // acre.
            return (SquareMeterValue * SquareFeetPerSquareMeter / SquareFeetPerAcre);
        }
        /// <summary>
        /// Shows the area in its stored unit with that unit's label; Units SquareFeet with
        /// SquareMeterValue 1 gives "10.7639104 Square Feet", using the current culture's number
        /// format.
        /// </summary>
        public override string ToString()
        {
            string areaText = GetAreaText(Units);
            return string.Format("{0} {1}", Value, areaText);
        }
        public static string GetAreaText(AreaUnits areaUnits)
        {
            switch (areaUnits)
            {
                case AreaUnits.SquareCentimeters:
                    return "Square Centimeters";
                case AreaUnits.SquareFeet:
                    return "Square Feet";
                case AreaUnits.SquareInches:
                    return "Square Inches";
                case AreaUnits.SquareKilometers:
                    return "Square Kilometers";
                case AreaUnits.SquareMeters:
                    return "Square Meters";
                case AreaUnits.SquareNauticalMiles:
                    return "Square Nautical Miles";
                case AreaUnits.SquareStatuteMiles:
                    return "Square Statute Miles";
                case AreaUnits.Acre:
                    return "Acres";
            }
            // Null for any unit the switch does not list.
            return null;
        }
        /// <summary>
        /// Computed on each read from SquareMeterValue, so it always matches the stored unit; -1
        /// marks a unit with no conversion.
        /// </summary>
        public double Value
        {
            get
            {
                switch (Units)
                {
                    case AreaUnits.SquareCentimeters:
                        return ToSquareCentimeters();
                    case AreaUnits.SquareFeet:
                        return ToSquareFeet();
                    case AreaUnits.SquareInches:
                        return ToSquareInches();
                    case AreaUnits.SquareKilometers:
                        return ToSquareKilometers();
                    case AreaUnits.SquareMeters:
                        return ToSquareMeters();
                    case AreaUnits.SquareNauticalMiles:
                        return ToSquareNauticalMiles();
                    case AreaUnits.SquareStatuteMiles:
                        return ToSquareStatuteMiles();
                    case AreaUnits.Acre:
                        return ToAcres();
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// Starts a new QueuedObject because this class has no base serializer; only Units and
        /// SquareMeterValue are written, since Value is derived from them.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            var queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Units", Units);
            queuedObject.Add("SquareMeterValue", SquareMeterValue);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // SquareMeterValue is restored directly, not through setArea, so no conversion is
            // applied on load.
            Units = queuedObject.GetEnum<AreaUnits>("Units");
            SquareMeterValue = queuedObject.GetDouble("SquareMeterValue");
        }

    }
}
