/*
 * Lets the base tag cell be given a PrivoTia UgiTag. The wrapper tag is kept so it can be read
 * back, while its internalUgiTag is passed to the base cell for display. The other members only
 * forward to the base class.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using TalviRio;
using static Android.Widget.TextView;

namespace PrivoTia
{
    public class UgiTagCell : TalviRio.UgiTagCell
    {
        private UgiTag _displayTag;

        public UgiTagCell(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public UgiTag DisplayTag
        {
            get { return _displayTag;}
            // The tag must not be null, because the setter reads internalUgiTag from it. The
            // getter returns the wrapper rather than the tag that the base class holds.
            set { _displayTag = value; base.DisplayTag = value.internalUgiTag;}
        }
        public override int ThemeColorOverride
        {
            get { return base.ThemeColorOverride; }
            set { base.ThemeColorOverride = value; }
        }

        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        public override string Detail
        {
            get { return base.Detail; }
            set { base.Detail = value; }
        }

        public override void UpdateHistoryView()
        {
            base.UpdateHistoryView();
        }

    }
}
