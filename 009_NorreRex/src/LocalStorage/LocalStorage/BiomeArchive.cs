using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NorreRex.Helpers;

namespace NorreRex.LocalStorage.LocalStorage
{

    public class BiomeArchive : IDisposable
    {
        public enum FileType : ushort
        {
            Default = 0,
            MapTile = 1,
            ColorBytes = 2,
            Int32 = 3,
            Bitmap = 4,
            String = 5,
            GenericFile = 6,
            VECTOR_BACKGROUND = 7,
            VECTOR_THUMBNAIL = 8,
            UNKNOWN = Default,
            COLOR_FILL = ColorBytes
        }

        #region Constants

        private const int FILE_NAME_FIELD_LENGTH = 50;
        private const int OFFSET_FIELD_LENGTH = sizeof(long);
        private const int LENGTH_FIELD_LENGTH = sizeof(int);
        private const int FILE_TYPE_FIELD_LENGTH = sizeof(ushort);
        private const int SORTED_FIELD_LENGTH = 1;
        private const int COMPRESSABLE_SPACE_FIELD_LENGTH = sizeof(long);
        private const int END_OF_DATA_FIELD_LENGTH = sizeof(long);
        /// <summary>
        /// Layout of one FAT row: 50 name bytes, 2 type bytes, 8 offset bytes, 4 length bytes, 64
        /// bytes in all. Row 0 is the header and holds the sorted flag, the compressable space and
        /// the end-of-data offset.
        /// </summary>
        private const int FAT_ROW_LENGTH = FILE_NAME_FIELD_LENGTH + FILE_TYPE_FIELD_LENGTH +
            OFFSET_FIELD_LENGTH + LENGTH_FIELD_LENGTH;

        private const int FILE_NAME_OFFSET = 0;
        private const int FILE_TYPE_OFFSET = FILE_NAME_FIELD_LENGTH;
        private const int OFFSET_OFFSET = FILE_NAME_FIELD_LENGTH + FILE_TYPE_FIELD_LENGTH;
        private const int LENGTH_OFFSET = FILE_NAME_FIELD_LENGTH + FILE_TYPE_FIELD_LENGTH +
            OFFSET_FIELD_LENGTH;
        /// <summary>
        /// File rows start after the header row, so row i sits at byte i * 64. For example, row 3
        /// starts at byte 192.
        /// </summary>
        private const int FIRST_FAT_ROW_OFFSET = FAT_ROW_LENGTH;
        private const int SORTED_OFFSET = 0;
        private const int COMPRESSABLE_SPACE_OFFSET =
            SORTED_FIELD_LENGTH;
        /// <summary>
        /// Header layout: sorted flag at byte 0, compressable space at bytes 1 to 8, end of data at
        /// bytes 9 to 16. The rest of row 0 is padding.
        /// </summary>
        private const int END_OF_DATA_OFFSET = SORTED_FIELD_LENGTH +
            COMPRESSABLE_SPACE_FIELD_LENGTH;

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Every public operation takes this lock because all of them share the seek position of
        /// both streams.
        /// </summary>
        private object m_objLock = new object();

        readonly ASCIIEncoding m_encASCII;

        readonly string m_strFATPath;
        readonly string m_strDataPath;

        bool m_bDisposed;
        bool m_bSorted;
        long m_nCompressableSpace;
        long m_nEndOfDataOffset;

        Stream m_sFAT;
        Stream m_sData;

        #endregion //Member Variables

        #region Class Methods

        /// <summary>
        /// Opens or creates both files, then loads the header; a new empty FAT has no header, so
        /// the values read from it are not checked.
        /// </summary>
        public BiomeArchive(string _strFATFilePath, string _strDataFilePath)
        {
            m_bSorted = true;
            m_encASCII = new ASCIIEncoding();
            m_nEndOfDataOffset = 0;

            m_strFATPath = _strFATFilePath;
            m_strDataPath = _strDataFilePath;

            m_sFAT = File.Open(m_strFATPath, FileMode.OpenOrCreate);
            m_sData = File.Open(m_strDataPath, FileMode.OpenOrCreate);

            ReadFATHeader();
        }

        // IMPORTANT: Readonly instances are currently not safe in TSA:H apps for 
        // performance/efficiency reasons (to not hit DB all the time)
        public BiomeArchive(string _strFATFilePath, string _strDataFilePath, bool _bReadonly)
        {
            m_bSorted = true;
            m_encASCII = new ASCIIEncoding();
            m_nEndOfDataOffset = 0;

            m_strFATPath = _strFATFilePath;
            m_strDataPath = _strDataFilePath;

            if (_bReadonly)
            {
                // In read-only mode both files must already exist, and other readers are let in
                // while no writer is.
                m_sFAT = File.Open(m_strFATPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_sData = File.Open(m_strDataPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            else
            {
                // FileMode.Open here, unlike the first constructor, so missing files throw instead
                // of being created.
                m_sFAT = File.Open(m_strFATPath, FileMode.Open);
                m_sData = File.Open(m_strDataPath, FileMode.Open);
            }

            ReadFATHeader();
        }

        // This is the static variant of the constructor, that CREATES the files on disk as well.
        public static BiomeArchive CreateArchive(string _strFATFilePath, string _strDataFilePath)
        {
            // Impersonation is undone only on failure; on success the new archive is returned
            // while the impersonation is still in effect.
            bool impersonatedUser = false;

            try
            {
                //prox the request to create a new archive on the system
                //this is only required for cache archives that are being pulled from 
                //a different network place
                string strUser = Config.GetSettingValue("CachingUser");
                string strPassword = Config.GetSettingValue("CachingPassword");
                string strDomain = Config.GetSettingValue("CachingDomain");
                // Impersonation is used only when a CachingUser setting is present.
                impersonatedUser = !string.IsNullOrEmpty(strUser);
                if (impersonatedUser)
                    ImpersonationHelper.ImpersonateValidUser(strUser, strDomain, strPassword);

                // A new FAT gets a header row only; the data file starts empty.
                using (FileStream fsFAT = File.Create(_strFATFilePath))
                {
                    CreateFATHeaderRow(fsFAT);
                    fsFAT.Close();
                }
                using (FileStream fsData = File.Create(_strDataFilePath))
                {
                    fsData.Close();
                }

                return (new BiomeArchive(_strFATFilePath, _strDataFilePath));
            }
            catch (Exception ex)
            {
                if (impersonatedUser == true)
                    ImpersonationHelper.UndoImpersonation();
                TraceFileHelper.Exception(ex);
                throw;
            }

        }

        // This variant inserts any file from a byte array.
        public void InsertFile(byte[] _aryBytes, string _strFileName, ushort _ftType)
        {
            // Order matters: the FAT row records m_nEndOfDataOffset before the data is written
            // there and before the offset is advanced.
            lock (m_objLock)
            {
                try
                {
                    // The data will be placed at the 'end of the archive' i.e. after all already existing data,
                    // so the new FAT row points there.
                    AppendFATRow(_strFileName, _ftType, m_nEndOfDataOffset, _aryBytes.Length);

                    // Eventually we can store the file's data.
                    //
                    // |!|<--- Top of Parent FAT
                    // |-|
                    // |x|<--- New File (name, ft, { offset = end, length })
                    // |x| ...
                    // |x| <--- new End of FAT
                    // |a|
                    // |b|
                    // |c|
                    // |-|
                    // |*|
                    // |*| <-- Our new data that we are storing
                    // |*|
                    // |-| <--- new end of data file...
                    AppendDataRow(_aryBytes);
                    // The end-of-data offset, not the physical file length, marks where the next
                    // append goes; data past it is ignored.
                    m_nEndOfDataOffset += _aryBytes.Length;

                    // We're unsorted now.
                    m_bSorted = false;

                    // The header is written after the counters change, so the end offset and
                    // sorted flag on disk match the rows.
                    UpdateFATHeader();

                    m_sData.Flush();
                    m_sFAT.Flush();

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        // This variant inserts any file from a Stream. This has some implications, e.g. that we need to declare the
        // length in the FAT header first, which in turn would be another IO operation for an unknown amount of data.
        // Hence the separate method for Stream source.
        public void InsertFile(Stream _stSource, string _strFileName, ushort _ftType)
        {
            lock (m_objLock)
            {
                try
                {
                    // The FAT length field is an int, so a stream longer than int.MaxValue bytes
                    // records a wrong length.
                    AppendFATRow(_strFileName, _ftType, m_nEndOfDataOffset, (int)(_stSource.Length));

                    // Eventually we can store the file's data.
                    //
                    // |!|<--- Top of Parent FAT
                    // |-|
                    // |x|<--- New File (name, ft, { offset = end, length })
                    // |x| ...
                    // |x| <--- new End of FAT
                    // |a|
                    // |b|
                    // |c|
                    // |-|
                    // |*|
                    // |*| <-- Our new data that we are storing
                    // |*|
                    // |-| <--- new end of data file...
                    AppendDataRow(_stSource);
                    // This advances by the whole stream length because AppendDataRow rewinds the
                    // source and copies all of it, not just what remains.
                    m_nEndOfDataOffset += _stSource.Length;

                    // We're unsorted now.
                    m_bSorted = false;

                    UpdateFATHeader();

                    m_sData.Flush();
                    m_sFAT.Flush();

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public bool Exists(string _strFileName)
        {
            lock (m_objLock)
            {
                try
                {
                    if (this.FindFATOffset(_strFileName) < 0)
                        return false;
                    return true;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void PersistFile(byte[] _aryBytes, string _strFileName, ushort _ftType, bool _bForceInsert)
        {
            lock (m_objLock)
            {
                try
                {
                    // Raw file data is easier to handle than Streams...
                    if (!_bForceInsert && this.Exists(_strFileName)) UpdateFile(_aryBytes, _strFileName);
                    else InsertFile(_aryBytes, _strFileName, _ftType);

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }

        }

        public void PersistFile(Stream _stStream, string _strFileName, ushort _ftType, bool _bForceInsert)
        {
            lock (m_objLock)
            {
                try
                {
                    // In case the file exists we need to write to a new data space,
                    // then update the FAT row with the new offset and length and
                    // mark the old space in the data file accordingly, so that we
                    // can compress the data file later.

                    if (!_bForceInsert && this.Exists(_strFileName)) UpdateFile(_stStream, _strFileName);
                    else InsertFile(_stStream, _strFileName, _ftType);

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public byte[] GetFile(string _strFileName)
        {
            lock (m_objLock)
            {
                ushort ftype = 0;
                return GetFile(_strFileName, ref ftype);
            }
        }

        /// <summary>
        /// The file number indexes rows directly: number 1 is the first file and number 0 is the
        /// header. The number is not range-checked.
        /// </summary>
        public byte[] GetFile(long _fileNumber)
        {
            lock (m_objLock)
            {
                long nFATOffset = this.FindFATOffset(_fileNumber);
                return GetDataBytes(nFATOffset);
            }
        }

        /// <summary>
        /// Returns the shared data stream positioned at the file; the caller must read at most
        /// _fileLength bytes and must not dispose it.
        /// </summary>
        public Stream GetInternalStream(long _fileNumber, out long _fileOffset, out int _fileLength)
        {
            lock (m_objLock)
            {
                long nFATOffset = this.FindFATOffset(_fileNumber);
                return GetDataStream(nFATOffset, out _fileOffset, out _fileLength);
            }
        }

        public string GetFileName(long _fileNumber)
        {
            lock (m_objLock)
            {
                long nFATOffset = this.FindFATOffset(_fileNumber);
                return GetFATFileName(nFATOffset);
            }
        }

        public string GetFullFileName(long _fileNumber)
        {
            lock (m_objLock)
            {
                long nFATOffset = this.FindFATOffset(_fileNumber);
                return GetFullFATFileName(nFATOffset);
            }
        }

        public byte[] GetFile(string _strFileName, ref ushort _ftType)
        {
            lock (m_objLock)
            {
                try
                {

                    long nFATOffset = FindFATOffset(_strFileName);
                    if (nFATOffset < 0)
                        return null;

                    _ftType = GetFATFileType(nFATOffset);

                    return GetDataBytes(nFATOffset);

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void UpdateFile(Byte[] _aryBytes, string _strFileName)
        {
            lock (m_objLock)
            {
                try
                {
                    long nFATOffset = FindFATOffset(_strFileName);
                    if (nFATOffset >= 0)
                    {
                        // Remember how large the old stuff is.
                        // We need this to master our compression efforts later on...
                        int nOldLength = (int)(GetFATFileLength(nFATOffset));

                        // Remember the old file type...
                        ushort ftype = GetFATFileType(nFATOffset);

                        // Now let's append a new data row after the end of the file.
                        this.AppendDataRow(_aryBytes);

                        // Then modify the FAT to mirror the new situation...
                        this.WriteFATRow(nFATOffset, _strFileName, ftype,
                            m_nEndOfDataOffset, _aryBytes.Length);
                        m_nEndOfDataOffset += _aryBytes.Length;

                        // And finally remember how much space in the data file we could compress...
                        m_nCompressableSpace += nOldLength;

                        UpdateFATHeader();

                        m_sData.Flush();
                        m_sFAT.Flush();
                    }

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }

        }

        public void UpdateFile(Stream _stSource, string _strFileName)
        {
            lock (m_objLock)
            {
                try
                {
                    long nFATOffset = FindFATOffset(_strFileName);
                    if (nFATOffset >= 0)
                    {
                        // Remember how large the old stuff is.
                        // We need this to master our compression efforts later on...
                        int nOldLength = GetFATFileLength(nFATOffset);

                        // Remember the old file type...
                        ushort ftype = GetFATFileType(nFATOffset);

                        // Now let's append a new data row after the end of the file.
                        this.AppendDataRow(_stSource);

                        // Then modify the FAT to mirror the new situation...
                        this.WriteFATRow(nFATOffset, _strFileName, ftype,
                            m_nEndOfDataOffset, (int)(_stSource.Length));
                        m_nEndOfDataOffset += _stSource.Length;

                        // And finally remember how much space in the data file we could compress...
                        m_nCompressableSpace += nOldLength;

                        UpdateFATHeader();

                        m_sData.Flush();
                        m_sFAT.Flush();
                    }

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void RenameFile(string _strOldFileName, string _strNewFileName)
        {
            lock (m_objLock)
            {
                try
                {
                    long nFATOffset = FindFATOffset(_strOldFileName);
                    if (nFATOffset >= 0)
                    {
                        int nLength = GetFATFileLength(nFATOffset);
                        // The data offset is read directly from the raw row, since no getter
                        // exists for it.
                        long nDataOffset = BitConverter.ToInt64(GetFATBytes(nFATOffset), OFFSET_OFFSET);

                        ushort ftype = GetFATFileType(nFATOffset);
                        // Renaming can break name order, yet the sorted flag is left unchanged, so
                        // later binary searches may miss entries.
                        WriteFATRow(nFATOffset, _strNewFileName, ftype,
                            nDataOffset, nLength);

                        UpdateFATHeader();

                        m_sData.Flush();
                        m_sFAT.Flush();
                    }

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }

        }

        /// <summary>
        /// Rewrites the data file with only the bytes that rows point to, in FAT order, and
        /// repoints each row's offset. Space from updates and deletes is dropped.
        /// </summary>
        public void Defragment()
        {
            lock (m_objLock)
            {
                try
                {

                    byte[] aryLength = new byte[LENGTH_FIELD_LENGTH];
                    byte[] aryOffset = new byte[OFFSET_FIELD_LENGTH];
                    byte[] aryKind = new byte[FILE_TYPE_FIELD_LENGTH];

                    long nDataOffset = 0;

                    m_sData.Seek(0, SeekOrigin.Begin);
                    FileStream fsTmp = CreateTempDataFile();
                    fsTmp.Seek(0, SeekOrigin.Begin);

                    // Starts at row 1 so the header row is skipped.
                    for (int i = 1; i * FAT_ROW_LENGTH < m_sFAT.Length; i++)
                    {

                        m_sFAT.Seek(i * FAT_ROW_LENGTH + FILE_TYPE_OFFSET, SeekOrigin.Begin);
                        m_sFAT.Read(aryKind, 0, FILE_TYPE_FIELD_LENGTH);

                        ushort nKind = BitConverter.ToUInt16(aryKind, 0);

                        m_sFAT.Read(aryOffset, 0, OFFSET_FIELD_LENGTH);

                        m_sFAT.Read(aryLength, 0, LENGTH_FIELD_LENGTH);

                        // Despite its name, nLength holds the row's data offset.
                        long nLength = BitConverter.ToInt64(aryOffset, 0);

                        int nFileSize = BitConverter.ToInt32(aryLength, 0);

                        m_sData.Seek(nLength, SeekOrigin.Begin);

                        byte[] aryData = new byte[nFileSize];
                        m_sData.Read(aryData, 0, nFileSize);

                        m_sData.Seek(nDataOffset, SeekOrigin.Begin);

                        fsTmp.Write(aryData, 0, aryData.Length);

                        m_sFAT.Seek(i * FAT_ROW_LENGTH + OFFSET_OFFSET, SeekOrigin.Begin);
                        m_sFAT.Write(BitConverter.GetBytes(nDataOffset), 0, 8);

                        // The next file goes right after this one in the temp file. For example,
                        // files of 10 and 5 bytes get offsets 0 and 10, and the new end is 15.
                        nDataOffset = fsTmp.Position;
                    }

                    m_nEndOfDataOffset = nDataOffset;

                    // The data stream is closed and reopened on the compacted file here; the FAT
                    // offsets were already rewritten inside the loop.
                    ReplaceDataFileWithTemp(fsTmp);

                    m_nCompressableSpace = 0;

                    UpdateFATHeader();


                    m_sData.Flush();
                    m_sFAT.Flush();

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void Sort()
        {
            lock (m_objLock)
            {
                try
                {
                    if (m_bSorted)
                        // Already sorted...
                        return;

                    // The header row is counted in nRows; the loop below starts at row 1.
                    long nRows = m_sFAT.Length / FAT_ROW_LENGTH;

                    // m_sFAT.SetLength () is O(n), so we can't use it for every Swap().
                    // Instead, we'll decrement the 'n' here in the loop...

                    if (nRows > 1)
                    {
                        bool bSorted;

                        do
                        {
                            bSorted = false;

                            // Bubble sort: after each pass the largest name has reached the end,
                            // so the range shrinks by one row.
                            nRows--;

                            for (int i = 1; i <= nRows - 1; i++)
                            {

                                string strThisOne = GetFATFileName(i * FAT_ROW_LENGTH);
                                string strThatOne = GetFATFileName((i + 1) * FAT_ROW_LENGTH);

                                // Uses the same culture-sensitive String.Compare as the binary
                                // search, so the order matches what the lookup expects.
                                if (String.Compare(strThisOne, strThatOne) > 0)
                                { // bigger, swap...
                                    SwapFATRows(i * FAT_ROW_LENGTH, (i + 1) * FAT_ROW_LENGTH);
                                    bSorted = true;					// May be more to do.
                                }
                            }

                        } while (bSorted);
                    }

                    m_bSorted = true;
                    UpdateFATHeader();

                    m_sFAT.Flush();

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void SortInMemory()
        {
            lock (m_objLock)
            {
                try
                {
                    // The FAT holds only the header, so there is nothing to sort.
                    if (m_sFAT.Length <= FAT_ROW_LENGTH)
                        return;

                    m_sFAT.Flush();

                    m_sFAT.Seek(FAT_ROW_LENGTH, SeekOrigin.Begin);

                    List<byte[]> aryRows = new List<byte[]>();
                    while (m_sFAT.Position < m_sFAT.Length - 1)
                    {

                        byte[] aryFATRow = new byte[FAT_ROW_LENGTH];
                        m_sFAT.Read(aryFATRow, 0, FAT_ROW_LENGTH);

                        aryRows.Add(aryFATRow);

                    }

                    // FATComparer compares the full 50-byte names, including the zero padding.
                    aryRows.Sort(new FATComparer());

                    m_sFAT.Seek(FAT_ROW_LENGTH, SeekOrigin.Begin);

                    foreach (byte[] aryFATRow in aryRows)
                        m_sFAT.Write(aryFATRow, 0, FAT_ROW_LENGTH);

                    m_bSorted = true;
                    UpdateFATHeader();

                    m_sFAT.Flush();

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        public void DeleteFile(string _strFileName)
        {
            lock (m_objLock)
            {
                try
                {
                    long nFATOffset = this.FindFATOffset(_strFileName);
                    if (nFATOffset >= 0)
                    {
                        // Deleting swaps the row with the last row and cuts the FAT by one row.
                        // The data bytes remain and are counted as compressable space.
                        int nLength = this.GetFATFileLength(nFATOffset);

                        // Is there any other file in the archive at all?
                        if (this.Count > 1)
                        {
                            // Then swap the current row with the last row in the FAT...

                            long nLastFATOffset = FIRST_FAT_ROW_OFFSET + ((Count - 1) * FAT_ROW_LENGTH);
                            if (nLastFATOffset != nFATOffset)
                                // Only needs to be swapped when it's not the same.
                                SwapFATRows(nFATOffset, nLastFATOffset);
                        }

                        // Reduce file size of the FAT by one FAT_ROW_LENGTH
                        m_sFAT.SetLength(m_sFAT.Length - FAT_ROW_LENGTH);

                        // The swap breaks name order, so the sorted flag is cleared.
                        m_bSorted = false;
                        m_nCompressableSpace += nLength;

                        UpdateFATHeader();

                        m_sFAT.Flush();

                    }

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
            }
        }

        #endregion //Class Methods

        /** @name Private methods */
        //@{

        #region Private Methods

        private FileStream CreateTempDataFile()
        {
            // Uses a fixed temp name beside the data file, so two archives in one folder share the
            // same temp path.
            string tempFilePath = Path.Combine(Path.GetDirectoryName(m_strDataPath), "temp.dat");

            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);

            return File.Create(tempFilePath);
        }

        private void ReplaceDataFileWithTemp(FileStream _fsTemp)
        {
            string tempFilePath = Path.Combine(Path.GetDirectoryName(m_strDataPath), "temp.dat");
            if (File.Exists(tempFilePath))
            {
                m_sData.Close();
                m_sData.Dispose();

                if (_fsTemp != null)
                {
                    _fsTemp.Close();
                    _fsTemp.Dispose();
                }

                // The old data file is deleted before the temp file is moved in, so a failure
                // between the two leaves no data file.
                File.Delete(m_strDataPath);
                File.Move(tempFilePath, m_strDataPath);

                m_sData = File.Open(m_strDataPath, FileMode.Open);
            }

        }

        private void CompactData()
        {
            FileStream fsTemp = this.CreateTempDataFile();
            fsTemp.Seek(0, SeekOrigin.Begin);

            m_sData.Seek(0, SeekOrigin.Begin);
            // Copies only up to the logical end of data, cutting off any bytes past it.
            while (m_sData.Position < m_nEndOfDataOffset)
                fsTemp.WriteByte((byte)(m_sData.ReadByte()));

            ReplaceDataFileWithTemp(fsTemp);
        }

        private static void CreateFATHeaderRow(FileStream _fsFAT)
        {
            // Pads the header to a full row so file rows begin at byte 64. The header is 17 bytes
            // plus 47 bytes of zeros.
            byte[] aryFATRow = new byte[FAT_ROW_LENGTH - SORTED_FIELD_LENGTH - COMPRESSABLE_SPACE_FIELD_LENGTH - END_OF_DATA_FIELD_LENGTH];
            _fsFAT.Seek(0, SeekOrigin.Begin);
            // A new, empty archive counts as sorted.
            _fsFAT.WriteByte(Convert.ToByte(1)); // i.e. true

            _fsFAT.Write(BitConverter.GetBytes(0L), 0, COMPRESSABLE_SPACE_FIELD_LENGTH);
            _fsFAT.Write(BitConverter.GetBytes(0L), 0, END_OF_DATA_FIELD_LENGTH);

            _fsFAT.Write(aryFATRow, 0, aryFATRow.Length);
        }

        private void ReadFATHeader()
        {
            m_sFAT.Seek(SORTED_OFFSET, SeekOrigin.Begin);

            if (m_sFAT.ReadByte() == 0)
                m_bSorted = false;
            else
                m_bSorted = true;

            byte[] aryValue = new byte[8];
            m_sFAT.Read(aryValue, 0, COMPRESSABLE_SPACE_FIELD_LENGTH);
            m_nCompressableSpace = BitConverter.ToInt64(aryValue, 0);

            m_sFAT.Read(aryValue, 0, END_OF_DATA_FIELD_LENGTH);
            m_nEndOfDataOffset = BitConverter.ToInt64(aryValue, 0);

        }

        private void UpdateFATHeader()
        {
            byte nByteToWrite;

            if (m_bSorted)
                nByteToWrite = Convert.ToByte(1); // i.e. true
            else
                nByteToWrite = Convert.ToByte(0); // i.e. false

            m_sFAT.Seek(SORTED_OFFSET, SeekOrigin.Begin);
            m_sFAT.WriteByte(nByteToWrite);

            m_sFAT.Write(BitConverter.GetBytes(m_nCompressableSpace), 0, COMPRESSABLE_SPACE_FIELD_LENGTH);
            m_sFAT.Write(BitConverter.GetBytes(m_nEndOfDataOffset), 0, END_OF_DATA_FIELD_LENGTH);
        }

        // Appends FAT based on name, type, offset and length
        private long AppendFATRow(string _strFileName, ushort _ftType, long _nDataOffset, int _nDataLength)
        {
            return WriteFATRow(m_sFAT.Length, _strFileName, _ftType, _nDataOffset, _nDataLength);
        }

        // Writes FAT based on name, type, offset and length
        private long WriteFATRow(long _nFATOffset, string _strFileName, ushort _ftType,
            long _nDataOffset, int _nDataLength)
        {
            m_sFAT.Seek(_nFATOffset, SeekOrigin.Begin);
            long nFATOffset = m_sFAT.Position;

            // We only store file names up to 50 chars. Any more is cut off in here.
            if (_strFileName.Length > FILE_NAME_FIELD_LENGTH)
                _strFileName = _strFileName.Substring(0, FILE_NAME_FIELD_LENGTH);

            // ASCII is required. 
            byte[] aryBytes = m_encASCII.GetBytes(_strFileName);
            m_sFAT.Write(aryBytes, 0, aryBytes.Length);

            // Pad file_name to make it fit in its field (as required)
            if (_strFileName.Length < FILE_NAME_FIELD_LENGTH)
            {
                // The padding is zero bytes; GetFATFileName trims the name at the first zero.
                byte[] aryFiller = new byte[FILE_NAME_FIELD_LENGTH - _strFileName.Length];
                m_sFAT.Write(aryFiller, 0, aryFiller.Length);
            }

            // Eventually save the bitmap file type:
            byte[] aryFileType = BitConverter.GetBytes(_ftType);
            m_sFAT.Write(aryFileType, 0, aryFileType.Length);

            byte[] aryOffset = BitConverter.GetBytes(_nDataOffset);
            m_sFAT.Write(aryOffset, 0, aryOffset.Length);

            byte[] aryLength = BitConverter.GetBytes(_nDataLength);
            m_sFAT.Write(aryLength, 0, aryLength.Length);

            return nFATOffset;

        }

        // New file into data file (return the previous end of file as offset)
        private long AppendDataRow(byte[] _aryBytes)
        {
            m_sData.Seek(m_nEndOfDataOffset, SeekOrigin.Begin);
            long nDataOffset = m_sData.Position; // offset before appending

            m_sData.Write(_aryBytes, 0, _aryBytes.Length);

            return nDataOffset;
        }

        // New file into data file from stream object (return the previous end of file as offset)
        private long AppendDataRow(Stream _stSource)
        {
            m_sData.Seek(m_nEndOfDataOffset, SeekOrigin.Begin);
            _stSource.Seek(0, SeekOrigin.Begin);

            long nDataOffset = m_sData.Position; // offset before appending
            while (!(_stSource.Position >= _stSource.Length))
            {
                byte myByte = (byte)(_stSource.ReadByte());
                m_sData.WriteByte(myByte);
            }
            return nDataOffset;
        }

        // Compares the name of the file in question with all known file names in the FAT
        private long FindFATOffset(string _strFileName)
        {
            // A null or empty name is never found, so lookups and updates treat it as absent.
            if (string.IsNullOrEmpty(_strFileName))
                return -1;

            if (m_bSorted)
                return FindFATOffsetBinarySearch(_strFileName);
            return FindFATOffsetFullScan(_strFileName);
        }

        private long FindFATOffsetFullScan(string _strFileName)
        {
            if (string.IsNullOrEmpty(_strFileName))
                return -1;

            bool bFound = false;

            long nFATOffset = FIRST_FAT_ROW_OFFSET;
            m_sFAT.Seek(nFATOffset, SeekOrigin.Begin);

            while (!bFound)
            {
                // Stops at the end of the FAT, so an unsorted archive finds a name only by
                // scanning every row.
                if (m_sFAT.Position >= m_sFAT.Length) break;

                string strFileName = GetFATFileName(nFATOffset);

                if (strFileName == _strFileName)
                {
                    bFound = true;
                    break;
                }

                nFATOffset += FAT_ROW_LENGTH;
            }

            if (bFound)
                return nFATOffset;
            return -1;

        }

        private long FindFATOffset(long _fileNumber)
        {
            return _fileNumber * FAT_ROW_LENGTH;
        }

        private long FindFATOffsetBinarySearch(string _strFileName)
        {
            if (string.IsNullOrEmpty(_strFileName))
                return -1;

            // The search spans rows 1 to the last row, skipping the header. This is only correct
            // when the rows are truly in name order.
            long nFirst = 1;
            long nLast = (m_sFAT.Length / FAT_ROW_LENGTH) - 1;

            while (nFirst <= nLast)
            {
                long nMid = (nFirst + nLast) / 2;
                int iCmp = StringCompare(GetFATFileName(nMid * FAT_ROW_LENGTH), _strFileName);

                if (iCmp > 0)
                    nLast = nMid - 1;
                else if (iCmp < 0)
                    nFirst = nMid + 1;
                else
                    return (nMid * FAT_ROW_LENGTH);
            }

            return -1;
        }

        private static int StringCompare(string _strA, string _strB)
        {
            return String.Compare(_strA, _strB);
        }

        public List<string> GetAllFileNames()
        {
            lock (m_objLock)
            {
                List<string> fileNames = new List<string>();

                // From 1 because first row in the FAT is empty space
                for (int i = 1; i <= Count; i++)
                {
                    if (!String.IsNullOrEmpty(GetFATFileName(FindFATOffset(i))))
                        fileNames.Add(GetFATFileName(FindFATOffset(i)));
                }

                return fileNames;
            }
        }

        // Format the String returned from the FAT a bit, because it remains 50 chars long and has a lot of filling '\0'
        private string GetFATFileName(long _nFatRowOffset)
        {
            string strFileName = GetFullFATFileName(_nFatRowOffset);
            // Return only up to 1st occurence of '\0'
            int nEnd = strFileName.IndexOf('\0');
            if (nEnd < 0)
                return strFileName;
            return strFileName.Substring(0, nEnd);
        }

        private string GetFullFATFileName(long _nFatRowOffset)
        {
            byte[] aryFATRow;
            aryFATRow = GetFATBytes(_nFatRowOffset);
            return m_encASCII.GetString(aryFATRow, FILE_NAME_OFFSET, FILE_NAME_FIELD_LENGTH);
        }

        // Just find the file-type information inside a given file's FAT entry...
        public ushort GetFATFileType(string _fileName)
        {
            lock (m_objLock)
            {
                long nFATOffset = FindFATOffset(_fileName);
                // A missing file returns type 0, the same as Default, so absence cannot be told
                // apart from that type.
                if (nFATOffset < 0)
                    return 0;

                return GetFATFileType(nFATOffset);
            }
        }

        // Just find the file-type information inside a given file's FAT entry...
        private ushort GetFATFileType(long _nFatRowOffset)
        {
            byte[] aryFATRow;
            aryFATRow = GetFATBytes(_nFatRowOffset);
            return BitConverter.ToUInt16(aryFATRow, FILE_TYPE_OFFSET);
        }

        private int GetFATFileLength(long _nFatRowOffset)
        {
            byte[] aryFATRow;
            aryFATRow = GetFATBytes(_nFatRowOffset);
            return BitConverter.ToInt32(aryFATRow, LENGTH_OFFSET);
        }

        private byte[] GetFATBytes(long _nFatRowOffset)
        {
            byte[] aryFATRow = new byte[FAT_ROW_LENGTH];
            m_sFAT.Seek(_nFatRowOffset, SeekOrigin.Begin);
            m_sFAT.Read(aryFATRow, 0, FAT_ROW_LENGTH);
            return aryFATRow;
        }

        private byte[] GetDataBytes(long _nFatRowOffset)
        {
            byte[] aryOffset = new byte[OFFSET_FIELD_LENGTH];
            byte[] aryLength = new byte[LENGTH_FIELD_LENGTH];
            byte[] aryTemp = new byte[FILE_TYPE_FIELD_LENGTH];

            m_sFAT.Seek(_nFatRowOffset + FILE_NAME_FIELD_LENGTH, SeekOrigin.Begin);
            m_sFAT.Read(aryTemp, 0, FILE_TYPE_FIELD_LENGTH);

            m_sFAT.Read(aryOffset, 0, OFFSET_FIELD_LENGTH);
            m_sFAT.Read(aryLength, 0, LENGTH_FIELD_LENGTH);

            long nDATOffset = BitConverter.ToInt64(aryOffset, 0);
            int nDataLength = BitConverter.ToInt32(aryLength, 0);
            byte[] aryData = new byte[nDataLength];


            // Reads at most the stored length; a short read is not detected and leaves zeros in
            // the returned array.
            m_sData.Seek(nDATOffset, SeekOrigin.Begin);
            m_sData.Read(aryData, 0, aryData.Length);
            return aryData;
        }

        private Stream GetDataStream(long _nFatRowOffset, out long _nDATOffset, out int _nDataLength)
        {
            byte[] aryOffset = new byte[OFFSET_FIELD_LENGTH];
            byte[] aryLength = new byte[LENGTH_FIELD_LENGTH];
            byte[] aryTemp = new byte[FILE_TYPE_FIELD_LENGTH];

            m_sFAT.Seek(_nFatRowOffset + FILE_NAME_FIELD_LENGTH, SeekOrigin.Begin);
            m_sFAT.Read(aryTemp, 0, FILE_TYPE_FIELD_LENGTH);

            m_sFAT.Read(aryOffset, 0, OFFSET_FIELD_LENGTH);
            m_sFAT.Read(aryLength, 0, LENGTH_FIELD_LENGTH);

            _nDATOffset = BitConverter.ToInt64(aryOffset, 0);
            _nDataLength = BitConverter.ToInt32(aryLength, 0);

            m_sData.Seek(_nDATOffset, SeekOrigin.Begin);
            return m_sData;
        }

        private void SwapFATRows(long _nFATOffsetA, long _nFATOffsetB)
        {
            byte[] aryFATRowA = this.GetFATBytes(_nFATOffsetA);
            byte[] aryFATRowB = this.GetFATBytes(_nFATOffsetB);

            m_sFAT.Seek(_nFATOffsetA, SeekOrigin.Begin);
            m_sFAT.Write(aryFATRowB, 0, FAT_ROW_LENGTH);

            m_sFAT.Seek(_nFATOffsetB, SeekOrigin.Begin);
            m_sFAT.Write(aryFATRowA, 0, FAT_ROW_LENGTH);

            m_sFAT.Flush();
        }

        #endregion //Private Methods

        //@}

        /**
        * Property that determines wheter or not the FAT is sorted.
        */

        #region Properties

        public bool Sorted
        {
            get
            {
                return m_bSorted;
            }
        }

        /**
        * Property that informs about the space that could be recovered in the data file, when file updates occured.
        */
        public long CompressableSpace
        {
            get
            {
                lock (m_objLock)
                {
                    return m_nCompressableSpace;
                }
            }
        }

        /**
        * Property that manages A) Read number of files stored in FAT.
        */
        public long Count
        {
            get
            {
                lock (m_objLock)
                {
                    // The header row is subtracted. For example, a FAT of 256 bytes holds 3 files.
                    return m_sFAT.Length / FAT_ROW_LENGTH - 1;
                }
            }
        }

        /**
        * Property that manages A) read number of bytes the data file would use without compression.
        */
        public long DataSize
        {
            get
            {
                lock (m_objLock)
                {
                    // Logical end of data; it is smaller than FileSize until Defragment or
                    // CompactData removes the bytes past it.
                    return m_nEndOfDataOffset;
                }
            }
        }

        /**
        * Property That manages A) Read physical file size of data file.
        */
        public long FileSize
        {
            get
            {
                lock (m_objLock)
                {
                    return m_sData.Length;
                }
            }
        }

        #endregion //Properties

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool _bDisposing)
        {
            if (!m_bDisposed)
            {
                if (_bDisposing)
                {
                    if (m_sData != null)
                    {
                        m_sData.Close();
                        m_sData.Dispose();
                        m_sData = null;
                    }
                    if (m_sFAT != null)
                    {
                        m_sFAT.Close();
                        m_sFAT.Dispose();
                        m_sFAT = null;
                    }
                }
                m_bDisposed = true;
            }
        }

        #endregion //IDisposable Members

        #region Helper classes

        protected class FATComparer : IComparer<byte[]>
        {
            readonly ASCIIEncoding m_encASCII = new ASCIIEncoding();

            public int Compare(byte[] _aryA, byte[] _aryB)
            {
                string strA = m_encASCII.GetString(_aryA, FILE_NAME_OFFSET, FILE_NAME_FIELD_LENGTH);
                string strB = m_encASCII.GetString(_aryB, FILE_NAME_OFFSET, FILE_NAME_FIELD_LENGTH);
                // Ordinal comparison via CompareTo on strings is culture-sensitive, which matches
                // String.Compare in the binary search.
                return strA.CompareTo(strB);
            }
        }

        #endregion //Helper classes
    }

} //end of namespace
