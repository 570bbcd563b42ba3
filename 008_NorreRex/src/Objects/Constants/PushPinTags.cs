/*
 * Shared tag string for a map push pin, so every user compares against the same literal.
 */
namespace NorreRex.Objects.Constants
{
    public static class PushPinTags
    {
        public const string MAP_PUSH_PIN = "Map Push Pin";
    }
}
