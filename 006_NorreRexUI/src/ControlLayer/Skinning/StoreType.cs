namespace NorreRex.UI.ControlLayer.Skinning
{
    /// <summary>
    /// The kind of each entry SkinManager writes to the skin archive, stored as the archive's
    /// file type (the values of BiomeArchive.FileType).
    /// </summary>
    public enum StoreType : ushort
    {
        Unknown = 0,
        Color = 2,
        ImageData = 4,
        Text = 5,
        SkinComponent = 6
    }
}
