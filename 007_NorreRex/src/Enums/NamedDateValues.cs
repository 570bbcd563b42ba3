using System;

namespace NorreRex.Enums
{
    /// <summary>
    /// Class to hold date constants
    /// </summary>
    [Serializable]
    public static class NamedDateValues
    {
        /// <summary>
        /// Lower bound with Kind Unspecified, so comparing it to a Local or Utc value compares
        /// ticks only, with no time zone conversion.
        /// </summary>
        public static readonly DateTime MinDate = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        /// <summary>
        /// Upper bound; this constructor also gives Kind Unspecified, so both bounds behave the
        /// same in comparisons.
        /// </summary>
        public static readonly DateTime MaxDate = new DateTime(2200, 1, 1);
    }
}
