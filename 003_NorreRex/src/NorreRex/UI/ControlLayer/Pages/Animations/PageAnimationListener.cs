/*
 * A Java-side listener that passes an Android animation's end back to its page animation.
 */
using Android.Views.Animations;
using NorreRex.Helpers;
using Java.Lang;
using System;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class PageAnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
  {
    PageAnimationBase m_animation;

    int m_nCount;

    public PageAnimationListener() : base() {}

    public PageAnimationListener(IntPtr _ptr) : base() {}

    public PageAnimationListener(PageAnimationBase _animation) : base()
    {
      this.m_animation = _animation;
    }

    public void OnAnimationEnd(Animation animation)
    {
      this.m_nCount++;
      // This finishes on the second end callback, and again on each later one, because the count
      // is never reset.
      if (this.m_nCount >= 2)
      {
        this.m_animation.FinishAnimating();
      }
    }

    public void OnAnimationRepeat(Animation animation)
    {
    }

    public void OnAnimationStart(Animation animation)
    {
    }
  }
}
