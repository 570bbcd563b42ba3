/*
 * Extension methods convert between System.Drawing.Rectangle (x, y, width, height) and Android
 * Rect (left, top, right, bottom); Rectangle(10, 20, 30, 40) becomes Rect(10, 20, 40, 60) and
 * back.
 */
using Android.Content;
using Android.Graphics;
using System.Drawing;

namespace NorreRex.Helpers
{
    public static class GraphicsHelper
    {
        public static Android.Graphics.Rect GetRect(this System.Drawing.Rectangle _rectangle )
        {
            return new Android.Graphics.Rect(_rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
        }

        public static System.Drawing.Rectangle GetRectangle(this Android.Graphics.Rect _rect )
        {
            return new System.Drawing.Rectangle(_rect.Left, _rect.Top, _rect.Width(), _rect.Height());
        }
    }
}
