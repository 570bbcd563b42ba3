namespace NorreRex.LocalStorage.Constants
{
    /// <summary>
    /// How much of a local object to read; callers cast it to DataObjectGetType, so each value is
    /// the DataObjectGetType of the same name.
    /// </summary>
    public enum LocalObjectGetType
    {
        Lite = NorreRex.LocalStorage.DAOs.DataObjectGetType.Lite
    }
}
