/*
 * Packs several files into one container file and unpacks them again. MergeFiles writes a 4-byte
 * file count, then one header per file, then the file contents back to back. Each header is a
 * 4-byte size, a 4-byte name length, and the name as 2-byte chars. UnMergeFiles reads that layout
 * in the same order. Sizes are known only after copying, so the headers are first written with
 * size 0 and then overwritten in place.
 */
#region

using System.IO;
using NorreRex.Helpers;

#endregion

namespace NorreRex.LocalStorage.Helpers
{
    public static class FileMergeHelper
    {
        /// <summary>
        /// A container that declares 50 or more files is not unpacked.
        /// </summary>
        private const int MAX_FILES = 50;

        public static bool MergeFiles(string[] _fileNames, string[] _fileLocations, string _finalFileName)
        {
            // Returns false without touching the disk when the target already exists, the two
            // arrays differ in length, or no files are given. FileMode.CreateNew below also
            // refuses an existing file.
            if (!File.Exists(_finalFileName) && _fileNames.Length == _fileLocations.Length && _fileNames.Length != 0)
            {
                int count = _fileNames.Length;
                int[] _fileSizes = new int[count];
                using (var output = new FileStream(_finalFileName, FileMode.CreateNew))
                {
                    var countInBytes = System.BitConverter.GetBytes(count);
                    writeBytes(output, countInBytes);
                    for (int i = 0; i < count; i++)
                    {
                        // Placeholder headers with size 0 reserve the space. For example, a
                        // 5-character name takes 4 + 4 + 10 = 18 bytes of header.
                        WriteFileHeader(_fileNames[i], 0, output);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        // A missing source file is skipped, so its size stays 0 and its header
                        // records an empty entry.
                        if (File.Exists(_fileLocations[i]))
                            using (Stream fileData = new FileStream(_fileLocations[i], FileMode.Open)) _fileSizes[i] = StreamHelper.CopyTo(fileData, output);
                    }
                    // Offset 4 is just past the count. The rewritten headers use the same names
                    // and so have the same lengths, which makes them land exactly over the
                    // placeholders.
                    output.Seek(4, SeekOrigin.Begin);
                    for (int i = 0; i < count; i++)
                    {
                        WriteFileHeader(_fileNames[i], _fileSizes[i], output);
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        private static void WriteFileHeader(string _fileName, int _fileSize, FileStream stream)
        {
            string _filename = _fileName;
            var filesizeBytes = System.BitConverter.GetBytes(_fileSize);
            writeBytes(stream, filesizeBytes);
            filesizeBytes = System.BitConverter.GetBytes(_filename.Length);
            writeBytes(stream, filesizeBytes);
            foreach (var c in _filename)
            {
                // BitConverter.GetBytes on a char yields 2 bytes, so a name takes twice its length
                // in bytes.
                filesizeBytes = System.BitConverter.GetBytes(c);
                writeBytes(stream, filesizeBytes);
            }
        }

        private static void writeBytes(Stream _stream, byte[] _bytes)
        {
            _stream.Write(_bytes, 0, _bytes.Length);
        }

        /// <summary>
        /// Resolves both paths to full form and adds a trailing separator to the folder, so a
        /// sibling named dest2 does not match a folder named dest. An empty folder means the
        /// current directory, and the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string _folder, string _path)
        {
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(_folder) ? "." : _folder);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullFolder += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(_path);
            return fullPath.StartsWith(fullFolder, System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool UnMergeFiles(string _fileLocation, string _fileDestination)
        {
            if (File.Exists(_fileLocation))
            {
                using (Stream input = new FileStream(_fileLocation, FileMode.Open))
                {
                    int count = StreamHelper.ReadInt(input);
                    if (count < MAX_FILES)
                    {
                        int[] _fileSizes = new int[count];
                        var _fileNames = new string[count];
                        for (int i = 0; i < count; i++)
                        {
                            _fileSizes[i] = StreamHelper.ReadInt(input);
                            int _filenameSize = StreamHelper.ReadInt(input);
                            _fileNames[i] = Path.Combine(_fileDestination, StreamHelper.ReadString(input, _filenameSize));
                            // Every header is read and every destination path checked before any
                            // output file is created. A name that resolves outside
                            // _fileDestination therefore returns false with nothing written.
                            if (!IsInsideFolder(_fileDestination, _fileNames[i]))
                                return false;
                        }
                        for (int i = 0; i < count; i++)
                        {
                            using (Stream output = new FileStream(_fileNames[i], FileMode.Create))
                            {
                                // Contents are read in header order, and each output file receives
                                // exactly its recorded number of bytes from the input.
                                StreamHelper.WriteTo(input, output, _fileSizes[i]);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }
    }
}
