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
        chTimestamp,
        /// <summary>
        /// Indicates the data is a Guid.
        /// </summary>
        Guid,

        // Names the DAOs use for the types above.
        Integer = chInteger,
        Int = chInteger,
        INT32 = chInteger,
        Long = chLong,
        BigInt = chLong,
        BIGINT = chLong,
        INT64 = chLong,
        Numeric = chLong,
        Double = chDouble,
        Decimal = chDouble,
        String = chString,
        STRING = chString,
        NVarChar = chString,
        VarChar255 = chString,
        String255 = chString,
        Char = chString,
        Date = chDate,
        DateTime = chDateTime,
        DATETIME = chDateTime,
        DateTimeNullable = chDateTime,
        Boolean = chBoolean,
        Binary = chBinary,
        BINARY = chBinary,
        LargeBinary = chBinary,
        LargeBinaryData = chBinary
    }
}
