/*
 * Names the two serialization formats for stored data, with explicit values.
 */
namespace NorreRex.ServerData.Enums
{
    public enum DataStorageFormat
    {
        BinarySerialized =0,
        QueuedObjectSerialized =1
    }
}
