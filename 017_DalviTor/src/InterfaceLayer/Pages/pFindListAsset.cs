/*
 * Lists assets on a find-and-list page: the rows come from plHome.PopulateFindAndListAsset, and
 * the header shows a skin-loaded title, a blue colour and an optional lower line from the
 * PAGE_HEADING_LOWER parameter.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer;
using com.dalvitor.PresentationLayer;
using NorreRex.UI.ControlLayer.Skinning;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity( Label = "Touch Mobile"
             , MainLauncher = false
             , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation )]
    public class pFindListAsset : pFindListBase
    {
    
	    public pFindListAsset()
        { }

        public pFindListAsset(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }
        
        
        protected override void CreateLayout()
        {
            base.CreateLayout();
        }

        public override void PopulateResults()
        {
            plHome.PopulateFindAndListAsset(m_listView);
            // Re-selects the remembered row after the list is refilled, so the selection recorded
            // by a row click survives repopulation.
            SetSelectedRow();
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            PageName = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pFindListBase\pFindListAsset\txt_Header");
            SetTopHeaderText(PageName);
            // An absent parameter gives an empty lower header; otherwise the value must be a
            // string, such as the barcode text pFindByBarcodeBase passes.
            if (GetPageParam("PAGE_HEADING_LOWER") == null)
            {
                SetLowerHeaderText("");
            }
            else
            {
                SetLowerHeaderText((string)GetPageParam("PAGE_HEADING_LOWER"));
            }

            SetHeaderColor(PageHeader.Mode.AssetBlue);
            
        }

    }
}
