namespace NorreRex.UI.Objects
{
    /// <summary>
    /// The columns of the hierarchical list value tree, by their absolute index: the order in
    /// which ctrlHListTreeEdit adds them to its tree list.
    /// </summary>
    public enum ListTableColumns
    {
        ListValue = 0,
        ReportInfo = 1,
        Color = 2,
        ExternalIdentifier = 3,
        Columns = 4,
        SequenceNumber = 5,
        Guid = 6,
        BonIdentifier = 7
    }
}
