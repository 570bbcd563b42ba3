/*
 * Carries one stored object row as plain properties: keyset and object identity, type, optional
 * parent and grandparent links, creator and modifier audit fields, an active flag, a raw Data byte
 * payload with its size and storage format, a guid-to-guid-list map of child instantiations, and a
 * library flag. It has no behavior of its own; it only exposes these values through the IActive
 * and IBiomeObject interfaces.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;

namespace NorreRex.ServerData.Objects
{
    public class ServerObject : IActive, IBiomeObject
    {
        public ulong RowVer { get; set; }
        public Guid KeysetGuid { get; set; }
        public Guid Guid { get; set; }
        public ObjectState ModifyState { get; set; }
        public BiomeObjectTypeID ObjectType { get; set; }
        public BiomeObjectTypeID? ParentObjectType { get; set; }
        public Guid? ParentGuid { get; set; }
        public BiomeObjectTypeID? GrandparentObjectType { get; set; }
        public Guid? GrandparentGuid { get; set; }
        public string InternalIdentifier { get; set; }
        public DateTime ServerDateTime { get; set; }
        public Guid CreatedBySystemUserGuid { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public Guid LastModifiedBySystemUserGuid { get; set; }
        public DateTime LastModifiedDateTime { get; set; }
        public bool Active { get; set; }
        public byte[] Data { get; set; }
        public ulong DataSize { get; set; }
        public NorreRex.ServerData.Enums.DataStorageFormat StorageFormat { get; set; }
        public Dictionary<Guid, List<Guid>> ChildInstantiations { get; set; }
        public bool FromLibrary { get; set; }
    }
}
