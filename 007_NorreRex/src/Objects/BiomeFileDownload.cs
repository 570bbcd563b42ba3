/*
 * Holds the state of one blob download and reports changes in its byte count and progress to
 * subscribers. The CurrentSize and Progress setters raise their events only when the value
 * actually changes, and they read TotalSize at that moment, so TotalSize needs to be set before
 * sizes are reported.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Factories;

namespace NorreRex.Objects
{
    public class BiomeFileDownload : AbstractObject
    {
        public delegate void ReportProgressDelegate(int _progress);
        public delegate void ReportStatusDelegate(long _current, long _total);
        public event ReportProgressDelegate ReportDownloadProgress;
        public event ReportStatusDelegate ReportDownloadStatus;

        public Boolean UserCancelled { get; set; }
        public Boolean Downloading { get; set; }
        public BlobPointer BlobPointer { get; set; }
        public IAsyncResult AsyncResult { get; set; }
        public long TotalSize;
        private long m_currentSize;
        public long CurrentSize 
        { 
            get
            {
                return m_currentSize;
            }
            
            set
            {
                // Assigning the same value again raises nothing. With TotalSize 1000, setting 250
                // twice reports (250, 1000) only once.
                if (m_currentSize != value)
                {
                    m_currentSize = value;
                    if (this.ReportDownloadStatus != null)
                    {
                        this.ReportDownloadStatus(m_currentSize, TotalSize);
                    }
                }
            }
        }

        private int m_progress;
        public int Progress 
        {
            get
            {
                return m_progress;
            }

            set
            {
                if (m_progress != value)
                {
                    m_progress = value;
                    if (this.ReportDownloadProgress != null)
                    {
                        this.ReportDownloadProgress(m_progress);
                    }
                }
            }
        }

        public ImageStoreFileType FileType { get; set; }

        /// <summary>
        /// Only this constructor marks the download as running. The other constructor leaves
        /// Downloading and UserCancelled at false.
        /// </summary>
        public BiomeFileDownload()
            : base()
        {
            Downloading = true;
            UserCancelled = false;
        }

        public BiomeFileDownload(BlobPointer _blobPointer, ImageStoreFileType _fileType)
        {
            this.BlobPointer = _blobPointer;
            this.FileType = _fileType;
        }
    }
}
