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
        public int IndexOfChild(View child) => children.IndexOf(child);
        public bool ClipChildren { get; set; } = true;
        public bool ClipToPadding { get; set; } = true;
        public DescendantFocusability DescendantFocusability { get; set; }
        public bool MotionEventSplittingEnabled { get; set; }
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }
        public void SetClipChildren(bool clip) => ClipChildren = clip;
        public void SetClipToPadding(bool clip) => ClipToPadding = clip;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) child.DispatchAttached(true);
            RequestLayout();
        }
        public bool AddViewInLayout(View child, int index, LayoutParams @params) { AddView(child, index, @params); return true; }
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
        public void RemoveViews(int start, int count) { for (int i = 0; i < count; i++) RemoveViewAt(start); }
        public void RemoveViewInLayout(View view) => RemoveView(view);
        public virtual void RemoveAllViews() { while (children.Count > 0) RemoveViewAt(children.Count - 1); }
        public void RemoveAllViewsInLayout() => RemoveAllViews();
        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }
        public void BringChildToFront(View child) { if (children.Remove(child)) children.Add(child); }
        public void UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;
        public View FocusedChild { get { foreach (var c in children) if (c.HasFocus) return c; return null; } }
        public override bool HasFocus { get { if (IsFocused) return true; foreach (var c in children) if (c.HasFocus) return true; return false; } }
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        public virtual bool OnInterceptTouchEvent(Android.Views.MotionEvent ev) => false;

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => GenerateDefaultLayoutParams();

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var c in children) c.Layout(0, 0, r - l, b - t);
        }
        protected override void DispatchDraw(Android.Graphics.Canvas canvas)
        {
            foreach (var c in children) if (c.Visibility == ViewStates.Visible) c.Draw(canvas);
        }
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
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public enum DescendantFocusability { BeforeDescendants = 0x20000, AfterDescendants = 0x40000, BlockDescendants = 0x60000 }
}
