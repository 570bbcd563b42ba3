namespace NorreRex.Enums
{
    /// <summary>
    /// Map tile zoom levels, as GeoHelper.LatLongToQuadKey takes them.
    /// </summary>
    public static class Resolution
    {
        public const int Z16 = 16;
    }
}
