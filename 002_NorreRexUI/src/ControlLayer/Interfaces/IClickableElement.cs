/*
 * Declares the click, long-click and right-button-click events an element raises, each reporting
 * the view and a row position, plus FireClicked to raise a click from code.
 */
namespace NorreRex.UI.ControlLayer.Interfaces
{
    using Android.Views;

    internal interface IClickableElement
    {
        event ClickedDelegate OnClick;

        event LongClickedDelegate OnLongClick;

        event RightButtonClickedDelegate OnRightButtonClick;

        void FireClicked();
    }

    public delegate void ClickedDelegate(View _clickedView, int _rowPos);

    /// <summary>
    /// Unlike the other two delegates, this returns bool.
    /// </summary>
    public delegate bool LongClickedDelegate(View _clickedView, int _rowPos);

    public delegate void RightButtonClickedDelegate(View _clickedView, int _rowPos);
}
