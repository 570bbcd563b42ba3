namespace NorreRex.Reporting.Objects
{
    /// <summary>
    /// State of an IronTracking row as stored (the RowState column holds its number).
    /// </summary>
    public enum IronTrackingState
    {
    }
}
