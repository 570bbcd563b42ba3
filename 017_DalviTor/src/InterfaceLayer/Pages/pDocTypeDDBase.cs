/*
 * Shows a drill-down list of document type groups. Tapping a group opens another instance of the
 * same page for that group, and tapping a document type starts creating that document. Initialize
 * reads the current group and the root, flag and parent Guids, and falls back to the root group
 * when no current group is given. Loading runs on a background worker, fetches the group to fill
 * the lower header, and then fills the list on the UI thread. The Form and Asset activities change
 * only the header text and colour.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;

using DalviTor.ControlLayer;
using DalviTor.PresentationLayer;

using DataObject = NorreRex.Objects.DataObject;

namespace DalviTor.InterfaceLayer.Pages
{
    /// <summary>
    /// Form variant: top header text from the form skin, with the header in form colour.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenLayout |
                               Android.Content.PM.ConfigChanges.Keyboard |
                               Android.Content.PM.ConfigChanges.KeyboardHidden |
                               Android.Content.PM.ConfigChanges.Orientation |
                               Android.Content.PM.ConfigChanges.ScreenSize)]
    public class pDocTypeDDForm : pDocTypeDDBase
    {
        public pDocTypeDDForm() {}


        public pDocTypeDDForm(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The base runs first, so the PAGE_HEADING text it sets is replaced by the skin name, and
        /// PageName follows the new top header text.
        /// </summary>
        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();

            base.SetTopHeaderText(this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDForm\\txt_Name").ToString());
            base.PageName = m_pageHeader.TextTop;
            base.SetHeaderColor(PageHeader.Mode.Form);
        }
    }

    /// <summary>
    /// Asset variant: the same flow with asset header text and asset colour.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenLayout |
                               Android.Content.PM.ConfigChanges.Keyboard |
                               Android.Content.PM.ConfigChanges.KeyboardHidden |
                               Android.Content.PM.ConfigChanges.Orientation |
                               Android.Content.PM.ConfigChanges.ScreenSize)]
    public class pDocTypeDDAsset : pDocTypeDDBase
    {
        public pDocTypeDDAsset() { }


        public pDocTypeDDAsset(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();

            base.SetTopHeaderText(this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_Name").ToString());
            base.PageName = m_pageHeader.TextTop;
            base.SetHeaderColor(PageHeader.Mode.Asset);
        }
    }

    /// <summary>
    /// Buttons 2 and 3 and the next button are hidden, so the user moves on by tapping rows or
    /// going back.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenLayout |
                               Android.Content.PM.ConfigChanges.Keyboard |
                               Android.Content.PM.ConfigChanges.KeyboardHidden |
                               Android.Content.PM.ConfigChanges.Orientation |
                               Android.Content.PM.ConfigChanges.ScreenSize)]
    public class pDocTypeDDBase : FourButtonListPage
    {
        #region Member Variables
        /// <summary>
        /// Parent document passed on to a created document or to the next drill-down page.
        /// </summary>
        protected Guid m_parentDocGuid;
        protected Guid m_grandparentDocGuid;
        /// <summary>
        /// Group whose children are listed; it defaults to the root group.
        /// </summary>
        protected Guid m_curDocTypeGroupGuid;
        /// <summary>
        /// The root type selects the list content and the lower header text; a Client root shows a
        /// select-or-drill prompt.
        /// </summary>
        protected Type m_rootDocTypeType;
        protected Guid m_rootDocTypeGuid;
        /// <summary>
        /// Passed to list population along with the root type and the current group.
        /// </summary>
        protected BiomeObjectTypeFlags m_typeFlag;

        /// <summary>
        /// Page opened for document types that are not inspection types.
        /// </summary>
        private Type m_docLoad = typeof(pDocLoad);

        #endregion

        public pDocTypeDDBase()
        {
        }

        public pDocTypeDDBase(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Hides buttons 2 and 3 and the next button, and routes row taps to m_listView_OnRowClick.
        /// </summary>
        protected override void CreateLayout()
        {
            base.CreateLayout();

            ViewStates vsHide = ViewStates.Invisible;
            m_btn2.Visibility = vsHide;
            m_btn3.Visibility = vsHide;

            base.SetNextButtonVisibility(vsHide);

            m_listView.OnRowClick += m_listView_OnRowClick;
        }

        /// <summary>
        /// Fills the list for the current group, then restores the row remembered by the last tap.
        /// </summary>
        public override void PopulateResults()
        {
            plDRDocumentType.PopulateDocDrilldown(m_listView,
                m_rootDocTypeType, m_curDocTypeGroupGuid,
                m_typeFlag, GetBRVTextColors(), null);
            SetSelectedRow();
        }

        /// <summary>
        /// Four colours for the drill-down rows, in the order asset, inspection, form and group
        /// text.
        /// </summary>
        protected override Color[] GetBRVTextColors()
        {
            string strPath = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\Colors\\";

            return new Color[4]
              {
                this.GetSkinColorFromString(strPath + "color_AssetText"),
                this.GetSkinColorFromString(strPath + "color_InspectionText"),
                this.GetSkinColorFromString(strPath + "color_FormText"),
                this.GetSkinColorFromString(strPath + "color_GroupText"),
              };
        }

        /// <summary>
        /// Remembers the tapped row so SetSelectedRow can restore it later. The type test is made
        /// on the group cast, so only objects that implement both interfaces reach GoToDoc;
        /// anything else is drilled into as a group.
        /// </summary>
        private void m_listView_OnRowClick(View _clickedView, int _rowPos)
        {
            RememberSelectedRow(_rowPos);

            DataObject doClicked = (_clickedView as BiomeRowView).DataRow.Cells["COL_DOCUMENT_TYPE_GROUP"] as DataObject;
            IDocumentTypeGroup docGroup = doClicked as IDocumentTypeGroup;
            if (docGroup as IDocumentType != null)
            {
                this.GoToDoc(docGroup as IDocumentType);
            }
            else
            {
                this.GoToDrillDown(docGroup);
            }
        }

        protected delegate void GoToDocDelegate(IDocumentType _docType);

        /// <summary>
        /// Turns transitions on only for this back jump and then off again, passing this page's
        /// type to PreviousSkip.
        /// </summary>
        protected virtual void CancelDrillDown()
        {
            PageController.Instance.ShowAllTransitions = true;
            PageController.Instance.CurrentPage.BeforeBackPathJump();
            PageController.Instance.PreviousSkip(this.GetType());
            PageController.Instance.ShowAllTransitions = false;
        }

        /// <summary>
        /// Only the current group comes from the page parameters; the root, flag and parent values
        /// are read as sequence parameters. An empty current group falls back to the root, so the
        /// first page lists the root's children.
        /// </summary>
        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            base.GetPageParam(ref m_curDocTypeGroupGuid, "CURRENT_DOCUMENT_GROUP_GUID");
            base.GetSequenceParam(ref m_rootDocTypeType, "ROOT_DOCUMENT_GROUP_TYPE");
            base.GetSequenceParam(ref m_rootDocTypeGuid, "ROOT_DOCUMENT_GROUP_GUID");
            base.GetSequenceParam(ref m_typeFlag, "DOCUMENT_TYPE_FLAG");
            base.GetSequenceParam(ref m_parentDocGuid, "PARENT_DOCUMENT_GUID");
            base.GetSequenceParam(ref m_grandparentDocGuid, "GRANDPARENT_DOCUMENT_GUID");

            if (m_curDocTypeGroupGuid == Guid.Empty)
                m_curDocTypeGroupGuid = m_rootDocTypeGuid;

            NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText, this);
        }

        /// <summary>
        /// Runs off the UI thread, so header updates and list population are posted with
        /// RunOnUiThread. For a root that is not Client, the lower header shows the group's
        /// description, or its name when the description is empty. For a Client root it shows a
        /// select-or-drill prompt when the group exists.
        /// </summary>
        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            if (m_rootDocTypeType != typeof(NorreRex.Objects.Client))
            {
                DataObject doGroup = MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroupUltraLite(m_curDocTypeGroupGuid);

                if (doGroup != null)
                {
                    if (!string.IsNullOrEmpty(doGroup.Description))
                    {
                        this.RunOnUiThread(() => base.SetLowerHeaderText(doGroup.Description));
                    }
                    else
                    {
                        this.RunOnUiThread(() => base.SetLowerHeaderText(doGroup.Name));
                    }
                }
            }
            else if (MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroupUltraLite(m_curDocTypeGroupGuid) != null)
            {
                string message = this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_SelectOrDrillDownToAsset").ToString();
                this.RunOnUiThread(() => base.SetLowerHeaderText(message));
            }

            this.RunOnUiThread(() => PopulateResults());
        }

        /// <summary>
        /// Slides forward. Other document types open pDocLoad with the type and parent Guids.
        /// Inspection types get a new TIDocumentController set up to create under the parent, then
        /// navigate to the start of its input sequence without building a PageState.
        /// </summary>
        protected virtual void GoToDoc(IDocumentType _docType)
        {
            // animate transition to document wizard
            PageState psNext = new PageState();

            psNext.AnimationType = typeof(paSlide);

            psNext.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Next);

            if (!(_docType is NorreRex.Objects.InspectionType))
            {
                psNext.PageType = m_docLoad;
                psNext.PageParameters["DOCUMENT_TYPE_GUID"] = _docType.Guid;
                psNext.PageParameters["PARENT_DOCUMENT_GUID"] = m_parentDocGuid;
                PageController.Instance.Next(psNext, true);
            }
            else
            {
                //Setup Document Controller
                DocumentController dcWizard = new TIDocumentController(false);
                plDocument.SetDocumentControllerForCreate(m_parentDocGuid,
                    _docType, dcWizard, new NorreRex.UI.ControlLayer.Pages.PageParameterDictionary(), Guid.Empty);
                plInput.NavToStartOfInputSequence(dcWizard, false);
            }
        }

        /// <summary>
        /// Pushes another page of this same type for the tapped group and carries the parent Guid.
        /// The root type, root Guid and flag are not passed here; Initialize reads them as sequence
        /// parameters.
        /// </summary>
        protected virtual void GoToDrillDown(IDocumentTypeGroup _docGroup)
        {
            PageState psNext = new PageState();
            psNext.AnimationType = typeof(paSlide);
            psNext.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Next);

            psNext.PageType = this.GetType();
            psNext.PageParameters["CURRENT_DOCUMENT_GROUP_GUID"] = _docGroup.Guid;
            psNext.PageParameters["PARENT_DOCUMENT_GUID"] = m_parentDocGuid;

            PageController.Instance.Next(psNext, true);
        }


        /// <summary>
        /// The heading comes from the PAGE_HEADING parameter. The lower line is taken from
        /// PAGE_HEADING_LOWER only while it is still empty, so a lower text that is already set is
        /// kept.
        /// </summary>
        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();

            base.PageName = (string)this.GetPageParam("PAGE_HEADING");
            base.SetTopHeaderText(base.PageName);

            if (string.IsNullOrEmpty(m_pageHeader.TextLower))
            {
                base.SetLowerHeaderText((string)this.GetPageParam("PAGE_HEADING_LOWER"));
            }
        }

        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();
        }
    }
}
