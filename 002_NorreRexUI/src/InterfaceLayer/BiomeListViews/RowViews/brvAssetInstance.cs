/*
 * Row view for asset document instances. Both the standard and expanded setup paths paint the left
 * strip blue and turn on the incomplete icon, then run the shared document-instance setup and
 * finally make the first standard text blue.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews {
    public class brvAssetInstance : brvDocumentInstance {
        #region Constructors/Destructors

        public brvAssetInstance(Context context, IAttributeSet attrs)
            : base(context, attrs) {
        }

        public brvAssetInstance(Context context)
            : base(context) {
        }

        public brvAssetInstance(Context context, bool _bExpanded)
            : base(context, _bExpanded) {
        }
        #endregion
        #region Abstract Impleentation
        protected override void InitializeStandard() {
            this.LeftTopColor = Color.Blue;
            this.LeftBottomColor = Color.Blue;
            this.ShowIncompleteIcon = true;
            // The strip colours and icon flag are assigned before this call, so they are already
            // in place while the base setup runs.
            base.InitializeStandard();
            // Assigned after the base call, so blue replaces any first-text colour the base setup
            // sets.
            this.StandardText1Color = Color.Blue;
        }

        protected override void InitializeExpanded() {
            this.LeftTopColor = Color.Blue;
            this.LeftBottomColor = Color.Blue;
            this.ShowIncompleteIcon = true;
            base.InitializeExpanded();
            this.StandardText1Color = Color.Blue;
        }
        #endregion

    }
}
