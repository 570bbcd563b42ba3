/*
 * Image formats numbered implicitly, in a different order from BiomeImageFormats.
 */
namespace NorreRex.Helpers
{
    public enum ImageFormat
    {
        Jpeg,
        Bmp,
        Png,
        Gif,
        Tiff,
    }
}
