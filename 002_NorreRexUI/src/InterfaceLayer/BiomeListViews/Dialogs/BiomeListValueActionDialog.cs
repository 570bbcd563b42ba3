/*
 * Builds the popup for a list-value row: a header view chosen by mode above a list holding only
 * Cancel. SetupInfo picks the header type, CreateView stacks it over the button list, and Show
 * creates, sizes and shows a new dialog on every call. Tapping the header dismisses the dialog.
 * Dismiss disposes the header after the base cleanup has disposed the list view.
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
    public class BiomeListValueActionDialog : BiomeBaseActionDialog
    {
        protected RowViews.brvListValueFake m_brvFake;
        /// <summary>
        /// Hides the base property for code naming this class. The base row handler reads the base
        /// property instead.
        /// </summary>
        public static new IActionDialogProcessor ActionProcessor { get; set; }

        public BiomeListValueActionDialog(BiomeActionDialogEnum.Mode _mode, BiomeDataRow _dataRow, Context _context, Android.App.Activity _activity) :
            base(_mode, _dataRow, _context, _activity)
        {
        }

        /// <summary>
        /// Runs only Initialize, so the button list and list view exist but no header or layout is
        /// built.
        /// </summary>
        public BiomeListValueActionDialog(Context _context, int _theme)
            : base(_context, _theme)
        {
            Initialize();
        }

        protected override void SetupInfo(BiomeDataRow _dataRow)
        {
            // The generic header stays only for modes outside the four list modes below. Each of
            // those modes replaces it with its own type; for example, ListValueMP gets the
            // multiple-pick header.
            m_brvFake = new RowViews.brvListValueFake(base.Context, true);

            if (CurrentMode == BiomeActionDialogEnum.Mode.ListValue)
            {
                m_brvFake = new RowViews.brvListValueSinglePickFake(base.Context);
            }
            if (CurrentMode == BiomeActionDialogEnum.Mode.ListValueH)
            {
                m_brvFake = new RowViews.brvListValueHSPFake(base.Context);
            }
            if (CurrentMode == BiomeActionDialogEnum.Mode.ListValueHMP)
            {
                m_brvFake = new RowViews.brvListValueHMPFake(base.Context);
            }
            if (CurrentMode == BiomeActionDialogEnum.Mode.ListValueMP)
            {
                m_brvFake = new RowViews.brvListValueMultiplePickFake(base.Context);
            }

            // Cancel is the only button, so the list's one action closes the dialog.
            m_lButtons.Clear();
            m_lButtons.Add(new KeyValuePair<string, object>(CANCEL, null));

            m_brvFake.Populate(m_row);
        }

        /// <summary>
        /// Same row shape as the other action dialogs: the key as display text and the pair under
        /// KEY_VALUE_PAIR.
        /// </summary>
        protected override void AddDataRow(List<BiomeDataRow> _dataRows, KeyValuePair<string, object> _buttonValue)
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

            // The header fills the width and is twice the scaled standard row height.
            LinearLayout.LayoutParams brvParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 
                UI.Helpers.GuiUtility.ScaledInt(RowViews.brvStandardFake.GetRowHeight(base.Context), base.Context)* 2);
            m_mainLayout.AddView(m_brvFake, brvParams);
            m_brvFake.Tag = this;
            m_brvFake.SetOnClickListener(new ActionDialogbrvFakeOnClick());

            LinearLayout.LayoutParams listViewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);

            CreateButtonList();
        }

        /// <summary>
        /// Nothing tracks earlier instances, so repeated calls can stack dialogs. A failure in Show
        /// is logged, and the dialog is still returned.
        /// </summary>
        public static BiomeListValueActionDialog Show(BiomeDataRow _row, BiomeActionDialogEnum.Mode _type, Android.App.Activity _currentActivity)
        {
            BiomeListValueActionDialog dlg = new BiomeListValueActionDialog(_type, _row, _currentActivity, _currentActivity);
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

        public override void Dismiss()
        {
            base.Dismiss();
            if (m_brvFake != null)
            {
                m_brvFake.Dispose();
                m_brvFake = null;
            }
        }

        /// <summary>
        /// Casts through brvListValueFake, the declared type of every mode-specific header.
        /// </summary>
        internal class ActionDialogbrvFakeOnClick : Java.Lang.Object, Android.Views.View.IOnClickListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {
            public void OnClick(View v)
            {
                ((BiomeListValueActionDialog)((v as RowViews.brvListValueFake).Tag)).Dismiss();
            }
        }
    }
}
