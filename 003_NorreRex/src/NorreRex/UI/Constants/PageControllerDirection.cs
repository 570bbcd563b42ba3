/*
 * Names the two directions a page change can move: forward or backward.
 */
namespace NorreRex.UI.Constants
{
  public enum PageControllerDirection
  {
    Forward = 0,
    Backward = 1,
  }
}
