using NorreRex.Helpers;
using System;
using System.Collections.Generic;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  /// <summary>
  /// Factory for creation Android page animations.
  /// Sets up null animation used by default, otherwise animations are specified
  /// using PageState's Animates msg in the config.
  /// Ultimately an animation can be as simple as specifying a From and To direction,
  /// but may be extended with different animation types in the configuration file.
  /// It's up to the exe project to provide a set of animations by setting AnimationIDs.
  /// </summary>
  public class PageAnimationFactory : Animations.IPageAnimationFactory
  {
    #region Member variables
    protected const string NONE = "None";
    protected const string EXPLODE = "Explode";
    protected const string H_SLIDE = "HorizontalSlide";
    protected const string V_SLIDE = "VerticalSlide";
    protected const string REPLACE = "Replace";
    #endregion

    #region Properties
    /// <summary>
    /// Maps composite names such as "HorizontalSlide_F_In_Std" to app animation resource IDs; must
    /// hold every combination the app's pages use.
    /// </summary>
    public static Dictionary<string, int> AnimationIDs { get; set; }
    #endregion

    /// <summary>
    /// Convert a PageState object into a valid string identifier for animation creation.
    /// </summary>
    static void ConvertStateToAnimName(PageState _state, out string _pageAnimType, out bool _bReverse)
    {
      // An unrecognised AnimationType leaves this empty, which makes CreateInstance return null.
      _pageAnimType = "";
      _bReverse = false;
      // No AnimationType means "None"
      if (_state.AnimationType == null)
      {
        _pageAnimType = PageAnimationFactory.NONE;
      }
      // Explode
      else if (_state.AnimationType == typeof(paExplode))
      {
        _pageAnimType = PageAnimationFactory.EXPLODE;
      }
      // Rotation
      else if (_state.AnimationType == typeof(paRotate))
      {
        // paRotate maps to "Replace" resource names, not a rotate-named entry.
        _pageAnimType = PageAnimationFactory.REPLACE;
      }
      // Slide animations
      else if (_state.AnimationType == typeof(paSlide))
      {
        // A slide with no Direction param defaults to Left, a non-reversed horizontal slide.
        paSlide.Direction direction = paSlide.Direction.Left;
        if (_state.AnimationConfigurationParams.ContainsKey(typeof(paSlide.Direction)))
        {
          direction = (paSlide.Direction)_state.AnimationConfigurationParams[typeof(paSlide.Direction)];
        }
        switch (direction)
        {
					case paSlide.Direction.Up:
            _pageAnimType = PageAnimationFactory.V_SLIDE;
            break;
					case paSlide.Direction.Down:
            _pageAnimType = PageAnimationFactory.V_SLIDE;
            _bReverse = true;
            break;
					case paSlide.Direction.Left:
            _pageAnimType = PageAnimationFactory.H_SLIDE;
            break;
					case paSlide.Direction.Right:
            _pageAnimType = PageAnimationFactory.H_SLIDE;
            _bReverse = true;
            break;

          default:
            break;
        }
      }
    }

    /// <summary>
    /// Create a new instance of an animation
    /// </summary>
    /// <param name="_state"></param>
    /// <param name="_direction"></param>
    /// <param name="_backPath"></param>
    /// <param name="_bIncoming"></param>
    /// <returns></returns>
    public object CreateInstance(PageState _state, Constants.PageControllerDirection _direction, bool _backPath, bool _bIncoming)
    {
      // Grab the animation of type and resource IDs.
      string sAnimType;
      bool bReverse;
      ConvertStateToAnimName(_state, out sAnimType, out bReverse);

      // No anim means no ID's.
      if (String.IsNullOrEmpty(sAnimType))
      {
        return null;
      }

      if (bReverse)
      {
        // Reverse only flips the direction; it adds no suffix, so Right uses the same IDs as Left
        // going the other way.
        _direction = PageController.OppositeDirection(_direction);
      }

      if (PageAnimationFactory.AnimationIDs == null)
      {
        TraceFileHelper.Warning("Animation IDs not set by the executable.");
        // An empty map keeps this from being null but the lookup below will then throw.
        PageAnimationFactory.AnimationIDs = new Dictionary<string, int>();
      }

      // Add a direction suffix
      TraceFileHelper.Warning("Creating animation " + sAnimType + _direction.ToString() );
      // Any direction other than Forward gets "_R".
      if (_direction == Constants.PageControllerDirection.Forward)
      {
        sAnimType += "_F";
      }
      else
      {
        sAnimType += "_R";
      }

      // Incoming/outgoing suffix
      if (_bIncoming)
      {
        sAnimType += "_In";
      }
      else
      {
        sAnimType += "_Out";
      }

      // Back path suffix
      if (_backPath)
      {
        sAnimType += "_BP";
      }
      else
      {
        sAnimType += "_Std";
      }

      // Throws KeyNotFoundException when the composed name is missing, e.g. "None_F_Out_BP" if the
      // app omitted it.
      return PageAnimationFactory.AnimationIDs[sAnimType];
    }
  }
}
