/*
 * Supplies the shared behaviour of the find-and-list pages. CreateLayout hooks row clicks and
 * hides the second, third and next buttons. Loading calls the subclass's PopulateResults, and a
 * row click navigates to the screen entry stored in that row.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer;
using Android.Widget;
using Android.Views;
using NorreRex.LocalStorage.Query;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.PresentationLayer.Queries;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Objects.ScreenEntries;
using com.dalvitor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity( Label = "Touch Mobile"
             , MainLauncher = false
             , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation )]
    public abstract class pFindListBase : NorreRex.UI.InterfaceLayer.Pages.FourButtonListPage
    {
        public pFindListBase()
        { }

        public pFindListBase(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_listView.OnRowClick += new BiomeListView.ClickedDelegate(m_ListView_OnRowClick);
            m_listView.DividerHeight = 0;

            ViewStates shouldBeInvisible = ViewStates.Invisible;

            m_btn2.Visibility = shouldBeInvisible;
            m_btn3.Visibility = shouldBeInvisible;

            SetNextButtonVisibility(shouldBeInvisible);
        }

        protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            // Runs after the base loading step, letting each subclass fill m_listView with its own
            // data.
            PopulateResults();
        }

        protected void m_ListView_OnRowClick(View _clickedView, int _rowPos)
        {
            // The row is remembered before navigating so a subclass's SetSelectedRow can restore
            // it when the list is refilled.
            RememberSelectedRow(_rowPos);
            // Every row must carry a ScreenEntry in its COL_SCREEN_ENTRY cell; the cast throws for
            // a value of another type.
            plHome.NavTo(this, (ScreenEntry)m_listView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_SCREEN_ENTRY"], null);
        }
    }
}
