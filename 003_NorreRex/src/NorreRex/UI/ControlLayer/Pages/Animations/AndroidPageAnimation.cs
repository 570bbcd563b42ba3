/*
 * Common base for the Android page animations; it adds nothing to what PageAnimationBase already
 * provides.
 */
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public abstract class AndroidPageAnimation : PageAnimationBase
  {
    protected AndroidPageAnimation() : base() {}
  }
}
