/*
 * Names Windows message identifiers by their numeric codes, for comparison against incoming window
 * message numbers.
 */
namespace NorreRex.UI.Helpers
{
    public enum WM
    {
        LBUTTONUP = 0x0202,
        LBUTTONDOWN = 0x0201,
        KEYDOWN = 0x100,
        KEYUP = 0x101,
        MOUSEMOVE = 0x0100,
        PAINT = 0x000F,
        LBUTTONDBLCLK = 0x203,
        TABLET_QUERYSYSTEMGESTURESTATUS = 0x02CC
    }
}
