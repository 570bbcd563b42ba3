using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using NorreRex;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.Query;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Query;
using NorreRex.UI.Constants;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer.Queries;
using meAndroidPagedGui.ControlLayer.AsyncWorkers;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    [Activity(Label = "Touch Mobile",
        ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
                               ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
        MainLauncher = false)]
    public abstract class pInputRelatedListQueryBase : pInputRelatedListBase
    {
        protected AbstractQueryRunner m_qrQueryRunner;
        protected List<QueryResult> m_lQueryResult;

        public abstract void PopulateResults();

        protected AbstractRelatedDocumentQueryInputMethod QueryInputMethod =>
            m_aqtQuestionType.BiomeDataType.InputMethod as AbstractRelatedDocumentQueryInputMethod;

        /// <summary>
        /// Runs on the background worker, so the query is executed here off the UI thread and UI
        /// work in RunQuery is marshalled with RunOnUiThread.
        /// </summary>
        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);
            if (QueryInputMethod != null)
            {
                //needs to have this DocController here because pInputOutboundLookup will not have one until it
                //is loaded and this Loading method is called, so it needs to be set to its new instance
                QueryInputMethod.Query.QueryBonHandler = DocController.BonHandler;
                m_qrQueryRunner = plQueryRunnerCreator.GenerateCustom(QueryInputMethod.Query);
                RunQuery(false);
            }
            else
            {
                // With no query input method configured the page lists all assets instead of a
                // custom query.
                m_qrQueryRunner = plQueryRunnerCreator.GenerateAllAssets();
                RunQuery(false);
            }
        }

        protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);
            // PopulateResults is skipped for a null or empty result, leaving the empty-list
            // message added by RunQuery in place.
            if ((m_lQueryResult != null) && (m_lQueryResult.Count > 0))
            {
                PopulateResults();
            }
        }

        public virtual void RunQuery(bool _bRetry)
        {
            try
            {
                // Only re-queries on an explicit retry or when no result is cached yet, so the
                // initial load runs the query once.
                if (_bRetry || (!_bRetry && (m_lQueryResult == null)))
                {
                    m_lQueryResult = m_qrQueryRunner.Run();
                    // IT CHECK
                    /* The m_qrQueryRunner should not be querying the local database for
                     the TOUCH Mobile App */
                    if (m_qrQueryRunner is FilterSortServerIndexQueryRunner &&
                        m_lQueryResult != null && m_lQueryResult.Count > 0 &&
                        !m_lQueryResult[0].RemoteResult)
                    {
                        string resultsMsg = SkinManager.Instance
                            .LoadComponentValue("Common\\Lists\\Text\\txt_LocalResults").ToString();
                        RunOnUiThread(() => { Toast.MakeText(this, resultsMsg, ToastLength.Long).Show(); });
                    }

                    // QueryInputMethod is read without a null check here, so this path assumes a
                    // query input method even when Loading chose the all-assets runner.
                    var skip = QueryInputMethod.SkipIfNoResults && ((m_lQueryResult == null) || (m_lQueryResult.Count == 0));
                    // A single result is answered automatically and the page is skipped; this
                    // overrides any earlier selection because the list is cleared first.
                    if (QueryInputMethod.AutoSelectSingleResult && (m_lQueryResult != null) && (m_lQueryResult.Count == 1))
                    {
                        skip = true;
                        m_SelectedAnswers.Clear();
                        m_SelectedAnswers.Add(new Answer { Value = m_lQueryResult.First().Guid });
                    }

                    if (skip)
                    {
                        // Skipping follows the current navigation direction so moving back through
                        // the flow does not bounce forward again.
                        if (PageController.Instance.Direction == PageControllerDirection.Forward)
                        {
                            RunOnUiThread((Action)Next);
                        }
                        else
                        {
                            RunOnUiThread((Action)Previous);
                        }
                    }
                    else if ((m_lQueryResult != null) && (m_SelectedAnswers != null))
                    {
                        // Matching uses InternalObjectGuid here, while auto-select and the
                        // selection dialog use Guid.
                        var resultGuids = m_lQueryResult.Select(q => q.InternalObjectGuid);
                        m_SelectedAnswers = m_SelectedAnswers.Where(a => a.Value is Guid && resultGuids.Contains((Guid)a.Value)).ToList();
                    }

                    // The empty message is still added when the page is being skipped, since both
                    // checks run independently.
                    if ((m_lQueryResult == null) || (m_lQueryResult.Count == 0))
                    {
                        // NoResultsMessage is a BON expression evaluated against the current
                        // document, not literal text.
                        var bonExpression = new BonExpression() { ExpectedDataType = typeof(string), Expression = QueryInputMethod.NoResultsMessage };
                        var results = DocController.BonHandler.Evaluate(bonExpression, false);
                        RunOnUiThread(() =>
                        {
                            m_listView.AddEmptyListMessage(results as string);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                // Any failure in running or filtering the query is logged and reported, leaving
                // m_lQueryResult as it stood.
                BiomeMessageDialog.Show("Query resulted in an error.", "Query Error",
                    BiomeMessageDialog.Buttons.Ok, BiomeBaseDialog.Mode.Error, this);
            }
        }

        public void RefreshQuery()
        {
            // Shows the wait dialog only when one is not already up, avoiding a second dialog
            // stacked over the first.
            if (!NormelorLoadingDialog.IsActive())
            {
                NormelorLoadingDialog.Hide();
                NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText, PageController.Instance.CurrentPage);
            }

            var worker = new PagedBiomeBackgroundWorker(this);
            worker.DoWork += RefreshWorker_DoWork;
            worker.RunWorkerCompleted += RefreshWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after the refresh worker finishes; PopulateResults is called even when the
        /// refreshed result is empty.
        /// </summary>
        private void RefreshWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PopulateResults();
            NormelorLoadingDialog.Hide();
        }

        private void RefreshWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RunQuery(true);
        }

        protected override void m_tvSelection_Click(object sender, EventArgs e)
        {
            base.m_tvSelection_Click(sender, e);

            m_ListViewDialog = new ListViewDialog(this, this);
            var tempList = new List<QueryResult>();
            if (m_SelectedAnswers != null)
            {
                // Answer values are converted to nullable guids and nulls dropped, so answers
                // holding non-guid values are ignored.
                var selectedGuids = new HashSet<Guid?>(m_SelectedAnswers.Select(s => TypeHelper.ConvertToType(s.Value, typeof(Guid?)) as Guid?).Where(s => s != null));
                // Iterates m_lQueryResult only when answers exist; a null result here with
                // non-null answers would throw.
                foreach (var qResult in m_lQueryResult)
                {
                    if (selectedGuids.Contains(qResult.Guid))
                    {
                        tempList.Add(qResult);
                    }
                }
            }

            m_ListViewDialog.ListView.OnRowClick += ListView_OnRowClick;
            PopulateDialog(tempList);
        }

        protected virtual void PopulateDialog(List<QueryResult> _selected)
        {
        }

        /// <summary>
        /// Removes the clicked row from the selection dialog and clears the matching selected flag
        /// in the main list.
        /// </summary>
        protected override void DeleteClickedRow()
        {
            base.DeleteClickedRow();
            var removedGuid = m_ListViewDialog.ListView.BiomeAdapter.RemoveRow(m_lastClickedDialogRowPosition)
                .Cells["COL_DOCUMENT_GUID"] as Guid?;
            // Assumes the removed row has a guid in COL_DOCUMENT_GUID; a missing value makes
            // .Value throw.
            SetSelectedAnswer(removedGuid.Value);
            for (var i = 0; i < m_listView.BiomeAdapter.Count; ++i)
            {
                var row = m_listView.BiomeAdapter.GetDataRow(i);
                if (row.Cells["COL_DOCUMENT_GUID"] is Guid)
                {
                    var docGuid = (Guid)row.Cells["COL_DOCUMENT_GUID"];
                    if (removedGuid == docGuid)
                    {
                        row.Cells["COL_DOCUMENT_SELECTED"] = false;
                    }
                }
            }

            // Both lists are redrawn because the removal changes the dialog rows and the main
            // list's selected flags.
            m_ListViewDialog.ListView.InvalidateViews();
            m_listView.InvalidateViews();
            const string resultsMsg = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_Removed";
            Toast.MakeText(this, base.LoadComponent(resultsMsg) + " ", ToastLength.Short).Show();
        }
    }
}
