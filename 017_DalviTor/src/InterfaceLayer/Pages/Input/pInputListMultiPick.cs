/*
 * Lets the user tick any number of entries in a flat pick list and returns every ticked entry.
 * Initialize requires the question to have a list type GUID and hooks up row clicks. Loading takes
 * the list values from the input method's static list, or else from the list manager by list type.
 * It turns a single prior Answer into a one-item list and fills the list view with multi-pick
 * rows. Row clicks only flip each row's COL_LIST_SELECTED cell and its row visual. FormulateOutput
 * reads those cells back, so the data rows, not the views, hold the selection.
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
using NorreRex.Managers;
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
    public class pInputListMultiPick : pInputBase
    {
        /// <summary>
        /// Created in CreateLayout and released in Dispose. Every other method assumes it is
        /// non-null.
        /// </summary>
        protected BiomeListView m_BiomeListView;

        public pInputListMultiPick(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public pInputListMultiPick() : base() { }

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

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_BiomeListView = new BiomeListView(this, this);
            m_BiomeListView.ShowDialog = true;

            LinearLayout.LayoutParams lpList = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);
            m_content.AddView(m_BiomeListView, lpList);
        }

        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            //Load input method type information
            AbstractPickListInputMethod apListInput = m_bdtType.InputMethod as AbstractPickListInputMethod;

            BiomeDictionary<ListValue> listOfListValues = null;
            // A static value list on the input method takes precedence. Only without one are
            // values fetched by the question's list type with a null parent.
            if (((AbstractPickListInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).StaticListValues != null)
                listOfListValues = ((AbstractPickListInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).StaticListValues;
            else
                listOfListValues = MobileCoreController.GetInstance().ListManager.GetListValuesByParentAndType(null, m_aqtQuestionType.ListTypeGuid.Value);

            // The comparison is on the exact runtime type. Only an object whose type is precisely
            // Answer is wrapped, and derived types are passed on unchanged.
            if (m_objValue != null && m_objValue.GetType() == typeof(Answer))
            {
                List<Answer> temp = new List<Answer>();
                temp.Add(m_objValue as Answer);
                // Replacing m_objValue with a list lets the two (List<Answer>) casts below treat
                // earlier answers uniformly. A null m_objValue is passed on as a null list.
                m_objValue = temp;
            }

            // The input method read here comes from m_bdtType, while the list values above come
            // from m_aqtQuestionType.BiomeDataType.
            IEnumerable<ListValue> listValues = plDRPickList.GetListValues((List<Answer>)m_objValue, listOfListValues, DocController, m_aqtQuestionType.ListTypeGuid.Value, apListInput.Depleting, apListInput.DepletionID);

            // Populates+renders list in pInputListMultiPick
            plDRPickList.PopulateListValues<brvListValueMultiplePick>(m_BiomeListView, listValues, (List<Answer>)m_objValue, (Color[])GetBRVTextColors(), null, BiomeActionDialogEnum.Mode.Answer_Entry_Multiple);
        }

        /// <summary>
        /// Returns eight colours in slots 0 to 7, read from skin entries color_Text1 to color_Text8
        /// under the pInputHListBase default colour path. It is virtual, so subclasses can supply
        /// their own palette.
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

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            // The check runs before the click handler is attached. A question without a list GUID
            // therefore fails here and never gets row handling.
            if (!m_aqtQuestionType.ListTypeGuid.HasValue)
                throw new Exception("List Question Missing List GUID");

            m_BiomeListView.OnRowClick += new BiomeListView.ClickedDelegate(m_BiomeListView_OnRowClick);
        }

        /// <summary>
        /// Deselct all listvalues
        /// </summary>
        protected void UnselectAll()
        {
            // Each row whose cell is true is cleared. The row view is unselected only when
            // GetStandardView returns one. The data cell is reset either way, so FormulateOutput
            // sees the change even for rows with no view.
            for (int i = 0; i < m_BiomeListView.BiomeAdapter.Count; i++)
            {
                if ((bool)m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"])
                {
                    //Need to deal with possible customized views
                    brvListValueMultiplePick temp = (brvListValueMultiplePick)m_BiomeListView.BiomeAdapter.GetStandardView(i);
                    if (temp != null)
                        temp.UnSelect();

                    m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"] = false;
                }
            }
        }

        protected void Clear()
        {
            UnselectAll();
        }

        protected void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos)
        {
            // The cell must hold a boxed bool, or the cast throws.
            if ((bool)m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"])
            {//if selected then remove
                m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = false;

                // The cast assumes the clicked view has the brvListValueMultiplePick row type used
                // in Loading.
                brvListValueMultiplePick brvRow = (brvListValueMultiplePick)_clickedView;
                brvRow.UnSelect();
            }
            else
            {//else add
                m_BiomeListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = true;

                brvListValueMultiplePick brvRow = (brvListValueMultiplePick)_clickedView;
                brvRow.Select();
            }
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            List<Answer> listSelectedAnswers = new List<Answer>();

            // Rows are gathered in list order. For example, ticking rows 0 and 2 yields a two-item
            // list holding their COL_LISTVALUE objects.
            for (int i = 0; i < m_BiomeListView.Count; i++)
            {
                // Boolean.Parse on the cell's text accepts "True" and "False". A null cell would
                // fail at ToString.
                if (Boolean.Parse(m_BiomeListView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"].ToString()))
                {
                    // The as-cast adds null if a row's COL_LISTVALUE is not a ListValue.
                    listSelectedAnswers.Add(m_BiomeListView.BiomeAdapter.GetDataRow(i)["COL_LISTVALUE"] as ListValue);
                }
            }

            PageParameterDictionary ppdOutput = new PageParameterDictionary();

            // No ticked rows yields null for the field, not an empty list.
            if (listSelectedAnswers.Count > 0)
            {
                ppdOutput.AddInputParameter(m_strFieldName, listSelectedAnswers);
            }
            else
            {
                ppdOutput.AddInputParameter(m_strFieldName, null);
            }

            return ppdOutput;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }
    }
}
