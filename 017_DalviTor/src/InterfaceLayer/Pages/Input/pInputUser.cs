/*
 * Lists the client's active system users in a scrollable list and turns a tap on a row into this
 * page's answer, which is the user's Guid. Each row keeps its user's Guid in a hidden cell, so the
 * click handler can read it back by row position alone. Initialize takes any earlier Guid answer
 * as the starting selection, and Loading uses that selection to mark the chosen row. The selection
 * is held in one nullable field: the click handler and ClearClick change it, and FormulateOutput
 * reads it when the answer is written out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// User input page: the client's system users by full name; picking one answers with the
    /// user's Guid and moves on, picking the chosen one again clears the answer.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputUser : pInputBase
    {
        /// <summary>
        /// Name of the hidden cell that stores the user's Guid; Loading writes it and the click
        /// handler reads it back with a cast to Guid.
        /// </summary>
        private const string COL_GUID = "COL_GUID";

        protected BiomeListView m_BiomeListView;
        /// <summary>
        /// Null means no user is chosen; every change to it is paired with a matching change to
        /// m_bIsCleared, apart from ClearClick, which leaves the flag to the base class.
        /// </summary>
        private Guid? m_nSelectedUser;

        public pInputUser(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public pInputUser() : base()
        {
            m_bShowDialog = false;
            PageBase.m_strWaitDialogText = "";
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_BiomeListView = new BiomeListView(this, this);
            // Long clicks and right-button clicks are turned off, leaving a plain row tap, handled
            // by m_BiomeListView_OnRowClick, as the only way to answer.
            m_BiomeListView.AllowLongClick = false;
            m_BiomeListView.AllowRightButtonClick = false;
            m_content.AddView(m_BiomeListView, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent));
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            // Only a Guid counts as an earlier answer; null or any other type leaves the selection
            // empty and the cleared flag as the base class set it.
            if (m_objValue is Guid)
            {
                m_nSelectedUser = (Guid)m_objValue;
                m_bIsCleared = false;
            }
            // Needs CreateLayout to have run first, since m_BiomeListView is created there.
            m_BiomeListView.OnRowClick += new BiomeListView.ClickedDelegate(m_BiomeListView_OnRowClick);
        }

        /// <summary>
        /// Active users, sorted by full name; the current answer is shown in the second line.
        /// </summary>
        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            // Inactive users are dropped, and the rest are sorted by full name with the default
            // string comparer.
            foreach (SystemUser user in MobileCoreController.GetInstance().PartyManager.GetAllSystemUsers().Values
                .Where(u => u.Active).OrderBy(u => u.GetFullName()))
            {
                BiomeDataRow row = new BiomeDataRow();
                row.Cells.Add("COL_STANDARD_TEXT_1", user.GetFullName());
                // A null selection never equals a user's Guid, so with no answer every row shows
                // its username; the chosen user shows the skin's "selected" text instead.
                row.Cells.Add("COL_STANDARD_TEXT_2", m_nSelectedUser == user.Guid ? (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputUser\\txt_Selected") : user.Username);
                row.Cells.Add(COL_GUID, user.Guid);
                rows.Add(row);
            }

            BiomeListAdapter<brvStandard> adapter = new BiomeListAdapter<brvStandard>(rows);
            adapter.DisableImageThreading = true;
            // With no active users the adapter is still attached, with zero rows, and the list
            // shows the skin's empty message.
            if (rows.Count == 0)
                m_BiomeListView.AddEmptyListMessage((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputUser\\txt_NoUsers"));
            plListViews.Attach(adapter, m_BiomeListView, this);
        }

        private void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos)
        {
            Guid user = (Guid)m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells[COL_GUID];
            // Tapping the user who is already chosen clears the answer and stays on the page, so
            // another user can be picked; Next is not called.
            if (m_nSelectedUser == user)
            {
                m_nSelectedUser = null;
                m_bIsCleared = true;
                return;
            }

            m_nSelectedUser = user;
            m_bIsCleared = false;
            // The selection and the cleared flag are updated before Next() moves on, so the page's
            // answer already holds the new user.
            Next();
        }

        protected override void ClearClick(object sender, EventArgs e)
        {
            base.ClearClick(sender, e);
            // The selection is dropped as well, so FormulateOutput then writes null.
            m_nSelectedUser = null;
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppdOutput = new PageParameterDictionary();
            // The cast to object lets both branches share one type; a missing selection is written
            // as null.
            ppdOutput.AddInputParameter(m_strFieldName, m_nSelectedUser.HasValue ? (object)m_nSelectedUser.Value : null);
            return ppdOutput;
        }

        /// <summary>
        /// Nothing is reset on return to the page, so the selection stays as it was.
        /// </summary>
        protected override void SetForReentry()
        {
            //do nothing
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The null check and the reset to null make a second Dispose call do nothing to the
            // list view.
            if (m_BiomeListView != null)
            {
                m_BiomeListView.Dispose();
                m_BiomeListView = null;
            }
        }
    }
}
