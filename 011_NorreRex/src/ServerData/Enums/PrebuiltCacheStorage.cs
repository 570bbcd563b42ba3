/*
 * Where a prebuilt cache is kept; no member has value 2.
 */
namespace NorreRex.ServerData.Enums
{
    public enum PrebuiltCacheStorage
    {
        Database=0,
        Folder=1,
        S3=3
    }
}
