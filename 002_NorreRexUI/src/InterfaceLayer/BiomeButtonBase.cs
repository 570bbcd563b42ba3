/*
 * Draws a custom Android button with a clipped two-part gradient fill, a gradient rounded border,
 * and a fitted image and text, then raises its own Click and LongClick events once a press
 * animation ends. The color and clip setters only store values. SetupGraphicsObjects reads them
 * when it builds the gradients and paints, which happens on the first draw after m_clipPath is
 * cleared by OnLayout, Refresh or a forced Skin. On each draw, GetCurrentArrangement picks an
 * Arrangement by button shape, text length and whether an image is present, and
 * GenerateImageAndTextRects splits the button into an image area and a text area from it. Setting
 * Enabled raises a flag that the next draw consumes to switch between normal and gray-scaled
 * graphics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.UI.ControlLayer;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using NorreRex.UI.ControlLayer.Interfaces;
using Android.Views;
using NorreRex.Helpers;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Views.Animations;

#pragma warning disable 0067

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// Replaces the platform look entirely: Initialize removes the background drawable and OnDraw
    /// paints everything itself without calling base.OnDraw, so all visible output comes from the
    /// methods below.
    /// </summary>
    public class BiomeButtonBase : Android.Widget.Button, ISkinnable, ISimpleImageView
    {
        #region Variables

        #region public static int

        /// <summary>
        /// Static, so all instances share one value; each constructor that runs Initialize
        /// overwrites it with the current System.Environment.TickCount.
        /// </summary>
        public static int m_nTick;

        #endregion

        #region public bool

        public bool MultiClickDelay;

        #endregion

        #region public const string

        /// <summary>
        /// The ARNG_ parts are joined as orientation, then text mode, then picture mode to form the
        /// keys of m_arrangements, for example ARNG_PORT + ARNG_SINGLE + ARNG_PIC gives
        /// "_PORT_SINGLE_PIC". GetCurrentArrangement builds its lookup keys in the same order, so a
        /// new part has to be added to both GenerageArrangements and GetCurrentArrangement.
        /// </summary>
        public const string ARNG_PORT      = "_PORT";
        public const string ARNG_LAND      = "_LAND";
        public const string ARNG_LONGLAND  = "_LONGLAND";

        public const string ARNG_MULTI     = "_MULTI";
        public const string ARNG_SINGLE    = "_SINGLE";
        public const string ARNG_NOTEXT    = "_NOTEXT";

        public const string ARNG_PIC       = "_PIC";
        public const string ARNG_NOPIC     = "_NOPIC";

        #endregion

        #region public const int

        /// <summary>
        /// These are density-independent values; GenerageArrangements converts them with
        /// GuiUtility.ScaledInt into the pixel EdgePad of each Arrangement, which
        /// GenerateImageAndTextRects uses as the margin at the edges and between the image and text
        /// areas.
        /// </summary>
        public const int EDGE_PAD_SMALL = 3; //in DP
        public const int EDGE_PAD_BIG = 4; //in DP

        public const int SPACER_STD = 4; //in DP
        public const int SPACER_NONE = 0;

        #endregion

        #region public int

        public int InputType;

        #endregion

        #region private System.Collections.Generic.Dictionary<string, Arrangement> 

        /// <summary>
        /// Filled once by GenerageArrangements during Initialize and only read afterwards.
        /// GetCurrentArrangement indexes it directly, so a key without an entry throws
        /// KeyNotFoundException, which the catch in OnDraw logs.
        /// </summary>
        private Dictionary<String, Arrangement> m_arrangements;

        #endregion

        #region private static System.String BACKGROUND_SKIN_PATH

        /// <summary>
        /// Backslash-separated folder prefix returned by GetbackgroundSkinPath; the Skin overloads
        /// expect color names with this prefix removed.
        /// </summary>
        private const System.String BACKGROUND_SKIN_PATH = "Common\\Buttons\\Colorsets\\";

        #endregion

        #region private static const float BORDER_WIDTH

        /// <summary>
        /// BORDER_WIDTH and BORDER_OFFSET are scaled with GuiUtility.ScaledFloat before use, as the
        /// border stroke width and as the text shadow radius and offsets. BORDER_CURVE is passed
        /// unscaled as the corner radius in pixels of both the clip path and the drawn border.
        /// </summary>
        private const float BORDER_WIDTH = 4f;
        private const float BORDER_CURVE = 10f;
        private const float BORDER_OFFSET = 2f;

        #endregion

        #region private bool

        private bool m_bDisposed = false;
        /// <summary>
        /// Set by the Enabled setter and cleared in SetupGraphicsObjects, so enabling or disabling
        /// changes colors and filters only on the next OnDraw, not at the moment Enabled is
        /// assigned.
        /// </summary>
        private bool m_bEnabledChanged;

        #endregion

        #region private BiomeButtonBase

        private BiomeButtonBase m_parentButton;

        #endregion

        #region private string

        /// <summary>
        /// Skin key passed to SkinManager by LoadArt; when it is null or empty, LoadArt leaves the
        /// button without an image.
        /// </summary>
        private string m_iconSkinPath;

        #endregion

        #region internal

        /// <summary>
        /// Internal so other code in the assembly can mark a pending click or long click before
        /// PerformAnimation runs; OnAnimationEnd clears whichever flag it acts on before raising
        /// the matching event.
        /// </summary>
        internal bool m_bClicked;
        internal bool m_bLongClicked;

        #endregion

        #region private BiomeButtonClickListener

        /// <summary>
        /// Kept in a field so the one listener created in LoadAfterVisibility stays referenced by
        /// the button while it is attached for both click and long click.
        /// </summary>
        private BiomeButtonClickListener m_clickListener;

        #endregion

        #region private bool m_bVisibleLoadingComplete;

        /// <summary>
        /// Makes LoadAfterVisibility attach its listeners only once, on the first draw, rather than
        /// in the constructors.
        /// </summary>
        private bool m_bVisibleLoadingComplete;

        #endregion

        #region private Android.Graphics.Color

        /// <summary>
        /// m_textColor and m_textShadowColor drive the text paint and its shadow, backgrounds A to
        /// D the two fill gradients, and borders A and B the border shader; all of them are read
        /// only when SetupGraphicsObjects rebuilds its objects.
        /// </summary>
        private Android.Graphics.Color m_textColor       = Android.Graphics.Color.White;
        private Android.Graphics.Color m_textShadowColor = Android.Graphics.Color.Black;
        private Android.Graphics.Color m_backgroundA     = Android.Graphics.Color.White;
        private Android.Graphics.Color m_backgroundB     = Android.Graphics.Color.White;
        private Android.Graphics.Color m_backgroundC     = Android.Graphics.Color.White;
        private Android.Graphics.Color m_backgroundD     = Android.Graphics.Color.White;
        private Android.Graphics.Color m_borderA         = Android.Graphics.Color.White;
        private Android.Graphics.Color m_borderB         = Android.Graphics.Color.White;

        #endregion

        #region private Android.Graphics.Drawables.Drawable

        /// <summary>
        /// Backing store for Image. LoadArt, UnloadArt and Dispose replace or dispose it, and
        /// DrawImage reads its bitmap through a BitmapDrawable cast.
        /// </summary>
        private Drawable m_image;

        #endregion

        #region private Android.Graphics.Path m_clipPath

        /// <summary>
        /// Also serves as the rebuild flag: SetupGraphicsObjects builds every gradient and paint
        /// only while this is null, and ResetGraphicsObjects and the forced Skin overload clear it
        /// so the next draw rebuilds.
        /// </summary>
        private Path m_clipPath;

        #endregion

        #region private Android.Graphics.Drawables.GradientDrawable

        private GradientDrawable m_topGradient;
        private GradientDrawable m_bottomGradient;

        #endregion

        #region private Android.Graphics.Paint 

        private Paint m_borderPaint;
        /// <summary>
        /// Created by SetupGraphicsObjects on each rebuild and used by DrawText and SetShadow;
        /// ResetGraphicsObjects leaves it in place, and only Dispose releases it.
        /// </summary>
        private Android.Text.TextPaint m_textPaint;

        #endregion

        #region private Android.Graphics.LinearGradient 

        private LinearGradient m_borderGradient;

        #endregion

        #region private string 

        private string m_strOverrideName = null;

        #endregion

        #region private string m_fittedText

        private string m_fittedText = "";

        #endregion

        #region private readonly System.Collections.Generic.List<string> m_multiLineText;

        private readonly List<string> m_multiLineText;

        #endregion

        #region private readonly System.Collections.Generic.List<Android.Graphics.PointF> m_multiLinePoints;

        private readonly List<PointF> m_multiLinePoints;

        #endregion

        #region const float

        /// <summary>
        /// Luminance weights for red, green and blue, used by both m_grayScaleMatrix and
        /// GrayScaleSingleColor; they sum to 1.0, so a gray result stays within the 0 to 255 range
        /// of the input channels.
        /// </summary>
        private const float r = 0.3f;
        private const float b = 0.11f;
        private const float g = 0.59f;

        #endregion

        #region private m_grayScaleMatrix

        private Android.Graphics.ColorMatrix m_grayScaleMatrix;

        #endregion

        #region private m_grayScaleFilter

        /// <summary>
        /// Built once in Initialize from m_grayScaleMatrix and shared by both gradients and the
        /// image while the button is disabled; SetEnabledGraphics removes it by setting a null
        /// filter.
        /// </summary>
        private Android.Graphics.ColorMatrixColorFilter m_grayScaleFilter;

        #endregion

        #region private Android.Content.Context contxxt

        /// <summary>
        /// Context given to the public constructors and used for density scaling of the border and
        /// shadow; the JNI constructor leaves it null.
        /// </summary>
        private Android.Content.Context m_Context;

        #endregion

        #region const double

        private const double EXPECTED_IMAGE_WIDTH  = 100;
        private const double EXPECTED_IMAGE_HEIGHT = 100;

        #endregion

        #region const float 

        /// <summary>
        /// Applied with ComplexUnitType.Px in Initialize, so it is 26 raw pixels regardless of
        /// screen density; DrawText sets its own size on m_textPaint from the chosen arrangement
        /// before each layout.
        /// </summary>
        private const float DEFAULT_TEXT_SIZE = 26f;

        #endregion

        #endregion

        #region Properties

        #region public Android.Graphics.Drawables.Drawable Image

        public Drawable Image
        {
            get { return m_image; }
            // With DisposeOnSet true the previous drawable is disposed first, even when the same
            // instance is assigned again, so the current Image must not be reassigned in that
            // mode. No invalidate is issued; the new picture shows on the next draw and can change
            // the chosen arrangement, since a null image selects a _NOPIC layout.
            set
            {
                if (DisposeOnSet)
                {
                    DisposeImage();
                }
                m_image = value;
            }
        }

        #endregion

        #region public System.Guid FileBlobGuid { get; set; }

        public Guid FileBlobGuid { get; set; }

        #endregion

        #region public BiomeButtonBase ParentButton

        public BiomeButtonBase ParentButton
        {
            get { return m_parentButton; }
            set { m_parentButton = value; }
        }

        #endregion

        #region public bool Depressed { get; set; }

        public bool Depressed { get; set; }

        #endregion

        #region public bool ShowDepressedState { get; set; }

        public bool ShowDepressedState { get; set; }

        #endregion

        #region public string ButtonName { get; private set; }

        /// <summary>
        /// Set by Skin and SkinTextOverride to the button path; CopyButtonProperties reskins
        /// another button from this value.
        /// </summary>
        public string ButtonName { get; private set; }

        #endregion

        #region public bool UseAnimation { get; set; }

        public bool UseAnimation { get; set; }

        #endregion

        #region public object Storage { get; set; }

        public object Storage { get; set; }

        #endregion

        #region public bool DisposeOnSet { get; set; }

        /// <summary>
        /// False by default, so the Image setter leaves a replaced drawable undisposed unless a
        /// caller opts in.
        /// </summary>
        public bool DisposeOnSet { get; set; }

        #endregion


        #endregion

        #region Overrides
        #region public override void SetTextColor(Android.Graphics.Color _color)

        /// <summary>
        /// Keeps m_textColor in step with the base text color and invalidates; SetEnabledGraphics
        /// and SetDisabledGraphics both go through this override. DrawText paints with m_textPaint,
        /// whose color is copied from m_textColor only when SetupGraphicsObjects rebuilds.
        /// </summary>
        public override void SetTextColor(Android.Graphics.Color _color)
        {
            m_textColor = _color;
            base.SetTextColor(_color);
            this.Invalidate();
        }

        #endregion
        #region public void SetTextShadowColor(Android.Graphics.Color _color)

        public void SetTextShadowColor(Android.Graphics.Color _color)
        {
            // Stores the color only; SetShadow picks it up at the next rebuild or on the next
            // switch to enabled graphics.
            m_textShadowColor = _color;
        }

        #endregion

        #region public void SetBackgroundColorA(Android.Graphics.Color _color)

        public void SetBackgroundColorA(Android.Graphics.Color _color)
        {
            // Stores only, with no invalidate or rebuild, so the color appears after the next
            // OnLayout, Refresh or forced Skin clears m_clipPath. A fills the first two stops of
            // the top oval gradient.
            m_backgroundA = _color;
        }

        #endregion
        #region public void SetBackgroundColorB(Android.Graphics.Color _color)

        public void SetBackgroundColorB(Android.Graphics.Color _color)
        {
            // B is the last stop of the top oval gradient, after the two stops of A, and shows
            // only after the next rebuild.
            m_backgroundB = _color;
        }

        #endregion
        #region public void SetBackgroundColorC(Android.Graphics.Color _color)

        public void SetBackgroundColorC(Android.Graphics.Color _color)
        {
            // C is the upper stop of the gradient that fills the lower half of the button.
            m_backgroundC = _color;
        }

        #endregion
        #region public void SetBackgroundColorD(Android.Graphics.Color _color)

        public void SetBackgroundColorD(Android.Graphics.Color _color)
        {
            // D is the lower stop of the lower-half gradient, reached at the bottom edge.
            m_backgroundD = _color;
        }

        #endregion

        #region public void SetBorderColorA(Android.Graphics.Color _color)

        public void SetBorderColorA(Android.Graphics.Color _color)
        {
            // Border A is the top color of the vertical LinearGradient used as the border shader;
            // B is the bottom color, and the gradient is clamped beyond the button height.
            m_borderA = _color;
        }

        #endregion
        #region public void SetBorderColorB(Android.Graphics.Color _color)

        public void SetBorderColorB(Android.Graphics.Color _color)
        {
            m_borderB = _color;
        }

        #endregion

        #region public void SetClipPath(Android.Graphics.Path _path)

        public void SetClipPath(Path _path)
        {
            // OnDraw clips both gradients to this path. OnLayout and Refresh dispose whatever path
            // is set, and the next draw then builds the default rounded rectangle in its place.
            m_clipPath = _path;
        }

        #endregion

        #region public void SetIconSkinPath(string _path)

        public void SetIconSkinPath(string _path)
        {
            // Loads at once, unlike the path constructors. LoadArt first disposes the current
            // image through UnloadArt whether or not DisposeOnSet is set, and it does not
            // invalidate.
            m_iconSkinPath = _path;
            LoadArt();
        }
        #endregion
        #region public string GetbackgroundSkinPath()

        public String GetbackgroundSkinPath()
        {
            return BACKGROUND_SKIN_PATH;
        }

        #endregion

        #region Events

        /// <summary>
        /// These hide the base View events of the same name. In this class they are raised only
        /// from OnAnimationEnd, after the press animation, and not directly by the platform click
        /// handling.
        /// </summary>
        public new event System.EventHandler Click;
        public new event System.EventHandler LongClick;

        #endregion

        #region public override bool Enabled

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // The flag makes the next OnDraw apply enabled or disabled graphics through
                // SetupGraphicsObjects.
                base.Enabled = value;
                m_bEnabledChanged = true;
            }
        }

        #endregion

        #endregion

        # region Constructors

        #region BiomeButtonBase(System.IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle)

        /// <summary>
        /// Used when the runtime wraps an existing Java object; Initialize is not called, so
        /// m_arrangements, the gray-scale filter, the listeners and m_Context stay unset on such an
        /// instance.
        /// </summary>
        public BiomeButtonBase(IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle)
            : base(_ptr, _handle)
        {
        }

        #endregion

        #region BiomeButtonBase(Android.Content.Context _context)

        public BiomeButtonBase(Android.Content.Context _context)
            : base(_context)
        {
            // The context is stored before Initialize because Initialize and the graphics methods
            // scale sizes with it.
            m_Context = _context;

            Initialize();
        }

        #endregion

        #region BiomeButtonBase(Android.Content.Context _context, Android.Graphics.Drawables.Drawable _icon)

        public BiomeButtonBase(Android.Content.Context _context, Drawable _icon) : base(_context)
        {
            m_Context = _context;

            Initialize();
            // Assigned after Initialize, so the LoadArt inside Initialize, which runs with no skin
            // path, cannot replace it; it still goes through the Image setter and its DisposeOnSet
            // rule.
            Image = _icon;
        }

        #endregion

        #region public BiomeButtonBase(Android.Content.Context _context, string _iconSkinPath)

        public BiomeButtonBase(Android.Content.Context _context, string _iconSkinPath) : base(_context)
        {
            m_Context = _context;

            Initialize();
            // Stored after Initialize has run LoadArt with no path, so nothing is loaded yet; the
            // image stays null until LoadArt or SetIconSkinPath is called.
            m_iconSkinPath = _iconSkinPath;
        }
        #endregion

        #region public BiomeButtonBase(Android.Content.Context _context, string _iconSkinPath, System.String _overrideName)

        public BiomeButtonBase(Android.Content.Context _context, string _iconSkinPath, System.String _overrideName)
            : base(_context)
        {
            m_Context = _context;

            Initialize();
            m_iconSkinPath = _iconSkinPath;
            // Stored only; like the path, it is set after Initialize has finished.
            m_strOverrideName = _overrideName;
        }

        #endregion

        #endregion

        #region Methods

        #region public virtual void CopyButtonProperties(BiomeButtonBase _biomeButton)

        /// <summary>
        /// Reskins this button with the source's ButtonName, then copies its text, Tag and current
        /// Click and LongClick handler lists. Handlers are added to this button's events, so both
        /// buttons raise them afterwards.
        /// </summary>
        public virtual void CopyButtonProperties(BiomeButtonBase _biomeButton)
        {
            Skin(_biomeButton.ButtonName);
            Text = _biomeButton.Text;

            if (Click != null){
               Click -= Click;
            }

            Click += _biomeButton.Click;

            if (LongClick != null){
                LongClick -= LongClick;
            }

            LongClick += _biomeButton.LongClick;
            Tag = _biomeButton.Tag;

            Invalidate();
        }

        #endregion

        /// <summary>
        /// Invisible rather than Gone, so a hidden button keeps its space in the layout;
        /// plSettings.HideButtons decides by button path.
        /// </summary>
        private void SetVisibility(string _buttonPath)
        {
            if (plSettings.HideButtons.ShouldHideButton(_buttonPath))
            {
                Visibility = ViewStates.Invisible;
            }
            else
            {
                Visibility = ViewStates.Visible;
            }
        }

        #region public void Skin(string _buttonPath)

        /// <summary>
        /// Skins a button based on a path that is regonized in the plButtonSkin
        /// </summary>
        /// <param name="_buttonPath">a button path - One of the APP_ paths</param>
        public void Skin(string _buttonPath)
        {
            // The name and visibility are set before plButtonSkin applies the skin, so the
            // skinning call sees this button with its new ButtonName.
            this.ButtonName = _buttonPath;
            SetVisibility(_buttonPath);
            plButtonSkin.Skin(_buttonPath, this);
        }

        #endregion
        #region public void Skin(string _color, string _iconSkinPath)

        /// <summary>
        /// Custom Skins a button
        /// </summary>
        /// <param name="_color">a string without the path in the Colorsets folder (Use .Replace(GetbackgroundSkinPath(), System.String.Empty) to be sure)</param>
        /// <param name="_iconSkinPath">
        /// a string to a PNG. You can use the skin path strings in AppConstants.cs like SKINPATH_IMAGES_SOME_FUN_BUTTON 
        /// </param>
        public void Skin(string _color, string _iconSkinPath)
        {
            // Custom skins always make the button visible and leave ButtonName unchanged, so the
            // HideButtons check and CopyButtonProperties do not apply to them.
            this.Visibility = ViewStates.Visible;
            plButtonSkin.Skin(_color, _iconSkinPath, this);
        }

        #endregion

        #region public void SkinTextOverride(string _buttonPath, string _text)

        public void SkinTextOverride(string _buttonPath, string _text)
        {

            // Same visibility rule as Skin(string), followed by a skin that replaces the displayed
            // text.
            SetVisibility(_buttonPath);

            this.ButtonName = _buttonPath;
            plButtonSkin.SkinTextOverride(_buttonPath, _text, this);
        }

        #endregion

        #region public void Skin(string _color, string _iconSkinPath, bool _forceRedraw)

        /// <summary>
        /// Custom Skins a button
        /// </summary>
        /// <param name="_color">a string without the path in the Colorsets folder (Use .Replace(GetbackgroundSkinPath(), System.String.Empty) to be sure)</param>
        /// <param name="_iconSkinPath">
        /// a string to a PNG. You can use the skin path strings in AppConstants.cs like SKINPATH_IMAGES_SOME_FUN_BUTTON 
        /// </param>
        /// <param name="_forceRedraw">Deletes the clip path then redraws it.</param>
        public void Skin(string _color, string _iconSkinPath, bool _forceRedraw)
        {
            this.Visibility = ViewStates.Visible;
            // Clearing the clip path makes the next SetupGraphicsObjects rebuild every gradient
            // and paint, so color changes made during this skin show at the next draw.
            if (_forceRedraw) { m_clipPath = null; }
            plButtonSkin.Skin(_color, _iconSkinPath, this);
        }

        #endregion
        #region private void Initialize()

        /// <summary>
        /// Shared setup for the public constructors; GenerageArrangements must run before the first
        /// draw because GetCurrentArrangement reads m_arrangements.
        /// </summary>
        private void Initialize()
        {

            m_nTick = System.Environment.TickCount;
            MultiClickDelay = true;
            GenerageArrangements();

            UseAnimation = true;

            // Starts invisible; one of the Skin overloads or SkinTextOverride makes it visible.
            Visibility = Android.Views.ViewStates.Invisible;
            // prepare our colormatrix and pass it over to our grayscale filter.

            m_grayScaleMatrix = new ColorMatrix();

            // Each output red, green and blue channel becomes 0.3 R + 0.59 G + 0.11 B of the
            // input, and the last row copies alpha unchanged, so a pixel keeps its transparency
            // while losing its hue.
            m_grayScaleMatrix.Set(new float[]{
	        r, g, b, 0, 0,
	        r, g, b, 0, 0,
	        r, g, b, 0, 0,
	        0, 0, 0, 1, 0
            });

            m_grayScaleFilter = new ColorMatrixColorFilter(m_grayScaleMatrix);

            // Removing the platform background lets OnDraw's gradients and border be the only
            // fill, and the 10 pixel padding is the base padding on every side.
            SetBackgroundDrawable(null);
            CompoundDrawablePadding = 0;
            SetPadding(10, 10, 10, 10);

            // These subscribe to the class's own hidden events, so the handlers run when
            // OnAnimationEnd raises them.
            Click += new System.EventHandler(BiomeButton_Click);
            LongClick += new System.EventHandler(BiomeButton_LongClick);
            FocusChange += new EventHandler<View.FocusChangeEventArgs>(BiomeButton_FocusChange);

            SetTextColor(m_textColor);
            // SetTextColor here is the override, which also stores m_textColor and invalidates.
            SetTextSize(Android.Util.ComplexUnitType.Px, DEFAULT_TEXT_SIZE);

            LoadArt();
        }

        #endregion

        #region private void SetShadow()

        private void SetShadow()
        {
            // Radius, horizontal offset and vertical offset all use the same scaled BORDER_OFFSET,
            // so the shadow falls down and to the right by that amount.
            m_textPaint.SetShadowLayer(GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context), GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context), GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context), m_textShadowColor);
        }

        #endregion

        #region public override bool OnTouchEvent(Android.Views.MotionEvent e)

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Invalidating on every touch event redraws the button while it is pressed and
            // released; the event is still passed to the base class for normal click detection.
            Invalidate();
            return base.OnTouchEvent(e);
        }
        #endregion
        #region protected void LoadAfterVisibility()

        /// <summary>
        /// Called from OnDraw, so the listeners are attached on the first draw and never again
        /// because of the guard flag.
        /// </summary>
        protected void LoadAfterVisibility()
        {            
            if (!m_bVisibleLoadingComplete)
            {
                m_bVisibleLoadingComplete = true;
                m_clickListener = new BiomeButtonClickListener(this);
                SetOnClickListener(m_clickListener);
                SetOnLongClickListener(m_clickListener);
            }
        }

        #endregion
        #region protected override void OnLayout(bool changed, int left, int top, int right, int bottom)

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            // After a layout pass the old path and gradients have the previous size; disposing
            // them makes the next draw build them for the new Width and Height.
            ResetGraphicsObjects();
            Invalidate();
        }
        #endregion
        #region protected override void OnDraw(Android.Graphics.Canvas canvas)

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            try
            {
                // Order matters: listeners first, then graphics objects, since the clip path and
                // gradients used below must exist before drawing.
                LoadAfterVisibility();
                SetupGraphicsObjects(canvas);

                canvas.Save();
                // The lower-half gradient is drawn first and the top oval gradient over it, both
                // inside the rounded clip, then Restore removes the clip so the border is not cut
                // off.
                canvas.ClipPath(m_clipPath);
                m_bottomGradient.Draw(canvas);
                m_topGradient.Draw(canvas);

                canvas.Restore();
                // The border is inset 2 pixels while the clip is inset 3, so the stroke covers the
                // edge of the clipped fill.
                RectF rectBorder = new RectF(2 , 2 , Width - 2, Height - 2);
                canvas.DrawRoundRect(rectBorder, BORDER_CURVE, BORDER_CURVE, m_borderPaint);

                DrawTextAndImage(canvas);
            }
            catch (Exception ex)
            {
                // Any failure during drawing, such as a missing graphics object or arrangement, is
                // logged and the rest of the frame is skipped.
                TraceFileHelper.Exception(ex);
            }
        }
        #endregion
        #region private void DrawTextAndImage(Android.Graphics.Canvas _canvas)

        private void DrawTextAndImage(Canvas _canvas)
        {
           // A zero size would make the aspect ratio in GetCurrentArrangement divide by zero, so
           // nothing is drawn until the view has been measured.
           if(Width == 0 || Height == 0) { return ;}

            var arng = GetCurrentArrangement(Width, Height);
            RectF[] rects = GenerateImageAndTextRects(arng, Width, Height);


            var rectImageDest = rects[0];
            var rectTextDest = rects[1];

            DrawImage(_canvas, rectImageDest);
            // The font size is a share of the text section: with "_PORT_SINGLE_PIC" on a 200 pixel
            // tall button it is 0.60 × 0.4 × 200 = 48 pixels.
            DrawText(_canvas, rectTextDest, arng.FontHeight * arng.TextSectionHeight * Height);

        }

        #endregion
        #region protected void DrawText(Android.Graphics.Canvas _canvas, Android.Graphics.RectF _rectDest, float _size)

        protected void DrawText(Android.Graphics.Canvas _canvas, Android.Graphics.RectF _rectDest, float _size)
        {
            // No text, a text area of zero width (for example a _NOTEXT arrangement) or a zero
            // size means no layout is built.
            if (string.IsNullOrEmpty(Text)) { return; }
            if(_rectDest.Width() <= 0) { return; }
            if(_size <= 0) { return; }

            m_textPaint.TextSize = _size;
            // StaticLayout wraps the text to the width of the text area and centers each line,
            // with line spacing multiplied by 0.8 to pack lines tighter.
            using (var _layout = new StaticLayout(Text, m_textPaint, (int)_rectDest.Width(),
                                    Android.Text.Layout.Alignment.AlignCenter, .8f, 0, false))
            {
                _canvas.Save();

                // The bottom of the last line gives the total height of the laid-out text.
                float _textHeight = _layout.GetLineBottom(_layout.LineCount - 1);

                // Centers the block vertically and then raises it by 8 pixels. For an area 80
                // pixels tall at top 120 with text 48 pixels tall, the layout is drawn at 120 +
                // (80 − 48) / 2 − 8 = 128.
                _canvas.Translate(_rectDest.Left,
                        _rectDest.Top + ((_rectDest.Height() - _textHeight) / 2.0f) - 8);

                _layout.Draw(_canvas);
                _canvas.Restore();
            }
        }

        #endregion
        #region protected void DrawImage(Android.Graphics.Canvas _canvas, Android.Graphics.RectF _rectDest)

        protected void DrawImage(Canvas _canvas, RectF _rectDest)
        {
            // No image or an image area of zero width, as in a _NOPIC arrangement, draws nothing.
            if (Image == null) { return; }
            if (_rectDest.Width() <= 0) { return; }

            RectF _realRectDest = new RectF();

            // The drawable is read as a BitmapDrawable; another Drawable type throws an invalid
            // cast, which OnDraw's catch logs.
            int width = ((BitmapDrawable)Image).Bitmap.Width;
            int height = ((BitmapDrawable)Image).Bitmap.Height;

            Rect _imgRect = new Rect(0, 0, width, height);
            // Picks the fitting side by leftover space, not by ratio. For a 194 × 114 area and a
            // 100 × 100 bitmap, 94 > 14, so the image is scaled to 114 pixels high and 114 wide
            // and centered horizontally. The image can be scaled up as well as down.
            if (_rectDest.Width() - width > _rectDest.Height() - height)
            {                
                _realRectDest.Top = _rectDest.Top;
                _realRectDest.Bottom = _rectDest.Bottom;

                float ratio = _realRectDest.Height() / (float)height;
                float wider = width * ratio;

                _realRectDest.Left = (_rectDest.Width() / 2.0f) - (wider / 2.0f) + _rectDest.Left;
                _realRectDest.Right = _realRectDest.Left + wider;
            }
            else
            {               
                _realRectDest.Left = _rectDest.Left;
                _realRectDest.Right = _rectDest.Right;

                float ratio = _realRectDest.Width() / (float)width;
                float taller = height * ratio;

                _realRectDest.Top = (_rectDest.Height() / 2.0f) - (taller / 2.0f) + _rectDest.Top;
                _realRectDest.Bottom = _realRectDest.Top + taller;
            }

            _canvas.DrawBitmap(((BitmapDrawable)Image).Bitmap, _imgRect, _realRectDest, null);
        }

        #endregion
        #region private RectF[] GenerateImageAndTextRects(Arrangement _arng, int _nButtonWidth, int _nButtonHeight)

        private RectF[] GenerateImageAndTextRects(Arrangement _arng, int _nButtonWidth, int _nButtonHeight)
        {
            // Both rectangles start empty, so an area that the arrangement turns off keeps zero
            // width and is skipped by DrawImage or DrawText.
            var returnVal = new RectF[2]
                                    {
                                        new RectF(), 
                                        new RectF()
                                    };
            var rectImageDest = returnVal[0];
            var rectTextDest = returnVal[1];

            int pad = _arng.EdgePad;

            // Left and Top place the image first and start the text after it; Right and Bottom
            // reverse that, and none of the arrangements built in GenerageArrangements use Right
            // or Bottom.
            switch (_arng.ImageLocation)
            {
                case Arrangement.ImageDrawLocation.Left:
                    if (_arng.ShowImage)
                    {
                        rectImageDest.Left = pad;
                        // For a 300 pixel wide button with ImageSectionWidth 0.4 and a pad of 3,
                        // the image spans 3 to 117 and the text 120 to 297. When the image is off,
                        // its Right stays 0, so the text starts at the pad.
                        rectImageDest.Right = (int)(_nButtonWidth * _arng.ImageSectionWidth) - pad;
                        rectImageDest.Top = pad;
                        rectImageDest.Bottom = _nButtonHeight - pad;
                    }
                    if (_arng.ShowText)
                    {
                        rectTextDest.Left = rectImageDest.Right + pad;
                        rectTextDest.Right = _nButtonWidth - pad;
                        rectTextDest.Top = pad;
                        rectTextDest.Bottom = _nButtonHeight - pad;
                    }
                    break;
                case Arrangement.ImageDrawLocation.Top:
                    if (_arng.ShowImage)
                    {
                        rectImageDest.Left = pad;
                        rectImageDest.Right = _nButtonWidth - pad;
                        rectImageDest.Top = pad;
                        // For a 200 × 200 button with ImageSectionHeight 0.6 and a pad of 3, the
                        // image spans 3 to 117 vertically and the text 120 to 197.
                        rectImageDest.Bottom = ((float)_nButtonHeight * _arng.ImageSectionHeight) - pad;
                    }
                    if (_arng.ShowText)
                    {
                        rectTextDest.Left = pad;
                        rectTextDest.Right = _nButtonWidth - pad;
                        rectTextDest.Top = rectImageDest.Bottom + pad;
                        rectTextDest.Bottom = _nButtonHeight - pad;
                    }
                    break;
                case Arrangement.ImageDrawLocation.Right:
                    if (_arng.ShowText)
                    {
                        rectTextDest.Left = pad;
                        rectTextDest.Right = (int)(_nButtonWidth * _arng.TextSectionWidth) - pad;
                        rectTextDest.Top = pad;
                        rectTextDest.Bottom = _nButtonHeight - pad;
                    }
                    if (_arng.ShowImage)
                    {
                        rectImageDest.Left = rectTextDest.Right + pad;
                        rectImageDest.Right = _nButtonWidth - pad;
                        rectImageDest.Top = pad;
                        rectImageDest.Bottom = _nButtonHeight - pad;
                    }
                    break;
                case Arrangement.ImageDrawLocation.Bottom:
                    if (_arng.ShowText)
                    {
                        rectTextDest.Left = pad;
                        rectTextDest.Right = _nButtonWidth - pad;
                        rectTextDest.Top = pad;
                        rectTextDest.Bottom = (_nButtonHeight * _arng.TextSectionHeight) - pad;
                    }
                    if (_arng.ShowImage)
                    {
                        rectImageDest.Left = pad;
                        rectImageDest.Right = _nButtonWidth - pad;
                        rectImageDest.Top = rectTextDest.Bottom + pad;
                        rectImageDest.Bottom = _nButtonHeight - pad;
                    }
                    break;
            }

            return returnVal;
        }

        #endregion

        /// <summary>
        /// Public equivalent of what OnLayout does, for applying color or skin changes without a
        /// layout pass.
        /// </summary>
        public void Refresh()
        {
            ResetGraphicsObjects();
            Invalidate();
        }

        #region private void ResetGraphicsObjects()

        /// <summary>
        /// Disposes and clears every object that SetupGraphicsObjects rebuilds from m_clipPath
        /// being null, leaving m_textPaint to be replaced at the next rebuild.
        /// </summary>
        private void ResetGraphicsObjects()
        {
            if (m_clipPath != null)
            {
                m_clipPath.Dispose();
                m_clipPath = null;
            }

            if (m_topGradient != null)
            {
                m_topGradient.Dispose();
                m_topGradient = null;
            }

            if (m_bottomGradient != null)
            {
                m_bottomGradient.Dispose();
                m_bottomGradient = null;
            }

            if (m_borderGradient != null)
            {
                m_borderGradient.Dispose();
                m_borderGradient = null;
            }

            if (m_borderPaint != null)
            {
                m_borderPaint.Dispose();
                m_borderPaint = null;
            }
        }

        #endregion

        #region private void SetupGraphicsObjects(Android.Graphics.Canvas _canvas)

        private void SetupGraphicsObjects(Android.Graphics.Canvas _canvas)
        {
            try
            {
                if (m_clipPath == null)
                {

                    m_clipPath = new Path();

                    // The clip is a rounded rectangle inset 3 pixels with corners of BORDER_CURVE
                    // pixels, built from the current Width and Height, so it must be rebuilt after
                    // a size change.
                    m_clipPath.AddRoundRect(new RectF(3, 3, Width - 3, Height - 3), BORDER_CURVE, BORDER_CURVE, Path.Direction.Cw);

                    m_topGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { (int)m_backgroundA, (int)m_backgroundA, (int)m_backgroundB });
                    m_bottomGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { (int)m_backgroundC, (int)m_backgroundD });

                    // this was here to make the gradients look the best way
                    var nAddBottom = Height / 12;

                    // The oval is twice the button width and is shifted down by a twelfth of the
                    // height. For 200 × 100 the shift is 8, giving bounds (−100, −42, 300, 58), so
                    // only its curved lower edge shows inside the clip.
                    m_topGradient.SetBounds(Width / -2, Height / -2 + nAddBottom, (int)(Width * 1.5), Height / 2 + nAddBottom);

                    m_topGradient.SetShape(ShapeType.Oval);    
                    // The second gradient covers only the lower half, from Height / 2 to Height,
                    // beneath the oval.
                    m_bottomGradient.SetBounds(0, Height / 2, Width, Height);

                    // The border color runs from borderA at the top to borderB at the bottom edge
                    // of the view.
                    m_borderGradient = new LinearGradient(0, 0, 0, Height, m_borderA, m_borderB, Android.Graphics.Shader.TileMode.Clamp);

                    m_borderPaint = new Paint();
                    m_borderPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    // The stroke width is density-scaled, unlike the inset rectangles and corner
                    // radius, which are in raw pixels.
                    m_borderPaint.StrokeWidth = GuiUtility.ScaledFloat(BORDER_WIDTH, m_Context);
                    m_borderPaint.SetShader(m_borderGradient);
                    m_borderPaint.AntiAlias = true;

                    m_textPaint = new Android.Text.TextPaint();
                    m_textPaint.AntiAlias = true;
                    m_textPaint.Color = m_textColor;
                    m_textPaint.TextSize = TextSize;
                    m_textPaint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));

                    SetShadow();

                    // A button that is already disabled when the objects are built gets gray
                    // graphics immediately, since the changed flag may already have been consumed.
                    if (!Enabled)
                    {
                        SetDisabledGraphics();
                    }
                }
                // Handles Enabled changes made after the objects were built; the flag is cleared
                // first so each change is applied once.
                if (m_bEnabledChanged)
                {
                    m_bEnabledChanged = false;

                    if (Enabled)
                    {
                        SetEnabledGraphics();
                    }
                    else
                    {
                        SetDisabledGraphics();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("MelveDex", ex);
            }
        }

        #endregion
        #region private void SetEnabledGraphics()

        private void SetEnabledGraphics()
        {
            // Reapplies m_textColor, the text paint shadow and the base view's shadow layer, and
            // removes the gray filter from both gradients and the image.
            SetTextColor(m_textColor);
            SetShadow();

            SetShadowLayer(GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context),
                GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context), 
                GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context),
                m_textShadowColor);

            m_bottomGradient.SetColorFilter(null);
            if (m_image != null)
            {
                m_image.SetColorFilter(null);
            }
            m_topGradient.SetColorFilter(null);
        }

        #endregion
        #region private void SetDisabledGraphics()

        private void SetDisabledGraphics()
        {
            // Text and shadow colors are grayed one color at a time, while the gradients and image
            // take the shared matrix filter.
            Color _blendedColorS =  GrayScaleSingleColor(m_textShadowColor);
            Color _blendedColor = GrayScaleSingleColor(m_textColor);

            SetTextColor(_blendedColor);

            SetShadowLayer(GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context),
                GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context), 
                GuiUtility.ScaledFloat(BORDER_OFFSET, m_Context),
                _blendedColorS);

            m_bottomGradient.SetColorFilter(m_grayScaleFilter);
            if (m_image != null)
            {
                m_image.SetColorFilter(m_grayScaleFilter);
            }
            m_topGradient.SetColorFilter(m_grayScaleFilter);
        }

        #endregion
        #region private Android.Graphics.Color GrayScaleSingleColor(Android.Graphics.Color _color)

        private Color GrayScaleSingleColor(Color _color)
        {
            int blue = (int)Color.GetBlueComponent((int)_color);
            int green = (int)Color.GetGreenComponent((int)_color);
            int red = (int)Color.GetRedComponent((int)_color);

            // Each weighted channel is truncated on its own before summing, so pure white gives 76
            // + 150 + 28 = 254 rather than 255; alpha is kept below.
            int average = (int)((float)blue * b) + (int)((float)green * g) + (int)((float)red * r);

            return Color.Argb(Color.GetAlphaComponent((int)_color), average, average, average);
        }

        #endregion

        #region internal void PerformAnimation()

        internal void PerformAnimation()
        {
            if (UseAnimation)
            {
                // Shrinks to 75 percent around the center over 100 ms, then reverses once, so the
                // full press feedback takes about 200 ms before OnAnimationEnd raises the event.
                ScaleAnimation animation = new ScaleAnimation(1, .75f, 1, .75f, Width / 2, Height / 2);
                animation.Interpolator = new AccelerateDecelerateInterpolator();
                animation.Duration = 100;
                animation.RepeatMode = RepeatMode.Reverse;
                animation.RepeatCount = 1;
                StartAnimation(animation);
                return;
            }

            // Without animation the pending click or long click is raised at once through the same
            // path.
            OnAnimationEnd();
            
        }

        #endregion

        #region protected override void OnAnimationEnd()

        protected override void OnAnimationEnd()
        {
            base.OnAnimationEnd();

            // A pending click wins: its flag is cleared, Click is raised and the method returns,
            // so at most one event is raised per animation end.
            if(m_bClicked)
            {
                m_bClicked = false;
                if (Click != null)
                {
                    Click(this, null);
                }
                return;
            }
            if(m_bLongClicked)
            {
                m_bLongClicked = false;
                if (LongClick != null)
                {
                    LongClick(this, null);
                }
            }
        }

        #endregion

        #region private void BiomeButton_Click(object sender, System.EventArgs e)

        private void BiomeButton_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region private void BiomeButton_LongClick(object sender, System.EventArgs e)

        /// <summary>
        /// Subscribed in Initialize to this class's own LongClick, so it runs each time
        /// OnAnimationEnd raises that event and sets m_bLongClicked, which OnAnimationEnd checks
        /// when it next runs.
        /// </summary>
        private void BiomeButton_LongClick(object sender, System.EventArgs e)
        {
            m_bLongClicked = true;
        }

        #endregion
        #region private void BiomeButton_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)

        private void BiomeButton_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Redrawing on focus loss repaints the button once focus has moved away.
            if (!e.HasFocus)
            {
                Invalidate();
            }
        }

        #endregion

        #region Art Loading

        #region public void LoadArt()

        public void LoadArt()
        {
            // The current image is disposed first, so a failed or empty load leaves the button
            // with no image rather than the old one.
            UnloadArt();

            if(!System.String.IsNullOrEmpty(m_iconSkinPath))
            {                
                // SkinManager's value is cast to Bitmap; a null result keeps m_image null, and the
                // wrapper uses this view's resources for density.
                var image = (Android.Graphics.Bitmap)SkinManager.Instance.LoadComponentValue(m_iconSkinPath);
                
                if(image != null)
                {
                    m_image = new BitmapDrawable(this.Context.Resources, image);
                }
            }
        }

        #endregion
        #region public void UnloadArt()

        public void UnloadArt()
        {
            DisposeImage();
        }

        #endregion

        #region protected void DisposeImage()

        /// <summary>
        /// Clearing the field after disposal lets DisposeImage be called repeatedly without
        /// disposing the same drawable twice.
        /// </summary>
        protected void DisposeImage()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
        }

        #endregion

        #endregion

        #region protected override void Dispose(bool _disposing)

        protected override void Dispose(bool _disposing)
        {
            try
            {
                // The base dispose runs first, then the guard makes the release of graphics
                // objects happen once even if Dispose is called again; any exception is logged
                // rather than rethrown.
                base.Dispose(_disposing);

                if (!m_bDisposed)
                {
                    m_bDisposed = true;

                    if (m_borderGradient != null)
                    {
                        m_borderGradient.Dispose();
                        m_borderGradient = null;
                    }
                    if (m_borderPaint != null)
                    {
                        m_borderPaint.Dispose();
                        m_borderPaint = null;
                    }
                    if (m_bottomGradient != null)
                    {
                        m_bottomGradient.Dispose();
                        m_bottomGradient = null;
                    }
                    if (m_topGradient != null)
                    {
                        m_topGradient.Dispose();
                        m_topGradient = null;
                    }
                    if (m_clipPath != null)
                    {
                        m_clipPath.Dispose();
                        m_clipPath = null;
                    }
                    if (m_textPaint != null)
                    {
                        m_textPaint.Dispose();
                        m_textPaint = null;
                    }
                    if (m_grayScaleMatrix != null)
                    {
                        m_grayScaleMatrix.Dispose();
                        m_grayScaleMatrix = null;
                    }
                    if (m_grayScaleFilter != null)
                    {
                        m_grayScaleFilter.Dispose();
                        m_grayScaleFilter = null;
                    }

                    // Releases the image last, through the same path that LoadArt uses.
                    UnloadArt();
                }
            }
            catch (Exception xception)
            {
                TraceFileHelper.Exception(xception);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds one Arrangement per orientation, text mode and picture mode key. The fractions
        /// are shares of the button size, and FontHeight is a share of the text section height that
        /// DrawTextAndImage multiplies with TextSectionHeight and the button height.
        /// </summary>
        private void GenerageArrangements()
        {
            m_arrangements = new Dictionary<string, Arrangement>();

            // Portrait buttons stack the image over the text: 60 percent of the height for the
            // image and 40 for the text.
            string _strKey = ARNG_PORT + ARNG_MULTI + ARNG_PIC;
            var _out = new Arrangement()
                                    {
                                        ImageLocation = Arrangement.ImageDrawLocation.Top,
                                        ImageSectionWidth = 1.0f,
                                        TextSectionWidth = 1.0f,
                                        ImageSectionHeight = .6f,
                                        TextSectionHeight = .4f,
                                        FontHeight = 0.45f,
                                        EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                                        Spacer = SPACER_STD,
                                        ShowText = true,
                                        ShowImage = true
                                    };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_PORT + ARNG_SINGLE + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Top,
                ImageSectionWidth = 1.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = .6f,
                TextSectionHeight = .4f,
                FontHeight = 0.60f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            // With no text, the image takes the whole height; the _NOTEXT_NOPIC entry turns both
            // areas off and draws only the background and border.
            _strKey = ARNG_PORT + ARNG_NOTEXT + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Top,
                ImageSectionWidth = 1.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 0.0f,
                FontHeight = 0.0f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = 0,
                ShowText = false,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_PORT + ARNG_NOTEXT + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Top,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 0.0f,
                FontHeight = 0.0f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = 0,
                ShowText = false,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);

            // Text-only portrait buttons give the text the full height but a small FontHeight, so
            // on a 200 pixel tall button a single line is 0.25 × 1.0 × 200 = 50 pixels.
            _strKey = ARNG_PORT + ARNG_SINGLE + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Top,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.25f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_PORT + ARNG_MULTI + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Top,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.3f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);


            // Landscape buttons put the image on the left in 40 percent of the width and the text
            // in the rest at full height.
            _strKey = ARNG_LAND + ARNG_MULTI + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = .4f,
                TextSectionWidth = .6f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.3f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LAND + ARNG_SINGLE + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = .4f,
                TextSectionWidth = .6f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.35f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LAND + ARNG_NOTEXT + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 1.0f,
                TextSectionWidth = 0.0f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 0.0f,
                FontHeight = 0.0f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = 0,
                ShowText = false,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LAND + ARNG_NOTEXT + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 1.0f,
                TextSectionWidth = 0.0f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 0.0f,
                FontHeight = 0.0f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = 0,
                ShowText = false,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LAND + ARNG_SINGLE + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.5f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LAND + ARNG_MULTI + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.4f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);


            // Long buttons give the image only 20 percent of the width and use the larger
            // EDGE_PAD_BIG when both image and text are shown.
            _strKey = ARNG_LONGLAND + ARNG_MULTI + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = .2f,
                TextSectionWidth = .8f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.25f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_BIG, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LONGLAND + ARNG_SINGLE + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = .2f,
                TextSectionWidth = .8f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.35f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_BIG, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LONGLAND + ARNG_NOTEXT + ARNG_PIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 1.0f,
                TextSectionWidth = 0.0f,
                ImageSectionHeight = 1.0f,
                TextSectionHeight = 0.0f,
                FontHeight = 0.0f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = 0,
                ShowText = false,
                ShowImage = true
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LONGLAND + ARNG_SINGLE + ARNG_NOPIC;
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 1.0f,
                FontHeight = 0.65f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);

            _strKey = ARNG_LONGLAND + ARNG_MULTI + ARNG_NOPIC;
            // With a Left location the text area always spans the full height, so
            // TextSectionHeight 0.7 only lowers the font: on a 100 pixel tall button it is 0.4 ×
            // 0.7 × 100 = 28 pixels.
            _out = new Arrangement()
            {
                ImageLocation = Arrangement.ImageDrawLocation.Left,
                ImageSectionWidth = 0.0f,
                TextSectionWidth = 1.0f,
                ImageSectionHeight = 0.0f,
                TextSectionHeight = 0.7f,
                FontHeight = 0.4f,
                EdgePad = GuiUtility.ScaledInt(EDGE_PAD_SMALL, Context),
                Spacer = SPACER_STD,
                ShowText = true,
                ShowImage = false
            };
            m_arrangements.Add(_strKey, _out);
        }

        #region public class Arrangement

        /// <summary>
        /// Layout recipe used by GenerateImageAndTextRects and DrawTextAndImage; the width and
        /// height fields are fractions of the button, while EdgePad is in pixels.
        /// </summary>
        public class Arrangement
        {
            public enum ImageDrawLocation { Left, Right, Top, Bottom }

            public ImageDrawLocation ImageLocation { get; set; }

            public float ImageSectionWidth { get; set; }
            public float TextSectionWidth { get; set; }

            public float ImageSectionHeight { get; set; }
            public float TextSectionHeight { get; set; }

            public float FontHeight { get; set; }

            public int EdgePad { get; set; }
            public int Spacer { get; set; }

            public bool ShowText { get; set; }
            public bool ShowImage { get; set; }

            /// <summary>
            /// Returns only the image location name, so two different arrangements can print the
            /// same text.
            /// </summary>
            public override string ToString()
            {
                return System.Enum.GetName(typeof(ImageDrawLocation), ImageLocation);
            }
        }
        #endregion

        #region private Arrangement GetCurrentArrangement(int _nButtdonWidth, int _nButtdonHeight)

        /// <summary>
        /// Builds the lookup key from the current size, Text and Image on every draw, so changing
        /// any of them can switch the layout at the next draw.
        /// </summary>
        private Arrangement GetCurrentArrangement(int _nButtdonWidth, int _nButtdonHeight)
        {
            string strArrangementKey = "";

            //assume it is a full width button
            if(_nButtdonWidth/(float)_nButtdonHeight > 3.5)
            {
                strArrangementKey += ARNG_LONGLAND;
            }
            else if (_nButtdonWidth/(float)_nButtdonHeight > 1.5)
            {
                strArrangementKey += ARNG_LAND;
            }
            else
            {
                strArrangementKey += ARNG_PORT;
            }

            if(string.IsNullOrEmpty(Text))
            {
                strArrangementKey += ARNG_NOTEXT;
            }
            else
            {
                // Short text counts as a single line: up to 7 characters, or up to 11 on a long
                // landscape button; the equality holds because only the orientation has been added
                // so far. Text containing Environment.NewLine is always multi-line, so "Settings"
                // (8 characters) is _SINGLE on a long button and _MULTI otherwise.
                if(Text.Length <= 7 || (strArrangementKey == ARNG_LONGLAND && Text.Length <= 11))
                {
                    if(!Text.Contains(System.Environment.NewLine))
                    {
                        strArrangementKey += ARNG_SINGLE;
                    }
                    else
                    {
                        strArrangementKey += ARNG_MULTI;
                    }
                }
                else
                {
                    strArrangementKey += ARNG_MULTI;
                }
            }

            if(Image == null)
            {
                strArrangementKey += ARNG_NOPIC;
            }
            else
            {
                strArrangementKey += ARNG_PIC;
            }

            // The dictionary indexer throws for a key with no entry instead of falling back to a
            // default arrangement.
            return m_arrangements[strArrangementKey];
        }

        #endregion


        #endregion

        #endregion

    }
}
