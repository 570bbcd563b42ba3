using Android.Views;
using Android.Graphics;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.ImageEditView
{
    /// <summary>
    /// Base for image editing tools: each has a name, can write its pending edits onto a bitmap, or
    /// discard them.
    /// </summary>
    public abstract class AbstractImageManipulator : AbstractViewManipulator
    {
        /// <summary>
        /// Name of the manipulator
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Write current objects onto the bitmap
        /// </summary>
        /// <param name="_bmp"></param>
        public abstract void Commit(ref Bitmap _bmp);

        /// <summary>
        /// Reset current object
        /// </summary>
        public abstract void Cancel();

        public AbstractImageManipulator(View _view)
            : base(_view)
        {
        }
    }
}
