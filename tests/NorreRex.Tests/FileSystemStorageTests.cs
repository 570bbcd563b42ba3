/*
 * Stores a blob under a server root plus a relative name and reads the same bytes back, then
 * deletes it. It also checks that the overload taking a source file path throws
 * FileNotFoundException for a file that does not exist.
 */
using System.IO;
using NorreRex.ServerMedia.Managers;
using Xunit;

namespace NorreRex.Tests
{
    public class FileSystemStorageTests
    {
        [Fact]
        public void StoredBlobReadsBackAndDeletes()
        {
            // The trailing separator is needed because the existence check below joins root and
            // name by plain string concatenation.
            string server = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            // The 250 and 0 bytes make sure values above 127 and zero bytes survive the round
            // trip.
            byte[] data = { 1, 2, 3, 250, 0, 7 };
            using (var storage = new FileSystemStorage())
            {
                storage.StoreBlobData(data, server, "client/blob.bin");
                Assert.Equal(data, storage.GetBlobData(server, "client/blob.bin"));

                storage.DeleteBlob(server, "client/blob.bin");
                Assert.False(File.Exists(server + "client/blob.bin"));
                Assert.Throws<FileNotFoundException>(() => storage.StoreBlobData(server + "missing.bin", server, "other.bin"));
            }
        }
    }
}
