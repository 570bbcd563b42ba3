/*
 * Rotates a bitmap in place by a quarter turn, clockwise in RotateRight and counterclockwise in
 * RotateLeft, using Bitmap.RotateFlip without flipping.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace NorreRex.UI.Helpers
{
    class ImageUtility
    {
        public static void RotateRight(ref Bitmap _bmpSource)
        {
            _bmpSource.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }

        public static void RotateLeft(ref Bitmap _bmpSource)
        {
            _bmpSource.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }
    }
}
