/*
 * Lists forms on a find-and-list page, filled by plHome.PopulateFindAndListForm, with a green
 * header and an always empty lower line.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer;
using com.dalvitor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity( Label = "Touch Mobile"
             , MainLauncher = false
             , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation )]
    public class pFindListForm : pFindListBase
    {
    
	    public pFindListForm()
        { }

        public pFindListForm(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }
        
        
        protected override void CreateLayout()
        {
            base.CreateLayout();
        }

        public override void PopulateResults()
        {
            plHome.PopulateFindAndListForm(m_listView);
            // Restores the remembered row once the rows are in place.
            SetSelectedRow();
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            // The title is read from the pFindListAsset header path, so this page shows the same
            // skin text as that page.
            PageName = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pFindListBase\pFindListAsset\txt_Header");
            SetTopHeaderText(PageName);
            // Clears the lower header and ignores any PAGE_HEADING_LOWER parameter.
            SetLowerHeaderText("");
            SetHeaderColor(PageHeader.Mode.FormGreen);
        }

    }
}
