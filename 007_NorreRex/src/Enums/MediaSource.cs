/*
 * Where media came from; the first four members carry lowercase EnumMember names, while
 * FromMobileDevice has none and keeps its member name.
 */
using System;
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    [Serializable]
    public enum MediaSource
    {
        [EnumMember(Value = "fileSystem")]
        FileSystem = 0,
        [EnumMember(Value = "camera")]
        Camera = 1,
        [EnumMember(Value = "microphone")]
        Microphone = 2,
        [EnumMember(Value = "team")]
        Team = 3,
        FromMobileDevice = 4,
    }
}
