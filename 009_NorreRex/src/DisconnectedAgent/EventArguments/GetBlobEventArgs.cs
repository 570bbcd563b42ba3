using System;
using NorreRex.Enums;

namespace NorreRex.DisconnectedAgent.EventArguments
{
    /// <summary>
    /// Request Agent Specific GetBlob event args
    /// </summary>
    public class GetBlobEventArgs : EventArgs
    {
        /// <summary>Gets the blob object Guid</summary>
        public Guid BlobGuid { get; private set; }

        /// <summary>Gets the unique Guid for the remote image</summary>
        public Guid UniqueGuid { get; private set; }
        
        /// <summary>Gets the keyset Guid</summary>
        public Guid KeysetGuid { get; private set; }

        /// <summary>Gets the remote file type of the file to download</summary>
        public ImageStoreFileType FileType { get; private set; }

        /// <summary>
        /// Gets or sets the Request that caused the GetBlobEventArgs
        /// </summary>
        public Request Request
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the get Blob Event Args had a failure getting the image
        /// </summary>
        public bool DisconnectedGetBlobFailure { get; set; }

        /// <summary>
        /// Gets whether to force autodownload or not
        /// </summary>
        public bool AutoDownload { get; set; }

        /// <summary>
        /// Leaves the Guids empty, the Request null and AutoDownload false.
        /// </summary>
        public GetBlobEventArgs()
        {
            DisconnectedGetBlobFailure = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetBlobEventArgs"/> class.
        /// </summary>
        /// <param name="_request"></param>
        /// <param name="_blobGuid">The blob object Guid</param>
        /// <param name="_uniqueGuid">The unique Guid for the remote image</param>
        /// <param name="_fileType">The remote file type of the file to download</param>
        public GetBlobEventArgs(Request _request, Guid _blobGuid, Guid _keysetGuid, Guid _uniqueGuid,
            ImageStoreFileType _fileType, bool _autoDownload)
        {
            // A failure flag always starts false. Whoever handles the event sets it when the
            // download fails.
            this.Request = _request;
            BlobGuid = _blobGuid;
            KeysetGuid = _keysetGuid;
            UniqueGuid = _uniqueGuid;
            FileType = _fileType;
            DisconnectedGetBlobFailure = false;
            AutoDownload = _autoDownload;
        }
    }
}
