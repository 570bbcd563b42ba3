/*
 * Exposes two Android views to Java under registered names, each subclassing the TalviRio view of
 * the same name. The footer view takes plain C# Action delegates for its left, center and right
 * slots, wrapping each non-null one in a RunnableHelper before passing it to the base setter.
 * Every property override in both classes reads and writes straight through to the base.
 */
using System;
using System.CodeDom.Compiler;

namespace PrivoTia
{
    /// <summary>
    /// The Register attribute sets the Java-side class name under which Android sees this managed
    /// type.
    /// </summary>
    [global::Android.Runtime.Register("com.dratanex.privotia.UgiFooterView")]
    public class UgiFooterView : global::TalviRio.UgiFooterView
    {
        /// <summary>
        /// Android calls this context-and-attributes constructor when it inflates the view from a
        /// layout.
        /// </summary>
        public UgiFooterView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetLeft(string text, Action handler)
        {
            // A null handler is passed to the base as null instead of being wrapped, so no wrapper
            // object is created for it.
            base.SetLeft(text, (handler != null) ? new UgiUiUtil.RunnableHelper(handler) : null);
        }

        public void SetCenter(string text, Action handler)
        {
            base.SetCenter(text, (handler != null) ? new UgiUiUtil.RunnableHelper(handler) : null);
        }

        public void SetRight(string text, Action handler)
        {
            base.SetRight(text, (handler != null) ? new UgiUiUtil.RunnableHelper(handler) : null);
        }

        /// <summary>
        /// These overrides add no logic; each getter and setter forwards to the base property.
        /// </summary>
        public override int ThemeColorOverride
        {
            get
            {
                return base.ThemeColorOverride;
            }
            set
            {
                base.ThemeColorOverride = value;
            }
        }

        public override int ButtonColorOverride
        {
            get
            {
                return base.ButtonColorOverride;
            }
            set
            {
                base.ButtonColorOverride = value;
            }
        }

        public override int ButtonPressedColorOverride
        {
            get
            {
                return base.ButtonPressedColorOverride;
            }
            set
            {
                base.ButtonPressedColorOverride = value;
            }
        }

        public override float ButtonSize
        {
            get
            {
                return base.ButtonSize;
            }
            set
            {
                base.ButtonSize = value;
            }
        }


    }

    /// <summary>
    /// Registered like the footer view and built through the same two-argument constructor.
    /// </summary>
    [global::Android.Runtime.Register("com.dratanex.privotia.UgiStatusImageView")]
    public class UgiStatusImageView : global::TalviRio.UgiStatusImageView
    {
        public UgiStatusImageView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override int Color
        {
            get
            {
                return base.Color;
            }
            set
            {
                base.Color = value;
            }
        }

        public override bool DisplayVersionInfoOnTouch
        {
            get
            {
                return base.DisplayVersionInfoOnTouch;
            }
            set
            {
                base.DisplayVersionInfoOnTouch = value;
            }
        }


    }
}
