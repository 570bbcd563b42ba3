/*
 * Android activity base for pages that PageController drives. OnCreate builds a root
 * FrameLayoutKeyListen with a vertical bottle layer on top, then calls CreateLayout, then
 * InitAndSwap (which takes the controller's current PageState and starts swap-in), then
 * LoadSkinComponents. Swap-in is posted to the main layout 10 ms later. Unless loading is
 * bypassed, it runs Loading on a background worker behind a loading dialog that DoneLoading hides.
 * Page parameters come from the PageState. Sequence parameters come from the NavSequenceBase that
 * the controller finds by the state's sequence Guid. Disposable skin components obtained through
 * LoadComponent are tracked and disposed with the page, which happens when it is detached from the
 * window.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.Skinning;
using Android.App;
using Android.Content.Res;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using NorreRex.Enums;
using meAndroidPagedGui.ControlLayer.AsyncWorkers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Managers;
using NorreRex.Controllers;

namespace NorreRex.UI.ControlLayer.Pages
{
    /// <summary>
    /// The listed ConfigChanges make Android deliver keyboard, orientation and screen-size changes
    /// to OnConfigurationChanged instead of recreating the activity.
    /// </summary>
    [global::Android.App.Activity(ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Keyboard | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize, Label = "Touch Mobile", MainLauncher = false)]
    public abstract class PageBase : meAndroidPagedGui.ControlLayer.Pages.BiomeActivity, 
                                     IDisposable,
                                     IIsDisposed
    {
        protected delegate void SizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait);
        protected event SizeChanged OnSizeChanged;

        /// <summary>
        /// Root layout that raises a size event with a portrait flag and, on every measure pass, a
        /// guess of whether the soft keyboard is shown.
        /// </summary>
        public class FrameLayoutKeyListen : FrameLayout
        {
            public event KeyboardStateChanged OnKeyboardStateChanged;
            public event BaseSizeChanged BaseOnSizeChanged;

            public delegate bool KeyboardStateChanged(bool _bShown);
            public delegate void BaseSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait);
            
            protected FrameLayoutKeyListen(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public FrameLayoutKeyListen(Context context, IAttributeSet attrs)
                : base(context, attrs)
            {}


            public FrameLayoutKeyListen(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle)
            { }

            public FrameLayoutKeyListen(Context context)
                : base(context)
            { }

            protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
            {
                base.OnSizeChanged(w, h, oldw, oldh);
                bool portrait;
                // Portrait only when height is strictly greater than width: 720x1280 is portrait,
                // and a square 800x800 counts as landscape.
                if (h > w)
                {
                    portrait = true;
                }
                else
                {
                    portrait = false;
                }

                if (this.BaseOnSizeChanged != null)
                {
                    this.BaseOnSizeChanged(w, h, oldw, oldh, portrait);
                }

            }

            protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            {
                // Its Context must be an Activity, since the as-cast result is dereferenced
                // directly.
                int oldRealHight = View.MeasureSpec.GetSize(heightMeasureSpec); // old last.

                Rect rectVisibleDisplay = new Rect();
                Activity activity = this.Context as Activity;
                activity.Window.DecorView.GetWindowVisibleDisplayFrame(rectVisibleDisplay);
                int top = rectVisibleDisplay.Top;

                // Screen height minus the visible frame's top and the measured height: with a 1280
                // display, top 50 and height 800, this gives 430, which exceeds 128, so the
                // keyboard counts as shown.
                int calced_height = activity.WindowManager.DefaultDisplay.Height - top - oldRealHight;

                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

                if (this.OnKeyboardStateChanged != null)
                {
                    // Raised on every measure pass, not only when the keyboard state flips.
                    this.OnKeyboardStateChanged(calced_height > 128);
                }
            }
        }

        /// <summary>
        /// Static, so all pages share one text, which each Initialize call reloads from the skin.
        /// </summary>
        protected static string m_strWaitDialogText;

        protected bool m_bShowDialog;
        /// <summary>
        /// These flags let the Dispose body, SwappingIn and SwappingOut run at most once per
        /// instance.
        /// </summary>
        private bool m_bDisposed;
        private bool m_bSwappedIn;
        private bool m_bSwappedOut;

        protected bool m_bBypassLoading;
        private bool m_bPreventNext;

        private PageState m_psCurrentState;

        protected bool m_bSupportRefMedia;
        protected bool m_bSupportGps;

        protected string m_pageName;
        protected bool m_bPortrait;

        protected List<IDisposable> m_lDisposableSkinComponents = new List<IDisposable>();

        public bool PreventNext
        {
            get
            {
                return m_bPreventNext;
            }

            set
            {
                m_bPreventNext = value;
            }
        }

        protected bool IsAnyMediaMissing(IDocument _document)
        {
            var blobManager = MobileCoreController.GetInstance().BlobManager;
            var blobPointers = DocumentHelper.GetAllBlobPointers(_document as AbstractDocument);
            // Only pointers with AutoDownload set count; a pointer without it is ignored even when
            // its original is not in the store.
            return blobPointers.Any(x => !blobManager.IsBlobInStore(x, ImageStoreFileType.Original) && x.AutoDownload);
        }

        public PageState CurrentState
        {
            get
            {
                return m_psCurrentState;
            }
        }
        
        /// <summary>
        /// This property and Parameters read m_psCurrentState, which stays null until Initialize
        /// runs.
        /// </summary>
        protected bool OnlyAnimate
        {
            get
            {
                return m_psCurrentState.OnlyAnimate;
            }
        }

        public PageParameterDictionary Parameters
        {
            get
            {
                return m_psCurrentState.PageParameters;
            }
        }
        public bool SupportsReferenceMedia
        {
            get
            {
                return m_bSupportRefMedia;
            }
            protected set
            {
                m_bSupportRefMedia = value;
            }
        }

        public string PageName
        {
            get
            {
                // Setting null or empty makes the next read fall back to the full type name again.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    Type type = this.GetType();
                    
                    m_pageName = type.FullName;
                }

                return m_pageName;
            }

            protected set
            {
                m_pageName = value;
            }
        }

        protected void InitAndSwap()
        {
            TraceFileHelper.Info("InitAndSwap");
            // Initialize must come first, because SwappingIn reads OnlyAnimate from the state it
            // sets.
            Initialize(PageController.Instance.CurrentPageState);
            SwappingIn();
        }

        public static void DisposeStatics()
        {
        }

        protected virtual void DisableInterface()
        {
        }

        protected override void Dispose(bool _disposing)
        {
            if (!m_bDisposed)
            {
                // The flag is set before cleanup, so a reentrant call skips it, while base.Dispose
                // runs on every call.
                m_bDisposed = true;
                DisposeSkinComponents();
                PlatformDispose();
            }
            base.Dispose(_disposing);
        }

        /// <summary>
        /// OnCreate calls this before InitAndSwap, so overrides run before Initialize has set the
        /// current state.
        /// </summary>
        protected virtual void CreateLayout()
        {
            SetBackgroundColor();
            SetPortrateOrientation();
        }

        protected NavSequenceBase Sequence
        {
            get
            {
                return PageController.Instance.Sequence(m_psCurrentState.SequenceGuid);
            }
        }

        protected Type SequenceType
        {
            get
            {
                return PageController.Instance.SequenceType(m_psCurrentState.SequenceGuid);
            }
        }
        protected void AddSequenceParam<T>(ref T _objValue, string _strParam)
        {
            Sequence.AddParam(ref _objValue, _strParam);
        }

        protected bool GetSequenceParam<T>(ref T _objValue, string _strParam)
        {
            // Returns false without touching _objValue when the controller has no sequence for the
            // state's Guid; each Sequence read is a fresh controller lookup.
            if (Sequence == null)
            {
                return false;
            }
            return Sequence.GetParam(ref _objValue, _strParam);
        }

        protected void AddPageParam<T>(ref T _objValue, string _strParam)
        {
            // Writes into the PageState object received in Initialize, overwriting any value
            // already stored under the key.
            m_psCurrentState.PageParameters[_strParam] = _objValue;
        }

        public bool GetPageParam<T>(ref T _objValue, string _strParam)
        {
            if (HasPageParam(_strParam))
            {
                // HasPageParam has already null-checked the state; a stored value of another type
                // makes this cast throw.
                _objValue = (T) (m_psCurrentState.PageParameters[_strParam]);                
                return true;
            }
            return false;
        }

        public void PrintPageParams()
        {
            TraceFileHelper.Info("=== Start Page Parameters {0} ===", m_psCurrentState.PageName);

            foreach(var v in m_psCurrentState.PageParameters)
            {
                TraceFileHelper.Info("Key {0} Value {1}", v.Key, v.Value);
            }

            TraceFileHelper.Info("=== End Page Parameters ===");
        }
        
        public object GetPageParam(string _strParam)
        {
            if (HasPageParam(_strParam))
            {
                return m_psCurrentState.PageParameters[_strParam];                
            }

            return null;
        }

        public bool HasPageParam(string _strParam)
        {
            // False when Initialize has not yet set a state, or the state has no parameter
            // dictionary.
            if (m_psCurrentState != null &&
                m_psCurrentState.PageParameters != null &&
                m_psCurrentState.PageParameters.ContainsKey(_strParam))
            {
                    return true;
            }
            return false;
        }

        public bool GetPageInputParam<T>(ref T _objValue, string _strParam)
        {
            if (HasPageInputParam(_strParam))
            {
                _objValue = (T)(m_psCurrentState.PageParameters.GetInputParameter(_strParam));
                return true;
            }
            return false;
        }

        public object GetPageInputParam(string _strParam)
        {
            if (HasPageInputParam(_strParam))
            {
                return m_psCurrentState.PageParameters.GetInputParameter(_strParam);
            }

            return null;
        }

        public bool HasPageInputParam(string _strParam)
        {
            // Unlike HasPageParam, this dereferences the state directly, so it needs Initialize to
            // have run.
            if (m_psCurrentState.PageParameters.ContainsInputParameter(_strParam))
            {
                return true;
            }
            return false;
        }

        protected virtual void Initialize(PageState _psState)
        {
            m_psCurrentState = _psState;
            // Loads the loading-dialog text from the skin by path.
            m_strWaitDialogText = (string)SkinManager.Instance["PageBase\\Text\\txt_Loading"];
        }

        public virtual void SaveListPosition(object _list)
        {
        }

        public virtual void RememberListPosition(object _list)
        {
        }

        internal void SwappingOut()
        {
            // Skipped for animation-only states, and the override body runs at most once per
            // instance.
            if (!OnlyAnimate && !m_bSwappedOut)
            {
                m_bSwappedOut = true;
                SwappingOut_proc();
            }
        }

        protected virtual void SwappingOut_proc()
        {
        }

        internal void SwappingIn()
        {
            // Marks user activity on every call, even when the swap-in itself is skipped.
            plCore.UserActive();
            
            if (!OnlyAnimate && !m_bSwappedIn)
            {
                m_bSwappedIn = true;
                BeginInvokeSwapIn();
            }
        }

        protected virtual void SwappingIn_proc()
        {
            // With m_bBypassLoading set, no worker starts and no loading dialog appears.
            if (!m_bBypassLoading)
            {
                CurrentState.PageName = this.PageName;
                RunBackgroundWorker(); // Do heavy lifting on separet thread so we still have time to get back and fetch H-frame.
            }
        }

        protected virtual void StopLoadingDialog_proc()
        {   
        }

        public virtual void BeforeBackPathJump()
        {
        }

        public virtual void StopAllThreading()
        {
        }

        public virtual void ForcedShutdown()
        {
        }

        public virtual void ShowRefMedia()
        {
        }

        public virtual void ShowGpsDirections()
        {
        }

        public PageBase()
        {
            TraceFileHelper.Info("PageBase()");
            if (PageController.Instance != null)
            {
                // Registers the new page as the controller's current page, which
                // RunBackgroundWorker later uses as the dialog owner.
                PageController.Instance.CurrentPage = this;
            }
        }

        public PageBase(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            TraceFileHelper.Info("PageBase() Overload");
            // Unlike the parameterless constructor, this one does not check
            // PageController.Instance for null.
            PageController.Instance.CurrentPage = this;
        }

        public bool IsBackground { get; private set; }

        protected override void OnPause()
        {
            base.OnPause();
            // IsBackground is true between OnPause and the next OnResume.
            this.IsBackground = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.IsBackground = false;
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            TraceFileHelper.Info("PageBase_OnCreate");
            base.OnCreate(bundle);
            m_mainLayout = new FrameLayoutKeyListen(this);
            m_bottleLayer = new LinearLayout(this);
            m_bottleLayer.Orientation = Android.Widget.Orientation.Vertical;

            SetContentView(m_mainLayout);
            // Subscribed before CreateLayout and the first layout pass, so the initial size change
            // already updates m_bPortrait.
            m_mainLayout.BaseOnSizeChanged += m_mainLayout_BaseOnSizeChanged;
            BringBottleLayerToFront();
            CreateLayout();
            InitAndSwap();
            LoadSkinComponents();
        }

        protected void m_mainLayout_BaseOnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            // The stored orientation is updated before subscribers are told, so handlers already
            // see the new m_bPortrait.
            m_bPortrait = _bPortrait;
            if (this.OnSizeChanged != null)
            {
                this.OnSizeChanged(_w, _h, _oldw, _oldh, _bPortrait);
            }      
        }

        protected FrameLayoutKeyListen m_mainLayout;

        public FrameLayoutKeyListen MainLayout
        {
            get
            {
                return m_mainLayout;
            }
        }

        protected void SetPortrateOrientation()
        {
            Display display = WindowManager.DefaultDisplay;

            // Uses the display's dimensions with the same strict greater-than rule as the layout.
            if (display.Height > display.Width)
            {
                m_bPortrait = true;
            }
            else
            {
                m_bPortrait = false;
            }
        }

        protected LinearLayout m_bottleLayer;

        public LinearLayout BottleLayer
        {
            get
            {
                return m_bottleLayer;
            }
        }

        public void BringBottleLayerToFront()
        {
            // Removing first avoids AddView throwing for a child that already has a parent; adding
            // it last draws it above the FrameLayout's other children.
            m_mainLayout.RemoveView(m_bottleLayer);
            LinearLayout.LayoutParams frameLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_mainLayout.AddView(m_bottleLayer, frameLayout);
        }

        private void PlatformDispose()
        {
            if (m_bottleLayer != null)
            {
                // The bottle layer is detached from the main layout before being disposed.
                m_mainLayout.RemoveView(m_bottleLayer);
                m_bottleLayer.Dispose();
            }
        }

        private void BeginInvokeSwapIn()
        {
            // Posting to the UI queue makes SwappingIn_proc run after OnCreate has returned, not
            // inside it.
            m_mainLayout.PostDelayed(SwappingIn_proc, 10);
        }

        private void RunBackgroundWorker()
        {
            PagedBiomeBackgroundWorker worker = new PagedBiomeBackgroundWorker(this);
            worker.DoWork += new DoWorkEventHandler(Loading);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DoneLoading);

            // The worker starts before the dialog is shown; the dialog is attached to the
            // controller's current page.
            worker.RunWorkerAsync();
            if (!KeyboardMode)
            {
                NormelorLoadingDialog.Show(m_strWaitDialogText, PageController.Instance.CurrentPage);
            }
        }

        protected virtual void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            // Overrides should call the base method, or the loading dialog stays visible.
            NormelorLoadingDialog.Hide();
        }

        protected virtual void Loading(object sender, DoWorkEventArgs e)
        {
        }

        public override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Threads are stopped before disposal, which also disposes the tracked skin
            // components.
            StopAllThreading();
            Dispose();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        protected void SetBackgroundColor()
        {
            // The colour is read from the skin on each call.
            MainLayout.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue("Common\\Pages\\Colors\\color_BackgroundLight", true, null));
        }

        /// <summary>
        /// Hides the base IsDisposed and reports only this class's flag.
        /// </summary>
        public new bool IsDisposed
        {
            get
            {
                return m_bDisposed;
            }
        }

        protected virtual void LoadSkinComponents()
        {
        }

        /// <summary>
        /// A component of a skin section, by the section's path and the component's name.
        /// </summary>
        protected object LoadComponent(string _strSectionPath, string _strComponentName)
        {
            // Joins with a backslash: "PageBase\Text" and "txt_Loading" become
            // "PageBase\Text\txt_Loading".
            return LoadComponent(_strSectionPath + "\\" + _strComponentName);
        }

        protected object LoadComponent(string _strPath)
        {
            try
            {
                // A disposable result is tracked for DisposeSkinComponents; any exception is
                // logged and yields null.
                object obj = SkinManager.Instance.LoadComponentValue(_strPath);
                if (obj is IDisposable)
                {
                    m_lDisposableSkinComponents.Add(obj as IDisposable);
                }
                return obj;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                return null;
            }
        }

        public virtual void DisposeSkinComponents()
        {
            try
            {
                // An exception from one Dispose ends the loop, so later components stay
                // undisposed; the list is never cleared.
                foreach (IDisposable skinComponent in m_lDisposableSkinComponents)
                {
                    skinComponent.Dispose();
                }
            }
            catch(Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }
    }
}
