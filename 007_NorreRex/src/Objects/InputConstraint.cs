/*
 * Property bag of input limits: numeric range and alarm values, entry format and place count, text
 * lengths, notch settings, a latitude/longitude window and two flags. It holds no logic. The
 * nullable fields let null mean a limit is not set, which is distinct from zero.
 */
using NorreRex.Interfaces;
using NorreRex.Enums;

namespace NorreRex.Objects
{
    public class InputConstraint : AbstractObject
    {
        public double? MinimumValue { get; set; }

        public double? MaximumValue { get; set; }

        public double? LowAlarmValue { get; set; }

        public double? HighAlarmValue { get; set; }

        public int? EntryFormat { get; set; }

        public int? NumberOfPlaces { get; set; }

        public int? MinimumLength { get; set; }

        public int? MaximumLength { get; set; }

        public int? NotchCount { get; set; }

        public double? NotchDifference { get; set; }

        public double? MinimumLatitude { get; set; }

        public double? MaximumLatitude { get; set; }

        public double? MinimumLongitude { get; set; }

        public double? MaximumLongitude { get; set; }

        public bool RequireDualEntry { get; set; }

        public bool DefaultToTenKey { get; set; }
    }
}
