using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Linq;
using Android.Content;
using Android.OS;

namespace NorreRex.Helpers
{
	/// <summary>
	/// Helper to access anything file system related.
	/// </summary>
	public static class FileSystem
	{
		/// <summary>
		/// Shared by every read, write and folder build below, so file IO through this class is
		/// serialised. Monitor locks are re-entrant, so nested helpers that take it again do not
		/// deadlock.
		/// </summary>
		private static readonly object m_LockObject = new object();
		/// <summary>
		/// Set while GetConfigPath runs, so a nested call made on the same thread while resolving
		/// the storage path returns null instead of recursing.
		/// </summary>
		private static bool m_bLookingForConfigPath = false;
		private static object m_objLoadingConfigLock = new object();
		/// <summary>
		/// Relative to the storage path; the empty default makes GetPartyPath equal the storage
		/// path itself.
		/// </summary>
		private static string m_partyPath = "";

		public static Context ApplicationContext { get; set; }

		public static void SetPartyPath(string _path)
		{
			m_partyPath = _path;
		}

		public static string GetPartyPath()
		{
			return Path.Combine(GetStoragePath(), m_partyPath);
		}

		#region Device-independent methods
		public static void WriteFile(byte[] _bytes, FileInfo _fileInfo)
		{
			WriteBytesToFile(_fileInfo, 0, _bytes);
		}

		/// <summary>
		/// Deletes a file if it exists. If the directory doesn't exist it does not and no error is thrown.
		/// </summary>
		public static void DeleteIfExists(string _fileName)
		{
			if (File.Exists(_fileName))
			{
				File.Delete(_fileName);
			}
		}

		public static void SafeDelete(string _filename)
		{
			try
			{
				DeleteIfExists(_filename);
			}
			catch
			{ }
		}

		/// <summary>
		/// Writes the file passed into the specified directory. If the directory doesn't exist it will be created
		/// </summary>
		/// <param name="_data"></param>
		/// <param name="_fileName"></param>
		public static void WriteFile(byte[] _data, string _fileName)
		{
			FileInfo fileInfo = new FileInfo(_fileName);
			WriteFile(_data, fileInfo);
		}

		/// <summary>
		/// Writes bytes to a specified point in a file. The file is created if it doesn't exist.
		/// </summary>
		/// <param name="_fileName"></param>
		/// <param name="_startIndex"></param>
		/// <param name="_bytes"></param>
		public static void WriteBytesToFile(string _fileName, int _startIndex, byte[] _bytes)
		{
			WriteBytesToFile(new FileInfo(_fileName), _startIndex, _bytes);
		}

		/// <summary>
		/// Overwrites in place from _startIndex without truncating, so bytes past the written range
		/// stay. Every exception, including the one for a null FileInfo, is swallowed, so callers
		/// get no sign of failure.
		/// </summary>
		public static void WriteBytesToFile(FileInfo _fileInfo, int _startIndex, byte[] _bytes)
		{
			FileStream oFileStream = null;
			try
			{
				Monitor.Enter(m_LockObject);
				if (_fileInfo != null && _fileInfo.DirectoryName != null)
				{
					BuildFolderIfMissing(_fileInfo.FullName);
					oFileStream = new FileStream(_fileInfo.FullName, FileMode.OpenOrCreate);
					// Seeking past the end is allowed; the gap up to _startIndex is filled when
					// the write extends the file.
					oFileStream.Seek(_startIndex, SeekOrigin.Begin);
					oFileStream.Write(_bytes, 0, _bytes.Length);
				}
				else
				{
					throw new DirectoryNotFoundException();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (oFileStream != null)
				{
					oFileStream.Close();
					oFileStream.Dispose();
				}
				// Exit sits in finally so the shared lock is released even when the open or write
				// throws.
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Creates an empty file of the specified length. If the file already exists, its contents will be replaced with nothing.
		/// (Note that an empty file isn't the same as a 0kb file - the logical length of the file, returned from FileInfo.Length is 0,
		/// but FileInfo.Size will be the size of 1 filesystem block (e.g. cluster), typically at least 1KB, sometimes 4KB, 8KB, or 32KB;
		/// however it's still an empty file - attempting to read from it, or seek beyond its logical length, results in an exception).
		/// </summary>
		/// <param name="_fileName">The full file path of the file to create</param>
		/// <param name="_fileLength">The file length in bytes</param>
		public static void CreateFile(string _fileName, int _fileLength)
		{
			FileStream oFileStream = null;
			try
			{
				Monitor.Enter(m_LockObject);
				FileInfo fileInfo = new FileInfo(_fileName);
				if (fileInfo.DirectoryName != null)
				{
					BuildFolderIfMissing(fileInfo.FullName);
					oFileStream = new FileStream(fileInfo.FullName, FileMode.OpenOrCreate);
					oFileStream.SetLength(_fileLength);
					oFileStream.Flush();
				}
			}
			catch (Exception oEx)
			{
				throw new Exception("Could not Write file", oEx);
			}
			finally
			{
				if (oFileStream != null)
				{
					oFileStream.Close();
					oFileStream.Dispose();
				}
				Monitor.Exit(m_LockObject);
			}
		}

		public static void TraceFileDirectory(string _fileDirectory)
		{
			if (Directory.Exists(_fileDirectory))
			{
				foreach (var file in Directory.GetFiles(_fileDirectory))
				{
					TraceFileHelper.Warning(file);
				}
			}
		}

		/// <summary>
		/// If a file already exists with the same name, this will return a new filename with a number
		/// added to the end to prevent conflicts.
		/// </summary>
		public static string GetNextAvailableFilename(string filename)
		{
			if (!File.Exists(filename))
				return filename;

			int number = 1;
			string newFilename;
			do
			{
				number++;
				newFilename = CreateNumberedFilename(filename, number);
			} while (File.Exists(newFilename));

			return newFilename;
		}

		private static string CreateNumberedFilename(string filename, int number)
		{
			var name = Path.GetFileNameWithoutExtension(filename);
			var extension = Path.GetExtension(filename);

			return Path.Combine(Path.GetDirectoryName(filename), string.Format("{0}{1}{2}", name, number, extension));
		}

		/// <summary>
		/// Copies a directory from source to destination. The return collection is a list of all the files that were already there.
		/// </summary>
		public static List<string> CopyDirectory(string _sourceDirectory, string _destinationDirectory)
		{
			List<string> filesAlreadyPresent = CopyDirectory(_sourceDirectory, _destinationDirectory, true, false);
			return filesAlreadyPresent;
		}

		/// <summary>
		/// Copies a directory from a source to a destination. The return collection is a list of all files that were present at the destination(if overwrite on a file is false)
		/// or that errored on the copy(when possible) (The copy can throw IO exceptions on open filehandles or read only files. Dont assume everything got copied, check the return)
		/// </summary>
		public static List<string> CopyDirectory(string _sourceDirectory, string _destinationDirectory, bool _throwOnAlreadyExists, bool _overWriteFiles)
		{
			string destFolderName = Path.GetFileName(_destinationDirectory);
			List<string> filesNotAdded = new List<string>();
			if (!IsValidDirectoryName(destFolderName))
			{
				throw new Exception("Invalid directory name");
			}
			if (Directory.Exists(_destinationDirectory) && _throwOnAlreadyExists)
			{
				throw new Exception("Directory with that name already exists");
			}
			else if (Directory.Exists(_sourceDirectory))
			{
				try
				{
					Queue<string> folders = new Queue<string>();
					// Breadth-first walk; the empty string stands for the root, and each queued
					// entry is a path relative to the source.
					folders.Enqueue(string.Empty);
					while (folders.Count > 0)
					{
						string currentFolder = folders.Dequeue();
						string source = Path.Combine(_sourceDirectory, currentFolder);
						string target = Path.Combine(_destinationDirectory, currentFolder);
						if (!Directory.Exists(target))
						{
							Directory.CreateDirectory(target);
						}
						if (Directory.Exists(source))
						{
							foreach (string subFolder in Directory.GetDirectories(source))
							{
								// Replace strips the source prefix to make a relative path; it
								// also removes any later repeat of that text inside the path.
								folders.Enqueue(subFolder.Replace(_sourceDirectory, string.Empty));
							}

							foreach (string file in Directory.GetFiles(source))
							{
								try
								{
									string destFileName = Path.GetFileName(file);
									string destFilePath = Path.Combine(target, destFileName);
									if (File.Exists(destFilePath))
									{
										if (_overWriteFiles)
										{
											File.Copy(file, destFilePath, true);
										}
										else
										{
											filesNotAdded.Add(destFilePath);
										}
									}
									else
									{
										File.Copy(file, destFilePath);
									}
								}
								catch (Exception ex)
								{
									// Failed copies are recorded by source path, while skipped
									// existing files are recorded by destination path.
									filesNotAdded.Add(file);
									TraceFileHelper.Exception(ex);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					TraceFileHelper.Exception(ex);
					throw new Exception("Failed to copy folder");
				}
			}
			return filesNotAdded;
		}

		/// <summary>
		/// Copies the files (not the subfolders) from one directory to another. Note, directories will be created, but not deleted. If 
		/// unwanted items appear in the destination, you as the caller are responsible for removing them. If existing files are encountered at the destination
		/// the overwrite bool specifies whether or not to respect the original or overwrite the destination.
		/// </summary>
		/// <param name="_directorySource"></param>
		/// <param name="_directoryDestination"></param>
		/// <param name="_overwrite"></param>
		/// <returns></returns>
		public static void CopyFilesFromDirectory(string _directorySource, string _directoryDestination, bool _overwrite)
		{
			if (Directory.Exists(_directorySource))
			{
				Directory.CreateDirectory(_directoryDestination);
				string[] files = Directory.GetFiles(_directorySource);
				foreach (string file in files)
				{
					string destFileName = Path.GetFileName(file);
					if (_overwrite && File.Exists(Path.Combine(_directoryDestination, destFileName)))
					{
						File.Delete(Path.Combine(_directoryDestination, destFileName));
						File.Copy(file, Path.Combine(_directoryDestination, destFileName));
					}
					else if (!File.Exists(Path.Combine(_directoryDestination, destFileName)))
					{
						File.Copy(file, Path.Combine(_directoryDestination, destFileName));
					}
				}
			}
		}

		public static void WriteFile(Stream _inputStream, string _path, string _name)
		{
			try
			{
				Monitor.Enter(m_LockObject);
				string filePathName = Path.Combine(_path, _name);
				WriteFile(_inputStream, filePathName);
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Deletes the target before copying, so the guard against writing a FileStream onto its
		/// own file must come first or the source would be destroyed. A null stream only builds the
		/// folder.
		/// </summary>
		public static void WriteFile(Stream _inputStream, string _filePathName)
		{
			try
			{
				Monitor.Enter(m_LockObject);

				BuildFolderIfMissing(_filePathName);
				if (_inputStream != null)
				{
					if ((_inputStream as FileStream) != null && ((FileStream)_inputStream).Name.Equals(_filePathName, StringComparison.CurrentCultureIgnoreCase))
					{
						throw new Exception("Attempting to write the same file on top of itself.");
					}

					if (File.Exists(_filePathName))
					{
						File.Delete((String) _filePathName);
					}

					//Seek to the beginning of the stream
					if (_inputStream.CanSeek)
					{
						// Rewinding means seekable streams are always copied whole, whatever their
						// current position.
						_inputStream.Position = 0;
					}
					using (Stream fileStream = new FileStream(_filePathName, FileMode.OpenOrCreate))
					{
						byte[] buffer = new byte[0x8000];
						int nRet;
						while ((nRet = _inputStream.Read(buffer, 0, buffer.Length)) > 0)
						{
							fileStream.Write(buffer, 0, nRet);
						}
						fileStream.Close();
						fileStream.Dispose();
					}
				}
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Returns bytes from  file on disk, null if the file does not exist.
		/// </summary>
		/// <param name="_filePathName"></param>
		/// 
		/// <exception></exception>
		public static byte[] ReadFile(string _filePathName)
		{
			try
			{
				Monitor.Enter(m_LockObject);
				if (File.Exists(_filePathName))
				{
					using (Stream fileStream = new FileStream(_filePathName, FileMode.Open, FileAccess.Read))
					{
						byte[] dataBuffer = new byte[fileStream.Length];
						fileStream.Read(dataBuffer, 0, dataBuffer.Length);
						return dataBuffer;
					}
				}
				return null;
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Reads the specified amount of bytes from the file on disk starting at the _start bytes. No return value if start is greater than file length.
		/// </summary>
		/// <param name="_filePathName"></param>
		/// <param name="_start">Start position</param>
		/// <param name="_length">Length of bytes to read.</param>
		/// <exception cref="Exception"></exception>
		public static byte[] ReadFile(string _filePathName, long _start, int _length)
		{
			try
			{
				Monitor.Enter(m_LockObject);
				if (File.Exists(_filePathName))
				{
					using (Stream fileStream = new FileStream(_filePathName, FileMode.Open, FileAccess.Read))
					{
						if (_start < fileStream.Length)
						{
							//Determine how much data to read from the file.
							byte[] dataBuffer = new byte[Math.Min(fileStream.Length - _start, _length)];
							fileStream.Position = _start;
							fileStream.Read(dataBuffer, 0, dataBuffer.Length);
							return dataBuffer;
						}
					}
				}
				return null;
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Builds a folder out of the full file path if the folder is missing. If the file path is weird (ie, containing invalid chars,
		/// etc.) this will probably throw an exception. If you need to be safe, check yourself.
		/// </summary>
		/// <param name="_filePath"></param>
		public static void BuildFolderIfMissing(string _filePath)
		{
			try
			{
				Monitor.Enter(m_LockObject);
				string directory = Path.GetDirectoryName(_filePath);
				if (!String.IsNullOrEmpty(directory) && !Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// Files named in _skipFiles survive only at the top level; every subfolder is deleted
		/// whole, and delete failures are ignored.
		/// </summary>
		public static void ClearFolder(string _path, string[] _skipFiles = null)
		{
			if (Directory.Exists(_path))
			{
				CleanFiles(Directory.GetFiles(_path), _skipFiles);
				foreach (string directory in Directory.GetDirectories(_path))
				{
					try { Directory.Delete(directory, true); }
					catch { }
				}
			}
		}

		public static void CleanFiles(string[] files, string[] _skipFiles = null)
		{
			foreach (string file in files)
			{
				try
				{
					// Skip names are compared to the bare file name, case-sensitively.
					if (_skipFiles == null || !_skipFiles.Contains(Path.GetFileName(file)))
						File.Delete(file);
				}
				catch (Exception e)
				{
					TraceFileHelper.Exception("Unable to delete file {0}, {1}", file, e.Message);
				}
			}
		}

		public static void BuildFolderFromPathIfMissing(string _path)
		{
			try
			{
				Monitor.Enter(m_LockObject);
				if (!Directory.Exists(_path))
				{
					Directory.CreateDirectory(_path);
				}
			}
			finally
			{
				Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// A rooted setting is used as is, a relative one is placed under the party path. The path
		/// sections below follow the same rule.
		/// </summary>
		public static string GetBlobPersistPath()
		{
			string blobPersistPath = Config.GetSettingValue("BlobPersistPath");
			if (blobPersistPath != null)
			{
				return Path.IsPathRooted(blobPersistPath)
									? blobPersistPath
									: Path.Combine(GetPartyPath(), blobPersistPath);
			}
			return Path.Combine(GetPartyPath(), "BlobPersist");
		}

		public static string GetDownloadPath()
		{
			string tempDownloadPath = Config.GetSettingValue("TempDownloadPath");
			if (tempDownloadPath != null)
			{
				return Path.IsPathRooted(tempDownloadPath)
									? tempDownloadPath
									: Path.Combine(GetPartyPath(), tempDownloadPath);
			}
			return Path.Combine(GetPartyPath(), "Downloads");
		}

		public static string GetArchivePath()
		{
			string archivePath = Config.GetSettingValue("ArchivePath");
			if (archivePath != null)
			{
				return Path.IsPathRooted(archivePath)
									? archivePath
									: Path.Combine(GetPartyPath(), archivePath);
			}
			return Path.Combine(GetPartyPath(), "Archives");
		}

		public static string GetImageStorePath()
		{
			string imageStorePath = Config.GetSettingValue("ImageStorePath");
			if (imageStorePath != null)
			{
				return Path.IsPathRooted(imageStorePath)
									? imageStorePath
									: Path.Combine(GetPartyPath(), imageStorePath);
			}
			return Path.Combine(GetPartyPath(), "Image_Store");
		}

		public static string GetTempPath()
		{
			string tempPath = Config.GetSettingValue("TempFolder");
			if (tempPath != null)
			{
				// Unlike the other folders, temp is resolved against the storage path, not the
				// party path.
				return Path.IsPathRooted(tempPath)
									? tempPath
									: Path.Combine(GetStoragePath(), tempPath);
			}
			return Path.Combine(GetStoragePath(), "Temp");
		}

		public static string GetDatabaseLocation(Guid _departmentGuid, string _chandelierId)
		{
			string dbFileName = null;
			// Characters invalid in file names are stripped from the id first, giving
			// "{id}_{departmentGuid}" under the LocalDBPath setting.
			_chandelierId = GetSafeFilename(_chandelierId);
			dbFileName = string.Format("{0}_{1}", _chandelierId, _departmentGuid);
			return Path.Combine(Config.GetSettingValue("LocalDBPath"), dbFileName);
		}

		public static string GetDatabaseLocation(Guid _departmentGuid, string _chandelierId, Guid _keysetGuid)
		{
			string databaseLocation;
			// An empty keyset guid means no keyset subfolder is added.
			if (_keysetGuid == Guid.Empty)
			{
				databaseLocation = GetDatabaseLocation(_departmentGuid, _chandelierId);
			}
			else
			{
				databaseLocation = Path.Combine(
					GetDatabaseLocation(_departmentGuid, _chandelierId), _keysetGuid.ToString());
			}
			return databaseLocation;
		}

		public static string GetMyDocumentsPath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
		}

		public static string GetStoragePath()
		{
			var storageLocation = Config.GetSettingValue("StorageLocation");

			// Unknown or missing StorageLocation values fall back to the application data folder.
			switch (storageLocation)
			{
				case "Application":
					return GetApplicationPath();
				case "MyDocuments":
					return Path.Combine(GetMyDocumentsPath(), Config.GetSettingValue("PublisherName", "MelveDex"));
				case "DEV":
					return GetDevPath();
				default:
					return GetApplicationPath();
			}
		}

		public static string GetConfigPath()
		{
			lock (m_objLoadingConfigLock)
			{
				string directory = null;
				// Guards re-entry on the same thread, which the lock alone would allow; a nested
				// call gets null.
				if (!m_bLookingForConfigPath)
				{
					try
					{
						m_bLookingForConfigPath = true;
						directory = GetStoragePath();
						string alternativeSubFolder = Config.GetSettingValue("ConfigPath", "");
						if (!string.IsNullOrEmpty(alternativeSubFolder))
						{
							// The flag is still reset by the finally block when returning here.
							return Path.Combine(directory, alternativeSubFolder);
						}
					}
					finally
					{
						m_bLookingForConfigPath = false;
					}
				}
				return directory;
			}
		}

		public static bool IsValidDirectoryName(string _directoryName)
		{
			return _directoryName.IndexOfAny(Path.GetInvalidPathChars()) == -1;
		}

		public static string GetSettingFolder(string _folder, string _defaultValue, string _baseDirectory)
		{
			if (_folder == null)
				_folder = _defaultValue;
			if (!Path.IsPathRooted(_folder))
				_folder = Path.Combine(_baseDirectory, _folder);
			BuildFolderIfMissing(_folder);
			return _folder;
		}

		public static string GetSafeFilename(string _name)
		{
			char[] invalidFileChars = Path.GetInvalidFileNameChars();
			foreach (char ichar in invalidFileChars)
			{
				_name = _name.Replace(ichar.ToString(), "");
			}
			char[] otherChars = new char[] { '?', ':', '\\', '/', '<', '>', '*', '|', '"' };
			foreach (char ichar in otherChars)
			{
				_name = _name.Replace(ichar.ToString(), "");
			}
			return _name;
		}

		/// <summary>
		/// Retrieve the path to save the incremental autosave file for a specific client and time
		/// </summary>
		/// <param name="_clientGuid"></param>
		/// <returns></returns>
		public static string GenerateIncrementalSavePath(Guid _clientGuid)
		{
			// Format "Mdhmmss" has no padding and a 12-hour hour, so names are not unique or
			// sortable by time; 3 Jan 10:05:07 gives "31100507".
			string time = DateTime.Now.ToString("Mdhmmss");
			return Path.Combine(GetTempPath(), GuidHelper.ToShortGuid26(_clientGuid) + "_" + time + ".medoc");
		}

		public static Guid GetClientGuidFromIncrementalSavePath(string _path)
		{
			Guid clientGuid = Guid.Empty;
			try
			{
				// Reads the part before the first underscore, matching the name built in
				// GenerateIncrementalSavePath. Parse failures yield Guid.Empty.
				clientGuid = GuidHelper.ToGuidFromShortGuid26(Path.GetFileNameWithoutExtension(_path).Split('_')[0]);
			}
			catch { }
			return clientGuid;
		}

		private static string[] GetExistingIncrementalSavePaths()
		{
			// make sure the folder exists
			if (!Directory.Exists(GetTempPath()))
				return new string[] { };

			return Directory.GetFiles(GetTempPath(), "*.medoc");
		}

		public static bool IncrementalSaveExist()
		{
			return GetExistingIncrementalSavePaths().Length > 0;
		}

		public static void DeleteAllIncrementalSaves()
		{
			string[] savePaths = GetExistingIncrementalSavePaths();
			for (var i = 0; i < savePaths.Length; i++)
				File.Delete(savePaths[i]);
		}

		/// <summary>
		/// Returns the latest existing auto save file and deletes all others it finds
		/// </summary>
		/// <returns></returns>
		public static string GetExistingIncrementalSave()
		{
			string[] savePaths = GetExistingIncrementalSavePaths();
			string latestSave = null;
			DateTime latestTime = DateTime.MinValue;

			for (var i = 0; i < savePaths.Length; i++)
			{
				var file = new FileInfo(savePaths[i]);
				// Only files older than the best seen so far are deleted; a file replaced as
				// latest when a newer one appears later in the list is kept, so more than one can
				// remain.
				if (file.CreationTime > latestTime)
				{
					latestTime = file.CreationTime;
					latestSave = savePaths[i];
				}
				else
					File.Delete(savePaths[i]);
			}

			return latestSave;
		}

		/// <summary>
		/// Cropped and enhanced images may be stored temporarily in the temp directory instead of their
		/// original location (depending on how it was cropped/enhanced). If the path given doesn't exist,
		/// we'll check the temp directory. If it is there, it gets returned. otherwise, this just doesn't
		/// do anything.
		/// </summary>
		/// <param name="_originalPath"></param>
		/// <returns></returns>
		public static string FindBestTempBlobPath(string _originalPath)
		{
			if (String.IsNullOrEmpty(_originalPath))
			{
				return _originalPath;
			}
			if (!File.Exists(_originalPath))
			{
				string possibleTempPath = Path.Combine(GetTempPath(), Path.GetFileName(_originalPath));
				if (File.Exists(possibleTempPath))
				{
					return possibleTempPath;
				}
			}

			return _originalPath;
		}

		public static string GetApplicationPath()
		{
			if (ApplicationContext != null)
			{
				// GetDir creates the "data" folder when missing; without a context an empty path
				// is returned.
				Java.IO.File dataDirectory = ApplicationContext.GetDir("data", FileCreationMode.Private);

				if (dataDirectory == null)
				{
					Exception ex = new Exception("Failed to find SD card.");
					TraceFileHelper.Exception(ex);
					throw ex;
				}
				return dataDirectory.AbsolutePath;
			}
			return string.Empty;
		}

		/// <summary>
		/// Opens an output stream for a file in the application's files directory.
		/// </summary>
		/// <returns>
		/// The public file stream.
		/// </returns>
		/// <param name='_context'>
		/// _context.
		/// </param>
		/// <param name='_filename'>
		/// _filename.
		/// </param>
		/// <param name='_writable'>
		/// _writable.
		/// </param>
		public static Stream CreatePublicStream(Context _context, string _filename, bool _writable = false)
		{
			// Both branches pick Private, so _writable does not change the mode.
			FileCreationMode mode = _writable ? FileCreationMode.Private : FileCreationMode.Private;
			return _context.OpenFileOutput(_filename, mode);
		}

		public static string CreatePublicFile(Context _context, string _filename, bool _writable = false)
		{
			using (var publicStream = CreatePublicStream(_context, _filename, _writable))
			{
				publicStream.Close();
			};

			return GetPublicFilePath(_context, _filename);
		}

		public static string GetPublicFilePath(Context _context, string _filename)
		{
			return _context.GetFileStreamPath(_filename).AbsolutePath;
		}

		public static string MakePubliclyAvailable(Context _context, Stream _sourceStream, string _destinationFilename, bool _writable = false)
		{
			using (var publicStream = CreatePublicStream(_context, _destinationFilename, _writable))
			{
				_sourceStream.CopyTo(publicStream);
				publicStream.Close();
			}

			return GetPublicFilePath(_context, _destinationFilename);
		}

		public static string MakePubliclyAvailable(Context _context, string _sourceFilename, string _destinationFilename, bool _writable = false)
		{
			using (var sourceStream = File.OpenRead(_sourceFilename))
			{
				return MakePubliclyAvailable(_context, sourceStream, _destinationFilename, _writable);
			}
		}

		/// <summary>
		/// Determines if SD card is present
		/// </summary>
		/// <returns></returns>
		public static bool IsSDPresent()
		{
			return Android.OS.Environment.ExternalStorageState.Equals(Android.OS.Environment.MediaMounted);
		}

		/// <summary>
		/// Returns the GetImportExportPath.
		/// </summary>    
		public static string GetImportExportPath()
		{
			var result = Config.GetSettingValue("ImportExportFolder");

			if (result != null)
			{
				// On Android 11 and above the configured folder name is ignored in favour of the
				// app's external files folder; when the setting is absent, external storage root
				// is used on every version.
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Base11)
				{
					result = Android.App.Application.Context.GetExternalFilesDir("").AbsolutePath;
				}
				else
				{
					result = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, result);
				}
				return result;
			}
			else
			{
				return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
			}
		}

		/// <summary>
		/// Returns the Content Path.
		/// </summary>
		public static string GetDevPath()
		{
			// The fixed path is returned only once a context has been assigned.
			if (ApplicationContext != null)
			{
				return "/mnt/sdcard/AppData/TI";
			}
			return string.Empty;
		}


		/// <summary>
		/// Determines whether the given file name is valid.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		public static bool IsValidFileName(string fileName)
		{
			return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) == -1;
		}

		/// <summary>
		/// Validates the file name by stripping out invalid characters.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		public static string MakeValidFileName(string fileName)
		{
			var validFileName = new StringBuilder();
			List<char> invalidFileNameChars = new List<char>();
			invalidFileNameChars.AddRange(Path.GetInvalidFileNameChars());

			foreach (var ichar in fileName)
			{
				if (!invalidFileNameChars.Contains(ichar))
				{
					validFileName.Append(ichar);
				}
			}
			return validFileName.ToString();
		}

		/// <summary>
		/// Validates a file or folder name for an FTP server by also stripping the characters
		/// Windows servers reject, whatever the local platform allows.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		public static string MakeValidFTPFileName(string fileName)
		{
			var validFileName = new StringBuilder();
			foreach (var ichar in MakeValidFileName(fileName))
			{
				if ("\\/:*?\"<>|".IndexOf(ichar) < 0 && !char.IsControl(ichar))
				{
					validFileName.Append(ichar);
				}
			}
			return validFileName.ToString();
		}
		#endregion
	}
}
