namespace NorreRex.Reporting.Enums
{
    /// <summary>
    /// State of a reporting column named by a LookUp row.
    /// </summary>
    public enum ColumnStatus
    {
    }
}
