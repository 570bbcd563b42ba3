/*
 * An explode page animation that adds no behaviour to the Android page animation base.
 */
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class paExplode : AndroidPageAnimation
  {
    public paExplode() : base() { }
  }
}
