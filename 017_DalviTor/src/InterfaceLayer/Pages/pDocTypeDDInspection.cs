/*
 * Defines an inspection variant of pDocTypeDDBase that keeps the base page's behaviour and changes
 * only its header: a title loaded from the skin, a matching page name and a red status colour.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation)]
    public class pDocTypeDDInspection : pDocTypeDDBase
    {
        public pDocTypeDDInspection()
        {
        }

        public pDocTypeDDInspection(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            SetTopHeaderText((string)this.LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pDocTypeDDBase\pDocTypeDDInspection\txt_Name"));
            // Reads the page name back from the header, so it must come after SetTopHeaderText to
            // pick up the new title.
            PageName = m_pageHeader.TextTop;
            this.SetHeaderColor(PageHeader.Mode.StatusRed);
        }
    }
}
