/*
 * Adapts the base title bar to .NET callers. Handlers given as System.Action are wrapped in
 * RunnableHelper before they reach the base class, and Bitmaps are wrapped in BitmapDrawable; in
 * both cases a null is passed on as null. The Register attribute exposes the class to Java under
 * the given name, so layouts can refer to it by that name. Most properties only forward to the
 * base class.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using static Android.Widget.TextView;
using TalviRio;
using static PrivoTia.UgiUiUtil;

namespace PrivoTia
{
    [Register("com.dratanex.privotia.UgiTitleView")]
    public class UgiTitleView : TalviRio.UgiTitleView
    {
        /// <summary>
        /// Holds the last action assigned to BackButtonAction so the getter can return it, because
        /// the base class only receives the wrapped form.
        /// </summary>
        System.Action bba;
        public UgiTitleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public System.Action BackButtonAction
        {
            get { return bba; }
            set
            {
                bba = value;
                // A null action is passed to the base as null instead of being wrapped.
                SetBackButtonCompletion(value == null ? null : new RunnableHelper(value));
            }
        }

        public override int ThemeColorOverride
        {
            get { return base.ThemeColorOverride; }
            set { base.ThemeColorOverride = value; }
        }

        public override int TextColorOnThemeColorOverride
        {
            get { return base.TextColorOnThemeColorOverride; }
            set { base.TextColorOnThemeColorOverride = value; }
        }

        public override bool UseBackgroundBasedOnThemeColor
        {
            get { return base.UseBackgroundBasedOnThemeColor; }
            set { base.UseBackgroundBasedOnThemeColor = value; }
        }

        public override bool DisplayWaveAnimationWhileScanning
        {
            get { return base.DisplayWaveAnimationWhileScanning; }
            set { base.DisplayWaveAnimationWhileScanning = value; }
        }

        public override bool HideBatteryStatusIndicator
        {
            get { return base.HideBatteryStatusIndicator; }
            set { base.HideBatteryStatusIndicator = value; }
        }

        public override bool BatteryStatusIndicatorDisplayVersionInfoOnTouch
        {
            get { return base.BatteryStatusIndicatorDisplayVersionInfoOnTouch; }
            set { base.BatteryStatusIndicatorDisplayVersionInfoOnTouch = value; }
        }

        /// <summary>
        /// The overloads differ only in how the button image is given. Each one passes a null
        /// handler through as null.
        /// </summary>
        public void SetRightButton(int resourceId, int color, int highlightedResourceId, int highlightedColor, System.Action handler)
        {
            base.SetRightButton(resourceId, color, highlightedResourceId, highlightedColor, handler == null ? null : new RunnableHelper(handler));
        }

        public void SetRightButton(Drawable drawable, int color, Drawable highlightedDrawable, int highlightedColor, System.Action handler)
        {
            base.SetRightButton(drawable, color, highlightedDrawable, highlightedColor, handler == null ? null : new RunnableHelper(handler));
        }

        public void SetRightButton(Bitmap bitmap, int color, Bitmap highlightedBitmap, int highlightedColor, System.Action handler)
        {
            // Each bitmap is checked and wrapped on its own, so one of the two images can be null
            // while the other is set.
            base.SetRightButton(bitmap == null ? null : new BitmapDrawable(bitmap), color, highlightedBitmap == null ? null : new BitmapDrawable(highlightedBitmap), highlightedColor, handler == null ? null : new RunnableHelper(handler));
        }

        public override string TheTitle
        {
            get { return base.TheTitle; }
            set { base.TheTitle = value; }
        }

        /// <summary>
        /// Evaluated on every read by asking the base class; the result is not cached.
        /// </summary>
        public bool TitleImageExists => DoesTitleImageExist();

        public override void SetTitleImage(int resourceId)
        {
            base.SetTitleImage(resourceId);
        }

        public void SetTitleImage(Bitmap bitmap)
        {
            // Calls the base Drawable overload directly, so this class's override of it is
            // bypassed. A null bitmap becomes a null drawable.
            base.SetTitleImage(bitmap == null ? null : new BitmapDrawable(bitmap));
        }

        public override void SetTitleImage(Drawable drawable)
        {
            base.SetTitleImage(drawable);
        }
    }
}
