/*
 * A LinearLayout that can draw a rectangular border in a chosen colour and stroke width on top of
 * its normal drawing. The border is off by default, with a transparent colour and a width of 2.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeLinearLayout : LinearLayout
    {
        public bool Border { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public BiomeLinearLayout(Context _context) : base(_context)
        {
            Initialize();
        }

        private void Initialize()
        {
            Border = false;
            BorderColor = Color.Transparent;
            BorderWidth = 2;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (Border)
            {
                Paint _paint = new Paint();
                _paint.Color = BorderColor;
                _paint.SetStyle(Paint.Style.Stroke);
                _paint.StrokeWidth = BorderWidth;

                // Half the stroke width moves the top and left lines inward so the whole stroke
                // stays inside the view. With width 2 the offset is 1, while the right and bottom
                // lines sit on Width and Height.
                int delta = BorderWidth / 2;

                canvas.DrawLine(delta, delta, Width, delta, _paint);
                canvas.DrawLine(Width, delta, Width, Height, _paint);
                canvas.DrawLine(Width, Height, delta, Height, _paint);
                canvas.DrawLine(delta, Height, delta, delta, _paint);
            }
        }
    }
}
