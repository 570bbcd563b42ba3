/*
 * A FrameLayout that paints a radial gradient over its whole canvas before its children are drawn.
 * Initialize creates the Paint and installs a white-to-black gradient centred at (100, 100) with
 * radius 500. SetGradient swaps the shader, disposing the old one after unhooking it from the
 * paint. Beyond the radius, the edge colour repeats (Clamp).
 */
#region Using Directives

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

#endregion

namespace NorreRex.UI.InterfaceLayer
{
    public class GradientFrameLayoutRadial : FrameLayout
    {
        #region Member Variables
        private Paint m_backgroundPaint;
        private RadialGradient m_gradient;
        protected bool m_bDisposed;
        #endregion

        public Color Color1 { get; private set; }
        public Color Color2 { get; private set; }

        public GradientFrameLayoutRadial(Context context) : base(context)
        {
            Initialize();
        }

        public GradientFrameLayoutRadial(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public void SetGradient(Color _color1, Color _color2)
        {
            SetGradient(100, 100, 500, _color1, _color2);
        }

        /// <summary>
        /// Needs m_backgroundPaint, which Initialize creates before its first call and Dispose sets
        /// to null.
        /// </summary>
        public void SetGradient(float _x, float _y, float _radius, Color _color1, Color _color2)
        {
            if (m_gradient != null)
            {
                if (m_backgroundPaint != null)
                {
                    m_backgroundPaint.SetShader(null);
                }
                m_gradient.Dispose();
            }

            Color1 = _color1;
            Color2 = _color2;
            m_gradient = new RadialGradient(_x, _y, _radius, Color1, Color2, Shader.TileMode.Clamp);
            m_backgroundPaint.SetShader(m_gradient);
        }

        private void Initialize()
        {
            // Giving the layout a background makes it draw itself, so OnDraw runs; the gradient
            // then covers the white.
            this.SetBackgroundColor(Color.White);

            m_backgroundPaint = new Paint();
            SetGradient(100, 100, 500, Color.White, Color.Black);
        }

        protected override void OnDraw(Canvas canvas)
        {
            canvas.DrawPaint(m_backgroundPaint);

            base.OnDraw(canvas);
        }

        protected override void Dispose(bool _disposing)
        {
            // The flag makes a second Dispose skip the native releases; the base is still called
            // each time.
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                if (m_backgroundPaint != null)
                {
                    m_backgroundPaint.Dispose();
                    m_backgroundPaint = null;
                }
                if (m_gradient != null)
                {
                    m_gradient.Dispose();
                    m_gradient = null;
                }
            }

            base.Dispose(_disposing);
        }
    }
}
