/*
 * Builds the action popup for a file row: a media-file header above Open, Cancel, Redownload and,
 * when deletion is allowed, Remove. Show opens it only when the row has no BLOB_POINTER cell or
 * that cell is not null. Otherwise Show returns null, first showing a skinned pending message in
 * FileReportRequest mode. Each call creates a new, untracked dialog, and Dismiss disposes the
 * header after the base cleanup.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Runtime;

using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs
{
    public class BiomeFileActionDialog : BiomeBaseActionDialog
    {
        /// <summary>
        /// Declared without new, but it still hides the base property. Button clicks are still
        /// routed through the base one.
        /// </summary>
        public static IActionDialogProcessor ActionProcessor { get; set; }

        protected RowViews.brvMediaFileFake m_brvFake;

        public const string OPEN = "Dialog\\DocumentAction\\Button\\btn_Open";
        public const string REMOVE = "Dialog\\DocumentAction\\Button\\btn_RemoveFile";
        public const string REDOWNLOAD = "Dialog\\DocumentAction\\Button\\btn_Redownload";

        public BiomeFileActionDialog(BiomeActionDialogEnum.Mode _mode, BiomeDataRow _dataRow, Context context, Android.App.Activity _activity) :
            base(_mode, _dataRow, context, _activity)
        {
        }

        public BiomeFileActionDialog(Context context, int _theme) :
            base(context, _theme)
        {
        }

        protected override void SetupInfo(BiomeDataRow _dataRow)
        {
            // The header is populated from m_row, the same row passed in as _dataRow.
            m_brvFake = new RowViews.brvMediaFileFake(base.Context, true);

            m_lButtons.Clear();
            // Button order is fixed: Open, Cancel, Redownload, then Remove. The row must hold a
            // bool under ALLOW_DELETE, or the cast below fails.
            m_lButtons.Add(new KeyValuePair<string, object>(OPEN, null));
            m_lButtons.Add(new KeyValuePair<string, object>(CANCEL, null));
            m_lButtons.Add(new KeyValuePair<string, object>(REDOWNLOAD, null));

            //if file can be deleted, allow to remove
            if ((bool)_dataRow["ALLOW_DELETE"] == true)
            {
                m_lButtons.Add(new KeyValuePair<string, object>(REMOVE, null));
            }

            m_brvFake.Populate(m_row);
        }

        /// <summary>
        /// Rows show the button key as text and keep the whole pair under KEY_VALUE_PAIR for the
        /// base click handler.
        /// </summary>
        protected override void AddDataRow(System.Collections.Generic.List<BiomeDataRow> _dataRows, KeyValuePair<string, object> _buttonValue)
        {
            BiomeDataRow dataRow = new BiomeDataRow();
            dataRow.Cells.Add("COL_STANDARD_TEXT_1", _buttonValue.Key);
            dataRow.Cells.Add(KEY_VALUE_PAIR, _buttonValue);
            _dataRows.Add(dataRow);
        }

        protected override void CreateView()
        {
            m_mainLayout = new LinearLayout(base.Context);
            m_mainLayout.Orientation = Orientation.Vertical;

            LinearLayout.LayoutParams brvParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.FillParent,
                UI.Helpers.GuiUtility.ScaledInt(RowViews.brvStandardFake.GetRowHeight(base.Context), base.Context)* 2);
            // The header sits above the button list at twice the scaled row height. It is tagged
            // with this dialog so its listener can dismiss it.
            m_mainLayout.AddView(m_brvFake, brvParams);
            m_brvFake.Tag = this;
            m_brvFake.SetOnClickListener(new ActionDialogbrvFakeOnClick());

            LinearLayout.LayoutParams listViewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);

            CreateButtonList();
        }

        /// <summary>
        /// Requires the tapped view to be a brvMediaFileFake whose tag is a BiomeFileActionDialog.
        /// </summary>
        internal class ActionDialogbrvFakeOnClick : Java.Lang.Object, Android.Views.View.IOnClickListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {
            public void OnClick(View v)
            {
                ((BiomeFileActionDialog)((v as RowViews.brvMediaFileFake).Tag)).Dismiss();
            }
        }

        public static BiomeFileActionDialog Show(BiomeDataRow _row, BiomeActionDialogEnum.Mode _type, Android.App.Activity _currentActivity)
        {
            // Example: a row lacking BLOB_POINTER, or holding a non-null one, opens the dialog. A
            // row whose BLOB_POINTER is null opens nothing.
            if (_row.Cells.ContainsKey("BLOB_POINTER") == false || _row.Cells["BLOB_POINTER"] != null)
            {
                BiomeFileActionDialog dlg = new BiomeFileActionDialog(_type, _row, _currentActivity, _currentActivity);
                dlg.Window.RequestFeature(WindowFeatures.NoTitle);
                ViewGroup.LayoutParams p = new ViewGroup.LayoutParams(UI.Helpers.GuiUtility.ScaledInt(GetDialogWidth(_currentActivity), _currentActivity), ViewGroup.LayoutParams.FillParent);
                dlg.SetContentView(dlg.m_mainLayout, p);
                try
                {
                    dlg.Show();
                }
                catch (System.Exception e)
                {
                    NorreRex.Helpers.TraceFileHelper.Exception(e);
                }
                return dlg;
            }
            else
            {
                // Only report requests get a message, with caption and text loaded from the skin.
                // Other modes return null silently.
                if (_type == BiomeActionDialogEnum.Mode.FileReportRequest)
                {
                    string title = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pReportRequestList\\txt_PendingCaption");
                    BiomeMessageDialog.Show((string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pReportRequestList\\txt_PendingMessage"),
                        title, BiomeMessageDialog.Buttons.OK, InterfaceLayer.Dialogs.BiomeBaseDialog.Mode.Info, _currentActivity);
                }
            }
            return null;
        }

        /// <summary>
        /// The base dismissal disposes the list view, then the header is disposed and cleared.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();
            if (m_brvFake != null)
            {
                m_brvFake.Dispose();
                m_brvFake = null;
            }
        }
    }

}
