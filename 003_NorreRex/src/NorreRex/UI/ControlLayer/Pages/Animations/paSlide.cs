using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class paSlide : AndroidPageAnimation
  {
		public paSlide() : base() {}


		#region "Animation types"
		/// <summary>
		/// Left and Up play forward; Right and Down set the reverse flag, which flips direction.
		/// </summary>
		public enum Direction
		{
			Left,
			Right,
			Up,
			Down,
			// No slide: the animation factory makes no animation for it.
			None,

			// Names the Touch Mobile (017) callers use for the members above.
			SLIDE_LEFT_IN = Left,
			Next = Left,
			Forwards = Left,
			FADE = Left,
			RIGHT = Right,
			Increasing = Up,
			Decending = Down
		}
		#endregion
  }
}
