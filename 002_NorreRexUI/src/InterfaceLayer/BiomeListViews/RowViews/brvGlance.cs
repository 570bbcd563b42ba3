/*
 * Two-line "glance" row showing a field label above a value, with an optional image on the right.
 * The constructors store a scaled 60-unit row height. SetupStandardView then builds a
 * RelativeLayout from parameters sized by that height. Populate fills the label, the value (or a
 * hyperlink when there is no value) and the image from the row's cells. The row supplies no list
 * media.
 */
using System.Collections.Generic;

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
using NorreRex.UI.Helpers;
namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews {
	public class brvGlance : BiomeRowView {

		#region COLUMNS
		public const string COL_FIELD = "COL_FIELD";
		public const string COL_VALUE = "COL_VALUE";
		public const string COL_IMAGE = "COL_IMAGE";
		public const string COL_HYPERLINK = "COL_HYPERLINK";
		#endregion

		protected TextView m_tvTextField;
		protected TextView m_tvTextValue;
		protected ImageView m_ivRight;
		protected LinearLayout.LayoutParams m_prmStandard;
		protected RelativeLayout.LayoutParams m_prmField;
		protected RelativeLayout.LayoutParams m_prmValue;
		protected RelativeLayout.LayoutParams m_prmRightImage;
		protected RelativeLayout m_layStandard;
		/// <summary>
		/// Text sizes are read once, in SetupStandardView. Changing them afterwards does not affect
		/// views that are already built.
		/// </summary>
		protected float m_fFieldTextSize = 16.0f;
		protected float m_fValueTextSize = 15.0f;
		/// <summary>
		/// Row height in pixels, set by the constructors. Every layout parameter created in
		/// SetupParam derives from it.
		/// </summary>
		protected int RowHeight;
		protected override void SetupStandardView() {
			// Must run first, because the layout rules below are added to the parameter objects
			// this call creates.
			SetupParam();
			m_layStandard = new RelativeLayout(base.Context);
			m_ivRight = new ImageView(this.Context);
			m_prmRightImage.AddRule(LayoutRules.AlignParentRight);
			m_prmField.AddRule(LayoutRules.AlignParentTop);
			m_prmValue.AddRule(LayoutRules.AlignParentBottom);
			m_tvTextField = new TextView(Context);
			m_tvTextValue = new TextView(Context);
			m_tvTextField.SetPadding(3, 0, 0, 0);
			m_tvTextValue.SetPadding(3, 0, 0, 0);
			m_tvTextField.SetBackgroundColor(Color.LightGreen);
			m_tvTextValue.SetBackgroundColor(Color.White);
			m_tvTextValue.SetTextColor(Color.Black);
			m_tvTextField.Gravity = GravityFlags.CenterVertical;
			m_tvTextValue.Gravity = GravityFlags.CenterVertical;

			m_tvTextField.TextSize = m_fFieldTextSize;
			m_tvTextValue.TextSize = m_fValueTextSize;
			m_tvTextField.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvTextValue.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			m_layStandard.AddView(m_tvTextField, m_prmField);
			m_layStandard.AddView(m_tvTextValue, m_prmValue);
			m_layStandard.AddView(m_ivRight, m_prmRightImage);
			// Inserted at index 0 so the glance layout comes before any other child of this view.
			this.AddView(m_layStandard, 0, m_prmStandard);

		}
		/// <summary>
		/// Example: if ScaledInt returns 90, the whole row is 90 high, the label and value each get
		/// 45 (integer half, so an odd height loses a pixel), and the right image is a 90 by 90
		/// square.
		/// </summary>
		protected virtual void SetupParam() {
			m_prmStandard = new LinearLayout.LayoutParams(LayoutParams.MatchParent, RowHeight);
			m_prmRightImage = new RelativeLayout.LayoutParams(RowHeight, RowHeight);
			m_prmField = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, RowHeight / 2);
			m_prmValue = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, RowHeight / 2);
		}
		#region Constructors/Destructors

		public brvGlance(Context context, IAttributeSet attrs)
			: base(context, attrs) {
			// 60 is converted through GuiUtility.ScaledInt for this context before it is stored.
			RowHeight = GuiUtility.ScaledInt(60, context);
		}
		public brvGlance(Context context)
			: base(context) {
			RowHeight = GuiUtility.ScaledInt(60, context);
		}
		public brvGlance(Context context, bool _bExpandedView)
			: this(context) {
			m_bExpandedView = _bExpandedView;
		}
		#endregion

		#region Abstracts
		public override void Populate(BiomeDataRow _bdr) {

			// Required Field
			if (_bdr.Cells.ContainsKey(COL_FIELD) && !string.IsNullOrEmpty((string)_bdr.Cells[COL_FIELD])) {
				m_tvTextField.SetTextColor(Color.Black);

				m_tvTextField.Text = (string)_bdr.Cells[COL_FIELD];
			}
			else {
				m_tvTextField.Text = "";
			}

			// Standard or HyperLink
			if (_bdr.Cells.ContainsKey(COL_VALUE) && !string.IsNullOrEmpty((string)_bdr.Cells[COL_VALUE])) {
				m_tvTextValue.Text = (string)_bdr.Cells[COL_VALUE];
			}
			else if (_bdr.Cells.ContainsKey(COL_HYPERLINK) && !string.IsNullOrEmpty((string)_bdr.Cells[COL_HYPERLINK])) {
				m_tvTextValue.Text = (string)_bdr.Cells[COL_HYPERLINK];
			}
			else {
				m_tvTextValue.Text = "";
			}

			if (_bdr.Cells.ContainsKey(COL_IMAGE) && _bdr.Cells[COL_IMAGE] != null) {
				// The old bitmap is cleared before the new one is set. When there is no image, the
				// view is hidden with Gone, so it takes no space.
				m_ivRight.SetImageBitmap(null);
				m_ivRight.SetImageBitmap((Bitmap)_bdr.Cells[COL_IMAGE]);
				m_ivRight.Visibility = ViewStates.Visible;
			}
			else {
				m_ivRight.SetImageBitmap(null);
				m_ivRight.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Returns a new empty list on each call, so glance rows never contribute media.
		/// </summary>
		internal override List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr) {
			List<BiomeListMedia> m_lstMedia = new List<BiomeListMedia>();
			m_lstMedia.Clear();

			return m_lstMedia;
		}
		#endregion
	}
}
