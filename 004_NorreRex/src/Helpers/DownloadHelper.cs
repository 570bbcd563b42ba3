/*
 * Streams an HTTP response body into a file in the download folder and keeps small info files that
 * pair a blob guid with a server guid so that a download can be resumed. DownloadFile opens the
 * target file at its end, starts one asynchronous read and blocks on a ManualResetEvent.
 * DownloadAsyncCallback writes each chunk, updates the BiomeFileDownload's size and progress, and
 * then either chains the next read or signals the event. The DownloadAsyncInfo object is shared by
 * both methods and carries the buffer, the streams and any error from the callback thread back to
 * DownloadFile. GetCurrentFilePosition reports how many bytes are already on disk, and GetDBBlob
 * turns X-ME-* response headers into a DBBlob.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System.Threading;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Helpers;

namespace NorreRex.Helpers
{
	public static class DownloadHelper
	{
		private const string CURRENT_SERVER_INFO = "CurrentDownloadInfo";
		private const string USER_CURRENT_SERVER_INFO = "UserCurrentDownloadInfo";
		/// <summary>
		/// Evaluated once when the class is first used; because it is a public field, callers can
		/// reassign it.
		/// </summary>
		public static string DownloadFilePath = FileSystem.GetDownloadPath();

		// whether to download all media popup
		private static bool m_bDownloadAllMedia;
		/// <summary>
		/// A non-empty "DownloadAllMedia" config setting takes precedence over the field, so the
		/// setter only changes the fallback. bool.Parse throws for any value other than true or
		/// false.
		/// </summary>
		public static bool DownloadAllMedia {
			get {
				var setting = Config.GetSettingValue ("DownloadAllMedia");
				if (!string.IsNullOrEmpty(setting)){
					return bool.Parse(setting);
				} else {
					return m_bDownloadAllMedia;
				}
			}
			set { m_bDownloadAllMedia = value; }
		}

		private static bool m_bDownloadOriginalMedia;
		/// <summary>
		/// Follows the same rule: the "DownloadOriginalMedia" setting wins over the value set here.
		/// </summary>
		public static bool DownloadOriginalMedia {
			get {
				var setting = Config.GetSettingValue ("DownloadOriginalMedia");
				if (!string.IsNullOrEmpty(setting)){
					return bool.Parse(setting);
				} else {
					return m_bDownloadOriginalMedia;
				}
			}
			set { m_bDownloadOriginalMedia = value; }
		}

		public static FileInfo DownloadFile(string _filename, string _serverGuid, HttpWebResponse response, BiomeFileDownload _fileDownload, Guid _appGuid)
		{
			FileStream destinationStream = null;
			Stream responseStream = null;
			DownloadAsyncInfo dai = null;

			try
			{
				if (string.IsNullOrEmpty(_filename))
				{
					throw new Exception("Cannot use null filename for download.");
				}
				if (!Directory.Exists(DownloadFilePath))
				{
					Directory.CreateDirectory(DownloadFilePath);
				}

				TraceFileHelper.Debug("Downloading ServerGuid {0} file {1} to {2}", _serverGuid, _filename, DownloadFilePath);
				TraceFileHelper.Debug("Expecting {0} bytes", _fileDownload.TotalSize - _fileDownload.CurrentSize);

				var filepath = Path.Combine(DownloadFilePath, _filename);

				// OpenWrite does not truncate the file, and the seek to its end makes new bytes
				// follow any partial data from an earlier attempt.
				destinationStream = File.OpenWrite(filepath);
				destinationStream.Seek(0, SeekOrigin.End);
				var resetEvent = new ManualResetEvent(false);
				// The same 60 KiB buffer is reused by every chained read in the callback.
				byte[] buffer = new byte[61440];

				responseStream = response.GetResponseStream();

				dai = new DownloadAsyncInfo(buffer, responseStream, destinationStream, _fileDownload, resetEvent);

				// Only the first read's IAsyncResult is stored; the reads chained in the callback
				// are not recorded here.
				_fileDownload.AsyncResult = responseStream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(DownloadAsyncCallback), dai);

				// Waits with no timeout until the callback signals that it has finished or failed.
				resetEvent.WaitOne();

				responseStream.Close();
				responseStream.Dispose();

				// An exception caught on the callback thread is stored in dai and rethrown here,
				// so the caller sees it.
				if (dai != null && dai.Exception != null)
					throw dai.Exception;

				return new FileInfo(filepath);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				throw;
			}
			finally
			{
				if (destinationStream != null)
				{
					// Clearing DestinationStream makes any callback that still runs afterwards
					// throw instead of writing to the closed file.
					if (dai != null)
										dai.DestinationStream = null;
					destinationStream.Close();
					destinationStream.Dispose();
					destinationStream = null;
				}
				if (responseStream != null)
				{
					responseStream.Close();
					responseStream.Dispose();
				}
			}
		}
		
		/// <summary>
		/// A missing or malformed header makes the Guid constructor, int.Parse or Enum.Parse throw.
		/// The session supplies both the creator and the last-modifier fields.
		/// </summary>
		public static DBBlob GetDBBlob(NameValueCollection headers, ImageStoreFileType fileType, Guid _uniqueGuid, RemoteSession _remoteSession)
		{
			var dbBlob = new DBBlob
			{
				Guid = new Guid(headers["X-ME-Guid"]),
				Name = headers["X-ME-Name"],
				BlobSize = int.Parse(headers["X-ME-FileSize"]),
				FileType = fileType,
				MIMEType = headers["X-ME-MimeType"],
				CreatedDateTime = DateTime.UtcNow,
				CreatedByDeviceId = _remoteSession.DeviceID,
				CreatedBySystemUserGuid = _remoteSession.SystemUserGuid,
				LastModifiedByDeviceId = _remoteSession.DeviceID,
				LastModifiedBySystemUserGuid = _remoteSession.SystemUserGuid,
				PersistSourceGuid = new Guid(headers["X-ME-PersistSourceGuid"]),
				PersistSourceTypeId = (NorreRex.Objects.Constants.BiomeObjectTypeID)Enum.Parse(typeof(NorreRex.Objects.Constants.BiomeObjectTypeID), headers["X-ME-PersistSourceTypeId"]),
				Extension = headers["X-ME-Extension"],
				UniqueGuid = _uniqueGuid
			};

			return dbBlob;
		}

		/// <summary>
		/// This length serves as the resume offset. A missing file or any error returns 0, so the
		/// download starts from the beginning.
		/// </summary>
		public static long GetCurrentFilePosition(string _filename)
		{
			try
			{
				var filepath = Path.Combine(DownloadFilePath, _filename);

				if (File.Exists(filepath))
				{
					return new FileInfo(filepath).Length;
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception("Failed to get current file postion for file {0}. Will default to 0 and download/upload will start from scratch.", _filename);
				TraceFileHelper.Exception(ex);
			}

			return 0;
		}

		/// <summary>
		/// Reads only the shared info file, never a per-app one.
		/// </summary>
		public static Guid GetCurrentDownloadBlobGuid()
		{
			var filepath = Path.Combine(DownloadFilePath, CURRENT_SERVER_INFO);

			if (File.Exists(filepath))
			{
				Guid currentSeverGuid, currentDownloadBlobGuid;
				GetGuids(filepath, out currentDownloadBlobGuid, out currentSeverGuid);
				return currentDownloadBlobGuid;
			}

			return Guid.Empty;
		}

		/// <summary>
		/// Returns the stored server guid only when the stored blob guid matches. For example, if
		/// the file holds "A|S", a call with A returns S and a call with B returns Guid.Empty.
		/// </summary>
		public static Guid GetCurrentServerBlobGuid(Guid _blobGuid, Guid _appGuid)
		{
			//new user server files require a little different handling
			string filepath = string.Empty;

			if (_appGuid != Guid.Empty)
			{
				filepath = Path.Combine(DownloadFilePath, GetFileNameForApp(_appGuid));
			}
			else
			{
				filepath = Path.Combine(DownloadFilePath, CURRENT_SERVER_INFO);
			}

			if (File.Exists(filepath))
			{
				Guid currentSeverGuid, currentDownloadBlobGuid;
				GetGuids(filepath, out currentDownloadBlobGuid, out currentSeverGuid);

				//blob guids match
				if (_blobGuid == currentDownloadBlobGuid)
				{
					return currentSeverGuid;
				}
			}

			return Guid.Empty;
		}

		private static string GetFileNameForApp(Guid _appGuid)
		{
			return USER_CURRENT_SERVER_INFO + _appGuid.ToString();
		}
		/// <summary>
		/// Only the first line is read, and it must split into exactly two parts on '|'. A line
		/// such as "A|" yields blob guid A and an empty server guid.
		/// </summary>
		private static void GetGuids(string path, out Guid currentdownloadBlobGuid, out Guid currentSeverGuid)
		{
			currentSeverGuid = Guid.Empty;
			currentdownloadBlobGuid = Guid.Empty;

			using (var sr = new StreamReader(path))
			{
				var line = sr.ReadLine();
				if (!string.IsNullOrEmpty(line))
				{
					var segments = line.Split('|');
					if (segments.Length == 2)
					{
						GuidHelper.TryParse(segments[0], out currentdownloadBlobGuid, Guid.Empty);

						if (!string.IsNullOrEmpty(segments[1]))
							GuidHelper.TryParse(segments[1], out currentSeverGuid, Guid.Empty);

						TraceFileHelper.Verbose("CurrentDownloadInfo - CurrentDownloadBlobGuid: {0}, CurrentServerGuid: {1}", currentdownloadBlobGuid, currentSeverGuid);
					}
					else
					{
						TraceFileHelper.Exception("Unable to parse guids from {0}, line was {1}", path, line);
					}
				}
			}
		}

		/// <summary>
		/// The StreamWriter overwrites the file, so it holds only the latest pair, in the format
		/// that GetGuids reads.
		/// </summary>
		private static void UpdateCurrentServerInfo(string _filename, string _serverGuid, Guid _appGuid)
		{
			//new user server files require a little different handling
			string filepath = string.Empty;

			if (_appGuid != Guid.Empty)
			{
				filepath = Path.Combine(DownloadFilePath, GetFileNameForApp(_appGuid));
			}
			else
			{
				filepath = Path.Combine(DownloadFilePath, CURRENT_SERVER_INFO);
			}

			using (var sw = new StreamWriter(filepath))
			{
				sw.WriteLine("{0}|{1}", _filename, _serverGuid);
			}
		}

		/// <summary>
		/// Returns null instead of a path when the file does not exist yet.
		/// </summary>
		public static string GetFilePath(string _filename){
			var filepath = Path.Combine(DownloadFilePath, _filename);

			if (File.Exists(filepath))
			{
				return filepath;
			}

			return null;
		}

		private static void DownloadAsyncCallback(IAsyncResult _result)
		{
			var dai = _result.AsyncState as DownloadAsyncInfo;
			var responseStream = dai.SourceStream;
			int actualBytesRead = 0;

			try
			{
				if (dai.DestinationStream == null)
				{
					throw new Exception("Skipped DownloadAsyncCallback due to null destination stream.");
				}

				actualBytesRead = responseStream.EndRead(_result);

				// CurrentSize grows by the bytes actually read, which can be fewer than the buffer
				// length.
				dai.FileDownload.CurrentSize += actualBytesRead;

				dai.DestinationStream.Write(dai.ByteArray, 0, actualBytesRead);

				if (dai.FileDownload.TotalSize > 0)
				{
					// Multiplying before dividing keeps the integer percentage exact; for example,
					// 30720 of 61440 bytes gives 50. A TotalSize of zero is skipped so that there
					// is no division by zero.
					dai.FileDownload.Progress = (int)((dai.FileDownload.CurrentSize * 100) / dai.FileDownload.TotalSize);
				}

				// Reading continues only while the last read returned data, bytes remain and
				// Downloading is still set. A zero-byte read, reaching TotalSize or clearing
				// Downloading releases DownloadFile once the current chunk has been written.
				if (actualBytesRead > 0 && dai.FileDownload.CurrentSize < dai.FileDownload.TotalSize && dai.FileDownload.Downloading)
				{
					responseStream.BeginRead(dai.ByteArray, 0, dai.ByteArray.Length, new AsyncCallback(DownloadAsyncCallback), dai);
					
				}
				else
				{
						dai.ResetEvent.Set();
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				dai.Exception = ex;
				dai.ResetEvent.Set();
			}
		}
	}
}
