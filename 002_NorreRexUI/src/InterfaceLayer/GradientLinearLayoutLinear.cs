/*
 * Fills the layout's whole canvas with a linear gradient drawn beneath its children. Initialize
 * creates the Paint and then calls SetGradient, which puts a new LinearGradient shader into that
 * Paint. OnDraw paints it before the base class draws, and Dispose frees both native objects.
 */
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Util;

namespace NorreRex.UI.InterfaceLayer
{
    public class GradientLinearLayoutLinear : LinearLayout
    {
        private Paint m_backgroundPaint;
        private LinearGradient m_gradient ;
        public Color Color1 {get; private set;}
        public Color Color2 {get; private set;}
        protected bool m_bDisposed = false;

        public GradientLinearLayoutLinear(Context context):base(context)
        {
            Initialize ();
        }

        public GradientLinearLayoutLinear(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize ();
        }

        public void SetGradient(Color _color1, Color _color2)
        {
            // The default gradient runs straight down from y 0 to y 100. With Clamp, every row
            // from y 100 downward takes _color2.
            SetGradient(0, 0, 0, 100, _color1, _color2);
        }

        public void SetGradient(float _x1, float _y1, float _x2, float _y2, Color _color1, Color _color2)
        {
            // Dispose memory aggressively.
            if (m_gradient != null)
            {
                // The old shader is taken out of the Paint before it is disposed, so the Paint is
                // not left holding a disposed shader.
                if (m_backgroundPaint != null) m_backgroundPaint.SetShader(null);
                m_gradient.Dispose();
            }

            Color1 = _color1;
            Color2 = _color2;
            m_gradient = new LinearGradient(_x1, _y1, _x2, _y2, Color1, Color2, Android.Graphics.Shader.TileMode.Clamp);
            // m_backgroundPaint is used here without a null check, so it must be created before
            // any call, as Initialize does.
            m_backgroundPaint.SetShader(m_gradient);
        }

        private void Initialize()
        {
            SetBackgroundColor(Color.White);

            m_backgroundPaint = new Paint ();
            SetGradient(0, 0, 0, 100, Color.White, Color.Black);
        }
            
        protected override void OnDraw(Canvas canvas)
        {
            // DrawPaint covers the whole canvas, so the gradient lies under whatever base.OnDraw
            // draws next.
            canvas.DrawPaint (m_backgroundPaint);

            base.OnDraw (canvas);
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose (_disposing);
				
            // Because of m_bDisposed, repeated Dispose calls free the Paint and shader only once,
            // while base.Dispose still runs every time.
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
        }
    }
}
