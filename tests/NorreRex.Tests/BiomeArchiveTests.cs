/*
 * Checks that a two-file archive, a table file plus a data file, keeps its entries after it is
 * closed and reopened. Entries are written through the byte-array insert, the stream insert and
 * the persist call, and one name is written twice. Each reopening checks the count, the sort flag,
 * the space the archive reports as compressable and the contents. A writable reopening then sorts
 * the table, and a last reopening checks name order, the same contents and a null for an unknown
 * name.
 */
using System;
using System.IO;
using System.Text;
using NorreRex.LocalStorage.LocalStorage;
using Xunit;

namespace NorreRex.Tests
{
    public class BiomeArchiveTests
    {
        [Fact]
        public void ArchiveWrittenReopenedAndReadBack()
        {
            // A GUID-named temp folder keeps repeated or parallel runs from opening an older
            // archive.
            string dir = Path.Combine(Path.GetTempPath(), "BiomeArchiveTests-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string fat = Path.Combine(dir, "skin.fat"), data = Path.Combine(dir, "skin.data");
            byte[] tile = new byte[] { 1, 2, 3, 4, 5 };
            byte[] text = Encoding.ASCII.GetBytes("hello archive");
            // The unchecked cast turns 0xFF336699 into a negative int without an overflow error,
            // and BitConverter then gives its four bytes in machine order.
            byte[] color = BitConverter.GetBytes(unchecked((int)0xFF336699));
            byte[] updated = Encoding.ASCII.GetBytes("updated, and longer than before");

            using (BiomeArchive archive = BiomeArchive.CreateArchive(fat, data))
            {
                archive.InsertFile(tile, "tiles/z1/x0/y0", (ushort)BiomeArchive.FileType.MapTile);
                archive.PersistFile(text, "readme", (ushort)BiomeArchive.FileType.String, false);
                using (MemoryStream stream = new MemoryStream(color))
                    archive.InsertFile(stream, "fill", (ushort)BiomeArchive.FileType.ColorBytes);
                // An existing name is updated in place of a second row.
                archive.PersistFile(updated, "readme", (ushort)BiomeArchive.FileType.String, false);
            }

            using (BiomeArchive archive = new BiomeArchive(fat, data, true))
            {
                // Three rows, not four, because the second "readme" write replaced the first.
                Assert.Equal(3, archive.Count);
                // Inserts leave the table unsorted, so lookups here must work without Sort having
                // run.
                Assert.False(archive.Sorted);
                // The test expects the 13 bytes of the first "hello archive" text, which the
                // longer update replaced.
                Assert.Equal(text.Length, archive.CompressableSpace);
                AssertReadBack(archive, tile, text: updated, color: color);
            }

            // Sorted, the lookup goes by binary search instead of a full scan.
            using (BiomeArchive archive = new BiomeArchive(fat, data, false))
                archive.Sort();
            using (BiomeArchive archive = new BiomeArchive(fat, data, true))
            {
                Assert.True(archive.Sorted);
                // Ordinal order puts "fill" before "readme" before "tiles/z1/x0/y0".
                Assert.Equal(new[] { "fill", "readme", "tiles/z1/x0/y0" }, archive.GetAllFileNames());
                AssertReadBack(archive, tile, text: updated, color: color);
                // This overload takes no type reference and returns null for a name that is not in
                // the table.
                Assert.Null(archive.GetFile("missing"));
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// One type variable is reused by ref, and each GetFile overwrites it, so each type
        /// assertion must follow its own read.
        /// </summary>
        private static void AssertReadBack(BiomeArchive _archive, byte[] tile, byte[] text, byte[] color)
        {
            ushort type = 0;
            Assert.Equal(tile, _archive.GetFile("tiles/z1/x0/y0", ref type));
            Assert.Equal((ushort)BiomeArchive.FileType.MapTile, type);
            Assert.Equal(text, _archive.GetFile("readme", ref type));
            Assert.Equal((ushort)BiomeArchive.FileType.String, type);
            Assert.Equal(color, _archive.GetFile("fill", ref type));
            Assert.Equal((ushort)BiomeArchive.FileType.ColorBytes, type);
        }
    }
}
