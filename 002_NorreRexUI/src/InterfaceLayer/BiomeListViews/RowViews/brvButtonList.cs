/*
 * Renders a list row that is one full-width button. SetupStandardView creates the button and sizes
 * it through the overridable SetupButtonParam. Populate then copies the row's text and optional
 * left image onto the button. Tapping the button reports a row click using the view's Tag. Dispose
 * releases the button once.
 */
using System;
using Android.Content;
using NorreRex.UI.InterfaceLayer;
using Android.Util;
using Android.Database;
using NorreRex.UI.ControlLayer.BiomeListViews;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using NorreRex.UI.Helpers;
using Android.Widget;
using NorreRex.UI.InterfaceLayer.Dialogs;
using Android.Media;
using NorreRex.Objects;
using NorreRex.Helpers;
using Android.Text;
using Android.Content.Res;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// A Standard row that is used by the biome list
    /// </summary>
    public class brvButtonList : BiomeRowView
    {
        #region Protected Members

        /// <summary>
        /// The only child control of the row. It is created in SetupStandardView, so Populate and
        /// the click handler depend on that setup having run first.
        /// </summary>
        protected BiomeButtonBase m_btn;

        /// <summary>
        /// Guards Dispose. A second call does nothing, and that includes the base dispose.
        /// </summary>
        protected bool m_bDisposed;

        #endregion

        #region Constants

        public const String COL_STANDARD_TEXT_1 = "COL_STANDARD_TEXT_1";
        public const String COL_STANDARD_TEXT_2 = "COL_STANDARD_TEXT_2";

        #endregion

        /// <summary>
        /// Minimum row height passed to GetRowHeight as the default. The button is never shorter
        /// than this value before scaling.
        /// </summary>
        public const int ROW_HEIGHT = 60;

        #region Constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public brvButtonList(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        public brvButtonList(Context context) : base(context) { }

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="_bExpandedView"></param>
        public brvButtonList(Context context, Boolean _bExpandedView) : base(context, _bExpandedView) { }

        #endregion

        #region public methods

        /// <summary>
        /// If both text columns are present, both go to SkinTextOverride. If only the first is
        /// present, it is passed to Skin. If neither is present, the button text is not touched.
        /// The image is replaced only when its column holds a non-null bitmap, so otherwise the
        /// button keeps whatever image it already had.
        /// </summary>
        protected virtual void ButtonPopulation(BiomeDataRow _bdr)
        {
            //text population
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1) && _bdr.Cells.ContainsKey(COL_STANDARD_TEXT_2))
            {
                m_btn.SkinTextOverride((String)_bdr.Cells[COL_STANDARD_TEXT_1], (String)_bdr.Cells[COL_STANDARD_TEXT_2]);
            }
            else if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1))
            {
                m_btn.Skin((String)_bdr.Cells[COL_STANDARD_TEXT_1]);
            }

            // set the image
            if (_bdr.Cells.ContainsKey("COL_STANDARD_LEFT_IMAGE") && _bdr.Cells["COL_STANDARD_LEFT_IMAGE"] != null)
            {
                m_btn.Image = new BitmapDrawable((Bitmap)_bdr.Cells["COL_STANDARD_LEFT_IMAGE"]);
            }

        }

        #endregion


        #region Protected Methods
        /// <summary>
        /// Setup the view specific to standard view
        /// </summary>
        protected virtual void SetupButtonParam(ref LinearLayout.LayoutParams _param)
        {
            // A width of -1 is LayoutParams.MatchParent. The height is GetRowHeight with a minimum
            // of ROW_HEIGHT, then scaled by GuiUtility.ScaledInt.
            _param = new LinearLayout.LayoutParams(-1, GuiUtility.ScaledInt(GetRowHeight(Context, ROW_HEIGHT), Context));
        }


        protected override void SetupStandardView()
        {
            base.SetupStandardView();
            // These padding values are raw pixels and are not scaled.
            this.SetPadding(8, 8, 8, 8);
            m_btn = new BiomeButtonBase(Context);
            m_btn.Click += m_btn_Click;
            LinearLayout.LayoutParams lp = null;
            // The params are passed by ref so an override of SetupButtonParam can swap in its own
            // layout params before the button is added.
            SetupButtonParam(ref lp);
            AddView(m_btn, lp);

        }



        #endregion

        #region Public Methods

        /// <summary>
        /// Populate the Standard view
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            // base.Populate is not called, so only the button is updated.
            ButtonPopulation(_bdr);
        }
        internal override List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr)
        {
            // The row has no media to load asynchronously.
            return new List<BiomeListMedia>();
        }
        #endregion

        #region Event Handlers
        protected void m_btn_Click(object sender, EventArgs e)
        {
            // Tag must be set before the button is tapped, because a null Tag throws here.
            FireRowClicked(this, this.Tag.ToString(),null);
        }
        
        #endregion
        #region Overrides
        protected override void Dispose(bool _disposing)
        {
            if (!this.m_bDisposed)
            {
                m_bDisposed = true;
                if (this.m_btn != null)
                {
                    m_btn.Dispose();
                    m_btn = null;
                }
                base.Dispose(_disposing);
            }
        }
        #endregion

        public static int GetRowHeight(Context _context, int _default)
        {
            // Takes 8% of the screen height after GuiUtility.PixelToDP and rounds it, but never
            // returns less than _default. For example, a converted height of 640 gives 51.2, which
            // rounds to 51, so Max(51, 60) returns 60. A converted height of 1000 gives 80, which
            // is returned.
            return System.Math.Max(System.Convert.ToInt32(GuiUtility.PixelToDP(_context.Resources.DisplayMetrics.HeightPixels, _context) * 0.08), _default);
        }
    }
}
