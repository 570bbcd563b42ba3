/*
 * A framed image control for one image, identified by FileBlobGuid, that can be marked as selected
 * and raises OnPress when tapped. The constructor flag picks the child view: stretch mode uses an
 * ImageButton scaled to fill the frame, and otherwise an ImageView is used. A click passes through
 * a time check that is shared with the other Biome buttons, and then either plays a short
 * shrink-and-restore animation or raises OnPress straight away. Selection only changes the frame's
 * background colour, and Dispose unhooks the click handler and clears the image.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Helpers;


namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeImageButton : FrameLayout
    {
        /// <summary>
        /// Minimum gap in milliseconds between two accepted presses, measured against
        /// Environment.TickCount.
        /// </summary>
        private const int MULTI_CLICK_DELAY = 350;

        public bool UseAnimation { get; set; }
        ImageButton m_imageButton;
        ImageView m_imageView;

        private bool m_strechImage;
        /// <summary>
        /// Gets wether or not this image button is seleceted.
        /// </summary>
        /// <value>Boolean value wether or not this image button is selected.</value>
        public bool IsSelected { get; private set; }
        /// <summary>
        /// The indentifier for the image this image button displays.
        /// </summary>
        /// <value>Guid for the image.</value>
        public Guid FileBlobGuid { get; set; }

        public EventHandler OnPress;

        bool MultiClickDelay = true;

        /// <summary>
        /// m_strechImage keeps its default of false here, so buttons inflated from layout XML
        /// always get the plain ImageView.
        /// </summary>
        public BiomeImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public BiomeImageButton(Context _context) : this(_context, false)
        {
        }
        public BiomeImageButton(Context _context, bool _strechImage) : base(_context)
        {
            this.m_strechImage = _strechImage;
            Initialize();
        }

        /// <summary>
        /// The bitmap must go to whichever child Initialize created, because the other child is
        /// null.
        /// </summary>
        public void LoadImage(Bitmap _bmp)
        {
            if (this.m_strechImage)
                m_imageButton.SetImageBitmap(_bmp);
            else
                m_imageView.SetImageBitmap(_bmp);
        }

        public void UnloadImage()
        {
            try
            {
                if (m_strechImage)
                {
                    if (m_imageButton != null)
                        m_imageButton.SetImageBitmap(null);
                }
                else
                {
                    if (m_imageView != null)
                        m_imageView.SetImageBitmap(null);
                }
            }
            catch(Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }

        /// <summary>
        /// Only one of the two children is ever created. Both fill the frame and are centred, with
        /// transparent backgrounds, so the frame's own colour shows around the image when
        /// ShowSelected sets it.
        /// </summary>
        private void Initialize()
        {
            if (this.m_strechImage)
            {
                this.m_imageButton = new ImageButton(this.Context);
                this.m_imageButton.Click += m_imageButton_Click;
                this.m_imageButton.SetBackgroundColor(Color.Transparent);
                FrameLayout.LayoutParams p = new FrameLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent, GravityFlags.Center);
                m_imageButton.SetScaleType(ImageView.ScaleType.FitXy);
                this.SetBackgroundColor(Color.Transparent);
                this.AddView(m_imageButton, p);
            }
            else
            {
                
                this.m_imageView = new ImageView(Context);
                this.m_imageView.Click += m_imageButton_Click;
                this.m_imageView.SetBackgroundColor(Color.Transparent);
                FrameLayout.LayoutParams p = new FrameLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent, GravityFlags.Center);
                this.SetBackgroundColor(Color.Transparent);
                this.AddView(m_imageView, p);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a press passes when OnPress is set, the guid is not
        /// empty and MultiClickDelay is true, or else when more than 350 ms have passed since the
        /// shared tick. For example, with TickCount at 10400 and the last tick at 10000, the
        /// difference is 400, so the time test alone is enough.
        /// </summary>
        void m_imageButton_Click(object sender, EventArgs e)
        {
            if (this.OnPress != null && GuidHelper.IsNullOrEmpty(FileBlobGuid) == false && MultiClickDelay || TickCountDiff() > MULTI_CLICK_DELAY)
            {
                // The tick lives on BiomeButtonBase, so this press also restarts the delay window
                // for every other control that reads it.
                BiomeButtonBase.m_nTick = Environment.TickCount;
                PerformAnimation();
            }
        }

        /// <summary>
        /// Math.Abs keeps the difference positive even when TickCount wraps around to negative
        /// values.
        /// </summary>
        int TickCountDiff()
        {
            return Math.Abs(Environment.TickCount - BiomeButtonBase.m_nTick);
        }

        /// <summary>
        /// Shows the background that defines this as selected
        /// </summary>
        public void ShowSelected()
        {
            // The selection colour comes from the skin on every call, so a change to the skin
            // shows up on the next selection.
            Color selected_color = (Color)SkinManager.Instance.LoadComponentValue("Misc\\HorizontalImageScroll\\Colors\\color_Selection");
            this.SetBackgroundColor(selected_color);
            IsSelected = true;
        }
        /// <summary>
        /// Shows the background surounding this image button in the unselected state.
        /// </summary>
        public void Unselect()
        {
            IsSelected = false;
            this.SetBackgroundColor(Color.Transparent);
        }

        internal void PerformAnimation()
        {
            if (this.UseAnimation)
            {
                // Shrinks to 75% around the centre over 100 ms and plays back once in reverse, so
                // the full pulse lasts about 200 ms before OnAnimationEnd raises OnPress.
                ScaleAnimation animationScale = new ScaleAnimation(1.0f, 0.75f, 1.0f, 0.75f, Width / 2, Height / 2);
                animationScale.Interpolator = new AccelerateDecelerateInterpolator();
                animationScale.Duration = 100;
                animationScale.RepeatMode = RepeatMode.Reverse;
                animationScale.RepeatCount = 1;
                StartAnimation(animationScale);
            }
            else
                OnAnimationEnd();
        }

        protected override void OnAnimationEnd()
        {
            if (OnPress != null)
                OnPress(this, null);
        }
        /// <summary>
        /// Each branch removes the click handler before clearing and disposing its child, so no
        /// click can reach a half-disposed view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_imageButton != null)
            {
                m_imageButton.Click -= m_imageButton_Click;

                UnloadImage();

                m_imageButton.Dispose();

                m_imageButton = null;
            }

            if (m_imageView != null)
            {
                m_imageView.Click -= m_imageButton_Click;

                UnloadImage();

                m_imageView.Dispose();

                m_imageView = null;
            }
        }
    }
}
