using System;

namespace NorreRex.ServerSession.Web
{
    /// <summary>
    /// Natural count options
    /// Set these flags to change how items are sorted
    /// </summary>
    [Flags]
    public enum NaturalComparerOptions
    {
        None = 0,
        RomanNumbers = 1,
        /// <summary>
        /// Default is the same value as None, so no extra options are applied.
        /// </summary>
        Default = None
    }
}
