/*
 * Serializable class with no state, created only through its parameterless constructor.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeNullAnswer
    {
        public BiomeNullAnswer()
        {
        }
    }
}
