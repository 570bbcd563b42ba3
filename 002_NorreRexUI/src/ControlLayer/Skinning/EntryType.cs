namespace NorreRex.UI.ControlLayer.Skinning
{
    /// <summary>
    /// The kind of each skin component SkinManager writes to the skin archive, stored as the
    /// archive's file type (the values of BiomeArchive.FileType).
    /// </summary>
    public enum EntryType : ushort
    {
        Unknown = 0,
        ColorConstant = 2,
        ImageFile = 4,
        TextFile = 5,
        GenericFile = 6
    }
}
