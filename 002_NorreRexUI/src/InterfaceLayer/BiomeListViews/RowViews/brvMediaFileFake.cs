/*
 * Builds a two-tier expanded variant of the media-file row. The upper tier holds the standard text
 * lines and the download indicator. The lower tier holds four more text lines and, on its right,
 * the MIME image that the parent shows on the left. SetupExpandedView stacks the two tiers
 * vertically, so the whole row is twice GetRowHeight. Creating the expanded TextViews is what
 * makes the inherited StandardPopulateText fill the expanded columns. StandardSetupEvents is
 * emptied, so no click listeners are attached.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using Exception = System.Exception;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// Layout and population come from brvMediaFile. Only the expanded layout and event setup are
    /// replaced.
    /// </summary>
    public class brvMediaFileFake : brvMediaFile
    {
        public brvMediaFileFake(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
        public brvMediaFileFake(Context context)
            : base(context)
        {
        }
        public brvMediaFileFake(Context context, bool _bExpandedView)
            : base(context, _bExpandedView)
        {
            this.ExpandedView = _bExpandedView;
        }
        #region Overrides
        /// <summary>
        /// Builds two horizontal LinearLayouts, which is the default orientation, inside a vertical
        /// one. ExpandedParamSetup must run first because the AddView calls read its layout-param
        /// fields. There is no left container here, so m_prmStandardLeftContainer is not used.
        /// </summary>
        protected override void SetupExpandedView() //Setup for Multiple Values and Expanded
        {
            base.SetupExpandedView();

            SetBackgroundColor((Color)(SkinManager.Instance.LoadComponentValue(
                                                "Common\\Lists\\Colors\\color_background")));

            var layStandard = new LinearLayout(this.Context);

            var layMain = new LinearLayout(this.Context);

            var layExpanded = new LinearLayout(this.Context);

            layMain.Orientation = Orientation.Vertical;

            LayoutParams prmStandard = new LayoutParams(LayoutParams.MatchParent,
                                                            GuiUtility.ScaledInt(GetRowHeight(Context),
                                                                                    Context));

            LayoutParams prmMain = new LayoutParams(LayoutParams.MatchParent,
                                                            GuiUtility.ScaledInt(GetRowHeight(Context),
                                                                                    Context));


            // Twice the single-row height. For a row height of 80, each tier gets a scaled 80 and
            // the whole row a scaled 160.
            LayoutParams prmWholeRow = new LayoutParams(LayoutParams.MatchParent,
                                                        GuiUtility.ScaledInt(GetRowHeight(Context) * 2,
                                                                            Context));

            ExpandedParamSetup();
            LinearLayout layStandardCenter = new LinearLayout(Context);
            // Creates m_tvStandardText1–4 for the upper tier, which the inherited
            // StandardPopulateText fills.
            StandardCreateCenter(layStandardCenter);
            layStandard.AddView(layStandardCenter, m_prmStandardCenter);

            LinearLayout layExpandedCenter = new LinearLayout(Context);
            layExpandedCenter.Orientation = Orientation.Vertical;
            // Creates the expanded TextViews. Their being non-null switches on the expanded block
            // in StandardPopulateText.
            ExpandedCreateCenter(layExpandedCenter);
            layExpanded.AddView(layExpandedCenter, m_prmExpandedCenter);

            FrameLayout layStandardRightContainer = new FrameLayout(Context);
            // Creates m_sivRight, so Populate sets the check or arrow icon in the upper tier.
            ExpStandardCreateRight(layStandardRightContainer);
            layStandard.AddView(layStandardRightContainer, m_prmStandardRightContainer);

            RelativeLayout layExpandedRightContainer = new RelativeLayout(Context);
            // Puts the left-image view at the lower tier's right, where PopulateLeftImage draws
            // the MIME bitmap.
            ExpandedCreateRight(layExpandedRightContainer);
            layExpanded.AddView(layExpandedRightContainer, m_prmExpandedRightContainer);


            layMain.AddView(layStandard, prmStandard);
            layMain.AddView(layExpanded, prmMain);

            this.AddView(layMain, 0, prmWholeRow);
        }
        /// <summary>
        /// The upper tier splits 0.9/0.10, giving 90% text and 10% indicator. The lower tier splits
        /// 0.75/0.25, giving 75% text and 25% image.
        /// </summary>
        protected virtual void ExpandedParamSetup()
        {
            m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.9f);
            m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.10f);

            m_prmExpandedCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.75f);
            m_prmExpandedRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.25f);
        }

        /// <summary>
        /// Delegates unchanged to StandardCreateCenter.
        /// </summary>
        protected virtual void ExpStandardCreateCenter(LinearLayout _layStandardText)
        {
            StandardCreateCenter(_layStandardText);
        }

        protected virtual void ExpStandardCreateRight(FrameLayout _layStandardRightContainer)
        {
            StandardCreateRightImage(_layStandardRightContainer);
        }

        /// <summary>
        /// The caller sets the vertical orientation before this runs. Padding matches the standard
        /// text column.
        /// </summary>
        protected virtual void ExpandedCreateCenter(LinearLayout _layExpandedCenter)
        {
            //Apply Padding
            _layExpandedCenter.SetPadding(GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context), 0);

            // One params object shared by all four lines, each weighted 0.25 of the tier's height.
            LinearLayout.LayoutParams prmTextStandard1 = new
                        LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .25f);

            m_tvExpandedText1 = new TextView(Context);
            m_tvExpandedText2 = new TextView(Context);
            m_tvExpandedText3 = new TextView(Context);
            m_tvExpandedText4 = new TextView(Context);

            //Set Text Gravity
            m_tvExpandedText1.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvExpandedText2.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvExpandedText3.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvExpandedText4.Gravity = Android.Views.GravityFlags.CenterVertical;

            // With a text height of 18, each expanded line gets (int)(18 × 0.80) = 14 sp.
            var iTextHeight2 = 0.80f; //For bottom text(not labels)
            m_tvExpandedText1.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvExpandedText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvExpandedText2.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvExpandedText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvExpandedText3.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvExpandedText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvExpandedText4.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvExpandedText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            _layExpandedCenter.AddView(m_tvExpandedText1, prmTextStandard1);
            _layExpandedCenter.AddView(m_tvExpandedText2, prmTextStandard1);
            _layExpandedCenter.AddView(m_tvExpandedText3, prmTextStandard1);
            _layExpandedCenter.AddView(m_tvExpandedText4, prmTextStandard1);
        }


        /// <summary>
        /// Reuses the left-side builder, so m_ivStandardLeftImage sits in a RelativeLayout here
        /// too, and the parent cast in Dispose still holds.
        /// </summary>
        protected virtual void ExpandedCreateRight(RelativeLayout _layStandardRightContainer)
        {
            StandardCreateLeftSide(_layStandardRightContainer);
        }
        #endregion

        /// <summary>
        /// Left empty so that no click or long-click listener is attached to this row.
        /// </summary>
        protected override void StandardSetupEvents()
        {
        }


        public class brvMediaFileFakeOnClick : Java.Lang.Object, View.IOnClickListener
        {
            public void OnClick(View v)
            {
                // Dimension.Absolute makes these values pixels, so the shift is -0.20 pixels over
                // 150 ms, reversed once. The animation is neither started nor passed anywhere.
                TranslateAnimation animMovement = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, -.20f, Dimension.Absolute, 0, Dimension.Absolute, 0);
                animMovement.Duration = 150;
                animMovement.RepeatMode = RepeatMode.Reverse;
                animMovement.RepeatCount = 1;
            }
        }
        public class brvMediaFileFakeOnLongClick : Java.Lang.Object, View.IOnLongClickListener
        {
            public bool OnLongClick(View v)
            {
                TranslateAnimation animMovement = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, -.20f, Dimension.Absolute, 0, Dimension.Absolute, 0);
                animMovement.Duration = 150;
                animMovement.RepeatMode = RepeatMode.Reverse;
                animMovement.RepeatCount = 1;

                // Returning true marks the long click as consumed for Android.
                return true;
            }
        }
    }
}
