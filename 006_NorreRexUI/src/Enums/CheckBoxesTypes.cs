namespace NorreRex.UI.Enums
{
    /// <summary>
    /// Contains the list of different types of checkBoxes (Used mainly for the user field management
    /// </summary>
    public enum CheckBoxesTypes
    {
        /// <summary>
        /// Stays empty until the user wants to check it
        /// </summary>
        INHERITEDEMPTY,

        /// <summary>
        /// Stays checked until the user wants to uncheck it
        /// </summary>
        GRANTEDCHECKED,

        /// <summary>
        /// Stays unchecked uptil the user wants to check it
        /// </summary>
        DESELECTED,

        /// <summary>
        /// Stays checked until the user wants to uncheck it
        /// </summary>
        INHERITEDCHECKED
    };
}
