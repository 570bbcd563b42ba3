// Stands in for Android.Widget layouts (FrameLayout, LinearLayout, RelativeLayout …) of Mono.Android: children and params are kept, sizes laid out plainly.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Drawables.Drawable Foreground { get; set; }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams f) Gravity = f.Gravity; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        /// <summary>
        /// Only the horizontal gravity bits should change here, but this stub replaces the whole
        /// Gravity value. Android's LinearLayout keeps the existing vertical gravity and swaps in
        /// just the horizontal part.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags gravity) => Gravity = gravity;
        public float WeightSum { get; set; }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
            => Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        /// <summary>Children are measured along the orientation; what is left over is shared by weight.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            bool vertical = Orientation == Orientation.Vertical;
            int used = 0, cross = 0; float weights = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (c.Visibility == ViewStates.Gone) continue;
                var lp = c.LayoutParameters as LayoutParams;
                if (lp != null && lp.Weight > 0) weights += lp.Weight;
                MeasureChild(c, widthMeasureSpec, heightMeasureSpec);
                used += (vertical ? c.MeasuredHeight : c.MeasuredWidth) + Margins(c, vertical);
                cross = Math.Max(cross, (vertical ? c.MeasuredWidth : c.MeasuredHeight) + Margins(c, !vertical));
            }
            int mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
            int avail = MeasureSpec.GetSize(mainSpec) - (vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight);
            if (weights > 0 && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified)
            {
                float total = WeightSum > 0 ? WeightSum : weights; int extra = avail - used;
                for (int i = 0; i < ChildCount; i++)
                {
                    var c = GetChildAt(i);
                    if (c.Visibility == ViewStates.Gone || !(c.LayoutParameters is LayoutParams lp) || lp.Weight <= 0) continue;
                    int size = Math.Max(0, (vertical ? c.MeasuredHeight : c.MeasuredWidth) + (int)(extra * lp.Weight / total));
                    int exact = MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly);
                    if (vertical) c.Measure(MeasureSpec.MakeMeasureSpec(c.MeasuredWidth, MeasureSpecMode.Exactly), exact);
                    else c.Measure(exact, MeasureSpec.MakeMeasureSpec(c.MeasuredHeight, MeasureSpecMode.Exactly));
                }
                used = Math.Max(used, avail);
            }
            int pw = PaddingLeft + PaddingRight, ph = PaddingTop + PaddingBottom;
            SetMeasuredDimension(SizeFor(Math.Max((vertical ? cross : used) + pw, MinimumWidth), widthMeasureSpec),
                                 SizeFor(Math.Max((vertical ? used : cross) + ph, MinimumHeight), heightMeasureSpec));
        }
        static int Margins(View c, bool vertical)
            => c.LayoutParameters is MarginLayoutParams m ? (vertical ? m.TopMargin + m.BottomMargin : m.LeftMargin + m.RightMargin) : 0;

        /// <summary>Children are stacked along the orientation with their measured sizes and margins.</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Neither the layout's Gravity nor a child's LayoutParams.Gravity is read. Every child
            // starts at the padding edge on the cross axis. Android's LinearLayout positions
            // children by those gravities.
            bool vertical = Orientation == Orientation.Vertical;
            int pos = vertical ? PaddingTop : PaddingLeft;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (c.Visibility == ViewStates.Gone) continue;
                var m = c.LayoutParameters as MarginLayoutParams;
                int ml = m?.LeftMargin ?? 0, mt = m?.TopMargin ?? 0, mr = m?.RightMargin ?? 0, mb = m?.BottomMargin ?? 0;
                if (vertical) { pos += mt; c.Layout(PaddingLeft + ml, pos, PaddingLeft + ml + c.MeasuredWidth, pos + c.MeasuredHeight); pos += c.MeasuredHeight + mb; }
                else { pos += ml; c.Layout(pos, PaddingTop + mt, pos + c.MeasuredWidth, PaddingTop + mt + c.MeasuredHeight); pos += c.MeasuredWidth + mr; }
            }
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams o) { Weight = o.Weight; Gravity = o.Gravity; } }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public enum LayoutRules
    {
AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterHorizontal = 14,
        CenterVertical = 15, True = -1
    }

    public class RelativeLayout : ViewGroup
    {
        public const int True = -1;
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        /// <summary>
        /// As in LinearLayout above, the whole Gravity is replaced here. Android's RelativeLayout
        /// changes only the horizontal bits.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags gravity) => Gravity = gravity;
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams o) foreach (var kv in o.rules) rules[kv.Key] = kv.Value; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[verb] = True;
            public void AddRule(LayoutRules verb, int subject) => rules[verb] = subject;
        }
    }
}
