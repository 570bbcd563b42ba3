/*
 * Merges two text files into one bundle under short names and checks that a second merge onto the
 * same output path reports false. It then unmerges the bundle into a new folder and compares each
 * restored file with its original text.
 */
using System.IO;
using NorreRex.LocalStorage.Helpers;
using Xunit;

namespace NorreRex.Tests
{
    public class FileMergeHelperTests
    {
        [Fact]
        public void MergedFilesUnmergeToTheirContents()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "first");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "second file");
            string merged = Path.Combine(dir, "merged.bin");
            // The first array gives the names stored in the bundle and the second the paths read
            // from disk, and unmerging recreates the files under those names.
            Assert.True(FileMergeHelper.MergeFiles(new[] { "a.txt", "b.txt" },
                new[] { Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt") }, merged));
            // This call targets the path written just above and must return false.
            Assert.False(FileMergeHelper.MergeFiles(new[] { "a.txt" }, new[] { Path.Combine(dir, "a.txt") }, merged));

            string outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            // The output folder is created beforehand, so UnMergeFiles only has to write files
            // into it.
            Assert.True(FileMergeHelper.UnMergeFiles(merged, outDir));
            Assert.Equal("first", File.ReadAllText(Path.Combine(outDir, "a.txt")));
            Assert.Equal("second file", File.ReadAllText(Path.Combine(outDir, "b.txt")));
        }
    }
}
