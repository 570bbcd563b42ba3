/*
 * Plain data holder pairing an archive file's name and bytes with its object type and optional
 * parent GUID.
 */
using System;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    public class ArchiveFile
    {
        public BiomeObjectTypeID TypeID { get; set; }

        public string Filename { get; set; }

        public byte[] Data { get; set; }

        public Guid? ParentGuid { get; set; }

    }
}
