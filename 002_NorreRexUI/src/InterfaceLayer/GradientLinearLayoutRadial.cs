/*
 * Fills the layout's whole canvas with a radial gradient drawn beneath its children. Initialize
 * creates the Paint and then calls SetGradient, which puts a new RadialGradient shader into that
 * Paint. OnDraw paints it before the base class draws, and Dispose frees both native objects.
 */
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer
{
    public class GradientLinearLayoutRadial : LinearLayout
    {
        private Paint m_backgroundPaint;
        private RadialGradient m_gradient ;
        public Color Color1 {get; private set;}
        public Color Color2 {get; private set;}
        protected bool m_bDisposed = false;

        public GradientLinearLayoutRadial(Context context):base(context)
        {
            Initialize ();
        }

        public GradientLinearLayoutRadial(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize ();
        }

        public void SetGradient(Color _color1, Color _color2)
        {
            // The default is centred at (100, 100) with radius 500. A point at (400, 500) lies
            // sqrt(300² + 400²) = 500 away, so with Clamp it and everything farther out take
            // _color2.
            SetGradient(100, 100, 500, _color1, _color2);
        }

        public void SetGradient(float _x, float _y, float _radius, Color _color1, Color _color2)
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
            m_gradient = new RadialGradient (_x, _y, _radius, Color1, Color2, Android.Graphics.Shader.TileMode.Clamp);
            // m_backgroundPaint is used without a null check, so Initialize must create the Paint
            // before it calls SetGradient.
            m_backgroundPaint.SetShader(m_gradient);
        }

        private void Initialize ()
        {
            SetBackgroundColor (Color.White);

            m_backgroundPaint = new Paint ();
            SetGradient(100, 100, 500, Color.White, Color.Black);
        }
            
        protected override void OnDraw(Canvas canvas)
        {
            // DrawPaint fills the whole canvas, so children drawn by base.OnDraw appear on top of
            // the gradient.
            canvas.DrawPaint (m_backgroundPaint);

            base.OnDraw (canvas);
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose (_disposing);
				
            // m_bDisposed makes sure the Paint and shader are freed once, even if Dispose is
            // called again.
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
