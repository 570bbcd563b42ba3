/*
 * A LinearLayout holding two gradient drawables meant for a glossy look: an oval top gradient and
 * a bottom gradient over the lower half. The four colours default to white, black, red and blue,
 * and SetColors replaces them. The drawables are built on the first OnDraw from the colours and
 * size at that moment. Dispose releases them once.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer
{
    // best bang for the buck shine thingy
    public class GradientLinearLayoutGloss : LinearLayout
    {
        GradientDrawable m_topGradient, m_bottomGradient;
        int m_colorA, m_colorB, m_colorC, m_colorD;

        protected bool m_bDisposed = false;

        public GradientLinearLayoutGloss(Context context) : base(context)
        {
            Initialize();
        }
        public GradientLinearLayoutGloss(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// The colours are only read when the gradients are first built, so calling this after the
        /// first draw does not change them.
        /// </summary>
        public void SetColors(int _colorA, int _colorB, int _colorC, int _colorD)
        {
            m_colorA = _colorA;
            m_colorB = _colorB;
            m_colorC = _colorC;
            m_colorD = _colorD;
        }

        private void Initialize()
        {
            this.SetColors(Color.White, Color.Black, Color.Red, Color.Blue); // defaults
        }

        protected override void OnDraw(Canvas canvas)
        {
            SetupGraphicsObjects(canvas);

            base.OnDraw(canvas);
        }

        private void SetupGraphicsObjects(Canvas _canvas)
        {
            try
            {
                // only have to setup once
                if (m_topGradient == null)
                {
                    // do the bg gradient that sits behind almost everything to give it a texture
                    m_topGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] {m_colorA, m_colorA, m_colorB} );
                    // The top gradient repeats colour A to hold it across the first two thirds
                    // before it fades to B, while the bottom one fades straight from C to D.
                    m_bottomGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { m_colorC, m_colorD});

                    // For a 200 by 120 view the offset is 10, giving the oval the bounds
                    // (-100,-50,300,70) and the bottom gradient (0,60,200,120).
                    int nBigCircleHeight = this.Height / 12;

                    m_topGradient.SetBounds(Width / -2, Height / -2 + nBigCircleHeight, (int)(Width * 1.5), (Height / 2) + nBigCircleHeight);
                    m_topGradient.SetShape(ShapeType.Oval);

                    // The bounds use the size at the first draw and are not updated if the view is
                    // resized later.
                    m_bottomGradient.SetBounds(0, Height / 2, Width, Height);
                }
            
            }
            catch(Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The flag makes repeated Dispose calls skip releasing the drawables again.
            if (m_bDisposed == false)
            {
                m_bDisposed = true;

                if (m_topGradient != null)
                {
                    m_topGradient.Dispose();
                    m_topGradient = null;
                }
                if (m_bottomGradient != null)
                {
                    m_bottomGradient.Dispose();
                    m_bottomGradient = null;
                }
            }

        }
    }
}
