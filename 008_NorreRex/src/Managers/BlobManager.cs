/*
 * Routes blob operations to one of two media managers based on the blob's MIME type: image types
 * go to an ImageManager and everything else goes to a FileManager. Both managers are created
 * lazily on first use and then reused. Almost every public method resolves the manager through
 * GetProperManager and forwards its arguments unchanged, so what happens to a blob depends on
 * which manager it lands in. A few calls skip that routing: pruning after upload goes to the file
 * manager, deleting by a list of Guids goes to the image manager, and setting compression quality
 * writes straight to the pointer.
 */
namespace NorreRex.Managers
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections.Generic;
	using System.IO;

	using NorreRex;
	using NorreRex.Controllers;
	using NorreRex.Helpers;
	using NorreRex.Managers;
	using NorreRex.Objects;
	using NorreRex.Objects.Constants;
	using NorreRex.Objects.EventArguments;
	using NorreRex.Security;
	using NorreRex.WebServiceAgents;
	using NorreRex.Data;
	using NorreRex.Enums;
	using NorreRex.Factories;
	using NorreRex.Interfaces;
    using NorreRex.Local.Objects;

    public class BlobManager : IDisposable
	{
        /// <summary>
        /// Controller handed to each lazily created manager; it is set once in the constructor and
        /// not replaced.
        /// </summary>
        private MobileCoreController m_mcc = null;

        public const int THUMB_WIDTH = 200;
        public const int THUMB_HEIGHT = 200;
        public const int MAX_DOWNSCALED_PHOTO_RES = 800;

        public BlobManager(MobileCoreController _mcc)
		{
			m_mcc = _mcc;
		}

        #region Properties
        ImageManager m_ImageManager;
        /// <summary>
        /// Created on the first read and cached in m_ImageManager, so all later image calls share
        /// that one instance.
        /// </summary>
        private ImageManager ImageManager
        {
            get
            {
                if (m_ImageManager == null)
                {
                    m_ImageManager = new ImageManager(m_mcc);
                }
                return m_ImageManager;
            }
        }

        FileManager m_FileManager;
        /// <summary>
        /// Same lazy pattern as ImageManager: the first read creates the FileManager and later
        /// reads reuse it.
        /// </summary>
        private FileManager FileManager
        {
            get
            {
                if (m_FileManager == null)
                {
                    m_FileManager = new FileManager(m_mcc);
                }
                return m_FileManager;
            }
        }

        #endregion
        public MediaReference CopyMediaReference(BlobPointer _source, MediaReference _mediaRef)
        {
            return GetProperManager(_source).CopyMediaReference(_mediaRef);
            
        }

        public BlobPointer CopyBlob(BlobPointer _source)
        {
            return GetProperManager(_source).CopyBlob(_source);

        }


        /// <summary>
        /// A null pointer returns false here before routing. The other forwarding methods have no
        /// such check, and GetProperManager reads the pointer's MIMEType, so a null pointer there
        /// throws NullReferenceException.
        /// </summary>
        public bool FileExsits(BlobPointer _source, ImageStoreFileType _blobType)
        {
            if (_source == null)
            {
                return false;
            }
            return GetProperManager(_source).FileExsits(_source, _blobType);
        }

        internal Stream GetCachingStream(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            return GetProperManager(_blobPointer).GetCachingStream(_blobPointer, _blobType);
        }

        /// <summary>
        /// Only a Guid is passed, with no MIME type to route on, so this always goes to the file
        /// manager.
        /// </summary>
        internal void PruneFileAfterUpload(Guid _fileBlobGuid, ImageStoreFileType _blobType)
        {
            FileManager.PruneFileAfterUpload(_fileBlobGuid, _blobType);
        }

        internal void ReleaseCachingStream(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            GetProperManager(_blobPointer).ReleaseCachingStream(_blobPointer, _blobType);
        }

        public void StoreBlob(BlobPointer _blob)
		{
            GetProperManager(_blob).StoreBlob(_blob);
		}

        public void DeleteLocalMedia(BlobPointer _ptr)
        {
            GetProperManager(_ptr).DeleteLocalMedia(_ptr);
        }

        /// <summary>
        /// Takes bare Guids with no MIME type, so it cannot route and always asks the image
        /// manager.
        /// </summary>
        public void DeleteLocalMedia(List<Guid> _blobGuids)
        {
            ImageManager.DeleteLocalMedia(_blobGuids);
        }

        public virtual bool IsBlobRevertable(BlobPointer _ptr)
        {
            return GetProperManager(_ptr).IsBlobRevertable(_ptr);
        }
        
        public virtual bool IsBlobInStore(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            return GetProperManager(_blobPointer).IsBlobInStore(_blobPointer, _blobType);
        }

        /// <summary>
        /// Shorthand for the five-argument overload with _retryOnError set to true.
        /// </summary>
        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _downloadIfMissing)
        {
            return GetProperManager(_blobPointer).LoadBlob(_blobPointer, _blobType, _refType, _downloadIfMissing, true);
        }
        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _downloadIfMissing, bool _retryOnError)
        {
            return GetProperManager(_blobPointer).LoadBlob(_blobPointer, _blobType, _refType, _downloadIfMissing, _retryOnError);
        }
        public virtual bool DownloadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            return GetProperManager(_blobPointer).DownloadBlob(_blobPointer, _blobType);
        }
        public virtual bool DownloadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _retryOnError)
        {
            return GetProperManager(_blobPointer).DownloadBlob(_blobPointer, _blobType, _refType, _retryOnError);
        }

        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {
            return GetProperManager(_blobPointer).LoadBlob(_blobPointer, _blobType, _refType);
        }
        /// <summary>
        /// The JPEG quality (0-100, -1: the DEFAULT_IMAGE_QUALITY setting) the blob is saved with.
        /// </summary>
        public virtual void SetBlobCompressionQuality(BlobPointer _blobPointer, int _quality)
        {
            // Only stores the value on the pointer and involves no manager; GetCompressionQuality
            // below asks the routed manager for the value it will use.
            _blobPointer.CompressedQuality = _quality;
        }
        public virtual int GetCompressionQuality(BlobPointer _blobPointer)
        {
            return GetProperManager(_blobPointer).GetCompressionQuality(_blobPointer);
        }

        /// <summary>
        /// Same as the transactional overload with a null transaction, which makes it call the
        /// manager's Persist overload that takes no transaction.
        /// </summary>
        public virtual void Persist(BlobPointer _blobPointer, AbstractObject _persistSource, AbstractObject _secondarySource = null)
        {
            Persist(null, _blobPointer, _persistSource, _secondarySource);
        }

        public virtual void Persist(IDbTransaction _trans, BlobPointer _blobPointer, AbstractObject _persistSource, AbstractObject _secondarySource = null)
        {
            // Source fields are overwritten only when a source is given, so a null source leaves
            // any values already on the pointer in place. For example, Persist(ptr, doc) sets
            // PersistSourceGuid to doc.Guid and the type id from doc's runtime type, and leaves
            // the secondary fields untouched.
            if (_persistSource != null)
            {
                _blobPointer.PersistSourceGuid = _persistSource.Guid;
                _blobPointer.PersistSourceTypeId = BiomeTypeHelper.GetBiomeObjectTypeID(_persistSource.GetType());
            }
            if(_secondarySource != null)
            {
                _blobPointer.SecondaryPersistSourceGuid = _secondarySource.Guid;
                _blobPointer.SecondaryPersistSourceTypeId = BiomeTypeHelper.GetBiomeObjectTypeID(_secondarySource.GetType());
            }
            var mgr = GetProperManager(_blobPointer);
            // Picks the manager overload that takes the caller's transaction when one is supplied.
            if (_trans != null)
            {
                mgr.Persist(_trans, _blobPointer);
            }
            else
            {
                mgr.Persist(_blobPointer);
            }
        }

        public virtual void PrepBlob(BlobPointer _blobPointer, bool _copyFromSourceToTemp, bool _stamp = true)
        {
            GetProperManager(_blobPointer).PrepBlob(_blobPointer, _copyFromSourceToTemp, _stamp);
        }

        public virtual bool RevertBlob(BlobPointer _ptr)
        {
            return GetProperManager(_ptr).RevertBlob(_ptr);
        }
        public virtual void DownloadFile(ref BiomeFileDownload _fileDownload)
        {
            GetProperManager(_fileDownload.BlobPointer).DownloadFile(ref _fileDownload);
        }
        public virtual bool DownloadIfNeeded(BlobPointer _blobPointer, ImageStoreFileType _imageType)
        {
            return GetProperManager(_blobPointer).DownloadIfNeeded(_blobPointer, _imageType);
        }
        public virtual void CancelDownload(BiomeFileDownload _fileDownload)
        {
            GetProperManager(_fileDownload.BlobPointer).CancelDownload(_fileDownload);
        }

        /// <summary>
        /// The routing rule for the whole class: MIMETypeHelper decides whether the type is an
        /// image, and any type it does not call an image goes to FileManager. The method reads
        /// _blobPointer.MIMEType, so the pointer must not be null.
        /// </summary>
        private AbstractMediaManager GetProperManager(BlobPointer _blobPointer)
        {
            if (MIMETypeHelper.IsImageMIMEType(_blobPointer.MIMEType))
            {
                return ImageManager;
            }
            else
            {
                return FileManager;
            }
        }

        public virtual string GetInStorePath(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            return GetProperManager(_blobPointer).GetInStorePath(_blobPointer, _blobType);
        }

        /// <summary>
        /// This method is static, so ImageManager here names the type's static method rather than
        /// the lazily created instance property.
        /// </summary>
        public static void AdjustForRotatedCameras(string _imagePath)
        {
            ImageManager.AdjustForRotatedCameras(_imagePath);
        }

        /// <summary>
        /// Nothing is released here; the cached managers are simply dropped along with this object.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
