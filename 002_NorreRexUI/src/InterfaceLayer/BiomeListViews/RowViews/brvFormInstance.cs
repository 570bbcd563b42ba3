/*
 * Row view for form document instances. Both setup paths give the left strip a red top and a black
 * bottom and show the incomplete icon. They then run the shared document-instance setup and set
 * the first standard text to red afterwards, so the red replaces any value the base assigns.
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
	public class brvFormInstance : brvDocumentInstance {
		

		#region Constructors/Destructors

		public brvFormInstance(Context context, IAttributeSet attrs)
			: base(context, attrs) {
		}

		public brvFormInstance(Context context)
			: base(context) {
		}

		public brvFormInstance(Context context, bool _bExpanded)
			: base(context, _bExpanded) {
		}
		#endregion
		#region Abstracts
		protected override void InitializeExpanded() {
			this.LeftTopColor = Color.Red;
			this.LeftBottomColor = Color.Black;
			this.ShowIncompleteIcon = true;
			base.InitializeExpanded();
			this.StandardText1Color = Color.Red;
		}

		protected override void InitializeStandard() {
			this.LeftTopColor = Color.Red;
			this.LeftBottomColor = Color.Black;
			this.ShowIncompleteIcon = true;
			base.InitializeStandard();
			this.StandardText1Color = Color.Red;
		}
		#endregion
	}
}
