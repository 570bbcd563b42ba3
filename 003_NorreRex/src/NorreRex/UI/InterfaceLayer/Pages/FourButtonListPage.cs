/*
 * Defines the base for four-button pages whose content area is a single full-size BiomeListView
 * that subclasses fill by implementing `PopulateResults`. `CreateLayout` builds the inherited
 * layout first and then adds the list, with `PostListLayout` as a hook for extra setup. The
 * selected row is stored in the page state's parameters under "SELECTED_LIST_POSITION", so a page
 * can restore its list position when its state is shown again.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using System;
using System.Timers;

namespace NorreRex.UI.InterfaceLayer.Pages
{
    /// <summary>
    /// These ConfigurationChanges flags make Android keep the activity and report keyboard,
    /// orientation and screen-size changes instead of recreating it.
    /// </summary>
    [global::Android.App.Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ((global::Android.Content.PM.ConfigChanges)(global::Android.Content.PM.ConfigChanges.Keyboard | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize)))]
    public abstract class FourButtonListPage : FourButtonPage
    {
        #region Components

        protected LinearLayout.LayoutParams m_prmList;
        protected BiomeListView m_listView;

        #endregion

        public abstract void PopulateResults();

        #region Constructors

        public FourButtonListPage()
        {
        }

        public FourButtonListPage(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        #endregion

        protected override void CreateLayout()
        {
            //We Actually need to create the layout bottom up
            //for components to be added correctly throughout
            //the hierachy.         
            base.CreateLayout();

            // m_content exists only after `base.CreateLayout()`, which is why the list is added
            // after the base call.
            m_content.Orientation = Android.Widget.Orientation.Vertical;

            // The list is given the activity and the controller's current page as its owners.
            m_listView = new BiomeListView(this, PageController.Instance.CurrentPage);

            m_content.AddView(m_listView, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // Runs after the list view is attached, so overrides can rely on m_listView being in
            // the layout.
            PostListLayout();
        }

        protected virtual void PostListLayout()
        {
        }

        #region Destructors

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The list view is disposed after the base and then cleared, so a second Dispose does
            // not dispose it again.
            if (m_listView != null)
            {
                m_listView.Dispose();
                m_listView = null;
            }
        }
        #endregion

        #region Util

        /// <summary>
        /// Returns eight column colours, all black by default; subclasses override it to colour
        /// individual columns.
        /// </summary>
        protected virtual Color[] GetBRVTextColors()
        {
            Color[] columns = new Color[8];
            columns.SetValue(Color.Black, 0);
            columns.SetValue(Color.Black, 1);
            columns.SetValue(Color.Black, 2);
            columns.SetValue(Color.Black, 3);
            columns.SetValue(Color.Black, 4);
            columns.SetValue(Color.Black, 5);
            columns.SetValue(Color.Black, 6);
            columns.SetValue(Color.Black, 7);
            return columns;
        }

        protected virtual void RememberSelectedRow(int _rowpos)
        {
            int selectedPosition = 0;

            // The result of `GetPageParam` decides whether to overwrite the existing key or add it
            // for the first time.
            if (GetPageParam(ref selectedPosition, "SELECTED_LIST_POSITION"))
            {
                CurrentState.PageParameters["SELECTED_LIST_POSITION"] = _rowpos;
            }
            else
            {
                CurrentState.PageParameters.Add("SELECTED_LIST_POSITION", _rowpos);
            }
        }

        protected virtual void SetSelectedRow()
        {
            // Applies the stored row only when it is within the list; with 5 rows a stored 3
            // selects row 3, while a stored 7 leaves the selection unchanged.
            if (m_listView.Count > GetSelectedRow()) m_listView.SetSelection(GetSelectedRow());
        }

        protected virtual int GetSelectedRow()
        {
            var selectedPosition = 0;
            // If the key is missing, `selectedPosition` keeps its initial value and the method
            // returns 0, the first row.
            GetPageParam(ref selectedPosition, "SELECTED_LIST_POSITION");
            return selectedPosition;
        }
        #endregion
    }
}
