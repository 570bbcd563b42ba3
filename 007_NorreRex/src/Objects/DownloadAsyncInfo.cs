/*
 * Bundles everything one asynchronous download step needs into a single object: a byte buffer,
 * source and destination streams, the download record, and a ManualResetEvent to signal on.
 */
using System;
using System.IO;
using System.Threading;

namespace NorreRex.Objects
{
    public class DownloadAsyncInfo
    {
        public byte[] ByteArray { get; set; }
        public Stream SourceStream { get; set; }
        public Stream DestinationStream { get; set; }
        public BiomeFileDownload FileDownload { get; set; }
        public ManualResetEvent ResetEvent { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until the download code assigns a
        /// caught exception.
        /// </summary>
        public Exception Exception { get; set; }

        public DownloadAsyncInfo(byte[] _byteArray,
                                 Stream _sourceStream,
                                 Stream _destinationStream,
                                 BiomeFileDownload _fileDownload,
                                 ManualResetEvent _resetEvent)
        {

            ByteArray = _byteArray;
            SourceStream = _sourceStream;
            DestinationStream = _destinationStream;
            FileDownload = _fileDownload;
            ResetEvent = _resetEvent;
        }
    }
}
