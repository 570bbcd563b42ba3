/*
 * Holds per-request state for an asynchronous HttpWebRequest transfer: the request and response
 * objects, streams, a 1024-byte read buffer, a signal event and outcome fields.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
	public class RequestState
	{
		const int BUFFER_SIZE = 1024;
		public byte[] BufferRead;
		public HttpWebRequest request;
		public HttpWebResponse response;
		public Stream streamResponse;
		public Stream UploadDataStream;
		public ManualResetEvent ResetEvent;
		public Guid FileBlobGuid;
		public string UniqueIdentifier;
		public BiomeFileDownload FileDownload;
		public Guid AppGuid;
		public Exception Exception;
		public long FilePosistion;
		public bool Success;
		public object Retval;
		public FileInfo DownloadFileInfo;
		public RequestState()
		{
			BufferRead = new byte[BUFFER_SIZE];
			request = null;
			streamResponse = null;
			// The event is created unsignaled, so a thread waiting on it blocks until some code
			// calls Set.
			ResetEvent = new ManualResetEvent(false);
		}
	}
}
