using System.Linq;

namespace NorreRex.Enums
{
    /// <summary>
    /// Class to hold extension methods for the enums defined in this library.  If you
    /// add more enums here that need extension methods, use this class to place them,
    /// or break out into an additionally file to make the extesion methods available.
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// Add a flag to the InstantiationDestinationState enum
        /// </summary>
        /// <param name="_enum">The starting enum value</param>
        /// <param name="_flag">The flag to add</param>
        /// <returns>value plus flag</returns>
        public static InstantiationDestinationState AddFlag(this InstantiationDestinationState _enum, InstantiationDestinationState _flag)
        {
            // OR sets every bit of the flag and leaves the rest, so adding a flag already present
            // returns the value unchanged.
            return _enum | _flag;
        }
        /// <summary>
        /// Remove a flag from the InstantiationDestinationState enum
        /// </summary>
        /// <param name="_enum">The starting enum value</param>
        /// <param name="_flag">The flag to remove</param>
        /// <returns>value minus flag</returns>
        public static InstantiationDestinationState RemoveFlag(this InstantiationDestinationState _enum, InstantiationDestinationState _flag)
        {
            // AND with the complement clears only the flag's bits; removing a flag that is not set
            // is harmless and returns the same value.
            return _enum & ~_flag;
        }
        /// <summary>
        /// Add a flag to the InstantiationSourceState enum
        /// </summary>
        /// <param name="_enum">The starting enum value</param>
        /// <param name="_flag">The flag to add</param>
        /// <returns>value plus flag</returns>
        public static InstantiationSourceState AddFlag(this InstantiationSourceState _enum, InstantiationSourceState _flag)
        {
            // Same bitwise OR as the destination overload, so repeated adds are idempotent and a
            // combined flag adds all its bits at once.
            return _enum | _flag;
        }
        /// <summary>
        /// Remove a flag from the InstantiationSourceState enum
        /// </summary>
        /// <param name="_enum">The starting enum value</param>
        /// <param name="_flag">The flag to remove</param>
        /// <returns>value minus flag</returns>
        public static InstantiationSourceState RemoveFlag(this InstantiationSourceState _enum, InstantiationSourceState _flag)
        {
            // Clears exactly the flag's bits; if the flag is a combination, every bit in it is
            // removed, even ones shared with other named values.
            return _enum & ~_flag;
        }
    }
}
