/*
 * Tracks where an archive lives on disk, either as two part files (fat file and data file) or as
 * one combined file, and switches between the two forms through StreamHelper. Split and Combine
 * only act when their source paths are set, and with their delete flag set they clear the source
 * paths after the helper runs. GetQueuedObject and LoadFromQueuedObject carry all three paths on
 * top of the base fields.
 */
using System;
using System.Text;
using NorreRex.Enums;
using System.IO;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    public class ArchiveFilePointer : AbstractObject
    {
        public const string ENQUEUED = "Enqueued";
        public const string COMPLETE = "Complete";

        public string FatFilePath { get; set; }

        public string DataFilePath { get; set; }

        public string CombinedPath { get; set; }

        public ArchiveFilePointer()
        { }

        public ArchiveFilePointer(string _fatPath, string _dataPath)
        {
            this.FatFilePath = _fatPath;
            this.DataFilePath = _dataPath;
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("DataFilePath", DataFilePath);
            queuedObject.Add("FatFilePath", FatFilePath);
            queuedObject.Add("CombinedPath", CombinedPath);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            DataFilePath = _queuedObject.GetString("DataFilePath");
            FatFilePath = _queuedObject.GetString("FatFilePath");
            CombinedPath = _queuedObject.GetString("CombinedPath");
        }

        /// <summary>
        /// Swaps the extension for an enqueued suffix: "report.xml" has extension ".xml", which is
        /// replaced by "_Enqueued.fatdata", giving "report_Enqueued.fatdata".
        /// </summary>
        public static string ConvertFilenameToEnqueuedCombined(string _origFileName)
        {
            string extension = Path.GetExtension(_origFileName);
            return _origFileName.Replace(extension,string.Format("_{0}{1}", ENQUEUED, ".fatdata"));
        }

        /// <summary>
        /// Does nothing when CombinedPath is null or empty; otherwise each part path is picked from
        /// the helper's array at the index given by its ArchivePartTypes value.
        /// </summary>
        public void Split(bool _bDelete = true)
        {
            if (!string.IsNullOrEmpty(CombinedPath))
            {
                string[] pathArray = StreamHelper.SplitArchiveParts(CombinedPath,_bDelete);
                FatFilePath = pathArray[(int)ArchivePartTypes.FatFile];
                DataFilePath = pathArray[(int)ArchivePartTypes.DataFile];
                if (_bDelete)
                {
                    CombinedPath = null;
                }
            }
        }

        /// <summary>
        /// Runs only when both part paths are set; the helper's result becomes CombinedPath.
        /// </summary>
        public void Combine(bool _bDelete = true)
        {
            if (!string.IsNullOrEmpty(FatFilePath) && !string.IsNullOrEmpty(DataFilePath))
            {
                string pathArray = StreamHelper.CombineArchiveParts(FatFilePath, _bDelete);
                CombinedPath = pathArray;
                if (_bDelete)
                {
                    FatFilePath = null;
                    DataFilePath = null;
                }
            }
        }

        /// <summary>
        /// Passes each of the three paths to FileSystem.SafeDelete, then clears all three so the
        /// pointer names no file.
        /// </summary>
        public void Clean()
        {
            FileSystem.SafeDelete(FatFilePath);
            FileSystem.SafeDelete(DataFilePath);
            FileSystem.SafeDelete(CombinedPath);
            FatFilePath = null;
            DataFilePath = null;
            CombinedPath = null;
        }
    }
}
