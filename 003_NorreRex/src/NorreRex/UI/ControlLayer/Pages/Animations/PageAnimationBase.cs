using System;
using System.Collections.Generic;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  /// <summary>
  /// Shared state and lifecycle for one page transition; subclasses override Initialize and Run,
  /// and must call FinishAnimating when done so chained animations can continue.
  /// </summary>
  public abstract class PageAnimationBase : IDisposable
  {
    protected const double MEM_SCALE = 0.5;

    protected bool m_bDoneAnimating;
    protected bool m_bReverseAnimation;
    protected Dictionary<Type, object> m_dicConfigurationParams;
    protected bool m_bChained;
    protected PageBase m_pageFrom;
    protected PageBase m_pageTo;
    protected Type m_typeTo;

    public bool DoneAnimating
    {
      get { return this.m_bDoneAnimating; }
      set { this.m_bDoneAnimating = value; }
    }

    public bool ReverseAnimation
    {
      get { return this.m_bReverseAnimation; }
      set { this.m_bReverseAnimation = value; }
    }

    /// <summary>
    /// Additional configuration parameters for animation. Type is the Type of the parameter.
    /// </summary>
    public Dictionary<Type, object> ConfigurationParams
    {
      get { return this.m_dicConfigurationParams; }
      set
      {
        this.m_dicConfigurationParams = value;
        // Setting the params re-runs Initialize, so subclasses see the new values without a
        // separate call.
        this.Initialize();
      }
    }

    public bool ChainedAnimation
    {
      get { return this.m_bChained;}
      set { this.m_bChained = value; }
    }

    public PageBase FromPage
    {
      get { return this.m_pageFrom; }
      set { this.m_pageFrom = value; }
    }

    public PageBase ToPage
    {
      get { return this.m_pageTo; }
      set { this.m_pageTo = value; }
    }

    public Type ToPageType
    {
      get { return this.m_typeTo; }
      set { this.m_typeTo = value; }
    }

    /// <summary>
    /// Process the animation.
    /// </summary>
    public virtual void Run() {}

    /// <summary>
    /// Initialize the animation after the variables have been set by the base classes.
    /// </summary>
    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// Initialize with full from and to pages
    /// </summary>
    /// <param name="_pToPage"></param>
    /// <param name="_pFromPage"></param>
    /// <param name="_dicConfigurationParams"></param>
    /// <param name="_bReverse"></param>
    public void Initialize(PageBase _pToPage, PageBase _pFromPage, Dictionary<Type, object> _dicConfigurationParams, bool _bReverse, bool _bChained)
    {
      this.m_bChained = _bChained;
      this.m_pageTo = _pToPage;
      this.m_pageFrom = _pFromPage;
      this.m_dicConfigurationParams = _dicConfigurationParams;
      this.m_bReverseAnimation = _bReverse;

      // Runs after all fields are assigned so the override sees the final page, params and reverse
      // values.
      this.Initialize();
    }
    /// <summary>
    /// Initialize without setting the from and to pages.
    /// </summary>
    /// <param name="_dicConfigurationParams"></param>
    /// <param name="_bReverse"></param>
    /// <param name="_bChained"></param>
    public void Initialize(Dictionary<Type, object> _dicConfigurationParams, bool _bReverse, bool _bChained)
    {
      this.m_bChained = _bChained;
      this.m_dicConfigurationParams = _dicConfigurationParams;
      this.m_bReverseAnimation = _bReverse;

      this.Initialize();
    }

    /// <summary>
    /// Process the preparations required before we can animate the pages.
    /// </summary>
    /// <param name="_prevAnimation"></param>
    public virtual void PrepareForAnimation(PageAnimationBase _prevAnimation)
    {
      if (_prevAnimation != null)
      {
        // A chained animation starts from the page the previous one ended on, not the page it was
        // given.
        this.m_pageFrom = _prevAnimation.ToPage;
      }
    }

    #region "Dispose section"

    public static void DisposeStatics()
    {

    }

    #endregion

    #region Events

    public event AnimationFinishedDelegate OnAnimationFinished;

    #endregion

    /// <summary>
    /// Sets DoneAnimating before raising the event, so handlers already see the animation as
    /// finished.
    /// </summary>
    public void FinishAnimating()
    {
      this.DoneAnimating = true;

      if (this.OnAnimationFinished != null)
      {
        this.OnAnimationFinished(this);
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private bool disposed;

    private void Dispose(bool _disposing)
    {
      if (!this.disposed)
      {
        if (_disposing)
        {

          // The target page is disposed only when both its type and instance are set; otherwise
          // ToPage is left untouched.
          if (this.m_typeTo != null && this.m_pageTo != null)
          {
            // Null the type of the page we are animating to so 
            // PageController won't find it.
            this.m_typeTo = null;

            // This may have direct link references to Java!
            // Must explicitly dispose!
            this.m_pageTo.Dispose();
            // Discard our reference
            this.m_pageTo = null;
          }

          // Null event pointers.
          if (this.OnAnimationFinished != null)
          {
            // GetInvocationList returns a copy, so removing handlers while looping over it is
            // allowed.
            foreach (AnimationFinishedDelegate d in this.OnAnimationFinished.GetInvocationList())
            {
              this.OnAnimationFinished -= d;
            }
          }
        }

        // Marking disposed makes repeated Dispose calls do nothing.
        this.disposed = true;
      }
    }

    #endregion

    #region "Delegates"

    public delegate void AnimationFinishedDelegate(PageAnimationBase _animation);

    #endregion
  }
}
