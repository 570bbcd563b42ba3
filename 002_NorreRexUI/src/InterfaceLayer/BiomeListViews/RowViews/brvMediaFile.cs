/*
 * Builds and fills an Android list row for a media file. The row has an image chosen by MIME type
 * on the left, four stacked text lines in the middle and a check or download-arrow indicator on
 * the right. SetupStandardView lays out three weighted containers, and each builder method stores
 * its views in fields. Populate later reads those fields and fills them from a BiomeDataRow's
 * Cells by column key. Click and long-click listeners play a short sideways nudge and forward the
 * row's Tag to the base class's row-click events. Dispose detaches and disposes the two image
 * views once.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.PresentationLayer;
using Java.Lang;
using Exception = System.Exception;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// The view fields start as null and are filled only by the builder methods that run. The
    /// populate and dispose code either checks for null or expects the containers those builders
    /// create.
    /// </summary>
    public class brvMediaFile : BiomeRowView
    {
        /// <summary>
        /// Set on the first Dispose call, so later calls skip all cleanup, including base.Dispose.
        /// </summary>
        protected bool m_bDisposed = false;

        /// <summary>
        /// Always created by StandardCreateLeftSide inside a RelativeLayout, which Dispose relies
        /// on when it casts the view's parent.
        /// </summary>
        protected SimpleImageView m_ivStandardLeftImage;
        /// <summary>
        /// Created inside a FrameLayout by StandardCreateRightImage and set to the check or arrow
        /// bitmap by Populate.
        /// </summary>
        protected SimpleImageView m_sivRight;
        protected TextView m_tvStandardText1;
        protected TextView m_tvStandardText2;
        protected TextView m_tvStandardText3;
        protected TextView m_tvStandardText4;
        
        /// <summary>
        /// Filled by StandardParamSetup, or by a subclass's own param setup, and read when the
        /// containers are added, so they must be assigned before the matching AddView call.
        /// </summary>
        protected Android.Widget.LinearLayout.LayoutParams m_prmStandardLeftContainer;
        protected Android.Widget.LinearLayout.LayoutParams m_prmStandardRightContainer;
        protected Android.Widget.LinearLayout.LayoutParams m_prmStandardCenter;

        /// <summary>
        /// These stay null unless a subclass builds them. StandardPopulateText tests only
        /// m_tvExpandedText1 to decide whether to fill all four.
        /// </summary>
        protected TextView m_tvExpandedText1;
        protected TextView m_tvExpandedText2;
        protected TextView m_tvExpandedText3;
        protected TextView m_tvExpandedText4;


        protected Android.Widget.LinearLayout.LayoutParams m_prmExpandedLeftContainer;
        protected Android.Widget.LinearLayout.LayoutParams m_prmExpandedRightContainer;
        protected Android.Widget.LinearLayout.LayoutParams m_prmExpandedCenter;


        /// <summary>
        /// Skin component paths loaded through SkinManager and cast to Bitmap in Populate.
        /// </summary>
        public const string CHECK_ICON_PATH = @"Misc\MediaFile\img_Check";
        public const string DOWNLOAD_ICON_PATH = @"Misc\MediaFile\img_Arrow";
        public const float INDICATOR_SIZE = 20;

        //Column Names
        public const string COL_MEDIA_FILE_DOWNLOAD = "COL_MEDIA_FILE_DOWNLOAD";
        /// <summary>
        /// Keys into BiomeDataRow.Cells. Text columns must hold strings, and an absent column
        /// blanks its TextView.
        /// </summary>
        public const string COL_STANDARD_LEFT_IMAGE = "COL_STANDARD_LEFT_IMAGE";
        public const string COL_STANDARD_TEXT_1 = "COL_STANDARD_TEXT_1";
        public const string COL_STANDARD_TEXT_2 = "COL_STANDARD_TEXT_2";
        public const string COL_STANDARD_TEXT_3 = "COL_STANDARD_TEXT_3";
        public const string COL_STANDARD_TEXT_4 = "COL_STANDARD_TEXT_4";

        public const string COL_EXPANDED_TEXT_1 = "COL_EXPANDED_TEXT_1";
        public const string COL_EXPANDED_TEXT_2 = "COL_EXPANDED_TEXT_2";
        public const string COL_EXPANDED_TEXT_3 = "COL_EXPANDED_TEXT_3";
        public const string COL_EXPANDED_TEXT_4 = "COL_EXPANDED_TEXT_4";

        public const string BLOB_POINTER = "BLOB_POINTER";

        public const string FILE_LIST = "FILE_LIST";
        public const string ANSWER_GUID = "ANSWER_GUID";

        /// <summary>
        /// When present this cell must hold a boxed bool: true shows the check icon, while false or
        /// absent shows the download arrow.
        /// </summary>
        public const string DOWNLOAD_STATUS = "DOWNLOAD_STATUS";

        public const string ALLOW_DELETE = "ALLOW_DELETE";

        #region Variables
        /// <summary>
        /// Applied on every populate. Both Initialize methods reset all eight colours to black, so
        /// an override must set its own colours after calling base.
        /// </summary>
        protected Color StandardText1Color { get; set; }
        protected Color StandardText2Color { get; set; }
        protected Color StandardText3Color { get; set; }
        protected Color StandardText4Color { get; set; }

        protected Color ExpandedText1Color { get; set; }
        protected Color ExpandedText2Color { get; set; }
        protected Color ExpandedText3Color { get; set; }
        protected Color ExpandedText4Color { get; set; }
        #endregion

        public brvMediaFile(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
        public brvMediaFile(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// The flag goes to the base constructor and is then assigned to ExpandedView again.
        /// </summary>
        public brvMediaFile(Context context, bool
                                        _bExpandedView) : base(context, _bExpandedView)
        {
            this.ExpandedView = _bExpandedView;
        }
        #region inheritted methods


        /// <summary>
        /// Gives the standard and expanded text colours the same black defaults that
        /// InitializeExpanded uses.
        /// </summary>
        protected override void InitializeStandard()
        {
            base.InitializeStandard();

            StandardText1Color = Color.Black;
            StandardText2Color = Color.Black;
            StandardText3Color = Color.Black;
            StandardText4Color = Color.Black;

            ExpandedText1Color = Color.Black;
            ExpandedText2Color = Color.Black;
            ExpandedText3Color = Color.Black;
            ExpandedText4Color = Color.Black;
        }
        protected override void InitializeExpanded()
        {
            base.InitializeExpanded();


            StandardText1Color = Color.Black;
            StandardText2Color = Color.Black;
            StandardText3Color = Color.Black;
            StandardText4Color = Color.Black;

            ExpandedText1Color = Color.Black;
            ExpandedText2Color = Color.Black;
            ExpandedText3Color = Color.Black;
            ExpandedText4Color = Color.Black;

        }
        /// <summary>
        /// Builds one horizontal row: left image, text column, right indicator. StandardParamSetup
        /// must run before the three AddView calls because they pass its layout-param fields.
        /// </summary>
        protected override void SetupStandardView()
        {
            base.SetupStandardView();

            SetBackgroundColor((Color)(SkinManager.Instance.LoadComponentValue(
                                                "Common\\Lists\\Colors\\color_background")));

            var layStandard = new LinearLayout(this.Context);

            layStandard.Orientation = Orientation.Horizontal;

            // The whole row is one GetRowHeight tall, scaled through GuiUtility.ScaledInt.
            LayoutParams prmDetWholeRow = new LayoutParams(LayoutParams.MatchParent,
                                                                GuiUtility.ScaledInt(GetRowHeight(Context),
                                                                                    Context));

            StandardParamSetup();
            RelativeLayout layStandardLeftContainer = new RelativeLayout(Context);
            StandardCreateLeftSide(layStandardLeftContainer);
            layStandard.AddView(layStandardLeftContainer, m_prmStandardLeftContainer);

            LinearLayout layStandardCenter = new LinearLayout(Context);
            StandardCreateCenter(layStandardCenter);
            layStandard.AddView(layStandardCenter, m_prmStandardCenter);

            FrameLayout layStandardRightContainer = new FrameLayout(Context);
            StandardCreateRightImage(layStandardRightContainer);
            layStandard.AddView(layStandardRightContainer, m_prmStandardRightContainer);

            // Listeners are attached only when HandleEvents is set, and StandardSetupEvents checks
            // the click and long-click flags separately.
            if (HandleEvents)
            {
                StandardSetupEvents();
            }

            // Index 0 puts this layout first among the row's children.
            this.AddView(layStandard, 0, prmDetWholeRow);
        }
        /// <summary>
        /// Takes 10% of what GuiUtility.PixelToDP returns for the screen's pixel height, with a
        /// floor of 80. For example, 640 gives 64, which is raised to 80, and 1200 gives 120.
        /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even one.
        /// </summary>
        public static int GetRowHeight(Context _context)
        {
            int iHeight = System.Convert.ToInt32((GuiUtility.PixelToDP(_context.Resources.DisplayMetrics.HeightPixels, _context) * 0.10));
            return System.Math.Max(iHeight, 80);
        }
        /// <summary>
        /// Integer division by 4 happens before the 0.9 factor. A row height of 80 gives 20 × 0.9 =
        /// 18, and 102 gives 25 × 0.9 = 22.5, because the remainder of 2 is dropped.
        /// </summary>
        public static float GetTextHeight(Context _context)
        {
            return (GetRowHeight(_context) / 4) * .9f;
        }


        /// <summary>
        /// Each call attaches new listener instances. A subclass can override this to attach none.
        /// </summary>
        protected virtual void StandardSetupEvents()
        {
            if (HandleClickEvents)
            {
                this.SetOnClickListener(new brvMediaFileOnClick());
            }

            if (HandleLongClickEvents)
            {
                this.SetOnLongClickListener(new brvMediaFileOnLongClick());
            }
        }
        /// <summary>
        /// Weights are relative, and these sum to 1.10. The left side gets 0.15/1.10 ≈ 13.6% of the
        /// width, the centre ≈ 77.3% and the right ≈ 9.1%.
        /// </summary>
        protected virtual void StandardParamSetup()
        {
            m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.15f);
            m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.85f);
            m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 0.10f);
        }
        /// <summary>
        /// The image fills its container minus a scaled 5-unit margin on each side and is scaled
        /// down to fit inside it.
        /// </summary>
        protected virtual void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
        {
            m_ivStandardLeftImage = new SimpleImageView(Context);
            m_ivStandardLeftImage.DisposeOnSet = true;
            m_ivStandardLeftImage.SetScaleType(ImageView.ScaleType.CenterInside);

            RelativeLayout.LayoutParams prmStandardLeftImage = new
                        RelativeLayout.LayoutParams(LayoutParams.MatchParent,
                                                                  LayoutParams.MatchParent);
            prmStandardLeftImage.SetMargins(GuiUtility.ScaledInt(5, Context),
                                            GuiUtility.ScaledInt(5, Context),
                                            GuiUtility.ScaledInt(5, Context),
                                            GuiUtility.ScaledInt(5, Context));

            _layStandardLeftContainer.AddView(m_ivStandardLeftImage, prmStandardLeftImage);
        }
        /// <summary>
        /// Stacks the four text lines vertically. The first line is larger and the other three
        /// share one size.
        /// </summary>
        protected virtual void StandardCreateCenter(LinearLayout _layStandardText)
        {
            _layStandardText.Orientation = Orientation.Vertical;

            _layStandardText.SetPadding(GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context), 0);

            m_tvStandardText1 = new TextView(Context);
            m_tvStandardText2 = new TextView(Context);
            m_tvStandardText3 = new TextView(Context);
            m_tvStandardText4 = new TextView(Context);

            //Set Text Gravity
            m_tvStandardText1.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText2.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText3.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText4.Gravity = Android.Views.GravityFlags.CenterVertical;

            var iTextHeight1 = 0.90f; //For full row filling
            var iTextHeight2 = 0.80f; //For bottom text(not labels)
            m_tvStandardText1.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight1));
            m_tvStandardText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvStandardText2.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvStandardText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvStandardText3.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvStandardText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvStandardText4.SetTextSize(ComplexUnitType.Sp, (int)(GetTextHeight(Context) * iTextHeight2));
            m_tvStandardText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            m_tvStandardText1.SetTypeface(Typeface.SansSerif, TypefaceStyle.Bold);

            LinearLayout.LayoutParams prmTextStandard1 = new
                        LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .28f);
            LinearLayout.LayoutParams prmTextStandard2 = new
                        LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .24f);

            _layStandardText.AddView(m_tvStandardText1, prmTextStandard1);
            _layStandardText.AddView(m_tvStandardText2, prmTextStandard2);
            _layStandardText.AddView(m_tvStandardText3, prmTextStandard2);
            _layStandardText.AddView(m_tvStandardText4, prmTextStandard2);
        }


        /// <summary>
        /// Places a 20×20 scaled icon at the right edge, vertically centred.
        /// </summary>
        protected virtual void StandardCreateRightImage(FrameLayout _layStandardRightContainer)
        {
            m_sivRight = new SimpleImageView(Context);
            m_sivRight.DisposeOnSet = true;
            FrameLayout.LayoutParams prmStandardRightIcon = new
                        FrameLayout.LayoutParams(GuiUtility.ScaledInt(20, Context),
                                                                    GuiUtility.ScaledInt(20, Context));
            prmStandardRightIcon.Gravity = Android.Views.GravityFlags.Right | Android.Views.GravityFlags.CenterVertical;
            // This margin is 5 raw pixels, set without ScaledInt.
            prmStandardRightIcon.RightMargin = 5;

            _layStandardRightContainer.AddView(m_sivRight, prmStandardRightIcon);
        }

        /// <summary>
        /// Colours are reapplied and every TextView is assigned, so repopulating with a row that
        /// lacks a column does not leave the earlier text. A cell holding a non-string makes the
        /// cast throw.
        /// </summary>
        protected virtual void StandardPopulateText(BiomeDataRow _bdr)
        {
            m_tvStandardText1.SetTextColor(StandardText1Color);
            m_tvStandardText2.SetTextColor(StandardText2Color);
            m_tvStandardText3.SetTextColor(StandardText3Color);
            m_tvStandardText4.SetTextColor(StandardText4Color);

            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1))
            {
                m_tvStandardText1.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_1];
            }
            else
            {
                m_tvStandardText1.Text = "";
            }
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_2))
            {
                m_tvStandardText2.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_2];
            }
            else
            {
                m_tvStandardText2.Text = "";
            }
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_3))
            {
                m_tvStandardText3.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_3];
            }
            else
            {
                m_tvStandardText3.Text = "";
            }
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_4))
            {
                m_tvStandardText4.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_4];
            }
            else
            {
                m_tvStandardText4.Text = "";
            }


            // Only the subclass's expanded layout creates these views. All four are created
            // together, so checking the first stands for all of them.
            if (m_tvExpandedText1 != null)
                {
                m_tvExpandedText1.SetTextColor(ExpandedText1Color);
                m_tvExpandedText2.SetTextColor(ExpandedText2Color);
                m_tvExpandedText3.SetTextColor(ExpandedText3Color);
                m_tvExpandedText4.SetTextColor(ExpandedText4Color);

                if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_1))
                {
                    m_tvExpandedText1.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_1];
                }
                else
                {
                    m_tvExpandedText1.Text = "";
                }
                if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_2))
                {
                    m_tvExpandedText2.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_2];
                }
                else
                {
                    m_tvExpandedText2.Text = "";
                }
                if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_3))
                {
                    m_tvExpandedText3.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_3];
                }
                else
                {
                    m_tvExpandedText3.Text = "";
                }
                if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_4))
                {
                    m_tvExpandedText4.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_4];
                }
                else
                {
                    m_tvExpandedText4.Text = "";
                }
            }

        }
        /// <summary>
        /// With no image column nothing is set, so the view keeps whatever bitmap it already held.
        /// </summary>
        protected virtual void PopulateLeftImage(BiomeDataRow _bdr)
        {
            if (_bdr.Cells.ContainsKey(COL_STANDARD_LEFT_IMAGE))
            {
                m_ivStandardLeftImage.SetImageBitmap(plMIMEImage.GetMIMEBitmap((string)_bdr.Cells[COL_STANDARD_LEFT_IMAGE]));
            }
        }
        /// <summary>
        /// Fills text first, then the left image, then the right indicator. The indicator is
        /// skipped only if its view was never built.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            StandardPopulateText(_bdr);
            PopulateLeftImage(_bdr);

            if (m_sivRight != null)
            {
                // Forced visible on every populate, so a hidden state from earlier does not carry
                // over.
                m_sivRight.Visibility = ViewStates.Visible;
                Bitmap img;
                // The && short-circuits, so the bool unboxing happens only when the key exists. A
                // non-bool value in this cell would throw.
                if (_bdr.Cells.ContainsKey(DOWNLOAD_STATUS) && (bool)_bdr.Cells[DOWNLOAD_STATUS])
                {
                    img = (Bitmap)(SkinManager.Instance.LoadComponentValue(CHECK_ICON_PATH));
                }
                else
                {
                    img = (Bitmap)(SkinManager.Instance.LoadComponentValue(DOWNLOAD_ICON_PATH));
                }
                m_sivRight.SetImageBitmap(img);
            }
        } 

        /// <summary>
        /// Always returns an empty list, so this row contributes no media items.
        /// </summary>
        internal override System.Collections.Generic.List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr)
        {
            var liblMedia = new System.Collections.Generic.List<BiomeListMedia>();

            return liblMedia;
        }


        /// <summary>
        /// Removes each image view from its parent, disposes it and clears the field, then disposes
        /// the base. Everything runs only on the first call.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                if (m_ivStandardLeftImage != null)
                {
                    // The cast matches the RelativeLayout that StandardCreateLeftSide adds to. If
                    // the parent is null or another type, the exception is only logged and the
                    // field stays set.
                    try
                    {
                        ((RelativeLayout)m_ivStandardLeftImage.Parent).RemoveView(m_ivStandardLeftImage);
                        m_ivStandardLeftImage.Dispose();
                        m_ivStandardLeftImage = null;
                    }
                    catch (System.Exception)
                    {
                        TraceFileHelper.Debug("Failed to dispose of m_sivStandardLeftImage in brvStandard");
                    }
                }

                if (m_sivRight != null)
                {
                    try
                    {
                        ((FrameLayout)m_sivRight.Parent).RemoveView(m_sivRight);
                        m_sivRight.Dispose();
                        m_sivRight = null;
                    }
                    catch (System.Exception)
                    {
                        TraceFileHelper.Debug("Failed to dispose of m_ivStandardPushPin in brvStandard");
                    }
                }
                // Reached only on the first call, because of the m_bDisposed guard.
                base.Dispose(_disposing);
            }
        }

        /// <summary>
        /// Expects v to be a brvMediaFile with a non-null Tag. Otherwise the cast yields null or
        /// Tag.ToString() throws.
        /// </summary>
        public class brvMediaFileOnClick : Java.Lang.Object, View.IOnClickListener
        {
            public void OnClick(View v)
            {
                brvMediaFile brvStandard = v as brvMediaFile;

                // Shifts the row left by 25% of its own width over 80 ms, then reverses once, for
                // 160 ms in total. The animation is handed to FireRowClicked rather than started
                // here.
                TranslateAnimation animMovement = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, -.25f, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0);
                animMovement.Duration = 80;
                animMovement.RepeatMode = RepeatMode.Reverse;
                animMovement.RepeatCount = 1;

                brvStandard.FireRowClicked(brvStandard, brvStandard.Tag.ToString(), animMovement);
            }
        }
        public class brvMediaFileOnLongClick : Java.Lang.Object, View.IOnLongClickListener
        {
            public bool OnLongClick(View v)
            {

                brvMediaFile brvStandard = v as brvMediaFile;


                TranslateAnimation animMovement = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, -.25f, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0);
                animMovement.Duration = 80;
                animMovement.RepeatMode = RepeatMode.Reverse;
                animMovement.RepeatCount = 1;

                // Returns FireLongRowClicked's result, which tells Android whether the long click
                // was consumed.
                return brvStandard.FireLongRowClicked(brvStandard, brvStandard.Tag.ToString(), animMovement);
            }
        }
        #endregion
    }
}
