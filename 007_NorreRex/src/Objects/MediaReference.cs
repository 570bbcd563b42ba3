using System;
using System.IO;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Reference to a media file.  If the HasStream is false then the property MediaFileLocation represents an Offsite location.
    /// If the HasStream is true,  then the OnsiteStream property represents the media file Stream, and the
    /// property MediaFileLocation indicates the onsite file path.
    /// </summary>
    public class MediaReference : IDisposable
    {
        internal MediaReference() { }

        public MediaReference(MIMETypes _mimeType)
        {
            this.MimeType = _mimeType;
        }
        /// <summary>
        /// The associated Mime type for this Media file.
        /// </summary>
        public MIMETypes MimeType { get; set; }

        /// <summary>
        /// Media Stream associated with this media file.
        /// </summary>
        public Stream MediaStream { get; set; }

        /// <summary>
        /// The File system based location for the currently stored file.
        /// </summary>
        public string FileLocation { get; set; }

        /// <summary>
        /// Used to attach in-memory objects that may or may not translate directly to a file
        /// </summary>
        public Object InMemoryObject { get; set; }

        /// <summary>
        /// Boolean to Dictate whether the file is a temp file that should be removed at Cleanup.
        /// </summary>
        public bool IsTemp { get; set; }

        /// <summary>
        /// The incremental save path of the file. This is populated by the resource when the media is loaded.
        /// If this is populated, then the media reference has been loaded from a Media Resource.
        /// </summary>
        public string IncrementalSavePath { get; set; }

        /// <summary>
        /// Returns true if the reference has any of the media properties set.
        /// </summary>
        public bool IsSet
        {
            // Only a non-empty FileLocation counts; an empty string is treated the same as no
            // file.
            get
            {
                if (this.MediaStream == null && String.IsNullOrEmpty(FileLocation) && InMemoryObject == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Removes MediaStream and Temp file.
        /// </summary>
        public void CleanUp()
        {
            try
            {
                this.CleanInMemoryObject();
                this.CleanMediaStream();
                this.CleanTempFile();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Error while attempting to CleanUp media reference.");
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Releases memory and the stream but keeps the file, temp flag included, for later use.
        /// </summary>
        public void RemoveAllButFileLocation()
        {
            this.CleanInMemoryObject();
            this.CleanMediaStream();
        }

        private void CleanMediaStream()
        {
            if (this.MediaStream != null)
            {
                try
                {
                    // If Close throws, MediaStream is not cleared and the error is only logged.
                    this.MediaStream.Close();
                    this.MediaStream = null;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Only IDisposable objects are disposed, but the reference is always dropped.
        /// </summary>
        public void CleanInMemoryObject()
        {
            if (this.InMemoryObject != null && InMemoryObject is IDisposable)
            {
                ((IDisposable)this.InMemoryObject).Dispose();
            }
            this.InMemoryObject = null;
        }

        public void CleanTempFile()
        {
            if (this.IsTemp)
            {
                // When the file is already gone, FileLocation and IsTemp are left unchanged.
                if (!String.IsNullOrEmpty(FileLocation) && File.Exists(FileLocation))
                {
                    if (this.MediaStream != null && this.MediaStream is FileStream)
                    {
                        this.MediaStream.Dispose();
                        this.MediaStream = null;
                    }
                    try
                    {
                        File.Delete(this.FileLocation);
                    }
                    catch (Exception)
                    {
                        // A failed delete is logged, and the reference is still cleared so no
                        // second attempt is made.
                        TraceFileHelper.Info("Unable to clean temp file " + this.FileLocation);
                    }
                    this.FileLocation = null;
                    this.IsTemp = false;
                }
            }
        }

        /// <summary>
        /// Cleans up the media reference and clears its file location.
        /// </summary>
        public void Dispose()
        {
            CleanUp();
            this.FileLocation = null;
        }
    }
}
