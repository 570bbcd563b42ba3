/*
 * Plays a queue of page animations one after another, each starting when the previous one raises
 * its finished event. Run subscribes to every queued animation and starts the first. RunAnimation
 * takes an animation off the queue, prepares it from its predecessor and runs it. Once the queue
 * is empty, AnimationFinished disposes the animations, clears NextPage, and sets the
 * PageController's current page to the last animation's ToPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class PageAnimationController : IDisposable
  {
    List<PageAnimationBase> m_lAnimations;
    List<PageAnimationBase> m_lDisposeList;

    bool m_bDone;

    bool m_bDisposed;

    #region "Properties"

    public List<PageAnimationBase> Animations
    {
      get { return this.m_lAnimations; }
      set { this.m_lAnimations = value; }
    }

    #endregion

    #region "IDisposable members"

    public void Dispose()
    {
      if (this.m_bDisposed == false)
      {
        this.m_bDisposed = true;
      }
    }

    #endregion

    /// <summary>
    /// Animate the animations in the animation controller.
    /// </summary>
    public void Run()
    {
      this.m_bDone = false;
      // The copy is taken before the queue drains, because RunAnimation removes each animation
      // from m_lAnimations as it starts.
      this.m_lDisposeList = new List<PageAnimationBase>(this.m_lAnimations);

      foreach (PageAnimationBase animation in this.m_lAnimations)
      {
        animation.OnAnimationFinished += this.AnimationFinished;
      }
      // Animations must hold at least one entry, because First() throws on an empty list; the
      // first animation has no predecessor, so its from page stays as it was set.
      this.RunAnimation(this.m_lAnimations.First(), null);
    }

    /// <summary>
    /// Animate off an animation. Prepare for animation first.
    /// </summary>
    /// <param name="_animation"></param>
    void RunAnimation(PageAnimationBase _animation, PageAnimationBase _prevAnimation)
    {
      this.m_lAnimations.Remove(_animation);
      this.m_lDisposeList.Add(_animation);

      // This must come before Run, because with a predecessor the from page becomes that
      // animation's ToPage.
      _animation.PrepareForAnimation(_prevAnimation);
      _animation.Run();
    }

    void AnimationFinished(PageAnimationBase _animation)
    {
      if (this.m_lAnimations.Count > 0)
      {
        this.RunAnimation(this.m_lAnimations.First(), _animation);
        return;
      }
      else
      {
        // Dispose of the animations
        foreach (PageAnimationBase d in this.m_lDisposeList)
        {
          d.Dispose();
        }
        this.m_lDisposeList.Clear();
        this.m_lAnimations.Clear();

        this.m_bDone = true;

        // Clear Next Page random pointer.
        PageController.Instance.NextPage = null;
        // The ToPage of the animation that finished last becomes the current page.
        PageController.Instance.CurrentPage = _animation.ToPage;
      }
    }
  }
}
