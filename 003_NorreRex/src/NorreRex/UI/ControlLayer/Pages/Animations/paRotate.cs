/*
 * A rotate page animation type that has no members of its own.
 */
namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class paRotate : AndroidPageAnimation
  {
  }
}
