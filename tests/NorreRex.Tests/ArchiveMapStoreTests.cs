/*
 * Stores two tiles through ArchiveMapStore in a .fat archive, reopens it and reads them back. Tile
 * "0" is a solid colour and tile "01" is a 256×256 bitmap. Tile keys are digit strings, each extra
 * digit naming a quarter of its parent. A solid tile comes back as a 200-pixel-wide bitmap of that
 * colour. A key longer than MaxZoom is built from its parent's quarter, and a key never stored
 * gives null.
 */
using System;
using System.Drawing;
using System.IO;
using NorreRex.LocalStorage.MapStore;
using Xunit;

namespace NorreRex.Tests
{
    public class ArchiveMapStoreTests
    {
        [Fact]
        public void TilesStoredInTheArchiveAreReadBackAndDeeperOnesApproximated()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MapStoreTests-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "map.fat");
            using (var store = new ArchiveMapStore(path))
            using (var blue = new Bitmap(256, 256))
            {
                using (Graphics g = Graphics.FromImage(blue))
                {
                    g.Clear(Color.Blue);
                    // Lime covers x 0–127, y 128–255, the bottom-left quarter that digit 2 names.
                    g.FillRectangle(Brushes.Lime, 0, 128, 128, 128);
                }
                // With MaxZoom 2, "012" (three digits) is one level deeper. It comes from the
                // bottom-left 128×128 quarter of "01", scaled to 256, so both (10,10) and
                // (128,128) read Lime.
                store.MaxZoom = 2;
                store.AddTile("0", Color.Red);
                store.AddTile("01", blue);
            }

            using (var store = new ArchiveMapStore(path))
            {
                using (Bitmap fill = store.GetTile("0"))
                {
                    // A tile stored as a colour comes back 200 pixels wide, not 256.
                    Assert.Equal(200, fill.Width);
                    Assert.Equal(Color.Red.ToArgb(), fill.GetPixel(100, 100).ToArgb());
                }
                using (Bitmap tile = store.GetTile("01"))
                    AssertNear(Color.Blue, tile.GetPixel(10, 10));
                // Deeper than MaxZoom: the parent's quarter named by the extra digit (2: bottom left), scaled up.
                using (Bitmap deeper = store.GetTile("012"))
                {
                    Assert.Equal(256, deeper.Width);
                    AssertNear(Color.Lime, deeper.GetPixel(128, 128));
                    AssertNear(Color.Lime, deeper.GetPixel(10, 10));
                }
                Assert.Null(store.GetTile("1"));
            }
            Directory.Delete(dir, true);
        }

        // Bitmap tiles are stored as JPEG, so a colour comes back within a step or two.
        private static void AssertNear(Color _expected, Color _pixel)
        {
            // The three channel differences must add up to under 12. For example, R 0, G 3 and B
            // 250 against blue gives 8, which passes.
            Assert.True(Math.Abs(_expected.R - _pixel.R) + Math.Abs(_expected.G - _pixel.G) + Math.Abs(_expected.B - _pixel.B) < 12, _pixel.ToString());
        }
    }
}
