// Stands in for Java.Nio buffers, Java.Nio.Channels.FileChannel and Java.IO.RandomAccessFile (Mono.Android): a mapped buffer holds a copy of the file's bytes.
using System;
using System.IO;

namespace Java.Nio
{
    public abstract class Buffer : Java.Lang.Object
    {
        protected int position, limit, capacity;
        public int Position() => position;
        public Buffer Position(int newPosition) { position = newPosition; return this; }
        public Buffer Clear() { position = 0; limit = capacity; return this; }
    }

    public class ByteBuffer : Buffer
    {
        internal byte[] Bytes;
        protected ByteBuffer(byte[] bytes) { Bytes = bytes; capacity = limit = bytes.Length; }
        public byte[] ToArray() => Bytes;
        /// <summary>
        /// This stub checks neither the limit nor Java's BufferUnderflowException, and reading past
        /// the array's end throws IndexOutOfRangeException instead.
        /// </summary>
        public sbyte Get() => (sbyte)Bytes[position++];
        public ByteBuffer Get(byte[] dst) { Array.Copy(Bytes, position, dst, 0, dst.Length); position += dst.Length; return this; }
        public ByteBuffer Put(sbyte b) { Bytes[position++] = (byte)b; return this; }
        public ByteBuffer Put(byte[] src) { Array.Copy(src, 0, Bytes, position, src.Length); position += src.Length; return this; }
    }

    public abstract class MappedByteBuffer : ByteBuffer
    {
        protected MappedByteBuffer(byte[] bytes) : base(bytes) { }
        public MappedByteBuffer Load() => this;
        public abstract MappedByteBuffer Force();
    }
}

namespace Java.Nio.Channels
{
    public abstract class FileChannel : Java.Lang.Object
    {
        public abstract Java.Nio.MappedByteBuffer Map(MapMode mode, long position, long size);
        public abstract long Size();
        public virtual void Close() => Dispose();

        public sealed class MapMode : Java.Lang.Object
        {
            readonly string name;
            MapMode(string name) { this.name = name; }
            public static readonly MapMode ReadOnly = new MapMode("READ_ONLY");
            public static readonly MapMode ReadWrite = new MapMode("READ_WRITE");
            public static readonly MapMode Private = new MapMode("PRIVATE");
            public override string ToString() => name;
        }
    }
}

namespace Java.IO
{
    /// <summary>A file opened for reading (and writing with "rw").</summary>
    public class RandomAccessFile : Java.Lang.Object
    {
        readonly FileStream stream;
        public RandomAccessFile(string name, string mode)
        {
            stream = new FileStream(name, mode.Contains("w") ? FileMode.OpenOrCreate : FileMode.Open, mode.Contains("w") ? FileAccess.ReadWrite : FileAccess.Read);
        }
        public RandomAccessFile(File file, string mode) : this(file.AbsolutePath, mode) { }
        public Java.Nio.Channels.FileChannel Channel => new StreamChannel(stream);
        public long Length() => stream.Length;
        public void Seek(long pos) => stream.Position = pos;
        /// <summary>
        /// At end of file this gives 0, where Java's read returns -1.
        /// </summary>
        public int Read(byte[] buffer) => stream.Read(buffer, 0, buffer.Length);
        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public void Close() => stream.Dispose();
        protected override void Dispose(bool disposing) { if (disposing) stream.Dispose(); base.Dispose(disposing); }

        sealed class StreamChannel : Java.Nio.Channels.FileChannel
        {
            readonly FileStream stream;
            public StreamChannel(FileStream stream) { this.stream = stream; }
            public override long Size() => stream.Length;
            /// <summary>
            /// The bytes are copied when mapped, so later file changes are not seen and puts reach
            /// the file only through Force, unlike a real mapping, which shares the file's pages.
            /// </summary>
            public override Java.Nio.MappedByteBuffer Map(MapMode mode, long position, long size)
            {
                var bytes = new byte[size];
                stream.Position = position;
                int read = 0, n;
                while (read < size && (n = stream.Read(bytes, read, (int)size - read)) > 0) read += n;
                // A read-only buffer still takes puts here, where Java throws
                // ReadOnlyBufferException, but they never reach the file.
                return new Mapped(bytes, stream, position, mode != MapMode.ReadOnly && mode != MapMode.Private);
            }
        }

        sealed class Mapped : Java.Nio.MappedByteBuffer
        {
            readonly FileStream stream; readonly long at; readonly bool write;
            public Mapped(byte[] bytes, FileStream stream, long at, bool write) : base(bytes) { this.stream = stream; this.at = at; this.write = write; }
            public override Java.Nio.MappedByteBuffer Force()
            {
                if (write) { stream.Position = at; stream.Write(Bytes, 0, Bytes.Length); stream.Flush(); }
                return this;
            }
        }
    }
}
