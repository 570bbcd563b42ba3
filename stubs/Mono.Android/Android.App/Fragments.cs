// Stands in for Android.App.FragmentManager, FragmentTransaction and Fragment of Mono.Android.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Activity Activity { get; internal set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroy() { }
    }

    /// <summary>Fragments are attached at once when a transaction commits: the fragment's view goes into the container view.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Fragment> fragments = new List<Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        /// <summary>
        /// Always false, because Commit runs its steps at once and leaves nothing pending; Android
        /// runs queued transactions here and returns true when it ran any.
        /// </summary>
        public bool ExecutePendingTransactions() => false;
        public IList<Fragment> Fragments => fragments;

        internal void Add(int containerId, Fragment f, string tag)
        {
            f.Activity = activity; f.Id = containerId; f.Tag = tag;
            fragments.Add(f);
            f.OnCreate(null);
            var container = containerId == 0 ? null : activity.FindViewById<ViewGroup>(containerId);
            f.View = f.OnCreateView(activity.LayoutInflater, container, null);
            if (f.View != null && container != null) container.AddView(f.View);
            f.OnActivityCreated(null);
            f.OnResume();
        }
        internal void Remove(Fragment f)
        {
            if (!fragments.Remove(f)) return;
            f.OnPause(); f.OnDestroy();
            (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
            f.Activity = null;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { steps.Add(() => manager.Add(containerViewId, fragment, null)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { steps.Add(() => manager.Add(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Add(Fragment fragment, string tag) { steps.Add(() => manager.Add(0, fragment, tag)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            steps.Add(() => { foreach (var f in new List<Fragment>(manager.Fragments)) if (f.Id == containerViewId) manager.Remove(f); manager.Add(containerViewId, fragment, null); });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { steps.Add(() => manager.Remove(fragment)); return this; }
        /// <summary>
        /// Runs the steps at once and returns 0; Android's Commit only schedules the transaction on
        /// the main thread and returns a back stack id or a negative number.
        /// </summary>
        public int Commit() { foreach (var s in steps) s(); steps.Clear(); return 0; }
    }
}
