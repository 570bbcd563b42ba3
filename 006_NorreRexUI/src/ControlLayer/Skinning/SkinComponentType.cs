/*
 * Classifies skin content as image, color, text or generic file.
 */
using System;

namespace NorreRex.UI.ControlLayer.Skinning
{
    [Serializable]
    public enum SkinComponentType
    {
        Image,
        Color,
        Text,
        GenericFile
    }
}
