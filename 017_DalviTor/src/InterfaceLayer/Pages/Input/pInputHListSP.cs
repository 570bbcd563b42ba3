using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using DalviTor.InterfaceLayer.Panes;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Single-pick step of the hierarchical list: branch rows open a child pane, and leaf rows hold
    /// at most one selection, which becomes the answer.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputHListSP : pInputHListBase
    {
        public pInputHListSP() : base() { }
        public pInputHListSP(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Do a shortcut here so that we don't have to constantly cast the input method.
        /// </summary>
        private NorreRex.Objects.InputMethods.HeirarchicalSinglePickListInputMethod hListSPM
        {
            get { return m_bdtType.InputMethod as NorreRex.Objects.InputMethods.HeirarchicalSinglePickListInputMethod; }
        }

        /// <summary>
        /// Returns the first selected answer, or null when nothing is selected, so a cleared
        /// selection is recorded as no answer.
        /// </summary>
        protected override PageParameterDictionary FormulateOutput()
        {
            // Take the selected answers collection and add set the PPD
            PageParameterDictionary ppdOutput = new PageParameterDictionary();

            //With hSP we only have one possibility of an actual selected answer list
            Answer ansList = null;

            //Just grab the first one that we can find
            if (m_SelectedAnswers.Count > 0)
            {
                // SetSelectedAnswer clears the list before adding, so it never holds more than one
                // entry and index 0 is the whole answer.
                ansList = m_SelectedAnswers[0];
            }

            ppdOutput.AddInputParameter(m_strFieldName, ansList);

            return ppdOutput;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }

        protected override Type GetPaneType()
        {
            return typeof(pnListViewSP);
        }

        /// <summary>
        /// Inherit from base, overriding because the values returned may not be ListValue classes, and to use the new NorreRex constructors.
        /// </summary>
        protected override List<Answer> GetSelectedAnswers()
        {
            // The stored value is wrapped as given, not copied or converted, so it may be any
            // Answer type; a null stored value yields a one-item list holding null.
            List<Answer> alList = new List<Answer>();
            alList.Add((Answer)m_objValue);
            return alList;
        }

        protected override bool SetSelectedAnswer(pnListViewBase _pn, ListValue _lv)
        {
            Answer ansRemove = null;

            // Matching is by Guid, so another ListValue instance for the same item still counts as
            // already selected.
            foreach (Answer ansTemp in m_SelectedAnswers)
            {
                // This cast gives null for an Answer that is not a ListValue, so reading Guid from
                // it would throw.
                if ((ansTemp as ListValue).Guid == _lv.Guid)
                {
                    ansRemove = ansTemp;
                    break;
                }
            }

            //Remove all actual selected items, cannot select more than one.
            //"m_SelectedAnswers" is a member of the parent class.
            m_SelectedAnswers.Clear();

            //If the item were trying to unseleect isn't already there, add it.
            if (ansRemove == null)
            {
                m_SelectedAnswers.Add(_lv);
            }

            // The base class is called only after the local list holds its final contents.
            base.SetSelectedAnswer(_pn, _lv);

            // True means the item is now selected; false means clicking it again removed it and
            // left nothing selected.
            return ansRemove == null;//Return whether it was added or removed from selected answers
        }

        protected override void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos)
        {
            pnListViewBase pn = m_SlidingPane.CurrentView as pnListViewBase;

            // Both the COL_LISTVALUE and COL_HAS_CHILDREN cells are read from the adapter row
            // behind the clicked position on the current pane.
            ListValue lvRow = pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LISTVALUE"] as ListValue;

            bool? hasChildren = pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_HAS_CHILDREN"] as bool?;
            // A missing or non-bool children cell gives null and is handled as a leaf row.
            if (hasChildren.HasValue && hasChildren.Value)
            {
                //Clicked item has children.
                //Add new pnHListViewSP
                object[] prms = GetParameters(lvRow.Guid, false);
                // The child's Guid is used as the pane key, and GetParameters is passed that Guid,
                // so the new pane shows this item's children.
                m_SlidingPane.AddPane(GetPaneType(), lvRow.Guid.ToString(), prms);

                // Move to the next pane.
                m_SlidingPane.ShowNext();

                // The list view is set up again after ShowNext, so it matches the pane that is now
                // shown.
                SetupListView();
            }
            else
            {
                //Click item has no children.
                if ((bool)pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"])//If is currently selected we need to remove it
                {
                    // The row cell and the row view are both updated here, keeping the row data
                    // and what is shown the same.
                    pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = false;

                    brvListValueHSP brvRow = (brvListValueHSP)_clickedView;
                    brvRow.UnSelect();

                    // Set Selected Answer.
                    SetSelectedAnswer(pn, lvRow);
                }
                else
                {
                    //Unselect eveything.
                    pn.UnselectAll();

                    // UnselectAll runs first, so only this row is marked after the click.
                    pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = true;
                    brvListValueHSP brvRow = (brvListValueHSP)_clickedView;
                    brvRow.Select();
                    // Other rows that UnselectAll changed may still be on screen, so all views are
                    // redrawn.
                    pn.ListView.InvalidateViews();

                    // Set Selected Answer.
                    SetSelectedAnswer(pn, lvRow);

                    //It's selected so move on.
                    Next();
                }
            }
        }

        protected override void PopulateDialog(List<ListValue> listValues)
        {
            base.PopulateDialog(listValues);

            // Populates+renders list in pInputHListSearch Dialog
            plDRPickList.PopulateListValues<brvListValueHSP>(m_ListViewDialog.ListView, listValues, m_SelectedAnswers, GetBRVTextColors(), null,
                    hListSPM.StoppingColumnGuid, BiomeActionDialogEnum.Mode.Answer_Picker);

            // The dialog title is read from the skin before the dialog opens.
            m_ListViewDialog.Title = (String)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_DialogTitle");

            // The dialog takes 0.9 of the screen width and 0.9 of the height.
            m_ListViewDialog.Show(null, 0.9f, 0.9f);
        }
    }
}
