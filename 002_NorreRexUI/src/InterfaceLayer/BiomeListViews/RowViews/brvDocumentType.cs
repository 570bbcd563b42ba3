/*
 * Standard list row for document types. It picks the left image and the first text colour from the
 * runtime type of the IDocumentTypeGroup stored in the row. Populate lets the base fill the row
 * and then replaces the left image. StandardPopulateText sets the colour first and then calls the
 * base, so the base writes the text with that colour. Both initialization overrides turn on the
 * right button, push pin, left side and left-image loading before the base setup runs.
 */
using System.Linq;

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
	public class brvDocumentType : brvStandard {
		public const string COL_DOCUMENT_TYPE_GROUP = "COL_DOCUMENT_TYPE_GROUP";
		public brvDocumentType(Context context, IAttributeSet attrs)
			: base(context, attrs) {
		}

		public brvDocumentType(Context context)
			: base(context) {
		}

		public brvDocumentType(Context context, bool _bExpanded)
			: base(context, _bExpanded) {
		}

		/// <summary>
		/// The base runs first, so the icon chosen below overwrites any left image the base has
		/// set.
		/// </summary>
		public override void Populate(BiomeDataRow _bdr) {
			base.Populate(_bdr);

			// Determine the icon from the kind of document type group
			if (_bdr.Cells.ContainsKey(COL_DOCUMENT_TYPE_GROUP)) {
				IDocumentTypeGroup idtg = (IDocumentTypeGroup)_bdr.Cells[COL_DOCUMENT_TYPE_GROUP];
				// The scale type is applied whenever the key is present, even if the stored value
				// is null.
				m_ivStandardLeftImage.SetScaleType(ImageView.ScaleType.FitStart);
				if (idtg != null) {

					// Checks run in order and the first matching type wins, so DocumentTypeGroup
					// is tried last. A value that matches none of the four types leaves the image
					// unchanged.
					if (idtg is ItemType) {
						m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_AssetType", true));
					}
					else if (idtg is InspectionType) {
						m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_InspectionType", true));

					}
					else if (idtg is FormType) {
						m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_FormType", true));

					}
					else if (idtg is DocumentTypeGroup) {
						m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_DrillDown", true));

					}
				}
			}
		}

		/// <summary>
		/// The colour must be chosen before base.StandardPopulateText runs, because the base is the
		/// step that renders the text.
		/// </summary>
		protected override void StandardPopulateText(BiomeDataRow _bdr) {
			// Determine the text color from the kind of document type group
			if (_bdr.Cells.ContainsKey(COL_DOCUMENT_TYPE_GROUP)) {

				IDocumentTypeGroup idtg = (IDocumentTypeGroup)_bdr.Cells[COL_DOCUMENT_TYPE_GROUP];
				if (idtg != null) {
					if (idtg is ItemType) {
						// COL_TEXT_COLOR_1 to COL_TEXT_COLOR_4 pair with the four types in the
						// same order as the icon checks. A missing or null colour cell leaves
						// StandardText1Color as it already was.
						if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_1) && _bdr.Cells[COL_TEXT_COLOR_1]!=null) {
							this.StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_1];

						}
					}
					else if (idtg is InspectionType) {
						if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_2) && _bdr.Cells[COL_TEXT_COLOR_2] != null) {
							this.StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_2];

						}
					}
					else if (idtg is FormType) {
						if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_3) && _bdr.Cells[COL_TEXT_COLOR_3] != null) {
							this.StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_3];

						}
					}
					else if (idtg is DocumentTypeGroup) {
						if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_4) && _bdr.Cells[COL_TEXT_COLOR_4] != null) {
							this.StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_4];

						}
					}
				}
			}
			base.StandardPopulateText(_bdr);
		}



		protected override void InitializeStandard() {

			// These flags are set before the base setup so it builds the row with them in effect.
			this.ShowRightButton = true;
			this.ShowPushPin = true;
			this.ShowLeftSide = true;
			this.LoadLeftImage = true;
			base.InitializeStandard();
		}

		protected override void InitializeExpanded() {

			this.ShowRightButton = true;
			this.ShowPushPin = true;
			this.ShowLeftSide = true;
			this.LoadLeftImage = true;
			base.InitializeExpanded();
		}
	}
}
