using System;

using Android.Content;
using Android.Graphics;
using Android.Views;

using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// Shows one horizontal line across its middle at the pen width being chosen. The width is
    /// scaled through GuiUtility like the pen of imDraw, so the preview matches the drawing.
    /// </summary>
    public class LinePreviewView : View
    {
        private Paint m_paint = new Paint();

        /// <summary>
        /// Pen width in DP. The caller calls Invalidate after setting it.
        /// </summary>
        public float Stroke { get; set; }

        public LinePreviewView(Context _context, float _stroke) : base(_context)
        {
            this.Stroke = _stroke;
            this.m_paint.Color = Color.Black;
            this.m_paint.AntiAlias = true;
            this.m_paint.StrokeCap = Paint.Cap.Round;
        }

        protected override void OnDraw(Canvas _canvas)
        {
            base.OnDraw(_canvas);

            this.m_paint.StrokeWidth = GuiUtility.ScaledFloat(this.Stroke, this.Context);
            float y = this.Height / 2f;
            float pad = this.m_paint.StrokeWidth / 2f;
            _canvas.DrawLine(pad, y, this.Width - pad, y, this.m_paint);
        }

        protected override void Dispose(bool _disposing)
        {
            if (_disposing && this.m_paint != null)
            {
                this.m_paint.Dispose();
                this.m_paint = null;
            }
            base.Dispose(_disposing);
        }
    }
}
