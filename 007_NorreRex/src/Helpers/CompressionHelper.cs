/*
 * Compresses and restores byte arrays, strings and files in a framed form. The frame is a 4-byte
 * length of the uncompressed data, written with BitConverter in the machine's byte order, followed
 * by the GZip payload, or a Deflate payload when GZip writing throws. The string methods carry the
 * same frame as Base64 text over UTF-8 bytes. Decompression reads the length prefix to size its
 * output and skips it. It then tries GZip first and falls back to Deflate when GZip throws, so
 * either branch of compression can be read back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace NorreRex.Helpers
{
    public class CompressionHelper
    {
        /// <summary>
        /// Example: 1000 input bytes produce the prefix E8 03 00 00 on a little-endian machine,
        /// followed by the compressed bytes. Failures are logged and rethrown.
        /// </summary>
        public static byte[] Compress(byte[] _data)
        {
            try
            {
                using (MemoryStream output = new MemoryStream())
                {
                    try
                    {
                        // leaveOpen is true, so disposing the GZipStream, which writes the final
                        // block and footer, leaves output open for reading below.
                        using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
                        {
                            gzip.Write(_data, 0, _data.Length);
                            gzip.Flush();
                        }
                    }
                    catch (Exception e)
                    {
                        using (DeflateStream gzip = new DeflateStream(output, CompressionMode.Compress, true))
                        {
                            gzip.Write(_data, 0, _data.Length);
                            gzip.Flush();
                        }
                    }

                    // Rewinds before copying the whole stream out. The prefix is copied after the
                    // payload but into the first four bytes, so the order of the two BlockCopy
                    // calls does not matter.
                    output.Position = 0;

                    var originalStream = new byte[output.Length];
                    output.Read(originalStream, 0, originalStream.Length);
                    var resultStream = new byte[originalStream.Length + 4];

                    Buffer.BlockCopy(originalStream, 0, resultStream, 4, originalStream.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(_data.Length), 0, resultStream, 0, 4);

                    return resultStream;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Sizes the result from the prefix, so the returned array has exactly the recorded length,
        /// and skips the first 4 bytes before decompressing. Input shorter than 4 bytes makes
        /// BitConverter.ToInt32 throw. The Deflate fallback has no catch of its own.
        /// </summary>
        public static byte[] Decompress(byte[] _data)
        {
            byte[] originalStream = new byte[BitConverter.ToInt32(_data, 0)];

            try
            {
                using (var output = new MemoryStream())
                {
                    output.Write(_data, 4, _data.Length - 4);
                    output.Position = 0;

                    using (GZipStream gzip = new GZipStream(output, CompressionMode.Decompress))
                    {
                        gzip.Read(originalStream, 0, originalStream.Length);
                    }
                }
            }
            catch (Exception e)
            {
                using (var output = new MemoryStream())
                {
                    output.Write(_data, 4, _data.Length - 4);
                    output.Position = 0;

                    using (DeflateStream gzip = new DeflateStream(output, CompressionMode.Decompress))
                    {
                        gzip.Read(originalStream, 0, originalStream.Length);
                    }
                }
            }


            return originalStream;
        }

        /// <summary>
        /// Streams a framed file into a new file in 1024-byte chunks and does not use the stored
        /// length. FileMode.CreateNew makes this throw IOException when the target file already
        /// exists.
        /// </summary>
        public static void Decompress(string _compressedFile, string _decompressedFile)
        {
            FileStream fileStreamIn = null;
            FileStream fileStreamOut = null;
            GZipStream gzipStream = null;
            DeflateStream deflateStream = null;
           
            try
            {
                fileStreamIn = new FileStream(_compressedFile, FileMode.Open);
                byte[] bytes = new byte[4];
                // The length prefix is read and discarded; setting Position to 4 makes the skip
                // explicit before the decompressor takes over the input stream.
                fileStreamIn.Read(bytes, 0, 4);
                fileStreamIn.Position = 4;

                try
                {
                    gzipStream = new GZipStream(fileStreamIn, CompressionMode.Decompress);
                    fileStreamOut = new FileStream(_decompressedFile, FileMode.CreateNew);
                    var buffer = new byte[1024];
                    int bytesRead;

                    while ((bytesRead = gzipStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        fileStreamOut.Write(buffer, 0, bytesRead);
                    }
                }
                catch (Exception e)
                {
                    // Fallback when GZip decompression throws: the same input stream is handed to
                    // a DeflateStream.
                    deflateStream = new DeflateStream(fileStreamIn, CompressionMode.Decompress);
                    fileStreamOut = new FileStream(_decompressedFile, FileMode.CreateNew);
                    var buffer = new byte[1024];
                    int bytesRead;

                    while ((bytesRead = deflateStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        fileStreamOut.Write(buffer, 0, bytesRead);
                    }
                }
            }
            finally
            {
                // Each stream that was created is closed here, whether or not an exception
                // escaped.
                if (fileStreamIn != null)
                {
                    fileStreamIn.Close();
                    fileStreamIn.Dispose();
                }

                if (gzipStream != null)
                {
                    gzipStream.Close();
                    gzipStream.Dispose();
                }

                if (fileStreamOut != null)
                {
                    fileStreamOut.Close();
                    fileStreamOut.Dispose();
                }

                if (deflateStream != null)
                {
                    deflateStream.Close();
                    deflateStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and returns the framed, Base64 result of CompressToString;
        /// errors are logged and rethrown.
        /// </summary>
        public static string Compress(string _text)
        {
            try
            {
                return CompressToString(Encoding.UTF8.GetBytes(_text));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }


        /// <summary>
        /// Uses the same framing as Compress(byte[]): the prefix holds _buffer.Length and the whole
        /// frame is Base64-encoded.
        /// </summary>
        public static string CompressToString(byte[] _buffer)
        {
            try
            {
                using (MemoryStream output = new MemoryStream())
                {
                    try
                    {
                        using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
                        {
                            gzip.Write(_buffer, 0, _buffer.Length);
                        }

                    }
                    catch (Exception e)
                    {
                        using (DeflateStream gzip = new DeflateStream(output, CompressionMode.Compress, true))
                        {
                            gzip.Write(_buffer, 0, _buffer.Length);
                        }

                    }

                    output.Position = 0;

                    var originalStream = new byte[output.Length];
                    output.Read(originalStream, 0, originalStream.Length);

                    var resultStream = new byte[originalStream.Length + 4];

                    Buffer.BlockCopy(originalStream, 0, resultStream, 4, originalStream.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(_buffer.Length), 0, resultStream, 0, 4);

                    return Convert.ToBase64String(resultStream);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Counterpart of Compress(string). Null or empty text returns null. Otherwise the Base64
        /// is decoded, the prefix gives the number of bytes to read, and that buffer is decoded as
        /// UTF-8.
        /// </summary>
        public static string Decompress(string _compressedText)
        {
         
            if (!string.IsNullOrEmpty(_compressedText))
            {
                byte[] compressedZippedBytes = Convert.FromBase64String(_compressedText);
                
                using (var output = new MemoryStream())
                {
                    int size = BitConverter.ToInt32(compressedZippedBytes, 0);
                    output.Write(compressedZippedBytes, 4, compressedZippedBytes.Length - 4);

                    var buffer = new byte[size];
                    output.Position = 0;

                    try
                    {
                        using (GZipStream gzip = new GZipStream(output, CompressionMode.Decompress))
                        {
                            gzip.Read(buffer, 0, buffer.Length);
                        }
                    }
                    catch (Exception e)
                    {
                        using (DeflateStream gzip = new DeflateStream(output, CompressionMode.Decompress))
                        {
                            gzip.Read(buffer, 0, buffer.Length);
                        }
                    }

                    return Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                }
            }
            
            return null;
        }
    }
}
