/*
 * Stored image variants; each EnumMember value gives the lowercase name used for that variant.
 * Undefined is minus one, has no EnumMember value, and leaves zero for Original.
 */
using System;
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    [Serializable]
    public enum ImageStoreFileType
    {
        [EnumMember (Value = "originals")]
        Original = 0,
        [EnumMember(Value = "drawings")]
        Drawing = 1,
        [EnumMember(Value = "originalsthumbs")]
        OriginalThumbnail = 2,
        [EnumMember(Value = "drawingsthumbs")]
        DrawingThumbnail = 3,
        [EnumMember(Value = "mini")]
        Mini = 4,
        [EnumMember(Value = "micro")]
        Micro = 5,
        Undefined = -1,


    }

}
