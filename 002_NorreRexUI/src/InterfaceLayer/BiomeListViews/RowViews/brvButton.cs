using System;
using Android.Content;
using NorreRex.UI.InterfaceLayer;
using Android.Util;
using Android.Database;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Graphics;
using Android.Graphics.Drawables;
using NorreRex.UI.Helpers;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// A Standard row that is used by the biome list
    /// </summary>
    public class brvButton : brvStandard
    {
        #region Constants

        public const String COL_STANDARD_TEXT_1 = "COL_STANDARD_TEXT_1";
        public const String COL_GUID = "COL_GUID";
        #endregion

        #region Constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public brvButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        public brvButton(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Custom constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="_bExpandedView"></param>
        public brvButton(Context context, Boolean _bExpandedView)
            : base(context, _bExpandedView)
        {
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Initialize the standard existance
        /// </summary>
        protected override void InitializeStandard()
        {
            // These flags are set before the base call, which reads them while building the row.
            ShowRightButton = false;
            ShowPushPin = false;
            ShowPushPinNumbers = false;
            ShowAllProperties = false;
            ShowLeftSide = true;

            base.InitializeStandard();
        }

        /// <summary>
        /// Initialize the Expanded existance
        /// </summary>
        protected override void InitializeExpanded()
        {
            ShowRightButton = false;
            ShowPushPin = false;
            ShowPushPinNumbers = false;
            ShowAllProperties = false;
            ShowLeftSide = true;
            ShowExpandedLeftSide = false;

            base.InitializeExpanded();
        }


        /// <summary>
        /// Setup the view specific to standard view
        /// </summary>
        protected override void SetupStandardView()
        {
            // The base view must be built first because it creates the text view sized below.
            base.SetupStandardView();

            float fTextRatio = 0.2f;
            // The text is a fifth of the row height; a 60-unit row gives a text size of 12.
            m_tvStandardText1.TextSize = (float)(GetRowHeight(Context) * fTextRatio);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Populate the Standard view
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            
            base.Populate(_bdr);

            //text population
            if (_bdr[COL_STANDARD_TEXT_1] != null)
            {
                m_tvStandardText1.Text = (String)_bdr[COL_STANDARD_TEXT_1];
            }
        }


        #endregion
    }
}
