/*
 * A skinned ExpandableListView with three things added. It styles its divider, group indicator and
 * background from SkinManager values. It exposes row click, long-click and right-button events,
 * which other code raises through the Fire methods. It can draw a centred text message over
 * itself. Initialize runs once from the constructor, and Dispose releases the adapter and the
 * drawables built there. When ShowDialog is true, a long click also opens an action dialog;
 * BiomeAdapter's DialogMode decides which one.
 */
using System;


using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews
{
    public class BiomeExpandedListView : ExpandableListView
    {
        /// <summary>
        /// Guards Dispose so the adapter and drawables are released only once, even if Dispose is
        /// called repeatedly.
        /// </summary>
        public bool IsDisposed;
        public bool ShowDialog { get; set; }
        private BitmapDrawable m_bdExpand;
        private Bitmap m_bmpExpand;
        private BitmapDrawable m_bdCollapse;
        private Bitmap m_bmpCollapse;
        private ColorDrawable m_cdEmpty;
        /// <summary>
        /// Host activity passed to the action dialogs opened from FireLongRowClicked.
        /// </summary>
        private Activity m_CurrentActivity;

        /// <summary>
        /// Read only when ShowDialog is true, so it must be set before a long click in that case.
        /// </summary>
        public BiomeExpandedListAdapterBase BiomeAdapter { get; set; }

        /// <summary>
        /// Stays null until AddEmptyListMessage is called; OnDraw uses its presence as the signal
        /// to draw the message.
        /// </summary>
        private TextPaint m_tpEmptyListMessage;
        private string m_strEmptyListMessage;

        public delegate void ClickedDelegate(View _clickedView, int _rowPos);
        public delegate bool LongClickedDelegate(View _clickedView, int _rowPos);
        public delegate void RightButtonClickedDelegate(View _clickedView, int _rowPos);
        public event ClickedDelegate OnRowClick;
        public event LongClickedDelegate OnLongRowClick;
        public event RightButtonClickedDelegate OnRightButtonClick;

        public BiomeExpandedListView(Context context, Activity _currentActivity)
            : base(context)
        {
            this.m_CurrentActivity = _currentActivity;
            Initialize();
        }

        protected override void Dispose(bool _disposing)
        {
            // The base view is disposed first; this class's own resources are released afterwards
            // inside the guard.
            base.Dispose(_disposing);
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
                if (this.Adapter != null && this.Adapter != null)
                {
                    this.Adapter.Dispose();
                }
                this.Adapter = null;

                if (m_bdExpand != null) { m_bdExpand.Dispose(); }
                if (m_bmpExpand != null) { m_bmpExpand.Dispose(); }
                if (m_bdCollapse != null) { m_bdCollapse.Dispose(); }
                if (m_bmpCollapse != null) { m_bmpCollapse.Dispose(); }
                if (m_cdEmpty != null) { m_cdEmpty.Dispose(); }

                m_bdExpand = null;
                m_bmpExpand = null;
                m_bdCollapse = null;
                m_bmpCollapse = null;
                m_cdEmpty = null;
            }
        }

        /// <summary>
        /// Initialize the ListView
        /// </summary>
        private void Initialize()
        {
            // Each indicator bitmap is wrapped in its own BitmapDrawable; both are kept in fields
            // so Dispose can release them.
            m_bmpExpand = (Bitmap)SkinManager.Instance["Common\\Lists\\Images\\img_ExpandIndicator"];
            m_bdExpand = new BitmapDrawable(m_bmpExpand);

            m_bmpCollapse = (Bitmap)SkinManager.Instance["Common\\Lists\\Images\\img_ExpandIndicator"];
            m_bdCollapse = new BitmapDrawable(m_bmpCollapse);

            m_cdEmpty = new ColorDrawable(Color.Transparent);

            ColorDrawable cdDivider = new ColorDrawable((Color)SkinManager.Instance["Common\\Lists\\Colors\\color_Divider"]);
            Divider = cdDivider;
            DividerHeight = 2;

            // StateListDrawable uses the first entry whose state set matches the current state, so
            // the order of these AddState calls decides which drawable wins: empty groups get the
            // transparent drawable and expanded groups get m_bdCollapse.
            StateListDrawable stateList = new StateListDrawable();
            stateList.AddState(new int[] { Android.Resource.Attribute.StateEmpty }, m_cdEmpty);
            stateList.AddState(new int[] { Android.Resource.Attribute.StateExpanded }, m_bdCollapse);
            stateList.AddState(new int[] { 16843161 }, m_bdExpand);
            SetGroupIndicator(stateList);

            CacheColorHint = Color.White;
            SetBackgroundColor((Color)SkinManager.Instance["Common\\Lists\\Colors\\color_background"]);
            ShowDialog = false;
        }

        /// <summary>
        /// Row clicked, force a row selection
        /// </summary>
        public void FireRowClicked(View _view, int _rowPos)
        {
            if (this.OnRowClick != null)
                this.OnRowClick(_view, _rowPos);
        }

        /// <summary>
        /// Long row clicked, force a row selection
        /// </summary>
        public bool FireLongRowClicked(View _view, int _rowPos)
        {
            // The result is the handler's return value, or false when no handler is attached;
            // showing a dialog does not change it.
            bool _bRet = false;
            if (this.OnLongRowClick != null)
                _bRet = this.OnLongRowClick(_view, _rowPos);

            if (this.ShowDialog)
            {
                // The row is looked up by _rowPos. Asset, Inspection and Form modes open the
                // document dialog, File and FileReportRequest open the file dialog, and any other
                // mode opens nothing.
                BiomeDataRow _dtaRow = this.BiomeAdapter.GetDataRow(_rowPos);
                if (this.BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Asset || this.BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Inspection || this.BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.Form)
                {
                    BiomeDocumentActionDialog.Show(_dtaRow, this.BiomeAdapter.DialogMode, this.m_CurrentActivity);
                }
                else if (this.BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.File || this.BiomeAdapter.DialogMode == BiomeActionDialogEnum.Mode.FileReportRequest)
                {
                    BiomeFileActionDialog.Show(_dtaRow, this.BiomeAdapter.DialogMode, this.m_CurrentActivity);
                }
            }

            return _bRet;
        }

        /// <summary>
        /// Right button click, force a row selection
        /// </summary>
        public void FireRightButtonClick(View _view, int _rowPos)
        {
            if (this.OnRightButtonClick != null)
                this.OnRightButtonClick(_view, _rowPos);
        }

        /// <summary>
        /// Adds an empty list message display for lists with no data items
        /// </summary>
        /// <param name="_message">Empty list messae</param>
        public void AddEmptyListMessage(string _message)
        {
            // A null or empty argument falls back to the skin's default empty-list text.
            if (!String.IsNullOrEmpty(_message))
                this.m_strEmptyListMessage = _message;
            else
                this.m_strEmptyListMessage = (String)SkinManager.Instance["Common\\Lists\\Text\\txt_MessageEmptyList"];

            // A new paint is built on every call: centred, bold sans-serif, size 30, in the skin's
            // message colour.
            this.m_tpEmptyListMessage = new TextPaint();
            this.m_tpEmptyListMessage.TextAlign = Paint.Align.Center;
            this.m_tpEmptyListMessage.Color = (Color)SkinManager.Instance["Common\\Lists\\Colors\\color_MessageEmptyList"];
            this.m_tpEmptyListMessage.TextSize = 30;
            this.m_tpEmptyListMessage.SetTypeface(Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold));
        }

        /// <summary>
        /// Handle drawing an empty list message
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            // Drawing after base.OnDraw puts the message on top of the list. It is drawn whenever
            // the paint exists; the item count is not checked here.
            base.OnDraw(canvas);
            if (this.m_tpEmptyListMessage != null)
            {
                // The anchor is half the canvas width and height, each passed through
                // GuiUtility.ScaledInt; for a 720 by 1280 canvas the inputs are 360 and 640. The
                // paint's centre alignment centres the text horizontally on that point.
                canvas.DrawText(this.m_strEmptyListMessage, GuiUtility.ScaledInt(canvas.Width / 2, this.Context), GuiUtility.ScaledInt(canvas.Height / 2, this.Context), this.m_tpEmptyListMessage);
            }
        }
    }
}
