namespace NorreRex.Enums
{
    /// <summary>
    /// Shows how to refer to the media returned
    /// </summary>
    public enum MediaReferenceType
    {
        /// <summary>
        /// Path is zero, so an unset reference type reads as Path.
        /// </summary>
        Path = 0,
        Stream = 1,
        InMemory = 2,
    }
}
