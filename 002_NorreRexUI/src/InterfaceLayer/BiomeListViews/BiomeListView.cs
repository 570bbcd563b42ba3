using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using Android.OS;






namespace NorreRex.UI.InterfaceLayer.BiomeListViews
{
    /// <summary>
    /// The Biome list view is a custom list view that displays information about all Questionnaires, Forms, Questions, Options, Report Requests, Place Names, and etc.
    /// </summary>
    public class BiomeListView : ListView
    {
        #region Public Delegates

        /// <summary>
        /// Fired for any row clicks
        /// </summary>
        /// <param name="_clickedView"></param>
        /// <param name="_rowPos"></param>
        public delegate void ClickedDelegate(View _clickedView, Int32 _rowPos);

        /// <summary>
        /// Fired for any long row clicks
        /// </summary>
        /// <param name="_clickedView"></param>
        /// <param name="_rowPos"></param>
        public delegate Boolean LongClickedDelegate(View _clickedView, Int32 _rowPos);

        /// <summary>
        /// Fired for any right button clicks
        /// </summary>
        /// <param name="_clickedView"></param>
        /// <param name="_rowPos"></param>
        public delegate void RightButtonClickedDelegate(View _clickedView, Int32 _rowPos);

        #endregion

        #region Private Members

        /// <summary>
        /// The Text Paint object to draw our text
        /// </summary>
        private TextPaint m_tpEmptyListMessage;

        /// <summary>
        /// The Empty List Message
        /// </summary>
        private String m_strEmptyListMessage;

        /// <summary>
        /// True if the call to dispose already happened
        /// </summary>
        public Boolean IsDisposed = false;

        /// <summary>
        /// Current context
        /// </summary>
        /// <remarks>
        /// Dialog is tied to the Context that was used to construct it, and
        /// called ApplicationContext will not work.
        /// http://code.google.com/p/google-mobile-ads-sdk/issues/detail?id=8
        /// https://groups.google.com/group/android-developers/browse_thread/thread/ff21b5230fa52153
        /// </remarks>
        private Activity m_CurrentActivity;

        #endregion

        #region Public Properties

        /// <summary>
        /// Show a dialog based upon the current mode.
        /// </summary>
        public Boolean ShowDialog { get; set; }

        /// <summary>
        /// optional background letter
        /// </summary>
        public String BackgroundLetter { get; set; }

        /// <summary>
        /// Test Font Size
        /// </summary>
        public float BackgroundLetterSize { get; set; }

        /// <summary>
        /// Test Font color
        /// </summary>
        public int BackgroundLetterColor { get; set; }

        /// <summary>
        /// Allow Clicks
        /// </summary>
        public Boolean AllowClick { get; set; }

        /// <summary>
        /// Allow long clicks
        /// </summary>
        public Boolean AllowLongClick { get; set; }

        /// <summary>
        /// Allow Right button clicks
        /// </summary>
        public Boolean AllowRightButtonClick { get; set; }

        /// <summary>
        /// The current BiomeListAdapter
        /// </summary>
        public BiomeListAdapterBase BiomeAdapter { get; set; }

        /// <summary>
        /// Current context
        /// </summary>
        /// <remarks>
        /// Dialog is tied to the Context that was used to construct it, and
        /// called ApplicationContext will not work.
        /// http://code.google.com/p/google-mobile-ads-sdk/issues/detail?id=8
        /// https://groups.google.com/group/android-developers/browse_thread/thread/ff21b5230fa52153
        /// </remarks>
        public Android.App.Activity CurrentActivity
        {
            set
            {
                m_CurrentActivity = value;
            }
            get
            {
                return m_CurrentActivity;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Fired when the row is clicked
        /// </summary>
        public event ClickedDelegate OnRowClick;

        /// <summary>
        /// Fired when the long row is clicked
        /// </summary>
        public event LongClickedDelegate OnLongRowClick;

        /// <summary>
        /// Fired when the right button is clicked
        /// </summary>
        public event RightButtonClickedDelegate OnRightButtonClick;

        #endregion

        #region Constructors
        /// <summary>
        /// Required constructor for Biome list view
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="jniHandleOwnership"></param>
        public BiomeListView(IntPtr ptr, Android.Runtime.JniHandleOwnership jniHandleOwnership) : base(ptr, jniHandleOwnership)
        {
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        public BiomeListView(Context context, Activity _currentActivity) : base(context)
        {
            m_CurrentActivity = _currentActivity;
            Initialize();
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Primative dispose(oh yea)
        /// </summary>
        /// <param name="_disposing"></param>
        protected override void Dispose(Boolean _disposing)
        {
            // The base dispose runs first and the guard below makes the adapter cleanup happen at
            // most once, even if Dispose is called again.
            base.Dispose(_disposing);

            if (!IsDisposed)
            {
                IsDisposed = true;
                // The adapter is only disposed when it implements IDisposable; it is cleared
                // either way so the list holds no reference after disposal.
                if (BiomeAdapter != null && BiomeAdapter is IDisposable)
                {
                    ((IDisposable)BiomeAdapter).Dispose();
                }

                BiomeAdapter = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the view specific things such as cell settings, divider, temp text stuff,
        /// and default clicking parameters.
        /// </summary>
        protected virtual void Initialize()
        {
            // All three click kinds start enabled; callers switch them off after construction if
            // needed.
            AllowClick = true;
            AllowLongClick = true;
            AllowRightButtonClick = true;

            Divider.SetAlpha(255);

            // The divider colour comes from the current skin, so the skin must define this key
            // before any list is built.
            ColorDrawable _DividerColor = new ColorDrawable((Color)SkinManager.Instance["Common\\Lists\\Colors\\color_Divider"]);
            Divider = _DividerColor;

            // A height is set again after replacing the drawable, since assigning a new Divider
            // can reset the list's divider height.
            DividerHeight = 2;

            // A transparent cache hint stops the list from painting a solid colour behind rows
            // while scrolling over a skinned background.
            CacheColorHint = Color.Transparent;
            SetBackgroundColor(Color.Transparent);

            m_tpEmptyListMessage = new TextPaint();
            m_tpEmptyListMessage.TextAlign = Paint.Align.Center;
            m_tpEmptyListMessage.Color = (Color)SkinManager.Instance["Common\\Lists\\Colors\\color_MessageEmptyList"];
            // The size is in raw pixels, not scaled to screen density.
            m_tpEmptyListMessage.TextSize = 35;
            m_tpEmptyListMessage.SetTypeface(Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold));

            // Passing an empty string loads the skin's default message, so a list always starts
            // with a message to draw when empty.
            AddEmptyListMessage("");

            ShowDialog = false;
        }

        /// <summary>
        /// Notifies the list that data has changed
        /// </summary>
        public void NotifyDataChanged()
        {
            // Adapter notifications must run on the UI thread; from a worker thread the call is
            // posted to the activity and repeated there.
            if (Looper.MyLooper() != Looper.MainLooper && m_CurrentActivity != null)
            {
                // When no activity is set, a call from a worker thread falls through and notifies
                // directly on the calling thread.
                Action _updateData =
                    delegate
                    {
                        NotifyDataChanged();
                    };

                m_CurrentActivity.RunOnUiThread(_updateData);
                return;
            }

            // The adapter must be assigned before this is called; a null adapter throws here.
            BiomeAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Adds the Empty List Message or if no message available the default will show
        /// </summary>
        /// <param name="_message"></param>
        public void AddEmptyListMessage(String _message)
        {
            // Null or empty input falls back to the skin's default text rather than clearing the
            // message.
            if (!string.IsNullOrEmpty(_message))
            {
                m_strEmptyListMessage = _message;
            }
            else
            {
                m_strEmptyListMessage = (String)SkinManager.Instance.LoadComponentValue("Common\\Lists\\Text\\txt_MessageEmptyList");
            }

            TraceFileHelper.Exception(String.Format("Setting Empty List Message to {0}", m_strEmptyListMessage));
        }

        /// <summary>
        /// Set up a background color
        /// </summary>
        /// <param name="_view"></param>
        void SetupBackgroud(View _view)
        {
            StateListDrawable _stlView = new StateListDrawable();
            ShapeDrawable _drawable = new ShapeDrawable(new RectShape());

            Color _color1 = Color.DarkGray;
            Color _color2 = Color.Black;
            // The gradient spans 15 scaled units from the top; below that, Clamp repeats the end
            // colour, so taller views stay black under the gradient.
            LinearGradient _lg = new LinearGradient(0, 0, 0, GuiUtility.ScaledInt(15, Context), _color1, _color2, Shader.TileMode.Clamp);

            _drawable.Paint.SetShader(_lg);
            // An empty state set matches every state, so this drawable shows whether the view is
            // pressed or not.
            _stlView.AddState(new int[] { }, _drawable);

            _view.SetBackgroundDrawable(_stlView);
        }

        /// <summary>
        /// Fires the Row click event 
        /// </summary>
        /// <param name="_view"></param>
        /// <param name="_rowPos"></param>
        public void FireRowClicked(View _view, Int32 _rowPos)
        {
            // Subscribers run before any dialog opens, so they can change ShowDialog or the
            // adapter's mode before the checks below.
            if (OnRowClick != null)
            {
                OnRowClick(_view, _rowPos);
            }

            if (ShowDialog)
            {
                // A short tap opens a dialog only in the two file modes; other modes react to a
                // long press alone.
                if (BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.File || BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.FileReportRequest)
                {
                    BiomeFileActionDialog.Show(BiomeAdapter.GetDataRow(_rowPos), BiomeAdapter.DialogMode, m_CurrentActivity);
                }
                
            }
        }

        /// <summary>
        /// Fires the long row click event
        /// </summary>
        /// <param name="_view"></param>
        /// <param name="_rowPos"></param>
        public Boolean FireLongRowClicked(View _view, Int32 _rowPos)
        {
            // The result tells Android whether the long press was consumed; it is false when
            // nobody subscribes, whether or not a dialog opens.
            Boolean bReturn = false;
            if (OnLongRowClick != null)
            {
                bReturn = OnLongRowClick(_view, _rowPos);
            }

            if (ShowDialog)
            {
                // A missing row opens no dialog, but the handlers above have already run.
                BiomeDataRow _bdr = BiomeAdapter.GetDataRow(_rowPos);


                if (_bdr != null)
                {
                    // The dialog type follows the adapter's mode; modes not listed here open
                    // nothing.
                    if (BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Asset ||
                        BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Inspection ||
                        BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Form)
                    {
                        BiomeDocumentActionDialog.Show(_bdr, BiomeAdapter.DialogMode, m_CurrentActivity);
                    }
                    else if (BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.File || BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.FileReportRequest)
                    {
                        BiomeFileActionDialog.Show(_bdr, BiomeAdapter.DialogMode, m_CurrentActivity);
                    }
                    else if (BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.ListValue ||
                            BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.ListValueH ||
                            BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.ListValueHMP ||
                            BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.ListValueMP)
                    {
                        BiomeListValueActionDialog.Show(_bdr, BiomeAdapter.DialogMode, m_CurrentActivity);
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Fires the right button click event
        /// </summary>
        /// <param name="_view"></param>
        /// <param name="_rowPos"></param>
        public void FireRightButtonClick(View _view, Int32 _rowPos)
        {
            if (OnRightButtonClick != null)
            {
                OnRightButtonClick(_view, _rowPos);
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Draws the view
        /// </summary>
        /// <param name="canvas"></param>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            //this stuff is hear to draw the empty list message on the main canvas if there
            //are no items to display.
            if (m_tpEmptyListMessage != null && Count == 0 && !String.IsNullOrEmpty(m_strEmptyListMessage))
            {
                try
                {
                    // Text is centred horizontally through the paint's Center alignment and placed
                    // with its baseline at mid-height.
                    canvas.DrawText(m_strEmptyListMessage, canvas.Width / 2, canvas.Height / 2, m_tpEmptyListMessage);
                }
                catch (Java.Lang.Exception _ex)
                {
                    TraceFileHelper.Exception("Failed during OnDraw, " + _ex.Message);
                }
                catch (System.Exception e)
                {
                    TraceFileHelper.Exception("Failed during OnDraw, " + e.Message);
                }
            }
        }

        /// <summary>
        /// Overriding this here to prevent column mismatch
        /// </summary>
        /// <param name="canvas"></param>
        protected override void DispatchDraw(Canvas canvas)
        {
            // Index errors thrown while drawing children are logged and swallowed, so a frame can
            // be skipped instead of crashing the app.
            try
            {
                base.DispatchDraw(canvas);
            }
            catch (Java.Lang.IndexOutOfBoundsException _ex)
            {
                TraceFileHelper.Warning(_ex.Message);
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Warning(_ex.Message);
            }
        }
        #endregion
    }
}
