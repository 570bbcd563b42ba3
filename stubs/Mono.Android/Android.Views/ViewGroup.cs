// Stands in for Android.Views.ViewGroup and its LayoutParams (Mono.Android): children and layout params are kept.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        IViewParent IViewParent.Parent => Parent;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            // An index below zero appends, as on Android. An index past the end also appends here,
            // where Android would throw.
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) child.DispatchAttached(true);
            RequestLayout();
        }
        public virtual void RemoveView(View view)
        {
            if (view == null || !children.Remove(view)) return;
            bool attached = IsAttachedToWindow;
            view.Parent = null;
            if (attached) view.DispatchAttached(false);
            OnViewRemoved(view);
            RequestLayout();
        }
        public virtual void RemoveViewAt(int index) => RemoveView(GetChildAt(index));
        public virtual void RemoveAllViews() { while (children.Count > 0) RemoveViewAt(children.Count - 1); }
        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }
        public void BringChildToFront(View child) { if (children.Remove(child)) children.Add(child); }
        public void UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;
        public override bool HasFocus { get { if (IsFocused) return true; foreach (var c in children) if (c.HasFocus) return true; return false; } }
        public virtual bool OnInterceptTouchEvent(Android.Views.MotionEvent ev) => false;

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>The spec a child gets from its layout params and what the parent offers (Android's rules).</summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec); int size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent) return MeasureSpec.MakeMeasureSpec(size, mode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.Exactly);
            return MeasureSpec.MakeMeasureSpec(size, mode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.AtMost);
        }
        protected virtual void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            int mh = 0, mv = 0;
            if (lp is MarginLayoutParams m) { mh = m.LeftMargin + m.RightMargin; mv = m.TopMargin + m.BottomMargin; }
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + mh, lp.Width),
                          GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + mv, lp.Height));
        }
        protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec)
        {
            foreach (var c in children) if (c.Visibility != ViewStates.Gone) MeasureChild(c, widthMeasureSpec, heightMeasureSpec);
        }
        protected static int SizeFor(int content, int spec)
        {
            var mode = MeasureSpec.GetMode(spec); int size = MeasureSpec.GetSize(spec);
            return mode == MeasureSpecMode.Exactly ? size : mode == MeasureSpecMode.AtMost ? Math.Min(content, size) : content;
        }
        /// <summary>Children are measured; the group takes the largest child (within what it is offered).</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasureChildren(widthMeasureSpec, heightMeasureSpec);
            int w = 0, h = 0;
            foreach (var c in children) if (c.Visibility != ViewStates.Gone) { w = Math.Max(w, c.MeasuredWidth); h = Math.Max(h, c.MeasuredHeight); }
            SetMeasuredDimension(SizeFor(Math.Max(w + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec), SizeFor(Math.Max(h + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }
        /// <summary>Children sit at the top left (inside padding and margins) with their measured size.</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var c in children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                int x = PaddingLeft, y = PaddingTop;
                if (c.LayoutParameters is MarginLayoutParams m) { x += m.LeftMargin; y += m.TopMargin; }
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
            }
        }
        protected override void DispatchDraw(Android.Graphics.Canvas canvas)
        {
            foreach (var c in children) if (c.Visibility == ViewStates.Visible) c.Draw(canvas);
        }
        /// <summary>
        /// Unlike Android, no touch target is kept across a gesture. Each event is hit-tested again
        /// against the children's Left/Top/Right/Bottom, topmost first, ignoring scroll and
        /// translation. A child that handles Down need not get the matching Move or Up.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (!OnInterceptTouchEvent(e))
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var c = children[i];
                    if (c.Visibility != ViewStates.Visible || e.GetX() < c.Left || e.GetX() >= c.Right || e.GetY() < c.Top || e.GetY() >= c.Bottom) continue;
                    var local = MotionEvent.Obtain(e); local.OffsetLocation(-c.Left, -c.Top);
                    if (c.DispatchTouchEvent(local)) return true;
                }
            return base.DispatchTouchEvent(e);
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in children) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }
        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (Tag != null && Tag.Equals(tag)) return this;
            foreach (var c in children) { var v = c.FindViewWithTagTraversal(tag); if (v != null) return v; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            /// <summary>
            /// The attribute set is ignored and both sizes become WrapContent; Android reads
            /// layout_width and layout_height from attrs.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) { Width = WrapContent; Height = WrapContent; }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            /// <summary>
            /// Margins from attrs are not read; all four stay 0.
            /// </summary>
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }
}
