/*
 * Manages the local files behind a BlobPointer. Each pointer has four variants: original, original
 * thumbnail, drawing and drawing thumbnail. New media is copied into temp files, then adjusted,
 * stamped, thumbnailed and named. Persist hashes the files to detect change, writes them into the
 * binary store, queues store copies with a DBBlob record for upload, and deletes the temp files.
 * Loading takes a variant from a live stream, a temp file or the binary store (decrypting to a
 * temp copy), or downloads it when absent. Subclasses supply the format-specific steps and the
 * binary store, while a static lock serializes Persist across instances.
 */
namespace NorreRex.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using Enums;
    using Handlers;
    using Helpers;
    using LocalStorage;
    using LocalStorage.DAOs;
    using LocalStorage.LocalStorage;
    using LocalStorage.Managers;
    using Objects;
    using Controllers;
    using RestAgents;
    using Query;

    /// <summary>
    /// Base for format-specific media managers: derived classes implement the abstract hooks below,
    /// and this class drives the copy, persist, load and download flows around them.
    /// </summary>
    public abstract class AbstractMediaManager : AbstractDesktopManager
    {
        #region fields
        private const int MAX_BLOB_CHUNK = 160800;
        /// <summary>
        /// Default blob name as prefix, timestamp and extension, for example "img_" plus a 15-digit
        /// UTC timestamp plus "." and the MIME extension, built in VerifyName.
        /// </summary>
        private const string DEFAULT_BLOB_NAME = "{0}_{1}.{2}";
        /// <summary>
        /// Evaluates stamp expressions in GetStampText; built in the constructor over a
        /// LocalClientDataProvider for the same controller.
        /// </summary>
        protected BONHandler m_bonHandler;
        /// <summary>
        /// Byte threshold compared against store file length in PruneFileAfterUpload; a value of
        /// zero or below turns pruning off.
        /// </summary>
        private int MAX_BLOB_SIZE_RETAINED;
        /// <summary>
        /// Guards Dispose so the event handler is removed once even if Dispose runs again.
        /// </summary>
        private bool m_bDisposed = false;
        /// <summary>
        /// Static, so Persist and TagBlobPointer are serialized across every manager instance, not
        /// just within one.
        /// </summary>
        private static readonly object m_lockObject = new object();
        #endregion

        #region properties
        /// <summary>
        /// File extensions the concrete manager handles.
        /// </summary>
        public abstract string[] SupportedExtensions { get; }
        #endregion

        #region methods
        /// <summary>
        /// Builds the thumbnail for the given variant; PrepBlob passes true for _cleanUp, while
        /// RevertBlob and LoadAndCreateThumb pass false.
        /// </summary>
        protected abstract void CreateThumbnail(BlobPointer _ptr, ImageStoreFileType _fileType, bool _cleanUp);
        /// <summary>
        /// Used by CopyMediaReference when a reference has neither a file nor a stream, only an
        /// in-memory object.
        /// </summary>
        protected abstract void CopyInMemoryObjectReference(object _original, MIMETypes _mimeType, out MediaReference _copy);
        /// <summary>
        /// Used by MediaReferenceToStream to turn an in-memory object into a readable stream.
        /// </summary>
        protected abstract Stream GetStreamFromInMemoryObject(object _obj, MIMETypes _mimeType);
        protected abstract void Stamp(MediaReference _reference, string _stamp);
        /// <summary>
        /// Applies size, quality and stamp to a variant; AdjustOrigByConstraints passes -1 as
        /// _maxRes for no limit, a quality clamped to 0..100, and an empty stamp expression when
        /// stamping is off.
        /// </summary>
        protected abstract void Adjust(BlobPointer _ptr, ImageStoreFileType _type, int _maxRes, int _quality, string _stampExpression);
        /// <summary>
        /// Builds the in-memory form of a variant, for example from the MemoryStream that
        /// DecryptBlobThumb places on the reference.
        /// </summary>
        protected abstract object GetMediaAsObject(BlobPointer _blobPointer, ImageStoreFileType _blobType);
        /// <summary>
        /// Binary store whose paths are used for lookup, decryption, caching and deletion
        /// throughout this class.
        /// </summary>
        protected abstract BinaryStore GetBinaryStore();
        #endregion

        #region constructors

        /// <summary>
        /// Any exception while fetching the controller's agent is traced and swallowed, so callers
        /// get null instead; DownloadFile's use of it then fails inside its own try block.
        /// </summary>
        private AppCommAgent AppCommAgent
        {
            get
            {
                try
                {
                    return MobileCoreController.AppCommAgent;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Hooks DeleteLocalMedia to the cache's DeleteMedia event so deleting cached data also
        /// removes the media files; Dispose removes this handler.
        /// </summary>
        public AbstractMediaManager(MobileCoreController mcc) : base(mcc)
        {
            DataCacheManager.DeleteMedia += DeleteLocalMedia;
            SetMaxBlobRetainedSize(mcc);
            m_bonHandler = new BONHandler(new LocalClientDataProvider(mcc));
        }

        /// <summary>
        /// Reads MAX_RETAINED_BLOB_SIZE_AN from settings; a missing or non-int value falls back to
        /// 0x00080000.
        /// </summary>
        private void SetMaxBlobRetainedSize(MobileCoreController _mcc)
        {
            string mcSetting = "MAX_RETAINED_BLOB_SIZE_AN";
            object max_blob_size_retained = _mcc.SettingManager[mcSetting];
            int max = 0x00080000;
            if (max_blob_size_retained is int) { max = (int)max_blob_size_retained; }
            MAX_BLOB_SIZE_RETAINED = max;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Base disposal runs first; the handler is then detached once, and only if
        /// DataCacheManager is still available.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                if (DataCacheManager != null)
                {
                    DataCacheManager.DeleteMedia -= DeleteLocalMedia;
                }
            }
        }

        /// <summary>
        /// This method creates a new instance of the media (in a temp directory) and then runs processing on it.
        /// </summary>
        /// <param name="_source"></param>
        /// <returns></returns>
        public virtual BlobPointer CopyBlob(BlobPointer _source)
        {
            // Starts from the source's own Copy and then swaps each media reference for a fresh
            // temp-file copy so that the new pointer owns its files; loading as Path first makes
            // sure FileLocation is filled, decrypting from the store when needed.
            BlobPointer copy = _source.Copy();

            if (_source.OriginalMediaReference != null && LoadBlob(_source, ImageStoreFileType.Original, MediaReferenceType.Path))
            {
                copy.OriginalMediaReference = CopyMediaReference(_source.OriginalMediaReference);
            }
            if (_source.DrawingMediaReference != null && LoadBlob(_source, ImageStoreFileType.Drawing, MediaReferenceType.Path))
            {
                copy.DrawingMediaReference = CopyMediaReference(_source.DrawingMediaReference);
                // When no original could be copied, the drawing copy also becomes the original so
                // the new pointer still has a base for thumbnails and RevertBlob.
                if (copy.OriginalMediaReference == null || copy.OriginalMediaReference.IsSet == false)
                {
                    copy.OriginalMediaReference = CopyMediaReference(_source.DrawingMediaReference);
                }
            }

            // New Guid and FileBlobGuid give the copy its own identity and binary store paths;
            // RecentlyCopiedFrom keeps the source's FileBlobGuid.
            copy.Guid = Guid.NewGuid();
            copy.FileBlobGuid = Guid.NewGuid();
            copy.RecentlyCopiedFrom = _source.FileBlobGuid;
            // The references are already temp copies here, so PrepBlob is told not to copy them
            // again.
            PrepBlob(copy, false);
            return copy;
        }

        /// <summary>
        /// Processing pipeline in order: optional temp copies, adjust the original, thumbnail it,
        /// seed an unset drawing from the original, thumbnail the drawing, then record incremental
        /// paths and fill a default name. Any exception is traced and swallowed, leaving the
        /// pointer as far as processing got.
        /// </summary>
        public virtual void PrepBlob(BlobPointer _blobPointer, bool _copyFromSourceToTemp, bool _stamp = true)
        {
            try
            {
                //if we are doing a Copy on an image we want to replace the drawing image with the original image before making thumbnails and what not
                bool copiedOrig = false;
                if (_blobPointer.OriginalMediaReference != null && _blobPointer.OriginalMediaReference.IsSet)
                {
                    if (_copyFromSourceToTemp)
                    {
                        // Disposing the old reference after copying leaves the pointer holding
                        // only the new temp copy.
                        using (MediaReference origMediaRef = _blobPointer.OriginalMediaReference)
                        {
                            _blobPointer.OriginalMediaReference = CopyMediaReference(origMediaRef);
                        }
                    }

                    // Only the original is resized, recompressed and stamped; a drawing seeded
                    // from it below inherits those changes.
                    AdjustOrigByConstraints(_blobPointer, _stamp);
                    CreateThumbnail(_blobPointer, ImageStoreFileType.Original, true);

                    if (_blobPointer.DrawingMediaReference.IsSet == false)
                    {
                        // The drawing gets a copy of the already adjusted original, and copiedOrig
                        // stops the drawing branch from copying it a second time.
                        _blobPointer.DrawingMediaReference = CopyMediaReference(_blobPointer.OriginalMediaReference);
                        copiedOrig = true;
                    }
                }
                if (_blobPointer.DrawingMediaReference != null && _blobPointer.DrawingMediaReference.IsSet)
                {
                    if (_copyFromSourceToTemp && !copiedOrig) // don't resize this if we just did a full process (nothing changed)
                    {
                        using (MediaReference drawMediaRef = _blobPointer.DrawingMediaReference)
                        {
                            _blobPointer.DrawingMediaReference = CopyMediaReference(drawMediaRef);
                        }
                    }

                    CreateThumbnail(_blobPointer, ImageStoreFileType.Drawing, true);
                }

                // Done after thumbnail creation so that the recorded paths match the files that
                // exist now.
                SetIncrementalSavePaths(_blobPointer);
                VerifyName(_blobPointer);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Snapshots each of the four references' current FileLocation into IncrementalSavePath;
        /// Persist later clears them with ClearIncrementalSavePaths.
        /// </summary>
        protected void SetIncrementalSavePaths(BlobPointer _blobPointer)
        {
            _blobPointer.OriginalMediaReference.IncrementalSavePath = _blobPointer.OriginalMediaReference.FileLocation;
            _blobPointer.OriginalThumbnailMediaReference.IncrementalSavePath = _blobPointer.OriginalThumbnailMediaReference.FileLocation;
            _blobPointer.DrawingMediaReference.IncrementalSavePath = _blobPointer.DrawingMediaReference.FileLocation;
            _blobPointer.DrawingThumbnailMediaReference.IncrementalSavePath = _blobPointer.DrawingThumbnailMediaReference.FileLocation;
        }

        /// <summary>
        /// Get stamp text for the passed media reference.
        /// This function also removes the stamp expression from the blob pointer and sets HasBeenStamped to true.
        /// </summary>
        /// <param name="_blobPointer"></param>
        /// <param name="_reference"></param>
        /// <returns></returns>
        protected virtual string GetStampText(BlobPointer _blobPointer, MediaReference _reference)
        {
            // One-shot: once an expression is present and evaluation does not throw,
            // StampExpression is nulled and HasBeenStamped set, so a second call returns null. If
            // evaluation throws, both flags stay as they were and null is returned.
            string text = null;
            try
            {
                if (_blobPointer.StampExpression != null)
                {
                    string stampExpr = GetStampExpressionText(_blobPointer);
                    if (!string.IsNullOrEmpty(stampExpr))
                    {
                        _blobPointer.StampExpression.Expression = stampExpr;
                        // A "DEFAULT" expression is replaced by the resolved setting text before
                        // evaluation, so the pointer carries the concrete expression.
                        text = (string)m_bonHandler.Evaluate(_blobPointer.StampExpression, true);
                    }
                    _blobPointer.HasBeenStamped = true;
                    _blobPointer.StampExpression = null;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to get stamp text for blob pointer {0}", _blobPointer.Guid);
                TraceFileHelper.Exception(ex);
            }
            return text;
        }

        /// <summary>
        /// Gets the standard stamp on a "DEFAULT" stamp expression blob pointer.
        /// </summary>
        /// <param name="_blobPointer"></param>
        /// <returns></returns>
        protected virtual string GetStampExpressionText(BlobPointer _blobPointer)
        {
            // "DEFAULT" maps to the DEFAULT_IMAGE_STAMP setting when it is a non-empty string, and
            // to null otherwise; any other expression is returned as is. The pointer is not
            // modified here.
            if (_blobPointer.StampExpression != null)
            {
                if (_blobPointer.StampExpression.Expression == "DEFAULT")
                {
                    object defStamp = MobileCoreController.GetInstance().SettingManager["DEFAULT_IMAGE_STAMP"];
                    if (defStamp is string && !string.IsNullOrEmpty(defStamp.ToString()))
                    {
                        return defStamp.ToString();
                    }
                }
                else
                {
                    return _blobPointer.StampExpression.Expression;
                }
            }
            return null;
        }

        protected virtual void VerifyName(BlobPointer _blobPointer)
        {
            // Only fills in a missing name; an existing name is left untouched.
            if (_blobPointer != null && string.IsNullOrEmpty(_blobPointer.Name))
            {
                string filePrefix = "file";
                if (MIMETypeHelper.IsImageMIMEType(_blobPointer.MIMEType))
                {
                    filePrefix = "img";
                }

                // The extension comes from the MIME map, falling back to the lower-cased enum name
                // of the MIME type when the map has no entry.
                _blobPointer.Name = string.Format(DEFAULT_BLOB_NAME,
                    filePrefix,
                    DateTime.UtcNow.ToString("yyMMddhhmmssfff"),
                    MIMETypeHelper.MIMETypeToExtension(_blobPointer.MIMEType,
                        Enum.GetName(typeof(MIMETypes), _blobPointer.MIMEType).ToLower()));
            }
        }

        /// <summary>
        /// Only the original is adjusted here; with _stamp false an empty stamp expression is
        /// passed, so Adjust gets no stamp.
        /// </summary>
        protected virtual void AdjustOrigByConstraints(BlobPointer _ptr, bool _stamp = true)
        {
            int downscale = GetDownscaleSize(_ptr);
            int quality = GetCompressionQuality(_ptr);

            string stampExpression = _stamp ? GetStampExpressionText(_ptr) : string.Empty;
            Adjust(_ptr, ImageStoreFileType.Original, downscale, quality, stampExpression);
        }

        /// <summary>
        /// -1 means use the DEFAULT_IMAGE_QUALITY setting, or 100 if that is not an int. The result
        /// is clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
        /// </summary>
        public int GetCompressionQuality(BlobPointer _ptr)
        {
            int quality = _ptr.CompressedQuality;
            if (quality == -1)
            {
                object defCompQ = MobileCoreController.GetInstance().SettingManager["DEFAULT_IMAGE_QUALITY"];
                if (defCompQ is int) { quality = (int)defCompQ; }
                else { quality = 100; }
            }
            return System.Math.Max(Math.Min(quality, 100), 0);
        }

        /// <summary>
        /// -1 uses the DEFAULT_IMAGE_DOWNSCALE setting when it is an int, returned unclamped;
        /// otherwise -1 stays -1. -2 also maps to -1, the value passed on as "no max"; any other
        /// value is returned unchanged.
        /// </summary>
        protected int GetDownscaleSize(BlobPointer _ptr)
        {
            int downscale = _ptr.DownscaleSize;
            if (downscale == -1)
            {
                object defDScale = MobileCoreController.GetInstance().SettingManager["DEFAULT_IMAGE_DOWNSCALE"];
                if (defDScale is int)
                {
                    return (int)defDScale;
                }
            }

            if (downscale == -2)
            {
                // no max.
                return -1;
            }
            return downscale;
        }

        /// <summary>
        /// True when the original exists either at the reference's own location or in the binary
        /// store, which is what RevertBlob needs to load it.
        /// </summary>
        public virtual bool IsBlobRevertable(BlobPointer _ptr)
        {
            if (string.IsNullOrEmpty(_ptr.OriginalMediaReference.FileLocation) || !File.Exists(_ptr.OriginalMediaReference.FileLocation))
            {
                string origPath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _ptr.FileBlobGuid, ImageStoreFileType.Original);
                if (string.IsNullOrEmpty(origPath) || !File.Exists(origPath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads both variants as file paths, decrypting store files to temp copies if needed, then
        /// overwrites the drawing with the original and rebuilds the drawing thumbnail. It returns
        /// false when either load fails or any step throws.
        /// </summary>
        public virtual bool RevertBlob(BlobPointer _ptr)
        {
            try
            {
                if (LoadBlob(_ptr, ImageStoreFileType.Original, MediaReferenceType.Path)
                    && LoadBlob(_ptr, ImageStoreFileType.Drawing, MediaReferenceType.Path))
                {
                    File.Copy(_ptr.OriginalMediaReference.FileLocation, _ptr.DrawingMediaReference.FileLocation, true);
                    CreateThumbnail(_ptr, ImageStoreFileType.Drawing, false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            return false;
        }

        /// <summary>
        /// Sources are tried in order: file location, then live stream, then in-memory object. Null
        /// comes back when the location is set but the file is missing, or when there is no source.
        /// Hyperlink references take their extension from the file name instead of the MIME map.
        /// </summary>
        public MediaReference CopyMediaReference(MediaReference originalMediaRef)
        {
            MediaReference returnMediaReference = null;
            if (!string.IsNullOrEmpty(originalMediaRef.FileLocation))
            {
                if (File.Exists(originalMediaRef.FileLocation))
                {
                    using (Stream source = File.OpenRead(originalMediaRef.FileLocation))
                    {
                        if (source != null)
                        {
                            MediaReference copyRef;
                            if (originalMediaRef.MimeType != MIMETypes.Hyperlink)
                            {
                                copyRef = GetNewTempMediaReference(originalMediaRef.MimeType);
                            }
                            else
                            {
                                copyRef = GetNewTempMediaReference(originalMediaRef.FileLocation);
                            }

                            using (Stream destination = File.OpenWrite(copyRef.FileLocation))
                            {
                                // Destination is a fresh temp file from GetNewTempMediaReference,
                                // so the copy never writes over the source.
                                source.CopyTo(destination);
                                destination.Close();
                            }
                            returnMediaReference = copyRef;
                            source.Close();
                        }
                    }
                }
            }
            else if (originalMediaRef.MediaStream != null)
            {
                if (originalMediaRef.MimeType != MIMETypes.Hyperlink)
                {
                    returnMediaReference = GetNewTempMediaReference(originalMediaRef.MimeType);
                }
                else
                {
                    returnMediaReference = GetNewTempMediaReference(originalMediaRef.FileLocation);
                }
                // The source stream is consumed and disposed here, which is why the reference's
                // MediaStream is cleared afterwards.
                using (Stream source = originalMediaRef.MediaStream)
                {
                    using (Stream destination = File.OpenWrite(returnMediaReference.FileLocation))
                    {
                        source.CopyTo(destination);
                    }
                }
                originalMediaRef.MediaStream = null;
            }
            else if (originalMediaRef.InMemoryObject != null)
            {
                this.CopyInMemoryObjectReference(originalMediaRef.InMemoryObject, originalMediaRef.MimeType, out returnMediaReference);
            }

            return returnMediaReference;
        }

        /// <summary>
        /// A random GUID file name in the temp folder avoids collisions; IsTemp marks the file for
        /// deletion in ResetBlobTemp once it has been stored.
        /// </summary>
        protected MediaReference GetNewTempMediaReference(MIMETypes _mimeType)
        {
            string tempPath = Path.Combine(
                FileSystem.GetTempPath(),
                Guid.NewGuid().ToString() + string.Format(".{0}", MIMETypeHelper.MIMETypeToExtension(_mimeType, string.Empty)));
            FileSystem.BuildFolderIfMissing(tempPath);
            return new MediaReference(_mimeType)
            {
                FileLocation = tempPath,
                IsTemp = true
            };
        }

        protected MediaReference GetNewTempMediaReference(string _fileName)
        {
            // For "photo.final.png", LastIndexOf gives 11, so lastIndex is 12 and the extension is
            // "png". With no dot, LastIndexOf returns -1, lastIndex becomes 0 and the whole name
            // is used as the extension.
            int lastIndex = _fileName.LastIndexOf(".") + 1; // get the . position but move the index by one for safety.
            string extension = _fileName.Substring(lastIndex, (_fileName.Length - lastIndex)); // get the rest of the string for the extension

            string tempPath = Path.Combine(
                FileSystem.GetTempPath(),
                Guid.NewGuid().ToString() + string.Format(".{0}", extension));
            FileSystem.BuildFolderIfMissing(tempPath);
            // Created with the Hyperlink MIME type, matching the callers that use this overload
            // for hyperlink references.
            return new MediaReference(MIMETypes.Hyperlink)
            {
                FileLocation = tempPath,
                IsTemp = true
            };
        }

        /// <summary>
        /// The result stays true in every path; callers must test _stream for null, which happens
        /// when the file is missing or there is no source. The caller owns and disposes the stream.
        /// </summary>
        protected bool MediaReferenceToStream(out Stream _stream, MediaReference _mediaReference)
        {
            bool returnVal = true;
            _stream = null;
            if (!string.IsNullOrEmpty(_mediaReference.FileLocation))
            {
                if (File.Exists(_mediaReference.FileLocation))
                {
                    _stream = File.OpenRead(_mediaReference.FileLocation);
                    return returnVal;
                }
            }
            else if (_mediaReference.InMemoryObject != null)
            {
                _stream = GetStreamFromInMemoryObject(_mediaReference.InMemoryObject, _mediaReference.MimeType);
            }
            return returnVal;
        }

        public virtual void Persist(BlobPointer _blobPointer)
        {
            Persist(null, _blobPointer);
        }

        /// <summary>
        /// Under the static lock, nothing happens unless the pointer reports pending work. Content
        /// that changed or was never persisted is processed, tagged, stored and queued, while
        /// unchanged content only has its incremental paths cleared. Either way
        /// HasEverBeenPersisted ends up true.
        /// </summary>
        public virtual void Persist(IDbTransaction _trans, BlobPointer _blobPointer)
        {
            lock (m_lockObject)
            {
                bool needsPersist = _blobPointer.HasSomethingToPersist();
                TraceFileHelper.Info("Blob Has something to persist {0}.", needsPersist);

                if (needsPersist)
                {
                    // Only traces temp files that have gone missing; persisting continues
                    // regardless.
                    VerifyAllPersistPathsExist(_blobPointer);

                    // VerifyChanges is evaluated first, so the stored hashes are refreshed even on
                    // a first persist; swapping the operands would skip hashing when
                    // HasEverBeenPersisted is false.
                    if (VerifyChanges(_blobPointer) || !_blobPointer.HasEverBeenPersisted)
                    {
                        // Reprocesses the references in place (no temp copies) before storing, so
                        // thumbnails and the name are current.
                        PrepBlob(_blobPointer, false);
                        _blobPointer.ClearIncrementalSavePaths();

                        // Tagging happens before StoreAndEnqueueMedia so that the queued DBBlob
                        // carries the new modifier and time.
                        TagBlobPointer(_blobPointer);
                        StoreAndEnqueueMedia(_trans, _blobPointer);
                    }
                    else
                    {
                        _blobPointer.ClearIncrementalSavePaths();
                    }
                    _blobPointer.HasEverBeenPersisted = true;
                }
            }
        }

        /// <summary>
        /// Compares MD5 hashes of the original and drawing files with the hashes saved on the
        /// pointer and updates those saved hashes as it goes. A missing or unset file does not
        /// count as a change.
        /// </summary>
        private bool VerifyChanges(BlobPointer _blobPointer)
        {
            bool madeAChange = false;
            if (
                !string.IsNullOrEmpty(_blobPointer.OriginalMediaReference.FileLocation)
                && File.Exists(_blobPointer.OriginalMediaReference.FileLocation)
                )
            {
                string origHash = GetFileHash(_blobPointer.OriginalMediaReference.FileLocation);
                if (origHash != _blobPointer.OriginalHash)
                {
                    _blobPointer.OriginalHash = origHash;
                    madeAChange = true;
                }
            }

            if (
                !string.IsNullOrEmpty(_blobPointer.DrawingMediaReference.FileLocation)
                && File.Exists(_blobPointer.DrawingMediaReference.FileLocation)
                )
            {
                string draHash = GetFileHash(_blobPointer.DrawingMediaReference.FileLocation);
                if (draHash != _blobPointer.DrawingHash)
                {
                    _blobPointer.DrawingHash = draHash;
                    madeAChange = true;
                }
            }
            return madeAChange;
        }

        /// <summary>
        /// Hash text is BitConverter style, upper-case hex pairs joined by hyphens (47 characters
        /// for MD5's 16 bytes), and stored hashes are compared in that same form.
        /// </summary>
        private string GetFileHash(string _path)
        {
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream file = File.OpenRead(_path))
                {
                    return BitConverter.ToString(md5.ComputeHash(file));
                }
            }
        }

        private void VerifyAllPersistPathsExist(BlobPointer _blobPointer)
        {
            VerifyPersistPathExists(_blobPointer, ImageStoreFileType.Original);
            VerifyPersistPathExists(_blobPointer, ImageStoreFileType.OriginalThumbnail);
            VerifyPersistPathExists(_blobPointer, ImageStoreFileType.Drawing);
            VerifyPersistPathExists(_blobPointer, ImageStoreFileType.DrawingThumbnail);
        }

        /// <summary>
        /// Only temp references with a set location are checked; non-temp references and empty
        /// locations are skipped.
        /// </summary>
        private void VerifyPersistPathExists(BlobPointer _blobPointer, ImageStoreFileType _fileType)
        {
            MediaReference mr = _blobPointer.GetMediaReference(_fileType);
            if (!string.IsNullOrEmpty(mr.FileLocation) && mr.IsTemp && !File.Exists(mr.FileLocation))
            {
                TraceFileHelper.Exception(string.Format("Can't persist blob {0} fbg {1} because no file found at {2}", _blobPointer.Guid, _blobPointer.FileBlobGuid, mr.FileLocation));
            }
        }

        /// <summary>
        /// True when the variant exists in the binary store or at the pointer's own reference
        /// location; a null pointer gives false.
        /// </summary>
        public virtual bool FileExsits(BlobPointer _source, ImageStoreFileType _blobType)
        {
            if (_source == null)
            {
                return false;
            }

            string blobPath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _source.FileBlobGuid, _blobType);
            string existingPath = "";
            if (_blobType == ImageStoreFileType.Drawing && _source.DrawingMediaReference != null)
            {
                existingPath = _source.DrawingMediaReference.FileLocation;
            }
            else if (_blobType == ImageStoreFileType.DrawingThumbnail && _source.DrawingThumbnailMediaReference != null)
            {
                existingPath = _source.DrawingThumbnailMediaReference.FileLocation;
            }
            else if (_blobType == ImageStoreFileType.Original && _source.OriginalMediaReference != null)
            {
                existingPath = _source.OriginalMediaReference.FileLocation;
            }
            else if (_blobType == ImageStoreFileType.OriginalThumbnail && _source.OriginalThumbnailMediaReference != null)
            {
                existingPath = _source.OriginalThumbnailMediaReference.FileLocation;
            }

            return (File.Exists(blobPath) || (!string.IsNullOrEmpty(existingPath) && File.Exists(existingPath)));
        }

        /// <summary>
        /// Thumbnails go through LoadBlobThumb; for other variants the pointer's own reference is
        /// filled in place as a path, stream or object. Nothing is downloaded here. A null pointer
        /// or a failed load gives false, and other exceptions are traced and also give false.
        /// </summary>
        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _bRetryOnException)
        {
            try
            {
                if (_blobPointer == null)
                {
                    return false;
                }
                else
                {
                    if (_blobType == ImageStoreFileType.OriginalThumbnail || _blobType == ImageStoreFileType.DrawingThumbnail)
                    {
                        return LoadBlobThumb(_blobPointer, _blobType, _refType);
                    }
                    else
                    {
                        //if the device has low memory and we have no option but which to load a downscaled image don't load anything
                        if (MIMETypeHelper.IsImageMIMEType(_blobPointer.MIMEType))
                        {
                            int size = GetDownscaleSize(_blobPointer);
                            if (!DeviceMemoryCheck(size))
                            {
                                return false;
                            }
                        }

                        MediaReference mediaRef;
                        mediaRef = _blobPointer.GetMediaReference(_blobType);
                        if (_refType == MediaReferenceType.Path)
                        {
                            // Passing true lets GetMediaAsPath decrypt a store file into a temp
                            // copy when the reference has no usable file yet.
                            mediaRef.FileLocation = GetMediaAsPath(_blobPointer, _blobType, true);
                            if (string.IsNullOrEmpty(mediaRef.FileLocation))
                            {
                                return false;
                            }
                        }
                        if (_refType == MediaReferenceType.Stream)
                        {
                            Stream mediaStream = GetMediaAsStream(_blobPointer, _blobType);
                            if (mediaStream != null)
                            {
                                mediaRef.MediaStream = mediaStream;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (_refType == MediaReferenceType.InMemory)
                        {
                            object mediaObject = GetMediaAsObject(_blobPointer, _blobType);
                            if (mediaObject != null)
                            {
                                mediaRef.InMemoryObject = mediaObject;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }
            catch (CryptographicException)
            {
                // Recovery runs when a retry was requested or a current library GUID is set. With
                // a library GUID, the store file is re-encrypted from the library in place;
                // without one, the store and reference files are deleted. The load is then retried
                // with download on and retry off.
                if (_bRetryOnException || MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid != Guid.Empty)
                {

                    if (MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid != Guid.Empty)
                    {
                        string blobTypePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _blobPointer.FileBlobGuid, _blobType);
                        string tempPath = Path.Combine(FileSystem.GetTempPath(), new FileInfo(blobTypePath).Name);
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }

                        // The encrypted file is moved aside first so that the re-encrypted output
                        // can be written to the original store path.
                        File.Move(blobTypePath, tempPath);

                        using (FileStream f = new FileStream(tempPath, FileMode.Open))
                        {
                            using (FileStream o = new FileStream(blobTypePath, FileMode.Create))
                            {
                                MediaEncryptionHelper.DecryptFromLibraryAndReencrypt(f, o, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid);
                            }
                        }

                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }
                    }
                    else
                    {
                        TraceFileHelper.Warning("Crypto Error deleting file blob {0} of type {1} with the file name {2} trying to get blob type {3}", _blobPointer.FileBlobGuid, _blobPointer.MIMEType, _blobPointer.Name, _blobType);

                        CleanReferenceFiles(_blobPointer, _blobType);
                    }

                    // Download is allowed here so a variant deleted by CleanReferenceFiles can be
                    // fetched again; retry is passed as false.
                    return LoadBlob(_blobPointer, _blobType, _refType, true, false);
                }
                throw;
            }
            catch (OutOfMemoryException)
            {
                // if downscaling failed then we need this to go back up the stack
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is traced with the blob's identifiers and turned into a false
                // result.
                TraceFileHelper.Warning("Error loading file blob {0} of type {1} with the file name {2} trying to get blob type {3}", _blobPointer.FileBlobGuid, _blobPointer.MIMEType, _blobPointer.Name, _blobType);
                TraceFileHelper.Exception(ex);
            }
            return false;
        }
        /// <summary>
        /// Looks only at the binary store path; when the file is absent there, it downloads first
        /// if allowed, otherwise returns false.
        /// </summary>
        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _downloadIfNotPresent, bool _bRetryOnException)
        {
            if (!IsBlobInStore(_blobPointer, _blobType))
            {
                return _downloadIfNotPresent && DownloadBlob(_blobPointer, _blobType, _refType, _bRetryOnException);
            }

            return LoadBlob(_blobPointer, _blobType, _refType, _bRetryOnException);
        }
        /// <summary>
        /// Wraps DownloadFile, turning its exceptions, including the one thrown on a failed
        /// download, into false.
        /// </summary>
        public virtual bool DownloadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            BiomeFileDownload fileDownload = new BiomeFileDownload(_blobPointer, _blobType);

            try
            {
                DownloadFile(ref fileDownload);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The &amp;&amp; stops the load from running when the download fails.
        /// </summary>
        public virtual bool DownloadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, bool _bRetryOnException)
        {
            return DownloadBlob(_blobPointer, _blobType) && LoadBlob(_blobPointer, _blobType, _refType, _bRetryOnException);
        }

        /// <summary>
        /// Convenience overload: no download and no crypto retry.
        /// </summary>
        public virtual bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {
            return LoadBlob(_blobPointer, _blobType, _refType, false);
        }

        /// <summary>
        /// Existence check on the binary store path only; files held at a reference's own temp
        /// location do not count.
        /// </summary>
        public virtual bool IsBlobInStore(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            return File.Exists(GetInStorePath(_blobPointer, _blobType));
        }

        private bool DeviceMemoryCheck(int _size)
        {
            return true;
        }

        /// <summary>
        /// Temp references are read as plain files and store files as encrypted ones. A non-empty
        /// stream is decoded; an empty or missing one, when a FileBlobGuid exists, triggers
        /// regeneration of the thumbnail from its source variant.
        /// </summary>
        protected bool LoadBlobThumb(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {

            MediaReference mediaRef = _blobPointer.GetMediaReference(_blobType);

            Stream stream = null;
            if (mediaRef.IsTemp)
            {
                stream = GetMediaAsStream(_blobPointer, _blobType);
            }
            else
            {
                stream = GetInStoreStream(_blobPointer, _blobType);
            }

            if (stream != null && stream.Length > 0)
            {
                return DecryptBlobThumb(_blobPointer, _blobType, _refType, stream, mediaRef);
            }
            else if (_blobPointer.FileBlobGuid != Guid.Empty)
            {
                if (_blobType == ImageStoreFileType.OriginalThumbnail)
                {
                    // Each thumbnail type is rebuilt from its matching full variant: original
                    // thumbnail from Original, drawing thumbnail from Drawing.
                    return LoadAndCreateThumb(_blobPointer, _refType, ImageStoreFileType.Original, _blobType);
                }
                else if (_blobType == ImageStoreFileType.DrawingThumbnail)
                {
                    return LoadAndCreateThumb(_blobPointer, _refType, ImageStoreFileType.Drawing, _blobType);
                }
                if (IsBlobInStore(_blobPointer, _blobType))
                {
                    return LoadBlobThumb(_blobPointer, _blobType, _refType);
                }
            }
            return false;
        }

        /// <summary>
        /// When the drawing location is empty, the source variant is first loaded from the store,
        /// and false is returned if it is not there. Then the thumbnail is created, StoreBlob
        /// writes every set reference into the store, and the requested thumbnail is loaded back
        /// from it.
        /// </summary>
        private bool LoadAndCreateThumb(BlobPointer _blobPointer, MediaReferenceType _refType, ImageStoreFileType _sourceFileType, ImageStoreFileType _reqFileType)
        {
            //we need to get the original blob so we can create a thumb
            if (string.IsNullOrEmpty(_blobPointer.DrawingMediaReference.FileLocation))
            {
                if (IsBlobInStore(_blobPointer, _sourceFileType))
                {
                    if (!LoadBlob(_blobPointer, _sourceFileType, _refType))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            CreateThumbnail(_blobPointer, _sourceFileType, false);
            // Storing makes the new thumbnail file exist in the binary store, so the following
            // LoadBlob call finds it through LoadBlobThumb.
            this.StoreBlob(_blobPointer);
            return LoadBlob(_blobPointer, _reqFileType, _refType);
        }


        /// <summary>
        /// Takes ownership of the passed stream, which the using block disposes. Store content is
        /// decrypted into memory; temp content is copied as is. InMemory builds the object and then
        /// drops the buffer, Stream leaves the buffer on the reference, and Path throws, which
        /// LoadBlob's general catch reports as false.
        /// </summary>
        private bool DecryptBlobThumb(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType, Stream stream, MediaReference mediaRef)
        {
            using (stream)
            {
                MemoryStream ms = new MemoryStream();
                // if the content is temp it is most likely continuing its activities from a backing state so it maybe encrypted
                // but since it is temp we need to decrypt it so that we can store the blob pointer in an encrypted manner.
                if (!mediaRef.IsTemp)
                {
                    MediaEncryptionHelper.DecryptToStream(stream, ms);
                }
                else
                {
                    stream.CopyTo(ms);
                }

                mediaRef.MediaStream = ms;
                if (_refType == MediaReferenceType.InMemory)
                {
                    try
                    {
                        mediaRef.InMemoryObject = GetMediaAsObject(_blobPointer, _blobType);
                        return true;
                    }
                    finally
                    {
                        mediaRef.MediaStream.Dispose();
                        mediaRef.MediaStream = null;
                    }
                }
                else if (_refType == MediaReferenceType.Stream)
                {
                    return true;
                }
                else
                {
                    throw new Exception("Unable to load paths to thumbnails.");
                }

            }
        }

        /// <summary>
        /// This retreieves the file as a stream and will decrypt the file into a temp file and return a stream from that temp file if the file is encrypted
        /// </summary>
        /// <param name="_blobPointer"></param>
        /// <param name="_blobType"></param>
        /// <returns></returns>
        protected virtual Stream GetMediaAsStream(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            // An existing readable stream on the reference is returned as is. Otherwise a path is
            // loaded, decrypting to a temp file if needed, and that file is opened read-write. The
            // caller owns the stream; null comes back when no file can be produced.
            MediaReference mediaRef = _blobPointer.GetMediaReference(_blobType);
            if (mediaRef.MediaStream != null && mediaRef.MediaStream.CanRead)
            {
                return mediaRef.MediaStream;
            }

            if (string.IsNullOrEmpty(mediaRef.FileLocation))
            {
                if (!LoadBlob(_blobPointer, _blobType, MediaReferenceType.Path))
                {
                    return null;
                }
            }
            if (!string.IsNullOrEmpty(mediaRef.FileLocation))
            {
                FileSystem.BuildFolderIfMissing(mediaRef.FileLocation);
                Stream returnStream = null;
                if (File.Exists(mediaRef.FileLocation))
                {
                    returnStream = File.Open(mediaRef.FileLocation, FileMode.Open, FileAccess.ReadWrite);
                }
                return returnStream;
            }
            return null;
        }

        internal virtual Stream GetCachingStream(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            // Downloads are cached in a ".dl" sibling of the store path, opened or created, and
            // ReleaseCachingStream later renames it into place.
            return File.Open(GetCachingPath(_blobPointer.FileBlobGuid, _blobType) + ".dl", FileMode.OpenOrCreate);
        }

        internal virtual string GetCachingPath(Guid _fileBlobGuid, ImageStoreFileType _blobType)
        {
            // Creates the store folder so the caller can write to the returned path straight away.
            string binaryStorePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _fileBlobGuid, _blobType);
            FileSystem.BuildFolderIfMissing(binaryStorePath);
            return binaryStorePath;
        }

        /// <summary>
        /// Promotes a finished ".dl" file to the real store path, deleting any existing file first
        /// because File.Move does not overwrite; nothing happens when there is no ".dl" file.
        /// </summary>
        internal virtual void ReleaseCachingStream(
            BlobPointer _blobPointer,
            ImageStoreFileType _blobType)
        {
            string binaryStorePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _blobPointer.FileBlobGuid, _blobType);
            string tempPath = binaryStorePath + ".dl";

            if (File.Exists(tempPath))
            {
                if (File.Exists(binaryStorePath))
                {
                    File.Delete(binaryStorePath);
                }
                File.Move(tempPath, binaryStorePath);
            }
        }

        /// <summary>
        /// Opens the raw store file, which LoadBlobThumb treats as encrypted; null when missing.
        /// The caller disposes the stream.
        /// </summary>
        internal virtual System.IO.Stream GetInStoreStream(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            string binaryStorePath = GetInStorePath(_blobPointer, _blobType);
            FileSystem.BuildFolderIfMissing(binaryStorePath);

            System.IO.Stream returnStream = null;
            if (File.Exists(binaryStorePath))
            {
                returnStream = File.Open(binaryStorePath, FileMode.Open);
            }
            return returnStream;
        }

        internal virtual string GetInStorePath(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            string binaryStorePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _blobPointer.FileBlobGuid, _blobType);
            return binaryStorePath;
        }

        /// <summary>
        /// A reference whose own file exists wins. Otherwise, when asked, the store file is
        /// decrypted into a new temp file whose path is returned. Null comes back when the store
        /// file is missing or no decrypted copy was requested.
        /// </summary>
        protected virtual string GetMediaAsPath(BlobPointer _blobPointer, ImageStoreFileType _fileType, bool _createDecryptedCopy)
        {
            MediaReference mediaRef = _blobPointer.GetMediaReference(_fileType);
            if (!string.IsNullOrEmpty(mediaRef.FileLocation) && File.Exists(mediaRef.FileLocation))
            {
                return mediaRef.FileLocation;
            }

            string filePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _blobPointer.FileBlobGuid, _fileType);

            if (_createDecryptedCopy && File.Exists(filePath))
            {
                MediaReference oldRef = _blobPointer.GetMediaReference(_fileType);

                //we want to decrypt it
                TraceFileHelper.Debug("Opening file for decryption {0}", filePath);
                using (Stream fileBlobStream = File.OpenRead(filePath))
                {
                    MediaReference newMediaRef;

                    // create a new media reference that isn't stored internally so we can delete later and it is a temp file
                    if (oldRef.MimeType != MIMETypes.Hyperlink)
                    {
                        newMediaRef = GetNewTempMediaReference(oldRef.MimeType);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(oldRef.FileLocation))
                        {
                            newMediaRef = GetNewTempMediaReference(oldRef.FileLocation);
                        }
                        else
                        {
                            // With no location on a hyperlink reference, the pointer's Name
                            // provides the extension.
                            newMediaRef = GetNewTempMediaReference(_blobPointer.Name);
                        }
                    }

                    filePath = newMediaRef.FileLocation;
                    // Marking the reference temp means ResetBlobTemp deletes the decrypted copy
                    // after storing; the caller, LoadBlob, assigns the returned path to
                    // FileLocation.
                    mediaRef.IsTemp = true;

                    TraceFileHelper.Debug("Decrypting to {0}", filePath);

                    MediaEncryptionHelper.DecryptToFile(fileBlobStream, filePath);
                }

            }
            else
            {
                filePath = null;
            }

            return filePath;
        }

        /// <summary>
        /// Records who changed the pointer, when (UTC) and on which device. Persist already holds
        /// the same lock when it calls this, and Monitor is reentrant on the same thread.
        /// </summary>
        protected void TagBlobPointer(BlobPointer _blobPointer)
        {
            try
            {
                System.Threading.Monitor.Enter(m_lockObject);
                _blobPointer.LastModifiedBySystemUserGuid = MobileCoreController.MemoryCachedObjects.CurrentSystemUser.Guid;
                _blobPointer.LastModifiedDateTime = DateTime.UtcNow;
                _blobPointer.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
            }
            finally
            {
                System.Threading.Monitor.Exit(m_lockObject);
            }
        }

        /// <summary>
        /// Order matters: StoreBlob reads the temp file locations and EnqueueBlob copies from the
        /// store paths, so ResetBlobTemp, which deletes temp files and clears locations, must come
        /// last.
        /// </summary>
        protected void StoreAndEnqueueMedia(IDbTransaction _trans, BlobPointer _blob)
        {
            StoreBlob(_blob);
            EnqueueBlob(_trans, _blob);
            ResetBlobTemp(_blob);
        }

        /// <summary>
        /// Persist the media to the central repository areas
        /// </summary>
        /// <param name="_blob"></param>
        private void EnqueueBlob(IDbTransaction _trans, BlobPointer _blobPointer)
        {
            // Queues the drawing and the original; thumbnails are not queued for upload.
            // Exceptions are traced and rethrown so that Persist's caller sees the failure.
            try
            {
                EnqueueBlob(_trans, _blobPointer, ImageStoreFileType.Drawing);
                EnqueueBlob(_trans, _blobPointer, ImageStoreFileType.Original);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Copies the store file, in its stored form, into the persist folder under a random GUID
        /// name and records a DBBlob whose BlobPath is that bare file name. Nothing is recorded
        /// when the store file is missing or the copy is empty.
        /// </summary>
        private void EnqueueBlob(IDbTransaction _trans, BlobPointer _blobPointer, ImageStoreFileType _imageStoreFileType)
        {
            string fileName = Guid.NewGuid().ToString();
            string queuePath = FileSystem.GetBlobPersistPath();
            string destinationPath = Path.Combine(queuePath, fileName);
            string sourcePath = GetInStorePath(_blobPointer, _imageStoreFileType);
            long size = 0;
            if (File.Exists(sourcePath))
            {
                //Create the queue path folder if missing
                if (!Directory.Exists(queuePath))
                {
                    Directory.CreateDirectory(queuePath);
                }

                //copy the file into the encrypted store
                File.Copy(sourcePath, destinationPath);

                //get the size
                using (FileStream fi = File.OpenRead(destinationPath))
                {
                    size = fi.Length;
                }

                //server doesn't accept empty files and its an unnecessary load so if blank don't track
                if (size > 0)
                {
                    //create Blob
                    DBBlob blob = new DBBlob
                    {
                        CreatedBySystemUserGuid = _blobPointer.LastModifiedBySystemUserGuid,
                        CreatedDateTime = _blobPointer.CreatedDateTime, //there isn't a created time tied to the media. this is the next best thing in that it reflects the created time of the main item
                        CreatedByDeviceId = DeviceHelper.GetDeviceID(),
                        FileType = _imageStoreFileType,
                        Guid = _blobPointer.FileBlobGuid,
                        IsPublic = false, //files in this context are treated as not public.  This controls how the files are uploaded if need be
                        Name = _blobPointer.FileBlobGuid.ToString(), //for now we will default to using the guid as the name because we don't have a name.
                        PersistSourceGuid = _blobPointer.PersistSourceGuid,
                        PersistSourceTypeId = _blobPointer.PersistSourceTypeId,
                        SecondaryPersistSourceGuid = _blobPointer.SecondaryPersistSourceGuid,
                        SecondaryPersistSourceTypeId = _blobPointer.SecondaryPersistSourceTypeId,
                        LastModifiedByDeviceId = DeviceHelper.GetDeviceID(),
                        LastModifiedBySystemUserGuid = _blobPointer.LastModifiedBySystemUserGuid,
                        LastModifiedDateTime = _blobPointer.LastModifiedDateTime,
                        MIMEType = MIMETypeHelper.MIMETypeToString(_blobPointer.MIMEType),
                        ClientGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid,
                        BlobSize = size,
                        BlobPath = Path.GetFileName(destinationPath)  //this is where the file is uploaded from when uploading.
                    };


                    // Hands the record to the agent inside the caller's transaction, which may be
                    // null when Persist was called without one.
                    Agent.PersistBlob(_trans, blob, blob.QueuePriority);
                }
            }
        }

        /// <summary>
        /// Writes each of the four references that has a FileLocation into the controller's blob
        /// binary store under the pointer's FileBlobGuid, stamped with the current UTC time.
        /// </summary>
        public void StoreBlob(BlobPointer _blob)
        {
            BinaryStore bs = MobileCoreController.BlobBinaryStore;

            MediaReference mediaRef = _blob.OriginalMediaReference;
            StoreReference(_blob, ref mediaRef, ImageStoreFileType.Original, bs);

            mediaRef = _blob.OriginalThumbnailMediaReference;
            StoreReference(_blob, ref mediaRef, ImageStoreFileType.OriginalThumbnail, bs);

            mediaRef = _blob.DrawingMediaReference;
            StoreReference(_blob, ref mediaRef, ImageStoreFileType.Drawing, bs);

            mediaRef = _blob.DrawingThumbnailMediaReference;
            StoreReference(_blob, ref mediaRef, ImageStoreFileType.DrawingThumbnail, bs);
        }

        private static void StoreReference(BlobPointer _blob, ref MediaReference _mediaReference, ImageStoreFileType _imageStoreFileType, BinaryStore _bs)
        {
            if (_mediaReference != null && !string.IsNullOrEmpty(_mediaReference.FileLocation))
            {
                BinaryStoreHelper.storeBlob(_bs,
                    _blob.FileBlobGuid,
                    _mediaReference.FileLocation,
                    _imageStoreFileType,
                    DateTime.UtcNow);
            }
        }

        /// <summary>
        /// After storing, deletes the temp files of all four references and clears their locations
        /// and temp flags, so later loads resolve from the binary store.
        /// </summary>
        private static void ResetBlobTemp(BlobPointer _blob)
        {
            MediaReference mediaRef = _blob.OriginalMediaReference;
            ResetBlobTemp(ref mediaRef);

            mediaRef = _blob.OriginalThumbnailMediaReference;
            ResetBlobTemp(ref mediaRef);

            mediaRef = _blob.DrawingMediaReference;
            ResetBlobTemp(ref mediaRef);

            mediaRef = _blob.DrawingThumbnailMediaReference;
            ResetBlobTemp(ref mediaRef);
        }

        private static void ResetBlobTemp(ref MediaReference _mediaReference)
        {
            // Non-temp files are kept on disk; only their location is cleared on the reference.
            if (_mediaReference.IsTemp && File.Exists(_mediaReference.FileLocation))
            {
                FileSystem.SafeDelete(_mediaReference.FileLocation);
            }

            _mediaReference.FileLocation = null;
            _mediaReference.IsTemp = false;
        }

        /// <summary>
        /// Also runs as the DataCacheManager.DeleteMedia handler, removing both the store files and
        /// the reference files for every variant.
        /// </summary>
        public void DeleteLocalMedia(BlobPointer _ptr)
        {
            CleanReferenceFiles(_ptr, ImageStoreFileType.Original);
            CleanReferenceFiles(_ptr, ImageStoreFileType.OriginalThumbnail);
            CleanReferenceFiles(_ptr, ImageStoreFileType.Drawing);
            CleanReferenceFiles(_ptr, ImageStoreFileType.DrawingThumbnail);
        }

        /// <summary>
        /// Deletes the variant's binary store file and then any file at the reference's own
        /// location; File.Exists returns false for a null or empty path, so unset locations are
        /// skipped.
        /// </summary>
        public void CleanReferenceFiles(BlobPointer _ptr, ImageStoreFileType _fileType)
        {
            string filePath = BinaryStoreHelper.GetFilePath(
                GetBinaryStore(),
                _ptr.FileBlobGuid, _fileType);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            filePath = _ptr.GetMediaReference(_fileType).FileLocation;
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Resolves the GUIDs to cached data objects read as immutable and deletes the local media
        /// of each pointer found.
        /// </summary>
        public void DeleteLocalMedia(List<Guid> _blobGuids)
        {
            IEnumerable<DataObject> blobs = MobileCoreController.GetInstance().DataCacheManager.GetDataObjects(_blobGuids, DataObjectGetType.Immutable);
            foreach (DataObject d in blobs)
            {
                var blob = d.GetObject<BlobPointer>();
                this.DeleteLocalMedia(blob);
            }
        }

        #region download file methods
        #region fields
        /// <summary>
        /// In-progress downloads keyed by BiomeFileDownload.Guid; DownloadFile skips a GUID already
        /// present, and CancelDownload uses the entry to stop it.
        /// </summary>
        private Dictionary<Guid, BiomeFileDownload> m_currentDownloads = new Dictionary<Guid, BiomeFileDownload>();
        #endregion

        #region methods

        /// <summary>
        /// Marks the download cancelled. If it is registered, this clears its Downloading flag,
        /// completes any pending async read and signals the reset event so that a waiting reader
        /// wakes up. EndRead errors are only traced.
        /// </summary>
        internal void CancelDownload(BiomeFileDownload _fileDownload)
        {
            _fileDownload.UserCancelled = true;
            if (m_currentDownloads.ContainsKey(_fileDownload.Guid))
            {
                m_currentDownloads[_fileDownload.Guid].Downloading = false;
                if (_fileDownload.AsyncResult != null)
                {
                    DownloadAsyncInfo asynInfo = _fileDownload.AsyncResult.AsyncState as DownloadAsyncInfo;
                    if (asynInfo != null)
                    {
                        try
                        {
                            asynInfo.SourceStream.EndRead(_fileDownload.AsyncResult);
                        }
                        catch (Exception ex)
                        {
                            TraceFileHelper.Exception(ex);
                        }
                        finally
                        {
                            asynInfo.ResetEvent.Set();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the variant is already in the store; false when it is missing and AutoDownload
        /// is off. Otherwise the result is whether DownloadFile finished without throwing.
        /// </summary>
        internal bool DownloadIfNeeded(BlobPointer _blobPointer, ImageStoreFileType _blobType)
        {
            if (IsBlobInStore(_blobPointer, _blobType))
            {
                return true;
            }
            else if (!_blobPointer.AutoDownload)
            {
                return false;
            }

            BiomeFileDownload fileDownload = new BiomeFileDownload(_blobPointer, _blobType);

            try
            {
                DownloadFile(ref fileDownload);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Downloads through the agent and moves the result into the store path, removing any stale
        /// thumbnail. On failure it deletes the pointer's local media and throws. For images it
        /// then loads, reprocesses and stores the variants, re-encrypting from the current library
        /// on a cryptographic error and trying once more.
        /// </summary>
        internal void DownloadFile(ref BiomeFileDownload _fileDownload)
        {
            bool success = false;
            if (!m_currentDownloads.ContainsKey(_fileDownload.Guid))
            {
                _fileDownload.Downloading = true;
                m_currentDownloads.Add(_fileDownload.Guid, _fileDownload);
                try
                {
                    TraceFileHelper.Debug("Downloading File with FileBlobGuid {0}", _fileDownload.BlobPointer.FileBlobGuid);
                    var response = AppCommAgent.DownloadBlob(_fileDownload, _fileDownload.BlobPointer.Guid, MobileCoreController.GetInstance().ApplicationGuid);
                    if (response != null)
                    {
                        success = true;
                        // DownloadHelper keys the downloaded file by the pointer's Guid, while the
                        // store path uses FileBlobGuid plus the file type.
                        string downloadPath = DownloadHelper.GetFilePath(_fileDownload.BlobPointer.Guid.ToString());
                        if (!string.IsNullOrEmpty(downloadPath))
                        {
                            string blobStorePath = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, _fileDownload.BlobPointer.FileBlobGuid, _fileDownload.FileType);
                            if (File.Exists(blobStorePath))
                            {
                                File.Delete(blobStorePath);
                            }
                            FileSystem.BuildFolderIfMissing(blobStorePath);
                            // The existing store file was deleted just above because File.Move
                            // does not overwrite.
                            File.Move(downloadPath, blobStorePath);

                            string thumbStorePath = BinaryStoreHelper.GetThumbFilePath(MobileCoreController.GetInstance().BlobBinaryStore, _fileDownload.BlobPointer.FileBlobGuid, _fileDownload.FileType);
                            // The old thumbnail is removed so that a fresh one is built from the
                            // new file.
                            if (File.Exists(thumbStorePath))
                            {
                                // remove it so it is safe to create a new version if this is a new image
                                File.Delete(thumbStorePath);
                            }
                        }
                    }
                    TraceFileHelper.Debug("Status Code {0}", response.StatusCode);
                    response.Close();
                    response.Dispose();
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    if (ex is WebException)
                    {
                        WebException we = ex as WebException;
                        if (we.Response != null)
                        {
                            string response = new StreamReader(we.Response.GetResponseStream()).ReadToEnd();
                            // Responses containing these two server messages are kept out of the
                            // debug log.
                            if (!response.Contains("File not found") && !response.Contains("Object reference not set to an instance of an object"))
                            {
                                TraceFileHelper.Debug(response);
                            }
                        }
                    }
                }
                TraceFileHelper.Debug("=============================Success: {0}", success);
                if (!success) //if the download fails make sure the temp file is removed
                {
                    // Removes partial or stale local files before reporting the failure to the
                    // caller.
                    this.DeleteLocalMedia(_fileDownload.BlobPointer);
                    throw new Exception(string.Format("Download Failed: Not all data received for FileBlobGuid {0} - FileDownloadGuid {1}",
                        _fileDownload.BlobPointer.FileBlobGuid, _fileDownload.Guid));
                }

                if (MIMETypeHelper.IsImageMIMEType(_fileDownload.BlobPointer.MIMEType))
                {
                    //get the filename and see if it is different in the blob pointer
                    try
                    {
                        // Reprocessing runs only when the variant loads as a path, the drawing has
                        // a location and the requested variant's file exists.
                        if (MobileCoreController.BlobManager.LoadBlob(_fileDownload.BlobPointer, _fileDownload.FileType, MediaReferenceType.Path)
                            && !string.IsNullOrEmpty(_fileDownload.BlobPointer.DrawingMediaReference.FileLocation)
                            && File.Exists(_fileDownload.BlobPointer.GetMediaReference(_fileDownload.FileType).FileLocation))
                        {
                            // PrepBlob, StoreBlob and ResetBlobTemp are run through the
                            // controller's BlobManager, so that manager's overrides apply.
                            MobileCoreController.BlobManager.PrepBlob(_fileDownload.BlobPointer, false);
                            MobileCoreController.BlobManager.StoreBlob(_fileDownload.BlobPointer);
                            ResetBlobTemp(_fileDownload.BlobPointer);
                        }
                    }
                    catch (CryptographicException)
                    {
                        //in this case we have a crypto error.  Reencrypt this file and try again
                        string blobTypePath = BinaryStoreHelper.GetFilePath(GetBinaryStore(), _fileDownload.BlobPointer.FileBlobGuid, _fileDownload.FileType);
                        string tempPath = Path.Combine(FileSystem.GetTempPath(), new FileInfo(blobTypePath).Name);
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }

                        // Same re-encryption as in LoadBlob: the file is moved to temp,
                        // re-encrypted from the current library back into the store path, then
                        // processing is repeated.
                        File.Move(blobTypePath, tempPath);

                        using (FileStream f = new FileStream(tempPath, FileMode.Open))
                        {
                            using (FileStream o = new FileStream(blobTypePath, FileMode.Create))
                            {
                                MediaEncryptionHelper.DecryptFromLibraryAndReencrypt(f, o, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid);
                            }
                        }

                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }

                        MobileCoreController.BlobManager.PrepBlob(_fileDownload.BlobPointer, false);
                        MobileCoreController.BlobManager.StoreBlob(_fileDownload.BlobPointer);
                        ResetBlobTemp(_fileDownload.BlobPointer);
                    }
                }

                // Clears the in-progress entry so the same download GUID can run again.
                m_currentDownloads.Remove(_fileDownload.Guid);
            }
        }

        /// <summary>
        /// After an upload, deletes the store file for that variant when it is larger than
        /// MAX_BLOB_SIZE_RETAINED. With a threshold of 0x00080000, a file one byte larger is
        /// deleted and one of exactly that size is kept; an empty GUID or a threshold of zero or
        /// below keeps everything.
        /// </summary>
        internal void PruneFileAfterUpload(Guid _fileBlobGuid, ImageStoreFileType _fileType)
        {
            if (_fileBlobGuid != Guid.Empty)
            {
                string fileLoc = GetCachingPath(_fileBlobGuid, _fileType);
                if (File.Exists(fileLoc))
                {
                    FileInfo fi = new FileInfo(fileLoc);
                    if (MAX_BLOB_SIZE_RETAINED > 0 && fi.Length > MAX_BLOB_SIZE_RETAINED)
                    {
                        File.Delete(fileLoc);
                    }
                }
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
