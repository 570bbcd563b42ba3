/*
 * A TextView that paints a rectangular border over its text in BorderColor at BorderWidth, and
 * raises OnClick through FireClicked for IClickableElement. The border is drawn in Draw after the
 * base text, so it sits on top of the content.
 */
using System;

using Android.Content;

using Android.Widget;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Android.Views;
using Android.Graphics;
using Android.Views.Animations;
using Java.Lang;
using NorreRex.UI.ControlLayer.Interfaces;

using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.GridViews
{
    public class NormelorBorderTextView : TextView, IClickableElement
    {
        public Guid QuestionGuid { get; set; }
        public Guid QuestionTypeGuid { get; set; }
        public bool NavOnTouch { get; set; }
        public bool Enable { get; set; }

        public NormelorBorderTextView(Context context)
            : base(context)
        {
            Initalize();
        }

        /// <summary>
        /// All three constructors call this. It sets nothing, so the Guid and flag properties keep
        /// their default values.
        /// </summary>
        void Initalize()
        {
           
        }

        void PerformAnimation()
        {
            ScaleAnimation testanim = new ScaleAnimation(1, .75f, 1, .75f, Width / 2, Height / 2);
            testanim.Interpolator = new AccelerateDecelerateInterpolator();
            testanim.Duration = 100;
            testanim.RepeatMode = RepeatMode.Reverse;
            testanim.RepeatCount = 1;



            // The set shares its interpolator with its children. Only the alpha animation is
            // added, so the view fades from half to full opacity in 50 ms and then does so once
            // more, because RepeatCount 1 with Restart runs it twice.
            AnimationSet warper = new AnimationSet(true);
            AlphaAnimation appearDisappear = new AlphaAnimation(.5f, 1);
            appearDisappear.Interpolator = new AccelerateDecelerateInterpolator();
            appearDisappear.Duration = 50;

            appearDisappear.RepeatMode = RepeatMode.Restart;
            appearDisappear.RepeatCount = 1;
            warper.AddAnimation(appearDisappear);


            StartAnimation(warper);
        }

        public NormelorBorderTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initalize();
        }

        public NormelorBorderTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initalize();
        }
                
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        
        public override void Draw(Android.Graphics.Canvas canvas)
        {
            base.Draw(canvas);

            Paint paint = new Paint();

            // new properties
            paint.Color = BorderColor;
            paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
            paint.StrokeWidth = BorderWidth;

            // Half the stroke, used to move the top and left lines inward so the centred stroke
            // stays inside the view. For BorderWidth 6 the top line runs at y = 3; integer
            // division gives 2 for a width of 5.
            int padding = BorderWidth/2;
            // draw
            canvas.DrawLine(padding, padding, Width, padding, paint);      // R-T (right-top)
            canvas.DrawLine(Width, padding, Width, Height, paint);          // right-bottom
            canvas.DrawLine(Width, Height, padding, Height, paint);        // left-bottom
            canvas.DrawLine(padding, Height, padding, padding, paint);      // left-top
        }

        #region IClickableElement Members

        public event ClickedDelegate OnClick;

        public event LongClickedDelegate OnLongClick;

        public event RightButtonClickedDelegate OnRightButtonClick;

        
        /// <summary>
        /// Does nothing when no handler is subscribed. OnLongClick and OnRightButtonClick are never
        /// raised in this class.
        /// </summary>
        public void FireClicked()
        {
            if (this.OnClick != null)
            {
                OnClick(this,0);
            }
        }

        #endregion
    }
}
