/*
 * Image format codes from zero; PNG is the default value.
 */
namespace NorreRex.Enums
{
    public enum BiomeImageFormats
    {
        PNG = 0,
        JPG = 1,
        GIF = 2,
        ICO = 3,
        BMP = 4
    }
}
