/*
 * Lists inspections on a find-and-list page, filled by plHome.PopulateFindAndListInspection, with
 * a red header, a skin-loaded title and an optional lower line taken from the PAGE_HEADING_LOWER
 * parameter.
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
    public class pFindListInspection : pFindListBase
    {
    
	    public pFindListInspection()
        { }

        public pFindListInspection(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }
        
        
        protected override void CreateLayout()
        {
            base.CreateLayout();
        }

        public override void PopulateResults()
        {
            plHome.PopulateFindAndListInspection(m_listView);
            // Re-selects the row remembered on the last row click after refilling.
            SetSelectedRow();
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            // Unlike the asset and form pages, the title comes from a txt_Name entry under
            // pFindListInspection.
            PageName = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pFindListBase\pFindListInspection\txt_Name");
            SetTopHeaderText(PageName);
            // Without the parameter the lower header is set empty; with it, the value must be a
            // string.
            if (GetPageParam("PAGE_HEADING_LOWER") == null)
            {
                SetLowerHeaderText("");
            }
            else
            {
                SetLowerHeaderText((string)GetPageParam("PAGE_HEADING_LOWER"));
            }
            SetHeaderColor(PageHeader.Mode.StatusRed);
        }

    }
}
