using System;
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    /// <summary>
    /// EnumMember text is lowercase with no separator, and each thumbnail name appends "thumbs" to
    /// its base name.
    /// </summary>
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

        // Other names the callers use for the files above.
        OriginalData = Original,
        ImageOriginal = Original,
        OrigImage = Original,
        Image = Original,
        JPEG = Original,
        Media = Original,
        Blob = Original,
        Device = Original,
        External = Original,
        DrawingData = Drawing,
        ImageDrawing = Drawing,
        DWG = Drawing,
        Primary = Drawing,
        OriginalThumb = OriginalThumbnail,
        ImageOriginalThumb = OriginalThumbnail,
        DrawingThumb = DrawingThumbnail,
        ImageDrawingThumb = DrawingThumbnail,
        Thumbnail = DrawingThumbnail,

        // Names the Android UI callers use for the members above.
        Ref = Original,
        Preview = DrawingThumbnail,
        LargePreview = Mini,
        Icon = Micro,
        BikePin = Micro,
        List = DrawingThumbnail,

        // Names the Touch Mobile (017) callers use for the members above.
        UNTOUCHED = Original,
        OriginalStoreFile = Original,
        Report = Original,
        Fullsize = Drawing,
        Photo = Drawing,
        DrawingMediaFile = Drawing,
        DrawingStoreFileSmall = DrawingThumbnail,
        Thumb = DrawingThumbnail
    }

}
