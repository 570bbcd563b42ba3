/*
 * Exposes an image view's Drawable and the Guid of the file blob behind it.
 */
using Android.Graphics.Drawables;

namespace NorreRex.UI.InterfaceLayer {

    public interface ISimpleImageView {

        Drawable Image {
            get;
            set;
        }

        System.Guid FileBlobGuid {
            get;
            set;
        }
    }
}
