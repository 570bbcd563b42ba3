/*
 * Reconnects blob pointers read from an export file with the media files written beside it. The
 * remap passed in comes from a document type import. Its Reverse side turns a pointer's guid back
 * into the exported guid that names each file under Media. Import on a queued object records where
 * a backup copy of each existing file lives. Import on a blob pointer points its media references
 * at the files themselves.
 */
using System;
using System.IO;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Data
{

    /*
     * BlobPointerImporter Class
     * ====================================================================================================
     * Given a blob pointer which indicates where the images need to be then load files from file system
     * store it locally.
     * ====================================================================================================
     */

    public class BlobPointerImporter : DataTranslator
    {
        // Private Members
        // ====================================================================================================
        private IClientDataProvider m_dataProvider;
        private string m_fileLocation;
        /// <summary>
        /// Guid remap from the import; only its Reverse side is read here.
        /// </summary>
        private BiDictionary<Guid, Guid> m_guidRemap;
        private string m_folderLocation { get { return Path.GetDirectoryName(m_fileLocation); } }

        // Constructors
        // ====================================================================================================
        public BlobPointerImporter(IClientDataProvider _dataProvider, string _fileLocation
            , BiDictionary<Guid, Guid> _guidRemap)
            : base()
        {
            m_dataProvider = _dataProvider;
            m_fileLocation = _fileLocation;
            m_guidRemap = _guidRemap;
        }

        public void Import(ref QueuedObject _qo)
        {

            BlobPointer _bp = QueuedObject.GetObject<BlobPointer>(_qo);

            HandleIncrementalSave(_qo, _bp, ImageStoreFileType.Drawing);
            HandleIncrementalSave(_qo, _bp, ImageStoreFileType.DrawingThumbnail);

        }

        private void HandleIncrementalSave(QueuedObject _qo, BlobPointer bp, ImageStoreFileType _fileType)
        {
            // Precondition: the pointer's guid has an entry on the Reverse side of the remap.
            string _fileLocation = GetBlobFileLocation(m_folderLocation, bp, m_guidRemap.Reverse[bp.FileBlobGuid], _fileType);

            if (File.Exists(_fileLocation))
            {
                // The backup name is the full path with "copy" appended after the extension, e.g.
                // Drawing_<guid>.<ext> becomes Drawing_<guid>.<ext>copy.
                string _incrementalSaveLocation = _fileLocation + "copy";

                // An existing backup is reused and never refreshed, so repeated imports keep the
                // first copy made.
                if (!File.Exists(_incrementalSaveLocation))
                {
                    File.Copy(_fileLocation, _incrementalSaveLocation);
                }

                // The key carries the enum name, giving IncrementalSavePathDrawing or
                // IncrementalSavePathDrawingThumbnail; nothing is added when the media file is
                // absent.
                _qo.Add("IncrementalSavePath" + Enum.GetName(typeof(ImageStoreFileType), _fileType), _incrementalSaveLocation);
            }
        }

        // Public Methods
        // ====================================================================================================

        public bool Import(BlobPointer _blobPointer)
        {
            return HandleBlob(_blobPointer);
        }

        // Private Methods
        // ====================================================================================================

        private bool HandleBlob(BlobPointer _bp)
        {
            bool _wasSuccessfull = false;

            // Mini is tried only after the drawing resolved, and Micro only after the thumbnail.
            // Their results don't change the return value, which is true when either the drawing
            // or the thumbnail resolved.
            if (HandleBlob(_bp, ImageStoreFileType.Drawing))
            {
                _wasSuccessfull = true;
                HandleBlob(_bp, ImageStoreFileType.Mini);
            }

            if (HandleBlob(_bp, ImageStoreFileType.DrawingThumbnail))
            {
                _wasSuccessfull = true;
                HandleBlob(_bp, ImageStoreFileType.Micro);
            }

            return _wasSuccessfull;
        }

        private bool HandleBlob(BlobPointer _bp, ImageStoreFileType _fileType)
        {
            try
            {
                // Without a remap entry the file name can't be rebuilt. This is raised as a
                // warning, not an error, once for each file type tried.
                if (!m_guidRemap.Reverse.ContainsKey(_bp.FileBlobGuid))
                {
                    OnWarning("Couldn't find file blob guid in lookup unable to import blob");
                    return false;
                }

                string _fileLocation = GetBlobFileLocation(m_folderLocation, _bp, m_guidRemap.Reverse[_bp.FileBlobGuid], _fileType);

                // A missing file leaves the media reference unchanged and returns false with no
                // message.
                if (File.Exists(_fileLocation))
                {
                    MediaReference _mr = _bp.GetMediaReference(_fileType);
                    _mr.FileLocation = _fileLocation;
                    return true;
                }
            }
            catch (Exception _ex)
            {
                // Any exception is recorded and the method falls through to false.
                OnError(_ex);
            }

            return false;
        }
    }
}
