/*
 * Stores IQueueSerializable objects as binary blobs and reads them back. GetBlobPointer serializes
 * an object to a temp file, attaches it to a BlobPointer and hands it to the BlobManager.
 * GetObject loads the blob and deserializes it into a typed object. The LoadTable overloads build
 * on GetObject to load a BiomeTable from an input method or a blob guid. Tables from legacy
 * sources are passed through MigrateTable, which rewrites cell expressions and stamps version
 * "2.0".
 */
using System;
using System.IO;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Handlers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods;

namespace NorreRex.Helpers
{
    public static class QueuedObjectBlobHelper
    {
        #region Public Methods
        /// <summary>
        /// The outcome is carried by the ref _blobPointer; a null object or one with no queued form
        /// or bytes leaves it untouched. _queuePriority only applies when a new pointer is created
        /// here.
        /// </summary>
        public static bool GetBlobPointer(IQueueSerializable _object, ref BlobPointer _blobPointer, int _queuePriority = 10)
        {
            if (_object != null)
            {
                QueuedObject queuedObject = _object.GetQueuedObject();
                if (queuedObject != null)
                {
                    // Every call writes a new temp file with a random guid name, so repeated calls
                    // never overwrite each other's files.
                    byte[] raw = queuedObject.SerializeToBytes(true);
                    if (raw != null)
                    {
                        //Store the raw stream in a temp file.  
                        string tempFileName = Path.Combine(FileSystem.GetTempPath(), System.Guid.NewGuid().ToString());
                        File.WriteAllBytes(tempFileName, raw);

                        // An existing pointer keeps its own MIME type, priority and media source;
                        // new ones are binary with team source.
                        if (_blobPointer == null)
                        {
                            _blobPointer = new BlobPointer(MIMETypes.BIN);
                            _blobPointer.QueuePriority = _queuePriority;
                            _blobPointer.MediaSource = MediaSource.Team;
                        }

                        //If it has been persisted at least once, then we need to replace the drawing file instead of delete it.   
                        //This is because when the object is updated, the request needs to modify the same media reference file everywhere.
                        if (!_blobPointer.HasEverBeenPersisted)
                        {
                            // Before the first persist, old temp files are cleared and the
                            // original reference points at the new data.
                            _blobPointer.CleanTempFiles();
                            _blobPointer.OriginalMediaReference.FileLocation = tempFileName;
                            _blobPointer.OriginalMediaReference.IsTemp = true;
                        }
                        else
                        {
                            // After a persist, only the drawing reference's temp file is replaced,
                            // so the original media reference stays the same for updates.
                            _blobPointer.CleanTempFile(_blobPointer.DrawingMediaReference);
                            _blobPointer.DrawingMediaReference.FileLocation = tempFileName;
                            //The blob manager will delete it when we finished serializing.
                            _blobPointer.DrawingMediaReference.IsTemp = true;
                        }

                        //Since the data is in a file anyway, let's serialize now and clean it up.
                        MobileCoreController.GetInstance().BlobManager.PrepBlob(_blobPointer, false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A null pointer counts as success with _object left at its default. A failed load or
        /// deserialization returns false.
        /// </summary>
        public static bool GetObject<T>(BlobPointer _blobPointer, out T _object) where T : IQueueSerializable
        {
            _object = default(T);

            if (_blobPointer == null)
            {
                return true;
            }

            // The blob is loaded by file path, then its bytes are read from the drawing
            // reference's stream.
            if (MobileCoreController.GetInstance().BlobManager.LoadBlob(_blobPointer, ImageStoreFileType.Original, MediaReferenceType.Path))
            {
                byte[] blobBytes = null;
                using (var stream = _blobPointer.DrawingMediaReference.MediaStream)
                {
                    // Rewinds first because the loaded stream may not be positioned at its start.
                    stream.Seek(0, SeekOrigin.Begin);
                    blobBytes = StreamHelper.ReadToEnd(stream);
                }

                // The using block has disposed the stream, so the reference is cleared to keep the
                // disposed stream from being used again.
                _blobPointer.DrawingMediaReference.MediaStream = null;

                if (blobBytes != null)
                {
                    QueuedObject qodSave = QueuedObject.DeserializeFromBytes(blobBytes, true);
                    blobBytes = null;

                    if (qodSave != null)
                    {
                        _object = QueuedObject.GetObject<T>(qodSave);
                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Tries sources in order: dynamic table, legacy table, then blob. It returns true with a
        /// null table when none is set, and false only when a blob cannot be loaded.
        /// </summary>
        public static bool LoadTable(IDocumentType _docType, SummaryInputMethod _inputMethod, out BiomeTable _table)
        {
            _table = null;

            if (_inputMethod.DynamicTable != null)
            {
                _table = _inputMethod.DynamicTable;
                return true;
            }
            else if (_inputMethod.LegacyTable != null)
            {
                // Legacy tables are migrated every time they are loaded and flagged Migrated.
                _table = _inputMethod.LegacyTable;
                _table.Migrated = true;
                MigrateTable(_table, _docType);
                return true;
            }
            else if (_inputMethod.TableBlobPointer != null)
            {
                //load it
                if (GetObject<BiomeTable>(_inputMethod.TableBlobPointer, out _table))
                {
                    // Blob tables are migrated only at version "1.0"; MigrateTable stamps "2.0",
                    // so a migrated table is not converted twice.
                    if (_table.QOVersion == "1.0")
                    {
                        _table.Migrated = true;
                        MigrateTable(_table, _docType);
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the table stored in the given file blob.
        /// </summary>
        /// <param name="_tableFileBlobBuid"></param>
        /// <param name="_table"></param>
        /// <returns></returns>
        public static bool LoadTable(IDocumentType _docType, Guid _tableFileBlobBuid, out BiomeTable _table)
        {
            // Unlike the other overload, no migration is applied here and _docType is not read.
            if (GetObject<BiomeTable>(new BlobPointer(MIMETypes.BIN) { FileBlobGuid = _tableFileBlobBuid }, out _table))
            {
                return true;
            }

            return false;
        }

        #endregion //Public Methods

        #region Private Methods
        //Catch for pre-june-2011(ish) code and convert the cellValue to a BPD-agnostic expression
        private static void MigrateTable(BiomeTable _table, IDocumentType _docType)
        {
            // Rewrites every cell's value from its old form into an expression using the cell's
            // OldForeignKeyGuid and the document's question types. Then it marks the table as
            // version "2.0".
            BiomeDictionary<QuestionType> existingQuestionTypes = _docType.AllQuestionTypes;

            foreach (BiomeRow row in _table.Rows)
            {
                foreach (BiomeCell cell in row.Cells)
                {
                    string oldCellValue = cell.CellValue;
                    Guid qtGuid = cell.OldForeignKeyGuid;

                    cell.CellValue = BONHandler.ConvertOldBPDGridExpression(oldCellValue, qtGuid, existingQuestionTypes);
                }
            }

            _table.QOVersion = "2.0";
        }
        #endregion //Private Methods
    }
}
