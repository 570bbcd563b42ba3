// Stands in for Android.App.Activity (Mono.Android): its lifecycle is run by AndroidHost; it holds one content view tree.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : Android.Views.ContextThemeWrapper
    {
        internal enum LifeState { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        Window window;
        Intent intent;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal LifeState State { get; private set; }
        internal Activity Caller { get; private set; }
        internal int RequestCode { get; private set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        internal void Attach(Intent intent, Activity caller, int requestCode) { this.intent = intent; Caller = caller; RequestCode = requestCode; }

        public virtual Intent Intent { get => intent; set => intent = value; }
        public Application Application => AndroidHost.Application ?? (Application)Application.Context;
        public override Context ApplicationContext => Application.Context;
        public Window Window => window ?? (window = new Window(this));
        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public FragmentManager FragmentManager => fragments ?? (fragments = new FragmentManager(this));
        FragmentManager fragments;
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);

        /// <summary>For the host: the root of this activity's views (what SetContentView put there).</summary>
        public View ContentView => Window.ContentView;

        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
        public virtual void SetContentView(int layoutResID) => Window.SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById<View>(id);
        /// <summary>
        /// Always returns true and applies nothing, whereas Android applies the feature and throws
        /// once content has been set.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        public void SetTitle(int titleId) => Title = GetString(titleId);

        /// <summary>Runs the action now when called on the main thread, else queues it on the main loop.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread) action();
            else Looper.MainLooper.Enqueue(action, 0);
        }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public virtual void Finish() => FinishBySystem();
        /// <summary>The system ends the activity (no history): its own Finish override is not called, as on Android.</summary>
        internal void FinishBySystem()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidHost.Finish(this);
        }
        public void FinishAffinity() { foreach (var a in AndroidHost.Activities) a.Finish(); }

        public void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.StartActivity(this, intent, requestCode);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        /// <summary>
        /// The options bundle is dropped here; Android uses it for launch options such as
        /// animations.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode, Bundle options) => StartActivityForResult(intent, requestCode);
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        /// <summary>
        /// Does nothing in this stub; Android plays the given enter and exit animations for the
        /// switch.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void RequestPermissions(string[] permissions, int requestCode) => AndroidHost.RequestPermissions(this, permissions, requestCode);
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnOptionsMenuClosed(IMenu menu) { }
        public virtual bool OnMenuOpened(int featureId, IMenu menu) => true;
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        /// <summary>
        /// Goes straight to OnTouchEvent, so the content views never see the event; Android's
        /// Activity first dispatches it to its window's views.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev) => OnTouchEvent(ev);
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        internal void PerformCreate(Bundle state) { State = LifeState.Created; OnCreate(state); OnPostCreate(state); }
        internal void PerformStart() { State = LifeState.Started; OnStart(); }
        internal void PerformRestart() { OnRestart(); }
        /// <summary>
        /// Focus is reported here at once during resume, while Android reports it later, when the
        /// window actually gains focus.
        /// </summary>
        internal void PerformResume() { State = LifeState.Resumed; OnResume(); OnPostResume(); OnWindowFocusChanged(true); }
        internal void PerformPause() { State = LifeState.Paused; OnPause(); }
        internal void PerformStop() { State = LifeState.Stopped; OnStop(); }
        internal void PerformDestroy() { State = LifeState.Destroyed; OnDestroy(); Window.Detach(); }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
    }
}
