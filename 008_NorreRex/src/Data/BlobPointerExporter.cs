/*
 * Copies the media files behind one blob pointer into a Media folder beside an export file. Export
 * tries the full drawing and then its thumbnail. For each one, the data provider loads the blob as
 * a path reference. The file at that media reference's location is copied to the name built by
 * GetBlobFileLocation, and the reference's IncrementalSavePath is then pointed at the copy.
 * Failures go into the base class Errors list and Error event and are not thrown.
 */
using System.IO;

using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Helpers;
using NorreRex.Objects;
using System;
namespace NorreRex.Data
{

    /*
     * BlobPointerExporter Class
     * ====================================================================================================
     * Exports a blob pointer and its images to folder location 
     * ====================================================================================================
     */

    public class BlobPointerExporter : DataTranslator
    {
        // Private Members
        // ====================================================================================================
        private IClientDataProvider m_dataProvider;
        private string m_fileLocation;
        private bool m_overwriteMedia;
        /// <summary>
        /// Directory of the export file; the media is written under its Media subfolder.
        /// </summary>
        private string m_folderLocation { get { return Path.GetDirectoryName(m_fileLocation); } }

        // Constructors
        // ====================================================================================================

        public BlobPointerExporter(IClientDataProvider _dataProvider, string _fileLocation, bool _overwriteMedia)
            : base()
        {
            m_dataProvider = _dataProvider;
            m_fileLocation = _fileLocation;
            m_overwriteMedia = _overwriteMedia;
        }

        // Public Metodhs
        // ====================================================================================================

        public bool Export(BlobPointer _blobPointer)
        {
            return HandleBlob(_blobPointer);
        }

        // Private Methods
        // ====================================================================================================

        private bool HandleBlob(BlobPointer _bp)
        {
            // Both types are always attempted, even when the drawing fails, and the export
            // succeeds if at least one of the two is copied.
            bool _wasSuccessfull = HandleBlob(_bp, ImageStoreFileType.Drawing);
            if (HandleBlob(_bp, ImageStoreFileType.DrawingThumbnail))
                _wasSuccessfull = true;

            return _wasSuccessfull;
        }

        private bool HandleBlob(BlobPointer _bp, ImageStoreFileType _fileType)
        {
            if (m_dataProvider.LoadBlob(_bp, _fileType, MediaReferenceType.Path))
            {
                string _fileLocation = GetBlobFileLocation(m_folderLocation, _bp, _bp.FileBlobGuid, _fileType);

                FileSystem.BuildFolderIfMissing(_fileLocation);

                MediaReference _mr = _bp.GetMediaReference(_fileType);

                try
                {
                    // Media Item
                    if (m_overwriteMedia)
                    {
                        // With overwrite on, a copy left by an earlier export is replaced.
                        File.Copy(_mr.FileLocation, _fileLocation, true);
                    }
                    else
                    {
                        // Without overwrite, an existing target is kept as it is, still counts as
                        // success and still becomes the IncrementalSavePath.
                        if (!File.Exists(_fileLocation))
                        {
                            File.Copy(_mr.FileLocation, _fileLocation);
                        }
                    }

                    _mr.IncrementalSavePath = _fileLocation;

                }
                catch (Exception _ex)
                {
                    // A failed copy is recorded through OnError and only this file type fails; the
                    // caller still tries the other type.
                    OnError(_ex);
                    return false;
                }

                return true;
            }
            else
            {
                // When the provider can't load the blob, nothing is copied and no error is
                // recorded.
                return false;
            }
        }
    }
}
