/*
 * Base Android dialog that puts every child view in one vertical, centered gradient layout and
 * colors itself from the skin according to its mode. Setting DialogMode reloads that mode's
 * colorset. This stores text and shadow colors in protected fields for subclasses and paints the
 * window background; SetupDefaultLabel then applies the stored colors to a label. Each Show
 * overload first shows the dialog, then sizes its window as a scale of either a given view or the
 * display. DialogResult starts as Negative and only subclasses change it.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.Dialogs{
	public class BiomeBaseDialog : Dialog{
		public delegate void MethodInvoker();

		/// <summary>
		/// Aliases share the numeric value of one of the first six members, so SetColors and any
		/// comparison treat them as that member; StatusOrange, for example, equals Warning and gets
		/// the Yellow colorset.
		/// </summary>
		public enum Mode{
			Info,
			Warning,
			Error,
			Input,
			VerifyInput,
			ReadOnly,

			// Other names the callers use for the modes above.
			OK = Info,
			Custom = ReadOnly,
			// Names the Touch Mobile (017) callers use for the members above.
			Alert = Warning,
			Closing = Info,
			Corral = Info,
			ERROR = Error,
			Failure = Error,
			Fault = Error,
			INFORMATION = Info,
			Informational = Info,
			ListWithButtons = Input,
			Message = Info,
			Modal = Info,
			NOTIFICATION = Info,
			NonCorral = Warning,
			QuestionTransistions = Input,
			SYSTEM = Warning,
			SinglePane = Warning,
			Squirrel = Info,
			StatusGreen = Info,
			StatusOrange = Warning,
			StatusRed = Error
		}

		public enum Result{
			Positive,
			Negative
		}

		/// <summary>
		/// Starts at the default value Info, so the SetColors call in Initialize loads the Green
		/// colorset before any caller picks a mode.
		/// </summary>
		private Mode m_mode;

		protected LinearLayout m_mainLayout;

		protected Color m_textColor;
		protected Color m_textShadowColor;
		protected float m_textShadowRadius;

		/// <summary>
		/// Root of the skin keys; SetColors appends a color name and a component suffix, so Red's
		/// background key is Dialog\Message\Colorsets\Red\color_A.
		/// </summary>
		protected string SKIN_PATH = "Dialog\\Message\\Colorsets\\";

		protected int m_nSurfaceHeight;
		protected int m_nSurfaceWidth;

		private const string BACKGROUND_COLOR_A = "\\color_A";
		private const string TEXT_COLOR_PATH = "\\color_Text";
		private const string TEXT_SHADOW_PATH = "\\color_Shadow";

		public BiomeBaseDialog(Context context) : base(context){
			this.Initialize();
		}

		public BiomeBaseDialog(Context context, int _theme) : base(context, _theme){
			this.Initialize();
		}

		#region Properties

		public Mode DialogMode{
			get { return this.m_mode; }
			set{
				this.m_mode = value;
				this.SetColors();
			}
		}

		public Result DialogResult{ get; set; }

		#endregion Properties

		#region Method

		private void Initialize(){
			this.m_textShadowRadius = GuiUtility.ScaledFloat(2, this.Context);
			this.m_mainLayout = new GradientLinearLayoutGloss(this.Context);
			this.m_mainLayout.Orientation = Orientation.Vertical;
			this.m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
			this.DialogResult = Result.Negative;
			// The title feature has to be requested before SetContentView adds content, because
			// Android rejects feature requests after that.
			this.Window.RequestFeature(WindowFeatures.NoTitle);
			this.SetContentView(this.m_mainLayout, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
			this.SetColors();
		}

		#region Dispoable Pattern

		protected override void Dispose(bool disposing){
			base.Dispose(disposing);

			if (this.m_mainLayout != null){
				this.m_mainLayout.Dispose();
			}
		}

		#endregion Dispoable Pattern

		/// <summary>
		/// Every Mode value, aliases included, reaches one of the six cases, so color is never left
		/// empty; Input, VerifyInput and ReadOnly share the Blue colorset.
		/// </summary>
		protected void SetColors(){
			var color = "";

			switch (this.DialogMode){
				case Mode.Info:
					color = "Green";
					break;
				case Mode.Warning:
					color = "Yellow";
					break;
				case Mode.Error:
					color = "Red";
					break;
				case Mode.Input:
					color = "Blue";
					break;
				case Mode.VerifyInput:
					color = "Blue";
					break;
				case Mode.ReadOnly:
					color = "Blue";
					break;
			}

			var path = this.SKIN_PATH + color;

			// Each lookup is unboxed straight to the Color struct, so each key must exist in the
			// skin and hold a color value.
			var backgroundColor = (Color)SkinManager.Instance.LoadComponentValue(path + BACKGROUND_COLOR_A, true);
			this.m_textColor = (Color)SkinManager.Instance.LoadComponentValue(path + TEXT_COLOR_PATH, true);
			this.m_textShadowColor = (Color)SkinManager.Instance.LoadComponentValue(path + TEXT_SHADOW_PATH, true);

			var color_A_Draw = new ColorDrawable(backgroundColor);
			this.Window.SetBackgroundDrawable(color_A_Draw);
		}

		protected void SetupDefaultLabel(TextView label){
			// The shadow is offset by the radius horizontally and by twice the radius vertically;
			// a radius of 3 gives an offset of (3, 6).
			var shadowOffset = new System.Drawing.SizeF(this.m_textShadowRadius, this.m_textShadowRadius * 2);

			label.SetBackgroundColor(Color.Transparent);
			label.SetTextColor(this.m_textColor);
			label.SetShadowLayer(this.m_textShadowRadius, shadowOffset.Width, shadowOffset.Height, this.m_textShadowColor);
		}

		protected virtual void ResizeDialog(View _view, float _xScale, float _yScale){
			if (_view == null){
				this.m_nSurfaceWidth = this.Context.Resources.DisplayMetrics.WidthPixels;
				this.m_nSurfaceHeight = this.Context.Resources.DisplayMetrics.HeightPixels;
			} else{
				this.m_nSurfaceWidth = _view.Width;
				this.m_nSurfaceHeight = _view.Height;
			}

			// Example with a 1080 by 1920 display and scales 0 and -1: width 0 falls back to 80%,
			// giving 864, and height -1920 becomes -2, the Android WrapContent value.
			var width = Convert.ToInt32(this.m_nSurfaceWidth * _xScale);
			var height = Convert.ToInt32(this.m_nSurfaceHeight * _yScale);

			// A zero result, from scale 0 or a zero-sized view, falls back to 80% of the surface
			// whatever its size; if that is still zero, wrap content is used.
			if (height == 0){
				if (this.m_nSurfaceHeight <= 600){
					height = Convert.ToInt32(this.m_nSurfaceHeight * 0.8);
				} else{
					height = Convert.ToInt32(this.m_nSurfaceHeight * 0.8);
				}

				if (height == 0){
					height = -2;
				}
			} else if (height < 0){
				height = -2;
			}

			if (width == 0){
				if (this.m_nSurfaceWidth <= 800){
					width = Convert.ToInt32(this.m_nSurfaceWidth * 0.8);
				} else{
					width = Convert.ToInt32(this.m_nSurfaceWidth * 0.8);
				}

				if (width == 0){
					width = -2;
				}
			} else if (width < 0){
				width = -2;
			}

			this.Window.SetLayout(width, height);
		}

		#endregion Method

		public override void Show(){
			this.Show(null, 0, 0);
		}

		public virtual void Show(float _width, float _height){
			this.Show(null, _width, _height);
		}

		/// <summary>
		/// The dialog is shown before resizing, so a reference view's Width and Height are read at
		/// that moment, and they are zero if the view is not laid out yet.
		/// </summary>
		public virtual void Show(View _resizeRelativeView, float _xScale, float _yScale){
			base.Show();
			this.ResizeDialog(_resizeRelativeView, _xScale, _yScale);
		}
	}
}
