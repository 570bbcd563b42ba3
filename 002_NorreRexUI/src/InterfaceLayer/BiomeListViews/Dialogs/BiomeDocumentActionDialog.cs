/*
 * Builds the action popup for a document row (asset, inspection or form). Show keeps at most one
 * of these open through a static instance. SetupInfo looks up the row's document type, picks a
 * header view by mode and fills the buttons. CreateView stacks that header above the button list.
 * Show replaces any open instance, then sizes and shows the new one. Tapping the header closes the
 * dialog, and Dismiss clears the static instance so IsActive turns false.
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
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs
{
    public class BiomeDocumentActionDialog : BiomeBaseActionDialog
    {
        protected RowViews.brvDocumentInstanceFake m_brvFake;
        public const string TOGGLE = "Dialog\\DocumentAction\\Button\\btn_Toggle";

        // Details, Inspect, Add Inspection & Add Form
        public const string DETAILS = "Dialog\\DocumentAction\\Button\\btn_Details";
        public const string INSPECT = "Dialog\\DocumentAction\\Button\\btn_Inspect";
        public const string ADD_CHILD = "Dialog\\DocumentAction\\Button\\btn_AddChild";
        public const string ADD_FORM = "Dialog\\DocumentAction\\Button\\btn_AddForm";

        /// <summary>
        /// Key for document-flow buttons. Several buttons may share it, each carrying its own flow
        /// name and Guid as its value.
        /// </summary>
        public const string QUICK_EDIT = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuickEdit";
        protected string m_dataflowName;

        /// <summary>
        /// Hides the base property for code that names this class. The base row-click handler still
        /// reads the base property.
        /// </summary>
        public new static IActionDialogProcessor ActionProcessor { get; set; }

        /// <summary>
        /// True from Show until the tracked instance is dismissed.
        /// </summary>
        public static bool IsActive
        {
            get => m_curInstance != null;
        }

        public BiomeDocumentActionDialog(BiomeActionDialogEnum.Mode _mode, BiomeDataRow _dataRow, Context context, Android.App.Activity _activity) 
            : base(_mode, _dataRow, context, _activity)
        {
        }

        public BiomeDocumentActionDialog(Context context, int _theme) 
            : base(context, _theme)
        {
        }

        protected override void SetupInfo(BiomeDataRow _dataRow)
        {
            // The row must hold a Guid under COL_DOCUMENT_TYPE_GUID, or the cast throws. m_row is
            // usable here because the base constructor assigns it before calling SetupInfo.
            AbstractDocumentType asset = (AbstractDocumentType)Controllers.MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroupLite((System.Guid)m_row.Cells["COL_DOCUMENT_TYPE_GUID"]);

            m_lButtons.Clear();
            // Cancel is always first. If no document type is found, Cancel is the only button and
            // no header view is made.
            m_lButtons.Add(new KeyValuePair<string, object>(CANCEL, null));

            if (asset != null)
            {
                RowViews.brvDocumentInstanceFake brv = null;

                // Flow buttons appear only in Asset or Form mode, when the type has flows and
                // DocumentFlow is not hidden. Each flow with ShowInDocumentAction becomes a
                // QUICK_EDIT button whose value pairs the flow name with its Guid.
                if ((asset.DocumentFlows.Count > 0 && !plSettings.HideButtons.ShouldHideButton("DocumentFlow")) &&
                   (BiomeActionDialogEnum.Mode.Asset == m_mode || BiomeActionDialogEnum.Mode.Form == m_mode))
                {
                    foreach (DocumentFlow docflow in asset.DocumentFlows)
                    {
                        if (docflow.ShowInDocumentAction)
                        {
                            System.Collections.Generic.KeyValuePair<string, System.Guid> localObj = new System.Collections.Generic.KeyValuePair<string, System.Guid>(docflow.Name, docflow.Guid);
                            System.Collections.Generic.KeyValuePair<string, object> buttonValue = new System.Collections.Generic.KeyValuePair<string, object>(QUICK_EDIT, localObj);

                            m_lButtons.Add(buttonValue);
                        }
                    }
                }

                // Example: an Asset row whose type has a toggle question, one shown flow and both
                // child flags yields Cancel, Quick Edit, Toggle, Details, Inspect, Add Child.
                if (m_mode == BiomeActionDialogEnum.Mode.Asset)
                {
                    brv = new RowViews.brvAssetInstanceFake(base.Context, true);
                    brv.Populate(m_row);
                    if (GuidHelper.IsNullOrEmpty(asset.ToggleQuestionType) == false)
                        m_lButtons.Add(new KeyValuePair<string, object>(TOGGLE, null));
                    m_lButtons.Add(new KeyValuePair<string, object>(DETAILS, null));
                    if (BiomeTypeHelper.TypeFlagContains(asset.ChildObjectFlag, NorreRex.Enums.BiomeObjectTypeFlags.ChildLevel))
                        m_lButtons.Add(new KeyValuePair<string, object>(INSPECT, null));
                    if (BiomeTypeHelper.TypeFlagContains(asset.ChildObjectFlag, NorreRex.Enums.BiomeObjectTypeFlags.SameLevel))
                        m_lButtons.Add(new KeyValuePair<string, object>(ADD_CHILD, null));

                }
                else if (m_mode == BiomeActionDialogEnum.Mode.Inspection)
                {
                    brv = new RowViews.brvInspectionInstanceFake(base.Context, true);
                    brv.Populate(m_row);
                    m_lButtons.Add(new KeyValuePair<string, object>(DETAILS, null));
                    m_lButtons.Add(new KeyValuePair<string, object>(ADD_FORM, null));
                }
                else
                {
                    // Every mode other than Asset and Inspection, Form included, gets the form
                    // header, an optional Toggle and Details.
                    brv = new RowViews.brvFormInstanceFake(base.Context, true);
                    brv.Populate(m_row);
                    if (GuidHelper.IsNullOrEmpty(asset.ToggleQuestionType) == false)
                        m_lButtons.Add(new KeyValuePair<string, object>(TOGGLE, null));
                    m_lButtons.Add(new KeyValuePair<string, object>(DETAILS, null));
                }

                m_brvFake = brv;
                brv.IsDisposed = true;
            }
        }

        protected override void CreateView()
        {
            m_mainLayout = new LinearLayout(base.Context);
            m_mainLayout.Orientation = Orientation.Vertical;

            // The header fills the width and is twice the scaled standard row height.
            LinearLayout.LayoutParams brvParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 
                UI.Helpers.GuiUtility.ScaledInt(RowViews.brvStandardFake.GetRowHeight(base.Context), base.Context)* 2);
            m_mainLayout.AddView(m_brvFake, brvParams);
            // The tag lets the listener find this dialog from the clicked view and dismiss it.
            m_brvFake.Tag = this;
            m_brvFake.SetOnClickListener(new ActionDialogbrvFakeOnClick());

            CreateButtonList();
        }

        /// <summary>
        /// Hides the base nested listener. The cast needs the header to be a
        /// brvDocumentInstanceFake tagged with this dialog, which CreateView sets up.
        /// </summary>
        internal class ActionDialogbrvFakeOnClick : Java.Lang.Object, Android.Views.View.IOnClickListener, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {
            public void OnClick(View v)
            {
                ((BiomeDocumentActionDialog)((v as RowViews.brvDocumentInstanceFake).Tag)).Dismiss();
            }
        }

        /// <summary>
        /// Each row shows the button key in COL_STANDARD_TEXT_1 and stores the whole pair under
        /// KEY_VALUE_PAIR for the click handler. Quick Edit rows also show the flow name in
        /// COL_STANDARD_TEXT_2, which tells apart rows that share that key.
        /// </summary>
        protected override void AddDataRow(List<BiomeDataRow> _dataRows, KeyValuePair<string, object> _buttonValue)
        {
            BiomeDataRow dataRow = new BiomeDataRow();
            dataRow.Cells.Add("COL_STANDARD_TEXT_1", _buttonValue.Key);
            dataRow.Cells.Add(KEY_VALUE_PAIR, _buttonValue);

            //register quick edit display text
            if (_buttonValue.Key == QUICK_EDIT && _buttonValue.Value != null)
                dataRow.Cells.Add("COL_STANDARD_TEXT_2", ((KeyValuePair<string, System.Guid>)_buttonValue.Value).Key);

            _dataRows.Add(dataRow);
        }

        /// <summary>
        /// The dialog last opened by Show and not yet dismissed, or null when there is none.
        /// </summary>
        private static BiomeDocumentActionDialog m_curInstance;
        public static BiomeDocumentActionDialog Show(BiomeDataRow _row, BiomeActionDialogEnum.Mode _type, Android.App.Activity _currentActivity)
        {
            // Dismissing the old dialog nulls this field, which is then set to the new one.
            if (m_curInstance != null)
            {
                m_curInstance.Dismiss();
            }
            // The activity serves as both the context and the owning activity.
            m_curInstance = new BiomeDocumentActionDialog(_type, _row, _currentActivity, _currentActivity);
            // The no-title feature must be requested before SetContentView adds content.
            m_curInstance.Window.RequestFeature(WindowFeatures.NoTitle);
            ViewGroup.LayoutParams p = new ViewGroup.LayoutParams(UI.Helpers.GuiUtility.ScaledInt(GetDialogWidth(_currentActivity), _currentActivity), ViewGroup.LayoutParams.FillParent);
            m_curInstance.SetContentView(m_curInstance.m_mainLayout, p);
            // A failure in Show is logged, not thrown. The instance is still returned and stays
            // tracked.
            try
            {
                m_curInstance.Show();
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
            }
            return m_curInstance;
        }
        public override void Dismiss()
        {
            // Cleared first so IsActive turns false. The base call then disposes the list view,
            // and the header is disposed after it.
            m_curInstance = null;
            base.Dismiss();
            if (m_brvFake != null)
            {
                m_brvFake.Dispose();
                m_brvFake = null;
            }
        }
    }
}
