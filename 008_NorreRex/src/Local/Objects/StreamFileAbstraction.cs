using System.IO;
using TagLib;

namespace NorreRex.Local.Objects
{
    /// <summary>
    /// Class is used to satisfy requirements for TagLib File Abstraction for 
    ///     metadata saving while streaming.
    /// </summary>
    public class StreamFileAbstraction : TagLib.File.IFileAbstraction
    {
        /// <summary>
        /// One stream serves both reading and writing, so the caller must supply a seekable,
        /// writable stream.
        /// </summary>
        Stream m_stream;

        public string Name
        {
            get;
            private set;
        }

        public Stream ReadStream
        {
            get { return m_stream; }
        }

        public Stream WriteStream
        {
            get { return m_stream; }
        }
        
        public StreamFileAbstraction(Stream _stream)
        {
            m_stream = _stream;
        }

        /// <summary>
        /// Closing is left to the owner of the stream, so TagLib cannot dispose it during metadata
        /// saving.
        /// </summary>
        public void CloseStream(Stream _stream)
        { }
    }
}
