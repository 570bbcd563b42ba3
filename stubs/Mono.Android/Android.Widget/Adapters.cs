// Stands in for Android.Widget adapters and adapter views (BaseAdapter, ArrayAdapter, AdapterView, ListView, Spinner, Gallery,
// ExpandableListView, ListPopupWindow) of Mono.Android: adapter views build their child views from the adapter and raise item events when called.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(DataSetObserver observer) { if (observer != null) observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { object v = this[position]; return v as Java.Lang.Object ?? (v == null ? null : new Java.Lang.String(v.ToString())); }
    }

    /// <summary>Items shown as one TextView each (their ToString), as the framework's simple item layouts do.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly List<T> items;
        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : this(context, resource, objects.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { Context = context; Resource = textViewResourceId; items = objects as List<T> ?? objects.ToList(); }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : this(context, resource, objects) { }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { items = new List<T>(); }
        public Context Context { get; }
        public int Resource { get; }
        public int DropDownViewResource { get; private set; }
        public bool NotifyOnChange { get; set; } = true;
        public void SetDropDownViewResource(int resource) => DropDownViewResource = resource;
        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public new T GetItem(int position) => items[position];
        public override long GetItemId(int position) => position;
        public int GetPosition(T item) => items.IndexOf(item);
        void Changed() { if (NotifyOnChange) NotifyDataSetChanged(); }
        public void Add(T item) { items.Add(item); Changed(); }
        public void Insert(T item, int index) { items.Insert(index, item); Changed(); }
        public void Remove(T item) { items.Remove(item); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public void Sort(IComparer<T> comparer) { items.Sort(comparer); Changed(); }
        /// <summary>
        /// Always gives a plain TextView holding the item's ToString, reusing convertView only if
        /// it is one. The Resource layout and text view id are never inflated, unlike Android,
        /// which inflates the given layout and fills its TextView.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var tv = convertView as TextView ?? new TextView(Context ?? parent?.Context);
            tv.Text = items[position]?.ToString();
            return tv;
        }
        /// <summary>
        /// Null here, whereas Android's ArrayAdapter returns a filter that narrows the shown items
        /// by their text.
        /// </summary>
        public Filter Filter => null;
    }

    public class ArrayAdapter : ArrayAdapter<Java.Lang.Object>
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<Java.Lang.Object> objects) : base(context, textViewResourceId, objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, Java.Lang.Object[] objects) : base(context, textViewResourceId, objects) { }
    }

    public abstract class Filter : Java.Lang.Object
    {
    }

    /// <summary>The non-generic base of adapter views: item events and their arguments.</summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        IOnItemSelectedListener itemSelectedListener;

        /// <summary>Raises ItemClick, as a tap on the item would (the host calls it).</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        public View EmptyView { get; set; }
        public abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? InvalidRowId;
        /// <summary>
        /// Always 0 in this stub, whereas Android gives the position of the first row on screen,
        /// which moves as the list scrolls.
        /// </summary>
        public int FirstVisiblePosition => 0;

        int selected = InvalidPosition;
        public virtual int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected < 0 || selected >= Count ? null : GetItemAtPosition(selected);
        public View SelectedView => selected < 0 ? null : GetChildAt(selected);
        public virtual void SetSelection(int position)
        {
            if (position == selected) return;
            selected = position;
            if (position >= 0 && position < Count)
            {
                itemSelectedListener?.OnItemSelected(this, GetChildAt(position), position, GetItemIdAtPosition(position));
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, GetItemIdAtPosition(position)));
            }
            else
            {
                itemSelectedListener?.OnNothingSelected(this);
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            }
        }

        /// <summary>Rebuilds the child views from the adapter.</summary>
        protected void Populate()
        {
            var adapter = RawAdapter;
            var old = new List<View>();
            for (int i = 0; i < ChildCount; i++) old.Add(GetChildAt(i));
            RemoveAllViews();
            if (adapter == null) return;
            // GetView is called for every item at once, each given the old child at the same index
            // as convertView, unlike Android, which builds only the rows on screen and recycles
            // rows scrolled off.
            for (int i = 0; i < adapter.Count; i++)
            {
                var v = GetItemView(adapter, i, i < old.Count ? old[i] : null);
                if (v == null) continue;
                if (v.Parent is ViewGroup p) p.RemoveView(v);
                AddView(v);
            }
            // Only the empty view's visibility changes here, whereas Android also hides the
            // adapter view itself while the adapter is empty.
            if (EmptyView != null) EmptyView.Visibility = adapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }
        internal virtual View GetItemView(IAdapter adapter, int position, View convert) => adapter.GetView(position, convert, this);

        internal sealed class Observer : DataSetObserver
        {
            readonly AdapterView view;
            public Observer(AdapterView view) { this.view = view; }
            public override void OnChanged() => view.Populate();
            public override void OnInvalidated() => view.Populate();
        }

        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemLongClickListener : IJavaObject { }
        public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        Observer observer;
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual T Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null && observer != null) adapter.UnregisterDataSetObserver(observer);
                adapter = value;
                if (adapter != null) adapter.RegisterDataSetObserver(observer ?? (observer = new Observer(this)));
                Populate();
            }
        }
        public override IAdapter RawAdapter => adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        readonly HashSet<int> checkedItems = new HashSet<int>();
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Color CacheColorHint { get; set; }
        public void InvalidateViews() => Populate();
        public event EventHandler<ScrollEventArgs> Scroll;
        IOnScrollListener scrollListener;
        /// <summary>
        /// Reports first position 0 and every item as visible, whereas Android passes the real
        /// first visible row and the number of rows on screen.
        /// </summary>
        internal void RaiseScroll() { scrollListener?.OnScroll(this, FirstVisiblePosition, Count, Count); Scroll?.Invoke(this, new ScrollEventArgs(this, FirstVisiblePosition, Count, Count)); }
        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
        }
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public AbsListView View { get; } public int FirstVisibleItem { get; } public int VisibleItemCount { get; } public int TotalItemCount { get; }
        }
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, int viewType) : base(w, h) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    /// <summary>Header views, then one child per adapter item, then footer views.</summary>
    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View>(), footers = new List<View>();
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>Starts as the theme's divider, a plain gray line.</summary>
        public Drawable Divider { get; set; } = new ColorDrawable(Android.Graphics.Color.DarkGray);
        public int DividerHeight { get; set; } = 1;
        public int HeaderViewsCount => headers.Count;
        public void AddHeaderView(View v) => AddHeaderView(v, null, true);
        /// <summary>
        /// The data and selectable flag are ignored and the adapter is not wrapped, so Count, item
        /// positions and item events leave headers out, unlike Android, where header rows take the
        /// first positions.
        /// </summary>
        public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) { headers.Add(v); Populate(); }
        protected new void Populate()
        {
            base.Populate();
            for (int i = 0; i < headers.Count; i++) { if (headers[i].Parent is ViewGroup p) p.RemoveView(headers[i]); AddView(headers[i], i); }
            foreach (var f in footers) { if (f.Parent is ViewGroup p) p.RemoveView(f); AddView(f); }
        }
        public override IListAdapter Adapter { get => base.Adapter; set { base.Adapter = value; Populate(); } }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ISpinnerAdapter Adapter { get => base.Adapter; set { base.Adapter = value; if (value != null && value.Count > 0 && SelectedItemPosition < 0) SetSelection(0); } }
    }

    /// <summary>Shows the selected item; the choices are the adapter's items (SetSelection picks one).</summary>
    public class Spinner : AbsSpinner, IDialogInterfaceOnClickListener
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        /// <summary>A choice in the spinner's pop-up: selects that item.</summary>
        public virtual void OnClick(IDialogInterface dialog, int which) { SetSelection(which); dialog?.Dismiss(); }
        public Spinner(Context context, SpinnerMode mode) : base(context) { Mode = mode; }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public SpinnerMode Mode { get; }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        /// <summary>
        /// Every item becomes a child through its drop-down view, unlike Android, whose spinner
        /// shows only the selected item's GetView and uses drop-down views only in its pop-up.
        /// </summary>
        internal override View GetItemView(IAdapter adapter, int position, View convert) => (adapter as ISpinnerAdapter)?.GetDropDownView(position, convert, this) ?? adapter.GetView(position, convert, this);
    }

    public enum SpinnerMode { Dialog = 0}

    public class Gallery : AbsSpinner
    {
        public Gallery(Context context) : base(context) { }
        public Gallery(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Gallery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Spacing { get; private set; }
        public void SetSpacing(int spacing) => Spacing = spacing;
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetChildId(int groupPosition, int childPosition);
        int GetChildrenCount(int groupPosition);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        Java.Lang.Object GetGroup(int groupPosition);
        long GetGroupId(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected BaseExpandableListAdapter() { }
        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public virtual bool IsEmpty => GroupCount == 0;
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual void RegisterDataSetObserver(DataSetObserver observer) { if (observer != null) observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
    }

    /// <summary>Group views, each followed by its child views while it is expanded; clicks raise the group/child events.</summary>
    public class ExpandableListView : ListView
    {
        IExpandableListAdapter adapter;
        readonly HashSet<int> expanded = new HashSet<int>();
        readonly Obs observer;
        public ExpandableListView(Context context) : base(context) { observer = new Obs(this); }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Obs(this); }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Obs(this); }
        public void SetAdapter(IExpandableListAdapter value)
        {
            adapter?.UnregisterDataSetObserver(observer);
            adapter = value;
            adapter?.RegisterDataSetObserver(observer);
            Rebuild();
        }
        void Rebuild()
        {
            RemoveAllViews();
            if (adapter == null) return;
            // Nothing in this stub adds to the expanded set, so only group views are built,
            // whereas on Android ExpandGroup or a tap on a group also shows its children. Views
            // are always requested with a null convertView, so none are reused.
            for (int g = 0; g < adapter.GroupCount; g++)
            {
                bool open = expanded.Contains(g);
                AddView(adapter.GetGroupView(g, open, null, this));
                if (!open) continue;
                int n = adapter.GetChildrenCount(g);
                for (int c = 0; c < n; c++) AddView(adapter.GetChildView(g, c, c == n - 1, null, this));
            }
        }
        /// <summary>
        /// Ignored here, whereas Android draws the given drawable beside each group to show whether
        /// it is open.
        /// </summary>
        public void SetGroupIndicator(Drawable groupIndicator) { }
        sealed class Obs : DataSetObserver { readonly ExpandableListView v; public Obs(ExpandableListView v) { this.v = v; } public override void OnChanged() => v.Rebuild(); public override void OnInvalidated() => v.Rebuild(); }
    }

    /// <summary>A pop-up list: Show puts a ListView of the adapter up (as a dialog the host lists); item taps raise ItemClick.</summary>
    public class ListPopupWindow : Java.Lang.Object
    {
        readonly Context context;
        Android.App.Dialog dialog;
        public ListPopupWindow(Context context) { this.context = context; }
        public ListPopupWindow(Context context, IAttributeSet attrs) : this(context) { }
        public IListAdapter Adapter { get; private set; }
        public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
        public View AnchorView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int VerticalOffset { get; set; }
        public bool Modal { get; set; }
        public Drawable Background { get; private set; }
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public ListView ListView { get; private set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        AdapterView.IOnItemClickListener listener;
        public event EventHandler DismissEvent;
        public void Show()
        {
            // The list goes into a plain dialog, and AnchorView, Width, Height, VerticalOffset,
            // Modal and Background are never used, whereas Android places the pop-up next to the
            // anchor view at the set size and offset.
            ListView = new ListView(context) { Adapter = Adapter };
            ListView.ItemClick += (s, e) => { listener?.OnItemClick(e.Parent, e.View, e.Position, e.Id); ItemClick?.Invoke(this, e); };
            dialog = new Android.App.Dialog(context);
            dialog.SetContentView(ListView);
            dialog.DismissEvent += (s, e) => DismissEvent?.Invoke(this, EventArgs.Empty);
            dialog.Show();
        }
        public void Dismiss() => dialog?.Dismiss();
    }
}
