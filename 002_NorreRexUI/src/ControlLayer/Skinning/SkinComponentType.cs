namespace NorreRex.UI.ControlLayer.Skinning
{
    //! Skinning enumerations

    //! Describes the type of a skin component
    [System.Serializable]
    public enum SkinComponentType
    {
        Image,
        Color,
        Text,
        GenericFile
    }
}
