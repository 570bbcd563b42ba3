/*
 * A TextView with an optional rectangular border: when Border is true, OnDraw strokes four lines
 * of BorderColor and BorderWidth around the view's edges. Every constructor sets the defaults of
 * no border, a transparent colour and width 2.
 */
#region Using Directives

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

#endregion

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeTextView : TextView
    {
        #region Constructor

        /// <summary>
        /// Read at draw time; changing them does not redraw the view by itself.
        /// </summary>
        public bool Border { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public BiomeTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public BiomeTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        protected override void OnDraw(Canvas canvas)
        {
            using (Paint paint = new Paint())
            {
                if (Border == true)
                {
                    Paint borderPaint = new Paint();
                    borderPaint.Color = BorderColor;
                    borderPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    borderPaint.StrokeWidth = BorderWidth;

                    // Stroked lines are centred on their path, so insetting the top and left lines
                    // by half the width keeps them inside the view; width 2 gives offset 1.
                    int offset = BorderWidth / 2;

                    canvas.DrawLine(offset, offset, Width, offset, borderPaint);
                    canvas.DrawLine(Width, offset, Width, Height, borderPaint);
                    canvas.DrawLine(Width, Height, offset, Height, borderPaint);
                    canvas.DrawLine(offset, Height, offset, offset, borderPaint);
                }
            }
        }

        private void Initialize()
        {
            Border = false;
            BorderColor = Color.Transparent;
            BorderWidth = 2;
        }

        public BiomeTextView(Context _context) : base(_context)
        {
            Initialize();
        }
            
        #endregion
    }
}
