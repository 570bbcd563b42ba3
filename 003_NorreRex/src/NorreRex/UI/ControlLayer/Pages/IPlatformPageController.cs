using NorreRex.UI.ControlLayer.Pages.Animations;

namespace NorreRex.UI.ControlLayer.Pages
{
  /// <summary>
  /// Interface to platform dependent methods in PageController
  /// </summary>
  public interface IPlatformPageController
  {
    /// <summary>
    /// Takes the in and out animations as objects so each platform chooses its own type.
    /// </summary>
    void AddPageToParent(PageState _newState, object _animationIn, object _animationOut);
    void RemovePageFromParent(PageBase _page);
    void SetPageIcon(PageState _state);
  }
}
