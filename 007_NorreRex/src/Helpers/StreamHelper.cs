/*
 * Stream extension methods, plus a file layout that packs an index part and a data part into one
 * file. The CopyTo overloads differ only in where reading starts and whether it stops early, and
 * each moves data through a 61440-byte buffer. ReadInt, ReadChar and ReadString read fixed-size
 * values in the machine's byte order. CombineArchiveParts writes the data part, then the index
 * part, then the data length as an 8-byte value; SplitArchiveParts reads that trailing value to
 * cut the file back into its two parts. GetArchiveFileNames supplies both part names, index first
 * and data second.
 */
using System;
using System.IO;
using System.Text;

namespace NorreRex.Helpers
{
    public static class StreamHelper
    {

        /// <summary>
        /// Rewinds a seekable source before copying; a non-seekable source is copied from its
        /// current position. Returns the number of bytes copied.
        /// </summary>
        public static int CopyTo(this Stream _source, Stream _destination)
        {
            if (_source.CanSeek)
            {
                _source.Seek(0, SeekOrigin.Begin);
            }
            int iTotalBytesRead = 0;
            byte[] _buffer = new byte[61440];
            int bytesRead;

            while ((bytesRead = _source.Read(_buffer, 0, _buffer.Length)) > 0)
            {
                iTotalBytesRead += bytesRead;
                _destination.Write(_buffer, 0, bytesRead);
            }

            return iTotalBytesRead;
        }
        /// <summary>
        /// Same as the previous overload, except that resetStream false keeps the current position
        /// even on a seekable source.
        /// </summary>
        public static int CopyTo(this Stream _source, Stream _destination, bool resetStream)
        {
            if (_source.CanSeek && resetStream)
            {
                _source.Seek(0, SeekOrigin.Begin);
            }
            int iTotalBytesRead = 0;
            byte[] _buffer = new byte[61440];
            int bytesRead;

            while ((bytesRead = _source.Read(_buffer, 0, _buffer.Length)) > 0)
            {
                iTotalBytesRead += bytesRead;
                _destination.Write(_buffer, 0, bytesRead);
            }

            return iTotalBytesRead;
        }
        /// <summary>
        /// Copies from the absolute position _offset to the end of the source. Seek needs a
        /// seekable source.
        /// </summary>
        public static int CopyTo(this Stream _source, Stream _destination, long _offset)
        {
            _source.Seek(_offset, SeekOrigin.Begin);
            int iTotalBytesRead = 0;
            byte[] _buffer = new byte[61440];
            int bytesRead;

            while ((bytesRead = _source.Read(_buffer, 0, _buffer.Length)) > 0)
            {
                iTotalBytesRead += bytesRead;
                _destination.Write(_buffer, 0, bytesRead);
            }

            return iTotalBytesRead;
        }

        /// <summary>
        /// Copies at most _length bytes starting at _startPos and returns how many were written.
        /// Example: startPos 1000, length 200, 1208-byte source. The single read returns 208 bytes;
        /// 1000 + 208 &gt;= 1200, so only 1200 - 1000 = 200 bytes are written and the total becomes
        /// 200. If the source ends before the range does, the loop stops and the total is what was
        /// read.
        /// </summary>
        public static long CopyTo(this Stream _source, Stream _destination, long _startPos, long _length)
        {
            long lTotalBytesRead = 0;
            byte[] _buffer = new byte[61440];
            int bytesRead;

            long iCurrentRead = _startPos;

            _source.Seek(_startPos, SeekOrigin.Begin);
            while ((bytesRead = _source.Read(_buffer, 0, _buffer.Length)) > 0)
            {
                lTotalBytesRead += bytesRead;
                // iCurrentRead is the source position where this chunk starts, so the test asks
                // whether the chunk reaches the end of the range.
                if (iCurrentRead + bytesRead >= _startPos + _length)
                {
                    bytesRead = (int)(_startPos + _length - iCurrentRead);
                    _destination.Write(_buffer, 0, bytesRead);
                    lTotalBytesRead = iCurrentRead - _startPos + bytesRead;
                    break;
                }
                else
                {
                    _destination.Write(_buffer, 0, bytesRead);
                }
                iCurrentRead += bytesRead;
            }

            return lTotalBytesRead;
        }
        /// <summary>
        /// Copies _count bytes one at a time, starting at the source's current position.
        /// </summary>
        public static void WriteTo(this Stream _source, Stream _destination, int _count)
        {
            for (int i = 0; i < _count; i++)
            {
                byte[] _array = new byte[1];
                _source.Read(_array, 0, _array.Length);
                _destination.WriteByte(_array[0]);
            }
        }
        /// <summary>
        /// Reads from the current position, not from the start, until Read returns 0.
        /// </summary>
        public static byte[] ReadToEnd(this Stream _responseStream)
        {
            byte[] _buffer = new byte[61440];
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int num;
                while ((num = _responseStream.Read(_buffer, 0, _buffer.Length)) > 0)
                {
                    memoryStream.Write(_buffer, 0, num);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Four bytes become an Int32 through BitConverter, in the machine's byte order.
        /// </summary>
        public static int ReadInt(this Stream _stream)
        {
            byte[] _tempByteArray = new byte[4];
            _stream.Read(_tempByteArray, 0, 4);
            return BitConverter.ToInt32(_tempByteArray, 0);
        }
        /// <summary>
        /// Two bytes become one UTF-16 char.
        /// </summary>
        public static char ReadChar(this Stream _stream)
        {
            byte[] _tempByteArray = new byte[2];
            _stream.Read(_tempByteArray, 0, 2);
            return BitConverter.ToChar(_tempByteArray, 0);
        }
        /// <summary>
        /// Reads _length chars, which is 2 × _length bytes; _length 3 consumes 6 bytes.
        /// </summary>
        public static string ReadString(this Stream _stream, int _length)
        {
            StringBuilder builder = new StringBuilder(_length);
            for (int i = 0; i < _length; i++)
            {
                builder.Append(_stream.ReadChar());
            }
            return builder.ToString();
        }
        /// <summary>
        /// The combined file sits next to the input with its extension replaced by .fatdata, so
        /// parts b.fat and b.data give b.fatdata.
        /// </summary>
        public static string CombineArchiveParts(string _currentFilename, bool _bDelete)
        {
            string _newFilename = Path.Combine(Path.GetDirectoryName(_currentFilename), Path.GetFileNameWithoutExtension(_currentFilename));

            _newFilename += ".fatdata";

            CombineArchiveParts(_currentFilename, _newFilename, _bDelete);

            return _newFilename;
        }

        public static void CombineArchiveParts(string _currentFilename, string _newFilename, bool _bDelete)
        {
            //DYNGEN-70812 Getting final archive part names
            String[] _filenames = GetArchiveFileNames(_currentFilename);
            String _indexFilename = _filenames[0];
            String _dataFilename = _filenames[1];

            // Both parts must exist before anything is written. Any earlier output file is then
            // deleted so that File.Copy does not fail.
            if (!File.Exists(_indexFilename) || !File.Exists(_dataFilename))
            {
                throw new FileNotFoundException("Couldn't combine archive parts. Couldn't find file.", _currentFilename);
            }

            if (File.Exists(_newFilename))
            {
                File.Delete(_newFilename);
            }
            File.Copy(_dataFilename, _newFilename);

            using (FileStream _fsDestination = File.OpenWrite(_newFilename))
            {
                using (FileStream _fsSource = File.OpenRead(_indexFilename))
                {
                    // Captured before seeking to the end, this is the data part's length, which is
                    // also the offset where the index part begins. Example: a 1000-byte data part
                    // and a 200-byte index part give a 1208-byte file whose last 8 bytes hold
                    // 1000.
                    byte[] _seekPosition = BitConverter.GetBytes(_fsDestination.Length);
                    _fsDestination.Seek(0, SeekOrigin.End);
                    // resetStream is false because the newly opened index stream is already at
                    // position 0.
                    _fsSource.CopyTo(_fsDestination, false);
                    _fsDestination.Write(_seekPosition, 0, _seekPosition.Length);
                }
            }

            if (_bDelete)
            {
                File.Delete(_dataFilename);
                File.Delete(_indexFilename);
            }
        }

        public static String[] SplitArchiveParts(String _fileName, bool _bDelete)
        {

            return SplitArchiveParts(_fileName, _fileName, _bDelete);
        }

        /// <summary>
        /// Part names come from _newFileName, while bytes are read from _fileName. Existing part
        /// files are deleted first. Returns the names, index first.
        /// </summary>
        public static String[] SplitArchiveParts(String _fileName, String _newFileName, bool _bDelete)
        {

            //DYNGEN-70812 Getting final archive part names
            String[] _filenames = GetArchiveFileNames(_newFileName);
            String _indexFilename = _filenames[0];
            String _dataFilename = _filenames[1];

            if (!File.Exists(_fileName))
            {
                throw new FileNotFoundException("Couldn't split archive parts. Couldn't find file.", _fileName);
            }
            if (File.Exists(_indexFilename))
            {
                File.Delete(_indexFilename);
            }
            if (File.Exists(_dataFilename))
            {
                File.Delete(_dataFilename);
            }

            using (FileStream _fsDfs = File.Open(_fileName, FileMode.Open, FileAccess.ReadWrite))
            {
                using (FileStream _fsTmp2 = File.Create(_indexFilename))
                {
                    // Continuing the 1208-byte example, the trailer yields 1000 and the index
                    // length is 1208 - (1000 + 8) = 200.
                    _fsDfs.Seek(-8, SeekOrigin.End);
                    long _seekPosition = BitConverter.ToInt64(_fsDfs.ReadToEnd(), 0);
                    _fsDfs.CopyTo(_fsTmp2, _seekPosition, _fsDfs.Length - (_seekPosition + 8));

                    // Without deletion the data part is copied out to its own file. With deletion
                    // the combined file is truncated to the data length and, once the streams
                    // close, renamed to the data part name.
                    if (!_bDelete)
                    {
                        using (FileStream _fsDst = File.Create(_dataFilename))
                        {
                            _fsDfs.CopyTo(_fsDst, 0, _seekPosition);
                        }
                    }
                    else
                    {
                        _fsDfs.SetLength(_seekPosition);
                    }
                }
            }

            if (_bDelete)
            {
                File.Move(_fileName, _dataFilename);
            }
            return _filenames;
        }

        /// <summary>
        /// Upper-casing makes the check case-insensitive. b.MEDATA gives b.meidx and b.medata; any
        /// other extension, such as b.fatdata, gives b.fat and b.data.
        /// </summary>
        private static string[] GetArchiveFileNames(String _targetName)
        {
            string extension = Path.GetExtension(_targetName).ToUpper();
            string part = Path.Combine(Path.GetDirectoryName(_targetName), Path.GetFileNameWithoutExtension(_targetName));
            if (extension == ".MEIDX" || extension == ".MEDATA")
            {
                return new string[] { part + ".meidx", part + ".medata" };
            }
            else
            {
                return new string[] { part + ".fat", part + ".data" };
            }
        }
    }
}
