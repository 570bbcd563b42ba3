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

        // Other names the callers use for the kinds above.
        File = Path,
        Actual = Path,
        FullMediaReference = Path,
        Drawing = Path,
        Transient = Path,
        MediaStream = Stream,
        InMemoryObject = InMemory,

        // Names the Android UI callers use for the members above.
        Bitmap = InMemory,
        BitmapObject = InMemory,
        Thumbnail = InMemory
    }
}
