/*
 * Contract that turns a page state, a direction and two path flags into an animation object.
 */
namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public interface IPageAnimationFactory
  {
    object CreateInstance(PageState _state, NorreRex.UI.Constants.PageControllerDirection _direction, bool _backPath, bool _bIncoming);
  }
}
