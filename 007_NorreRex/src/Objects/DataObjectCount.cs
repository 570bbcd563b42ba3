/*
 * Holds a count of data objects for one internal object name and one BiomeType.
 */
using System;

namespace NorreRex.Objects
{
    [Serializable]
    public class DataObjectCount
    {
        public BiomeType BiomeType { get; set; }

        public string InternalObjectName { get; set; }
        public int Count { get; set; }
    }
}
