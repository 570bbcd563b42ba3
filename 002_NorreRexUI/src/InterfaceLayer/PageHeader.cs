using System;
using Android.Content;
using Android.Widget;
using Android.Views.Animations;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Text;
using System.Timers;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer
{
	/// <summary>
	/// Page header. It is a simple header, consisting
	/// of top and bottom text, and has the standard two-tone shading.
	/// </summary>
    public class PageHeader : LinearLayout
    {
		/// <summary>
		/// Occurs when the header is pressed.
		/// </summary>
        public EventHandler OnPress;

		/// <summary>
		/// Occurs when the logs should be sent.
		/// </summary>
        public EventHandler OnSendLogs;

		private Mode m_mode;

        /// <summary>
        /// Share of the height given to the top band; a 100 px header gets a 28 px band.
        /// </summary>
        private const double const_TOP_PERCENTAGE = 0.28;
        /// <summary>
        /// Top text size as a share of the band; the 28 px band gives size 22.
        /// </summary>
        private const double const_FONT_SIZE_TOP_PERCENTAGE = 0.8;
        /// <summary>
        /// Lower text size as a share of the top text size; size 22 gives 19.
        /// </summary>
        private const double const_FONT_SIZE_BOTTOM_PERCENTAGE = 0.88;
        private const float const_TEXT_SIZE = 12f;

		/// <summary>
		/// Mode enumeration
		/// </summary>
        public enum Mode
        {
            /// <summary>
            /// Blue mode
            /// </summary>
            Blue,
			/// <summary>
			/// Black mode
			/// </summary>
            Black,
			/// <summary>
			/// Yellow mode
			/// </summary>
            Yellow,
			/// <summary>
			/// Green mode
			/// </summary>
            Green,
			/// <summary>
			/// Purple mode
			/// </summary>
            Purple,
			/// <summary>
			/// Input Required Mode
			/// </summary>
            InputRequired,

            // Names the Touch Mobile (017) callers use for the members above.
            Default = Blue,
            Asset = Blue,
            AssetBlue = Blue,
            UpperLower = Blue,
            Inspection = Yellow,
            Form = Green,
            FormGreen = Green,
            Color = Black,
            GRAY = Black,
            Overdue = Purple,
            RED = InputRequired,
            StatusRed = InputRequired,
            DocList = Blue
        };

		/// <summary>
		/// Gets or sets the mode.
		/// </summary>
		/// <value>The mode.</value>
        public Mode CurrentMode 
		{ 
			get 
			{
				return m_mode;
			}

			set 
			{
				// Setting the mode reloads all colours straight away, so it can change at runtime.
				m_mode = value;
				SetColors();
			}
		}

		/// <summary>
		/// Sets the colors.
		/// </summary>
        private void SetColors ()
        {
            // Every Mode value maps to a colour set of the same name; a new Mode needs a case here
            // and matching skin entries.
            String strColorSet = "";

            switch (m_mode)
            {
                case Mode.Black:
                    strColorSet = "Black";
                    break;
                case Mode.Blue:
                    strColorSet = "Blue";
                    break;
                case Mode.Yellow:
                    strColorSet = "Yellow";
                    break;
                case Mode.Green:
                    strColorSet = "Green";
                    break;
                case Mode.Purple:
                    strColorSet = "Purple";
                    break;
                case Mode.InputRequired:
                    strColorSet = "InputRequired";
                    break;
            }

            // Skin keys are built as Common\Headers\Colorsets\<set>\color_<part>, for example
            // color_Top and color_TextBottom.
            string strColorPath = "Common\\Headers\\Colorsets\\" + strColorSet + "\\color_";
            m_topPaint.Color = (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "Top");
            m_topTextPaint.Color = (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "TextTop");
            m_topTextPaint.SetShadowLayer(2, 2, 2, (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "TextTopShadow"));

            // The view background provides the lower band; only the top band is painted in
            // DrawTopAndBottom.
            SetBackgroundColor ((Color)SkinManager.Instance.LoadComponentValue(strColorPath + "Bottom"));
            m_lowerTextPaint.Color = (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "TextBottom");
            m_lowerTextPaint.SetShadowLayer(2, 2, 2, (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "TextBottomShadow"));

            m_shadowPaint.Color = (Color)SkinManager.Instance.LoadComponentValue(strColorPath + "Shadow");
        }

        private Paint m_topPaint, m_shadowPaint;
        private TextPaint m_topTextPaint, m_lowerTextPaint;

        private bool m_bDisposed = false;

        /// <summary>
        /// Whether pressing the header plays the scale animation before raising OnPress.
        /// </summary>
        public bool UseButtonAnimation;

        /// <summary>
		/// Gets or sets a value indicating whether to show the reference mediaicon.
		/// </summary>
		/// <value><c>true</c> if show reference mediaicon; otherwise, <c>false</c>.</value>
		public bool ShowRefMediaIcon 
		{ 
			get 
			{
				return m_showRefMediaIcon;
			
			} 
			set 
			{
				// Turning either icon on or off also turns the press animation on or off, so set
				// UseButtonAnimation after these if it must differ.
				UseButtonAnimation = value;
				m_showRefMediaIcon = value;
			} 
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show the GPS icon.
		/// </summary>
		/// <value><c>true</c> if show GPS icon; otherwise, <c>false</c>.</value>
        public bool ShowGpsIcon
        {
            get
            {
                return m_showGpsIcon;

            }
            set
            {
                // Like ShowRefMediaIcon, this overwrites UseButtonAnimation; whichever of the two
                // is set last wins.
                UseButtonAnimation = value;
                m_showGpsIcon = value;
            }
        }

        private System.Timers.Timer m_timer = new System.Timers.Timer();
        private Android.Widget.TextView m_TextView;
        private Bitmap m_refMediaIcon;
        private bool m_showRefMediaIcon = false;
        private Bitmap m_gpsIcon;
        private bool m_showGpsIcon = false;

		/// <summary>
		/// Gets or sets the text top.
		/// </summary>
		/// <value>The text top.</value>
        public string TextTop
        {
            get
            {
                return m_strTop;
            }
            set
            {
                m_strTop = value;
                // Null becomes an empty string so drawing and SetupFakeText always get a string.
                if (m_strTop == null) m_strTop = "";
                SetupFakeText();
                Invalidate();
            }
        }
        private String m_strTop = "";

		/// <summary>
		/// Gets or sets the text lower.
		/// </summary>
		/// <value>The text lower.</value>
        public string TextLower
        {
            get
            {
                return m_strLower;
            }
            set
            {
                m_strLower = value;
                if (m_strLower == null) m_strLower = "";
                SetupFakeText();
                Invalidate();
            }
        }
        private String m_strLower = "";

        /// <summary>
        /// Sets up fake text. This is necessary so that we can use the built-in text rects to handle the text 
        /// scaling rules for the header, while at the same time displaying
        /// vertically centered text. To do this, we need one text view with an appropriately sized string formatted
        /// with newlines and displayed in transparent color. Our internals then take care of the rest.
        /// </summary>
        private void SetupFakeText()
        {
            if(!string.IsNullOrEmpty(m_strTop))
            {
                if(!string.IsNullOrEmpty(m_strLower))
                {
                    // The three blank lines hold space between the two texts so the hidden view is
                    // tall enough for both.
                    m_TextView.Text = string.Format("{0}\n\n\n{1}", m_strTop, m_strLower);
                    return;
                }
                else
                {
                    m_TextView.Text = m_strTop;
                    return;
                }
            }
            else
            {
                // When both texts are empty the hidden view keeps its earlier text.
                if(!string.IsNullOrEmpty(m_strLower))
                {
                    m_TextView.Text = m_strLower;
                    return;
                }
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.PageHeader"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
        public PageHeader (Context context):base(context)
        {
            Initialize ();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.PageHeader"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attributes.</param>
        public PageHeader (Context context, IAttributeSet attrs):base(context, attrs)
        {
            Initialize ();
        }

		/// <summary>
		/// Dispose the specified _disposing.
		/// </summary>
		/// <param name="_disposing">If set to <c>true</c> disposing.</param>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The timer is released on every call; the other resources only on the first.
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
				
			if (!m_bDisposed)
			{
                m_bDisposed = true;

                m_topPaint.Dispose();
                m_shadowPaint.Dispose ();

				m_topTextPaint.Dispose ();
				m_lowerTextPaint.Dispose ();

                if (m_refMediaIcon != null)
                {
                    m_refMediaIcon.Dispose();
                }

                if(m_gpsIcon != null)
                {
                    m_gpsIcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread, so OnSendLogs handlers must marshal any UI
        /// work.
        /// </summary>
        private void timer_Elapsed (object sender, ElapsedEventArgs e)
        {
            // Stopping here makes a long hold send logs once even though AutoReset is true.
            m_timer.Stop ();
            if (OnSendLogs != null)
            {
                OnSendLogs (this, null);
            }
        }

		/// <summary>
		/// Initialize this instance.
		/// </summary>
        private void Initialize ()
        {
            // Holding the header for 5 seconds raises OnSendLogs.
            m_timer.Interval = 5000.0;
            m_timer.AutoReset = true;
            m_timer.Elapsed += new ElapsedEventHandler (timer_Elapsed);
            // These also reset UseButtonAnimation to false.
            ShowRefMediaIcon = false;
            ShowGpsIcon = false;

            m_refMediaIcon = (Bitmap)SkinManager.Instance.LoadComponentValue("PageBase\\" 
                                                                            + "TwoButtonPage\\" 
                                                                            + "FourButtonPage\\" 
                                                                            + "pInputBase\\" 
                                                                            + "pRefMedia\\" 
                                                                            + "img_RefMedia");

            m_gpsIcon = (Bitmap)SkinManager.Instance.LoadComponentValue("PageBase\\" 
                                                                        + "TwoButtonPage\\" 
                                                                        + "FourButtonPage\\" 
                                                                        + "pInputBase\\" 
                                                                        + "pGpsicon");

            // Paints are created before SetColors at the end, which assigns their colours.
            m_topPaint = new Paint ();
            m_topPaint.StrokeWidth = 10;
            m_topPaint.SetStyle(Paint.Style.Fill);
            
			m_shadowPaint = new Paint ();
			m_shadowPaint.StrokeWidth = 10;
			m_shadowPaint.SetShadowLayer(5, 0, 2, Color.Black);

			m_topTextPaint = new TextPaint();
			m_topTextPaint.FakeBoldText = true;
			m_topTextPaint.AntiAlias = true;
			m_topTextPaint.TextAlign = Paint.Align.Center;
			m_topTextPaint.TextSize = 10f;
			m_topTextPaint.SetShadowLayer(2, 2, 2, Color.Black);

            m_lowerTextPaint = new TextPaint();
            m_lowerTextPaint.FakeBoldText = true;
            m_lowerTextPaint.AntiAlias = true;
            m_lowerTextPaint.TextAlign = Paint.Align.Left;
            m_lowerTextPaint.TextSize = 10.0f;
            m_lowerTextPaint.SetShadowLayer(2, 2, 2, Color.Black);

            m_TextView = new Android.Widget.TextView(base.Context);
            // The text view is transparent: it only sizes the layout, and the visible text is
            // drawn in DrawTopAndBottom.
            m_TextView.SetTextColor(Color.Transparent);
            m_TextView.SetTextSize(Android.Util.ComplexUnitType.Dip, Helpers.GuiUtility.GetFontSizeAsDP(const_TEXT_SIZE, Context));
            AddView(m_TextView);

            // The handler leaves the event unhandled, so the Up event may not reach it; then the
            // timer keeps running and long-press fires anyway.
            Touch += new EventHandler<Android.Views.View.TouchEventArgs>(PageHeader_Touch);

			SetColors ();
        }

        private void PageHeader_Touch(object sender, Android.Views.View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    m_timer.Start();
                    break;

                case MotionEventActions.Up:
                    // Only fire this event if it happened less than a second
                    // after the touch happened. Otherwise consider it a hold.
                    if ((e.Event.EventTime - e.Event.DownTime) < 1000)
                    {
                        PageHeader_Click(sender, e);
                    }
                    // Releasing before 5 seconds cancels the pending send-logs request.
                    m_timer.Stop();
                    break;

                default:
                    break;
            }
        }

        private void PageHeader_Click(object sender, EventArgs e)
        {
            PerformAnimation ();
        }

        public override void Draw (Canvas _canvas)
        {
            // The header is painted after the base draw, so it covers children, including the
            // hidden text view.
            base.Draw (_canvas);

            DrawTopAndBottom (_canvas);
        }

        /*
         * Draw Top and Bottom
         * 
         * This funky little method automatically draws the top and bottom of the header, based on
         * the current mode. For example, purple mode only draws the top color, whereas the other
         * colors draw both top and bottom.
         */
        private void DrawTopAndBottom (Canvas _canvas)
        {
            int topMargin = (int)((double)Height * const_TOP_PERCENTAGE);

            if (CurrentMode == Mode.Purple)
            {
                // In Purple mode the top band fills the whole height and no lower text is drawn.
                topMargin = Height;
            }

            // The shadow is ridiculously finnicky, so cheating the numbers a little.
            _canvas.DrawLine(-5, topMargin - 8, Width + 5, topMargin - 8, m_shadowPaint);

            _canvas.DrawRect(0, 0, Width, topMargin, m_topPaint);

            if (ShowRefMediaIcon)
            {
                // Icons are square, 70% of the height per side, sitting at the bottom; 100 px high
                // means a 70 px icon from y=30 to 100.
                double refMediaLeft = Width - (Height * 0.7);
                double refMediaTop = Height * 0.3;
                double refMediaRight = refMediaLeft + (Height * 0.7);
                double refMediaBottom = Height;
                int leftRef = Convert.ToInt32(refMediaLeft);
                int topRef = Convert.ToInt32(refMediaTop);
                int rightRef = Convert.ToInt32(refMediaRight);
                int bottomRef = Convert.ToInt32(refMediaBottom);

                Rect refMediaRect = new Rect(leftRef, topRef, rightRef, bottomRef);

                _canvas.DrawBitmap(m_refMediaIcon, null, refMediaRect, null); 
            }

            if (ShowGpsIcon)
            {
                double gpsLeft = 0;
                double gpsTop = Height * 0.3;
                double gpsRight = gpsLeft + (Height * 0.7);
                double gpsBottom = Height;

                int leftGPS = Convert.ToInt32(gpsLeft);
                int topGPS = Convert.ToInt32(gpsTop);
                int rightGPS = Convert.ToInt32(gpsRight);
                int bottomGPS = Convert.ToInt32(gpsBottom);

                Rect gpsRect = new Rect(leftGPS, topGPS, rightGPS, bottomGPS);

                _canvas.DrawBitmap(m_gpsIcon, null, gpsRect, null);
            }

            // An 8 px fade from the dark page background to transparent along the bottom edge.
            using (LinearGradient lgradient = new LinearGradient(0.0f, base.Height, 0.0f, 
                                                                 base.Height - 8, (Color)SkinManager.Instance.LoadComponentValue("Common\\Pages\\Colors\\color_BackgroundDark", true, null), 
                                                                 Color.Transparent,
                                                                 Android.Graphics.Shader.TileMode.Clamp))
            {
                using (Paint p = new Paint())
                {
                    p.SetShader(lgradient);
                    _canvas.DrawRect(0, Height - 8, Width, Height, p);
                }
            }

			// Text size follows the band height, so the header text scales with the view size.
			m_topTextPaint.TextSize = (int)((double)topMargin * const_FONT_SIZE_TOP_PERCENTAGE);
            // Using the size as the baseline keeps the top text just inside the band.
            float topYPos = m_topTextPaint.TextSize;
            _canvas.DrawText(TextTop, (float)(Width / 2), topYPos, m_topTextPaint);

            if (CurrentMode != Mode.Purple)
			{
                m_lowerTextPaint.TextSize = (int)(((float)m_topTextPaint.TextSize) * const_FONT_SIZE_BOTTOM_PERCENTAGE);
                // Lower text starts 14% below the band's height; a 28 px band puts it at y=31.
                int actualHeaderHeight = (int)((double)topMargin * 1.14);

                using (StaticLayout staticLayout = new StaticLayout(TextLower, m_lowerTextPaint, Width, Android.Text.Layout.Alignment.AlignCenter, 1.0f, 0.0f, true))
                {
                    // The canvas is moved to place the layout, then moved back by the same amount
                    // so later drawing is not shifted.
                    _canvas.Translate(-2, actualHeaderHeight);
                    staticLayout.Draw(_canvas);
                    _canvas.Translate(2, actualHeaderHeight * -1);
                }
			}
       }

		/// <summary>
		/// Performs an animation.
		/// </summary>
        internal void PerformAnimation()
        {
            if (UseButtonAnimation)
            {
                // Scales to 75% about the centre over 100 ms, then reverses once back to full
                // size.
                ScaleAnimation sa = new ScaleAnimation(1.0f, 0.75f, 1.0f, 0.75f, (float)(Width / 2), (float)(Height / 2));
                sa.Interpolator = new AccelerateDecelerateInterpolator();
                sa.Duration = 100;
                sa.RepeatMode = Android.Views.Animations.RepeatMode.Reverse;
                sa.RepeatCount = 1;

                this.StartAnimation(sa);
            }
            else
            {
                // Without the animation OnPress is raised at once through the same path as the
                // animation's end.
                OnAnimationEnd();
            }
        }

		/// <summary>
		/// Ons the animation end.
		/// </summary>
        protected override void OnAnimationEnd()
        {
            if (OnPress != null)
            {
                OnPress(this, null);
            }
        }
    }
}
