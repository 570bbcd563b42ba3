/*
 * Lets the user pick one entry from a flat list and moves the page on as soon as an entry is
 * picked. The setup matches the multi-pick page, with one difference. Any prior value is wrapped
 * as a one-item list used only as the pre-selection, and m_objValue is left unchanged. Picking a
 * row first clears every other selected row, so at most one COL_LIST_SELECTED cell is true.
 * FormulateOutput returns the first selected row's list value or null. UnselectAll, Clear and the
 * click handler are protected and virtual, so subclasses can change how selection behaves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputListSinglePick : pInputBase
    {
        /// <summary>
        /// Created in CreateLayout and released in Dispose. Every other method assumes it is
        /// non-null.
        /// </summary>
        protected BiomeListView m_BiomeListView;

        public pInputListSinglePick(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public pInputListSinglePick() : base()
        {
            // Only the parameterless constructor sets these. m_strWaitDialogText is reached
            // through the PageBase type, so the change is shared by every page that reads it, not
            // just this one.
            m_bShowDialog = false;
            PageBase.m_strWaitDialogText = "";
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_BiomeListView = new BiomeListView(this, this);
            m_BiomeListView.ShowDialog = true;

            LinearLayout.LayoutParams lpList = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);
            m_content.AddView(m_BiomeListView, lpList);
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            // A missing GUID is only traced, not thrown. Execution continues, and Loading's
            // ListTypeGuid.Value would then throw InvalidOperationException.
            if (!m_aqtQuestionType.ListTypeGuid.HasValue)
                TraceFileHelper.Exception("List Question Missing List GUID");

            m_BiomeListView.OnRowClick += new BiomeListView.ClickedDelegate(m_BiomeListView_OnRowClick);
        }

        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            //Load input method type information
            AbstractPickListInputMethod apListInput = m_bdtType.InputMethod as AbstractPickListInputMethod;
            BiomeDictionary<ListValue> listOfListValues = null;
            // A static value list on the input method takes precedence. Only without one are
            // values fetched by list type with a null parent.
            if (((AbstractPickListInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).StaticListValues != null)
                listOfListValues = ((AbstractPickListInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).StaticListValues;
            else
                listOfListValues = MobileCoreController.GetInstance().ListManager.GetListValuesByParentAndType(null, m_aqtQuestionType.ListTypeGuid.Value);

            List<Answer> SelectedAnswer = null;
            // m_objValue is cast with as. If it is not a ListValue, the one-item list holds null.
            if (m_objValue != null)
            {
                List<Answer> temp = new List<Answer>();
                temp.Add(m_objValue as ListValue);
                SelectedAnswer = temp;
            }

            IEnumerable<ListValue> listValues = plDRPickList.GetListValues(SelectedAnswer, listOfListValues, DocController, m_aqtQuestionType.ListTypeGuid.Value, apListInput.Depleting, apListInput.DepletionID);

            // Populates+renders list in pInputListSinglePick
            plDRPickList.PopulateListValues<brvListValueSinglePick>(m_BiomeListView, listValues, SelectedAnswer, (Color[])GetBRVTextColors(), null, BiomeActionDialogEnum.Mode.Answer_Entry);
        }

        /// <summary>
        /// Returns eight colours in slots 0 to 7, read from skin entries color_Text1 to color_Text8
        /// under the pInputHListBase default colour path.
        /// </summary>
        protected virtual Color[] GetBRVTextColors()
        {
            Color[] Text = new Color[8];
            string strPrefix = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\Colors\\Default\\";
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text1"), 0);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text2"), 1);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text3"), 2);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text4"), 3);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text5"), 4);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text6"), 5);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text7"), 6);
            Text.SetValue(this.GetSkinColorFromString(strPrefix + "color_Text8"), 7);
            return Text;
        }

        /// <summary>
        /// Deselct all listvalues
        /// </summary>
        protected void UnselectAll()
        {
            for (int i = 0; i < m_BiomeListView.BiomeAdapter.Count; i++)
            {
                // The data cell is cleared even when GetStandardView returns no view, so the
                // stored selection stays correct for rows without a view.
                if ((bool)m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"])
                {
                    //Need to deal with possible customized views
                    brvListValueSinglePick temp = (brvListValueSinglePick)m_BiomeListView.BiomeAdapter.GetStandardView(i);
                    if (temp != null)
                        temp.UnSelect();

                    m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"] = false;
                }
            }
        }

        protected virtual void Clear()
        {
            UnselectAll();
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // After disposal the field is nulled, so a second Dispose call skips the list view.
            if (m_BiomeListView != null)
            {
                m_BiomeListView.Dispose();
                m_BiomeListView = null;
            }
        }

        protected virtual void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos)
        {
            // Tapping the selected row clears it and stays on the page, so the user can leave the
            // field blank.
            if ((bool)m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"])
            {//if selected then remove
                m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = false;

                brvListValueSinglePick brvRow = (brvListValueSinglePick)_clickedView;
                brvRow.UnSelect();
            }
            else
            {//else add
                // Other selections are cleared before this row is marked. For example, with row 1
                // selected, tapping row 3 clears row 1, sets row 3 and then calls Next.
                UnselectAll();

                m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = true;

                brvListValueSinglePick brvRow = (brvListValueSinglePick)_clickedView;
                brvRow.Select();

                // Redraws the rows whose cells UnselectAll changed but whose views it could not
                // reach.
                m_BiomeListView.BiomeAdapter.NotifyDataSetChanged();

                // Advancing right after selection means a single tap both answers the question and
                // leaves the page.
                Next();
            }
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppdOutput = new PageParameterDictionary();
            Answer answer = null;

            // The loop stops at the first true cell. Because the click handler keeps at most one
            // cell true, that cell is the pick.
            for (int i = 0; i < m_BiomeListView.BiomeAdapter.Count; i++)
            {
                if (Boolean.Parse(m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"].ToString()))
                {
                    answer = m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LISTVALUE"] as ListValue;
                    break;
                }
            }

            // With no row selected, the field is answered with null.
            ppdOutput.AddInputParameter(m_strFieldName, answer);

            return ppdOutput;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }
    }
}
