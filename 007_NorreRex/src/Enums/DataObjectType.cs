/*
 * String tags for kinds of data object; each value equals its constant's name, and as const fields
 * they are copied into callers when compiled.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public static class DataObjectType
    {
        public const string Item = "Item";
        public const string ItemType = "ItemType";
        public const string Observation = "Observation";
        public const string ObservationType = "ObservationType";
        public const string Party = "Party";
        public const string Client = "Client";
        public const string SystemUser = "SystemUser";
        public const string CacheSettings = "CacheSettings";
    }
}
