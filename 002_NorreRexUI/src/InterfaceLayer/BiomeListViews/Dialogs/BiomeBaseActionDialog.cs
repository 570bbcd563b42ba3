/*
 * Provides the shared skeleton for action popups opened from a list row: a header view above a
 * list of buttons. The constructor stores the row, mode and activity, then calls Initialize, the
 * subclass's SetupInfo (which fills m_lButtons) and the subclass's CreateView (which must create
 * m_mainLayout and then call CreateButtonList), in that order. A tapped button row carries its
 * pair in the KEY_VALUE_PAIR cell: CANCEL closes the dialog, and any other key goes to the static
 * ActionProcessor.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Runtime;

using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs
{
    public abstract class BiomeBaseActionDialog : Android.App.Dialog
    {
        /// <summary>
        /// The row-click handler below reads this base property. A subclass property with the same
        /// name hides it only for code that names the subclass. When it is null, non-cancel clicks
        /// do nothing.
        /// </summary>
        public static IActionDialogProcessor ActionProcessor { get; set; }

        public const string CANCEL = "Dialog\\DocumentAction\\Button\\btn_Cancel";
        /// <summary>
        /// Cell key under which each button row stores its whole button pair, so the click handler
        /// can recover it.
        /// </summary>
        public const string KEY_VALUE_PAIR = "KEY_VALUE_PAIR";

        protected LinearLayout m_mainLayout;
        /// <summary>
        /// Buttons in display order. The key is the skin path shown as button text, and the value
        /// is optional extra data for the processor.
        /// </summary>
        protected List<KeyValuePair<string, object>> m_lButtons;
        protected BiomeListView m_listView;
        protected BiomeActionDialogEnum.Mode m_mode;
        protected BiomeDataRow m_row;
        protected Android.App.Activity m_activity;

        public BiomeActionDialogEnum.Mode CurrentMode
        {
            get
            {
                return m_mode;
            }
        }

        private Context m_context;

        /// <summary>
        /// SetupInfo and CreateView run inside this constructor, before subclass constructor bodies
        /// run. They can rely only on m_row, m_mode, m_activity and what Initialize creates.
        /// </summary>
        public BiomeBaseActionDialog(BiomeActionDialogEnum.Mode _mode, BiomeDataRow _dataRow, Context _context, Android.App.Activity _activity)
            : base(_context)
        {
            m_context = _context;
            m_row = _dataRow;
            m_mode = _mode;
            m_activity = _activity;
            Initialize();
            SetupInfo(_dataRow);
            CreateView();
        }

        /// <summary>
        /// Runs none of the setup steps, so the button list, list view and layout stay null.
        /// </summary>
        public BiomeBaseActionDialog(Context _context, int _theme)
            : base(_context, _theme)
        {
        }

        protected void Initialize()
        {
            m_lButtons = new List<KeyValuePair<string, object>>();
            m_listView = new BiomeListView(base.Context, m_activity);
            m_listView.OnRowClick += m_listView_OnRowClick;
        }

        /// <summary>
        /// Rows without a KEY_VALUE_PAIR cell are ignored. The processor gets the pair, this
        /// dialog's own row and mode, and the dialog itself.
        /// </summary>
        void m_listView_OnRowClick(Android.Views.View _clickedView, int _rowPos)
        {
            BiomeDataRow selectedRow = m_listView.BiomeAdapter.GetDataRow(_rowPos);
            if (selectedRow.Cells.ContainsKey(KEY_VALUE_PAIR))
            {
                KeyValuePair<string, object> value = (KeyValuePair<string, object>)selectedRow.Cells[KEY_VALUE_PAIR];
                if (value.Key == CANCEL)
                {
                    Dismiss();
                    return;
                }
                else
                {
                    if (ActionProcessor != null)
                    {
                        ActionProcessor.ProcessClick(value, m_row, m_mode, this, m_context);
                    }
                }
            }
        }

        /// <summary>
        /// Requires m_mainLayout to exist already. Keys that plSettings.HideButtons reports as
        /// hidden are skipped. The others become rows through AddDataRow, in list order, before the
        /// adapter is attached.
        /// </summary>
        public void CreateButtonList()
        {
            LinearLayout.LayoutParams listViewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);

            if (m_lButtons != null)
            {
                List<BiomeDataRow> lDataRow = new List<BiomeDataRow>();
                HideButtonSet hideButtons = plSettings.HideButtons;
                foreach (KeyValuePair<string, object> buttonValue in m_lButtons)
                {
                    if (!hideButtons.ShouldHideButton(buttonValue.Key))
                        AddDataRow(lDataRow, buttonValue);
                }
                new ControlLayer.BiomeListViews.Adapters.BiomeListAdapter<BiomeListViews.RowViews.brvButtonList>(lDataRow) { DisableImageThreading = true }.Attach(m_listView);
                m_mainLayout.AddView(m_listView, listViewParams);
            }
        }

        /// <summary>
        /// Takes half the PixelToDP width, rounded, with a floor of 250. A converted width of 720
        /// gives 360, and one of 400 gives 200, so 250 is used.
        /// </summary>
        public static int GetDialogWidth(Context _context)
        {
            return System.Math.Max(System.Convert.ToInt32(UI.Helpers.GuiUtility.PixelToDP(_context.Resources.DisplayMetrics.WidthPixels, _context) * .50), 250);
        }

        public delegate void RowClicked(Android.Views.View _clickedView, string _name, NorreRex.UI.ControlLayer.BiomeListViews.BiomeDataRow _row, NorreRex.UI.InterfaceLayer.Dialogs.BiomeActionDialogEnum.Mode mode);
        public event RowClicked OnRowClicked;
        protected abstract void SetupInfo(BiomeDataRow _dataRow);

        protected abstract void CreateView();

        //Source to add buttons to view.
        //Use BiomeDataRow.
        protected abstract void AddDataRow(List<BiomeDataRow> _dataRows, KeyValuePair<string, object> _buttonValue);

        public interface IActionDialogProcessor
        {
            void ProcessClick(KeyValuePair<string, object> _buttonPressed, BiomeDataRow _dataRow, BiomeActionDialogEnum.Mode mode, Android.App.Dialog _dlg, Context _context);
        }

        internal abstract class ActionDialogbrvFakeOnClick : Java.Lang.Object, Android.Views.View.IOnClickListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {
            public void OnClick(View v)
            {
                ((BiomeBaseActionDialog)((v as RowViews.brvStandardFake).Tag)).Dismiss();
            }

        }

        /// <summary>
        /// Dismisses first, then disposes and clears the list view. A second Dismiss therefore
        /// skips the disposal.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();
            if (m_listView != null)
            {
                m_listView.Dispose();
                m_listView = null;
            }
        }
    }
}
