/*
 * Row view for inspection document instances. It matches the other instance rows in structure: the
 * left strip is red on top and RGB (255, 215, 0) at the bottom, the incomplete icon is shown, and
 * the first standard text is forced red after the shared document-instance setup. This applies to
 * both standard and expanded setup.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews {
	public class brvInspectionInstance : brvDocumentInstance {
		#region Constructors/Destructors

		public brvInspectionInstance(Context context, IAttributeSet attrs)
			: base(context, attrs) {
		}

		public brvInspectionInstance(Context context)
			: base(context) {
		}

		public brvInspectionInstance(Context context, bool _bExpanded)
			: base(context, _bExpanded) {
		}
		#endregion
		#region Abstract Impleentation
		protected override void InitializeExpanded() {
			this.LeftTopColor = Color.Red;
			this.LeftBottomColor = Color.Rgb(255, 215, 0);
			this.ShowIncompleteIcon = true;
			// Strip colours and the icon flag are assigned before this call so they are set while
			// the base runs. The text colour comes after it so red replaces any base value.
			base.InitializeExpanded();
			this.StandardText1Color = Color.Red;
		}

		protected override void InitializeStandard() {
			this.LeftTopColor = Color.Red;
			this.LeftBottomColor = Color.Rgb(255, 215, 0);
			this.ShowIncompleteIcon = true;
			// Same order as the expanded path: appearance flags first, then the base setup, then
			// the red first-text colour.
			base.InitializeStandard();
			this.StandardText1Color = Color.Red;
		}
		#endregion
	}
}
