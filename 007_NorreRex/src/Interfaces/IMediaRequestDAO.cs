/*
 * Persists a request for a blob Guid and file type, optionally insert-only.
 */
using System;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IMediaRequestDAO
    {
        void Persist(System.Guid _blobGuid, ImageStoreFileType _fileType, bool _insertOnlyMode);
    }
}
