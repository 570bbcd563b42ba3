namespace NorreRex.Database
{
    /// <summary>
    /// Defines the various types data can be in.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Indicates the data is a string.
        /// </summary>
        chString = 1,
        /// <summary>
        /// Indicates the data is a date.
        /// </summary>
        chDate,
        /// <summary>
        /// Indicates the data is an integer.
        /// </summary>
        chInteger,
        /// <summary>
        /// Indicates the data is a long.
        /// </summary>
        chLong,
        /// <summary>
        /// Indicates the data is a double.
        /// </summary>
        chDouble,
        /// <summary>
        /// Indicates the data is a bool.
        /// </summary>
        chBoolean,
        /// <summary>
        /// Indicates the data is a memo (note).
        /// </summary>
        chMemo,
        /// <summary>
        /// Indicates the data is a date/time combination.
        /// </summary>
        chDateTime,
        /// <summary>
        /// Indicates the data is a Binary blob.
        /// </summary>
        chBinary,
        /// <summary>
        /// Indicates the data is an unsigned long.
        /// </summary>
        chULong,
        /// <summary>
        /// Indicates the data is a Timestamp blob. 
        /// </summary>
        chTimestamp
    }
}
