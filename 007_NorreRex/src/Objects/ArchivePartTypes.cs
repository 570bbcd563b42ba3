namespace NorreRex.Objects
{
    /// <summary>
    /// The parts StreamHelper.SplitArchiveParts splits an archive into, by their index.
    /// </summary>
    public enum ArchivePartTypes
    {
        FatFile = 0,
        DataFile = 1
    }
}
