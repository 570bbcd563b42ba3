/*
 * Plain data holder with no logic beyond the base constructor: it pairs a keyset and a recipient
 * with a task, a path, a cache kind, an obsolete flag and a version.
 */
using System;

namespace NorreRex.Objects
{
    public class CacheReference : AbstractObject
    {
        public CacheReference()
            : base()
        {
        }
        // Database Properties
        public Guid KeysetGuid { get; set; }
        public Guid RecipientGuid { get; set; }
        public Enums.CacheRecipientType RecipientType { get; set; }
        public Int32 TaskID { get; set; }
        public CacheInfo CacheInfo { get; set; }
        public string Path { get; set; }
        public Enums.CacheType CacheType { get; set; }
        public bool Obsolete { get; set; }
        /// <summary>
        /// Nullable, unlike the other numeric fields, so it may hold no value at all.
        /// </summary>
        public Int32? DBType { get; set; }
        public DateTime InsertDateTime { get; set; }
        public DateTime LastUpdateDateTime { get; set; }
        public ulong CacheVer { get; set; }
    }
}
