/*
 * Defines data access where object and media changes and deletions each have a Local and a Remote
 * form. Deletions are identified by object type ID and Guid, or by file blob Guid. The interface
 * also exposes the cache managers, reads a media stream for a given file type, and checks whether
 * that media is present. It hands out temporary media references and deletes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.Interfaces
{
    public interface IDataAccess
    {
       void LocalChange(QueuedObject _qo);
       void LocalDelete(BiomeObjectTypeID _objectTypeID, System.Guid _guid);

       void RemoteChange(QueuedObject _qo);
       void RemoteDelete(BiomeObjectTypeID _objectTypeID, System.Guid _guid);

       List<Interfaces.ICacheManager> CacheManagers { get; }

       void LocalMediaChange(BlobPointer _blob);
       void LocalMediaDelete(System.Guid _fileBlobGuid);

       void RemoteMediaChange(BlobPointer _blob);
       void RemoteMediaDelete(System.Guid _fileBlobGuid);

       Stream GetMedia(BlobPointer _blobPointer, ImageStoreFileType _fileType);
       bool IsMediaPresent(BlobPointer _blobPointer, ImageStoreFileType _fileType);

       MediaReference GetNewTempMediaReference();
       void DeleteMediaReference(MediaReference _mediaReference);
    }
}
