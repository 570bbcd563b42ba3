using System;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Widget;
using NorreRex.Application;
using NorreRex.UI;
using NorreRex.Helpers;
using NorreRex.UI.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using System.Timers;
using Android.App;

namespace NorreRex.UI.InterfaceLayer
{
	/// <summary>Creates a nice looking progress bar</summary>
	public class BiomeProgressBar : TextView, IDisposable
	{
		public new delegate void ProgressBarComplete(BiomeProgressBar _bar);
		#region Properties
		/// <summary>Gets or Sets the StepSize</summary>
		/// <value>The StepSize.</value>
		public int StepSize { get; set; }
		/// <summary>Gets or Sets the Border Width</summary>
		/// <value>The BorderWidth.</value>
		public int BorderWidth { get; set; }

		/// <summary>Gets or Sets the Border Alpha</summary>
		/// <value>The BorderAlpha.</value>
		public int BorderAlpha { get; set; }

		public string StartingText { get; set; }
		public string CompleteText { get; set; }
		public string OverrideText { get; set; }
		#region No Pulse
		private bool m_noPulse;
		/// <summary>Turns off the pulsing forward movement of the Progress bar Fill.
		/// The fill being the gradient portion of the Progress bar.
		/// </summary>
		public bool NoPulse
		{
			get { return m_noPulse; }
			set { m_noPulse = value; }
		}
		#endregion

		public Color ForegroundColor
		{
			get
			{
				return m_foreGroundColor;

			}
			set
			{
				m_foreGroundColor = value;
			}
		}
		public Color BackgroundColor
		{
			get
			{
				return m_backgroundColor;
			}
			set
			{
				m_backgroundColor = value;
			}
		}
		#region IsComplete
		public bool IsComplete
		{
			// True once progress reaches Max; with the default Max of 100 this happens at Progress
			// 100.
			get { return (m_progress >= m_max) ? true : false; }
		}
		#endregion

		private Color m_color1 = Color.Argb(90, 10, 5, 5);
		private Color m_color2 = Color.Transparent;
		#region Gradient Objects
		#region gradientProgress
		private GradientDrawable m_gradientProgress = null;
		#endregion
		#region borderGradient
		private RadialGradient m_borderGradient;
		#endregion
		#endregion

		/// <summary>Gets or ses the Text Color</summary>
		/// <value>The TextColor.</value>
		public Color TextColor { get; set; }

		#region Private Variables
		private Color m_foreGroundColor = Color.Yellow;
		private Color m_backgroundColor = Color.Gray;
		private int m_gradientSize = 0;
		private int m_gradientLeft = 0;

		private int m_movementSpeed = 1;
		private int m_min = 0;
		private int m_max = 100;
		private int m_progress = 0;
		private bool m_goForward = true;
		private bool m_showText = true;
		private bool m_bRunning;
		private bool m_isDisposed;
		private BiomeTimer m_biomeTimer;
		private Activity m_CurrentActivity;

		private RectF m_rectForeground = new RectF();
		private RectF m_rectBackground = new RectF();
		private Paint m_paint = new Paint();
		private Paint m_animatePaint = new Paint();
		private float m_progHeight;
		private float m_progWidth;
		#endregion
		#region Constants
		#region CURSOR_SIZE
		private const int CURSOR_SIZE = 40;
		#endregion
		#endregion
		#region TypeSets && SkinPath
		private static string BACKGROUND_COLOR_A = @"\color_A";
		private static string BACKGROUND_COLOR_B = @"\color_B";
		private static string BORDER_GRADIENT_A = @"\color_BorderGradientA";
		private static string BORDER_GRADIENT_B = @"\color_BorderGradientB";
		private static string COLOR_TEXT = @"\color_Text";
		private static string SKIN_STARTING_TEXT = @"\txt_StartingText";
		private static string SKIN_COMPLETE_TEXT = @"\txt_CompleteText";
		
		private string m_typeSetName = @"\Positive";
		private string m_skinPath = @"Misc\ProgressBar\TypeSets";
		#endregion
		#region Border Objects
		/// <summary>The progress bar border rect</summary>
		private RectF m_borderRect;
		/// <summary>Paint object for the Border</summary>
		private Paint m_borderPaint;
		/// <summary>Clip area for the Progress bar</summary>
		private Path m_clipPath;
		#endregion
		#region Events
		#region Complete
		/// <summary>Event for completion</summary>
		public event ProgressBarComplete Complete;
		#endregion
		#endregion

		#region Progress
		/// <summary>Gets or sets the progress bar progress.</summary>
		/// <value>The progress.</value>
		public int Progress
		{
			get { return m_progress; }
			set
			{
				// Progress is clamped into [m_min, m_max], so Step() past the end lands exactly on
				// m_max.
				m_progress = Math.Max(Math.Min(value, m_max), m_min);

				// Reaching m_max stops the animation timer and raises Complete; a later set that
				// stays at or above m_max raises Complete again.
				if (m_progress >= m_max)
				{
					try { StopTimer(); }
					catch { }
					if (Complete != null) Complete(this);
				}
				else if (m_bRunning == false)
				{
					StartTimer();
				}
				// Animation values are only pushed when an activity was given and the timer is
				// running, and they are marshalled to the UI thread because the view may only be
				// touched there.
				if (m_CurrentActivity!= null && m_bRunning)
				m_CurrentActivity.RunOnUiThread(new Action(UpdateAnimationValues));
			}
		}
		#endregion

		#region Min
		/// <summary>Gets or sets the Min Value of the progress bar.</summary>
		/// <value>The min.</value>
		public int Min
		{
			get { return m_min; }
			set
			{
				m_min = value;
				// Setting Min also resets progress to the new minimum without starting the timer
				// or raising Complete.
				m_progress = value;
			}
		}
		#endregion

		#region Max
		/// <summary>Gets the max possible value of progress</summary>
		/// <value>The max.</value>
		public int Max
		{
			get { return m_max; }
			set
			{
				m_max = value;
			}
		}
		#endregion

		#region ShowText
		/// <summary>Gets or sets whether or not to show a text value in the middle of the ProgressBar</summary>
		/// <value><c>true</c> if [show text]; otherwise, <c>false</c>.</value>
		public bool ShowText
		{
			get { return m_showText; }
			set { m_showText = value; }
		}
		#endregion
		#endregion

		#region Constructors
		public BiomeProgressBar(Context _context, IAttributeSet _attrs)
			: base(_context, _attrs)
		{
			Initialize();
		}

		public BiomeProgressBar(Context _context, IAttributeSet _attrs, int _defStyle)
			: base(_context, _attrs, _defStyle)
		{
			Initialize();
		}

		public BiomeProgressBar(Context _context, Activity _currentActivity)
			: base(_context)
		{
			m_CurrentActivity = _currentActivity;
			Initialize();
		}

		public BiomeProgressBar(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle) { Initialize(); }
		#endregion

		#region Initialize
		private void Initialize()
		{
			m_gradientProgress = new GradientDrawable(GradientDrawable.Orientation.LeftRight,
				new int[] { m_color1, m_color2 });
			m_gradientProgress.SetShape(ShapeType.Rectangle);
			m_gradientProgress.SetSize(0, Height);

			StepSize = 5;

			// Width and Height are still zero when this runs, so the border rect is resized later
			// in OnLayout.
			m_borderRect = new RectF(0, 0, Width, Height);
			BorderAlpha = 160;
			BorderWidth = 8;

			m_progHeight = GuiUtility.ScaledFloat(2, Context);
			m_progWidth = GuiUtility.ScaledFloat(2, Context);

			Gravity = GravityFlags.Center;
			m_borderPaint = new Paint();
			m_borderPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
			m_borderPaint.StrokeWidth = GuiUtility.ScaledFloat(BorderWidth, Context);
			// m_borderGradient is still null here; it is only built in SetupGraphicsObjects.
			m_borderPaint.SetShader(m_borderGradient);
			m_borderPaint.Alpha = BorderAlpha;

			SetTextSize(ComplexUnitType.Dip, 20);
			SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			// Skin colours and texts are loaded last so they replace the field defaults above.
			SetColors();

			
		}
		#endregion

		#region Dispose
		/// <summary>Dispose of the objects in this object</summary>
		/// <param name="_disposing">if set to <c>true</c> [disposing].</param>
		protected override void Dispose(bool _disposing)
		{
			if (m_isDisposed == false)
			{
				// The timer is stopped before m_isDisposed is set, because StopTimer only disposes
				// the timer while the flag is still false.
				StopTimer();
				m_isDisposed = true;

				if (m_rectForeground != null)
				{
					m_rectForeground.Dispose();
					m_rectForeground = null;
				}

				if (m_rectBackground != null)
				{
					m_rectBackground.Dispose();
					m_rectBackground = null;
				}

				if (m_animatePaint != null)
				{
					m_animatePaint.Dispose();
					m_animatePaint = null;
				}

				if (m_gradientProgress != null)
				{
					m_gradientProgress.Dispose();
					m_gradientProgress = null;
				}

				if (m_clipPath != null)
				{
					m_clipPath.Dispose();
					m_clipPath = null;
				}

				if (m_borderRect != null)
				{
					m_borderRect.Dispose();
					m_borderRect = null;
				}

				if (m_borderPaint != null)
				{
					m_borderPaint.Dispose();
					m_borderPaint = null;
				}

			}
			base.Dispose(_disposing);
		}
		#endregion

		#region Step
		/// <summary>Increment the progress bar</summary>
		public void Step()
		{
			Progress += StepSize;
		}
		#endregion

		

		#region SetupProgressBar
		public void SetupProgressBar(int _min, int _max, int _stepSize)
		{
			// Min is set before Max, and Min resets Progress, so any earlier progress is
			// discarded.
			Min = _min;
			Max = _max;
			StepSize = _stepSize;
		}
		#endregion
		#region StartTimer
		/// <summary>Starts the BiomeTimer</summary>
		public void StartTimer()
		{
			if (m_isDisposed == false)
			{
				if (m_biomeTimer == null)
				{
					// The timer interval is 100, giving roughly ten animation steps per second.
					m_biomeTimer = new BiomeTimer(100);
					m_biomeTimer.Elapsed += TimerElapsed;
				}
				if (m_bRunning == false)
				{
					m_biomeTimer.Enabled = true;
					m_biomeTimer.AutoReset = true;
					m_biomeTimer.Start();
					m_bRunning = true;
				}
			}
		}
		#endregion
		#region StopTimer
		/// <summary>Stops the Animation BiomeTimer</summary>
		public void StopTimer()
		{
			// m_bRunning is cleared first so a tick already in flight sees the flag and does not
			// post another update.
			m_bRunning = false;

			if (m_isDisposed == false && m_biomeTimer != null)
			{
				m_biomeTimer.Stop();
				m_biomeTimer.Dispose();
				m_biomeTimer = null;
			}
		}
		#endregion
		#region TimerElapsed
		/// <summary>Function that runs when the BiomeTimer reaches its Interval</summary>
		/// <param name="_sender">the object calling this function</param>
		private void TimerElapsed(object _sender)
		{
			try
			{
				// Without a current activity there is no way to reach the UI thread, so the timer
				// stops itself.
				if (m_isDisposed == false && m_bRunning && m_CurrentActivity != null)
				{

					m_CurrentActivity.RunOnUiThread(UpdateAnimationValues);
				}
				else { StopTimer(); }
			}
			catch (Exception _ex)
			{
				TraceFileHelper.Exception(_ex);
				StopTimer();
			}
		}
		#endregion

		#region Private Properties
		/// <summary>Runs when the Created control is displayed</summary>
		/// <param name="_changed">if enabled or just created</param>
		/// <param name="_left">The left side of the enabled/created progresbar</param>
		/// <param name="_top">The top side of the enabled/created progresbar</param>
		/// <param name="_right">The Right side enabled/created progresbar</param>
		/// <param name="_bottom">The bottom side enabled/created progresbar</param>
		protected override void OnLayout(bool _changed, int _left, int _top, int _right, int _bottom)
		{
			if (_changed)
			{
				m_rectBackground.Set(0, 0, Width, Height);
				m_borderRect.Set(0, 0, Width, Height);

				// The moving gradient band is a fixed 20 scaled units wide.
				m_gradientSize = GuiUtility.ScaledInt(20, Context);
			}

			base.OnLayout(_changed, _left, _top, _right, _bottom);
		}
		/// <summary>Evaluates the values and animates the gradient within the progress bar</summary>
		public void UpdateAnimationValues()
		{
			try
			{
				if (m_isDisposed || NoPulse) { return; }

				// The band moves 5% of the filled width per tick, at least 1 pixel; a 300 px fill
				// moves 15 px.
				m_movementSpeed = Math.Max((int)(m_rectForeground.Width() * .05), 1);

				// The band bounces: it reverses at the right end of the fill and turns forward
				// again once it reaches 0.
				if (m_goForward && m_gradientLeft >= m_rectForeground.Width())
				{
					m_goForward = false;
					m_gradientLeft = Convert.ToInt32(m_rectForeground.Width());
				}
				else if (m_goForward == false && m_rectForeground.Width() < m_gradientLeft && m_gradientLeft > 0)
				{
					m_goForward = false;
					m_gradientLeft = Convert.ToInt32(m_rectForeground.Width());
				}
				else if (m_goForward == false && m_gradientLeft <= 0)
				{
					m_goForward = true;
				}
				if (m_goForward)
				{
					m_gradientLeft += m_movementSpeed;
				}
				else
				{
					m_gradientLeft -= m_movementSpeed;
				}

				m_gradientProgress.SetBounds(m_gradientLeft, 0, m_gradientLeft + m_gradientSize, Height);

				Invalidate();
			}
			catch (Exception _ex)
			{
				TraceFileHelper.Exception(_ex);
			}
		}


		/// <summary>Draws the progress bar</summary>
		/// <param name="_canvas">The canvas context which has the objects traced on it.</param>
		protected override void OnDraw(Canvas _canvas)
		{
			try
			{
				// Foreground bounds are recalculated on every draw so the fill always matches the
				// current Progress.
				SetupGraphicsObjects();

				//Background
				m_paint.Color = m_backgroundColor;
				_canvas.DrawRoundRect(m_rectBackground, m_progWidth, m_progHeight, m_paint);

				//Foreground
				m_paint.Color = m_foreGroundColor;
				_canvas.DrawRoundRect(m_rectForeground, m_progWidth, m_progHeight, m_paint);
				
				//Gradient Progress
				if (!IsComplete && Progress > m_min)
				{
					m_gradientProgress.Draw(_canvas);
				}
				//Draw the Outside Border
				_canvas.ClipPath(m_clipPath);
				if (m_borderPaint != null)
				{
					_canvas.DrawRoundRect(m_borderRect, m_progWidth, m_progHeight, m_borderPaint);
				}

				//Progress Text
				if (m_showText)
				{
					SetText(_canvas);
				}
			}
			catch (Exception _ex)
			{
				TraceFileHelper.Exception(_ex);
			}
			base.OnDraw(_canvas);
		}
		/// <summary>Grabs the text from the typeset file and will set it to
		/// either progress of the complete text</summary>
		/// <param name="_canvas">The canvas to draw the text on</param>
		private void SetText(Canvas _canvas)
		{
			// A non-empty OverrideText always wins over the starting, percent and complete texts.
			if (!string.IsNullOrEmpty(OverrideText))
			{
				//Set Text to the override instead of using the typsets
				Text = OverrideText;
				return;
			}
			// With Max of zero no text is set, which avoids dividing by zero in GetPercent.
			if (m_max != 0)
			{
				float _percent = GetPercent();
				string _strProg = StartingText;
				if (!IsComplete && m_progress > Min)
				{
					// The "#%" format multiplies by 100, so a fraction of 0.42 shows as "42%".
					_strProg = _percent.ToString("#%");
				}
				else if (IsComplete)
				{
					_strProg = CompleteText;
				}
				Text = _strProg;
			}
		}

		#region Setup Objects
		/// <summary>Setup the objects to use in this control</summary>
		private void SetupGraphicsObjects()
		{

			// The clip path and radial gradient are built once, on the first draw, from the border
			// rect at that time; a later resize does not rebuild them.
			if (m_clipPath == null)
			{
				m_clipPath = new Path();
				m_clipPath.AddRoundRect(m_borderRect, m_progWidth, m_progHeight, Path.Direction.Cw);

				int _setWidth = Width;

				// The gradient radius is the smaller of width and height.
				if (Width > Height)
				{
					_setWidth = Height;
				}



				m_borderGradient = new RadialGradient(0, 0, _setWidth, Color.White, Color.Black, Shader.TileMode.Clamp);
			}
			SetForegroundBounds();
		}

		/// <summary>
		/// Function that determines foreground bounds for the ProgressBar
		/// </summary>
		private void SetForegroundBounds()
		{
			// The fill width scales with the view width; at 40 of 100 on a 200 px bar the fill
			// ends at 80 px.
			float _percent = Width * ((float)GetPercent());
			m_rectForeground.Set(0, 0, _percent, Height);
		}
		/// <summary>
		/// Gets the Percent of the progress bar
		/// </summary>
		/// <returns>float _value (the percent)</returns>
		private float GetPercent()
		{
			// This is Progress over Max, not measured from Min, so a non-zero Min shifts the
			// percentage.
			return (float)Progress / (float)Max;
		}
		#endregion
		#region Skin
		public void Skin(string _typeSetName, string _skinPath)
		{
			if (!string.IsNullOrEmpty(_skinPath))
			{
				m_skinPath = _skinPath;
			}
			// The typeset name is always replaced, but the skin path only changes when a non-empty
			// one is given.
			m_typeSetName = _typeSetName;
			SetColors();
		}
		
		private void SetColors()
		{
			// Keys are built as path + typeset + entry, for example
			// Misc\ProgressBar\TypeSets\Positive\color_A.
			m_foreGroundColor = (Color)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + BACKGROUND_COLOR_A);
			m_backgroundColor = (Color)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + BACKGROUND_COLOR_B);
			m_color1 = (Color)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + BORDER_GRADIENT_A);
			m_color2 = (Color)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + BORDER_GRADIENT_B);
			CompleteText = (string)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + SKIN_COMPLETE_TEXT);
			StartingText = (string)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + SKIN_STARTING_TEXT);
			TextColor = (Color)SkinManager.Instance.LoadComponentValue(m_skinPath + m_typeSetName + COLOR_TEXT);
			SetTextColor(TextColor);
		}
		#endregion

		#endregion

	}
}
