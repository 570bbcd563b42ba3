/*
 * Shared base for document list pages. Initialize picks a query runner from the page parameters.
 * Loading runs the query and hands the rows to the subclass's PopulateResults on the UI thread,
 * and the refresh button reruns it through a background worker. The result list is saved back as a
 * page parameter, so a page rebuilt from its PageState reuses the stored rows instead of querying
 * again. Only a proximity runner built from a GEO_POSITION input runs a count test first, which
 * can warn about more than 1000 matches. Subclasses supply the document type, the row colours and
 * the row rendering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NorreRex;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage;
using NorreRex.LocalStorage.Query;
using NorreRex.Objects;
using NorreRex.Query;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorreRex.UI;
using meAndroidPagedGui.ControlLayer.AsyncWorkers;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public abstract partial class pDocListBase : FourButtonListPage, IQueryPage
	{
		/// <summary>
		/// Kind of list being shown; subclasses read it to choose between proximity and default row
		/// colours.
		/// </summary>
		protected enum QueryType
		{
            Default = 0,
            Proximity = 1,
            IncompleteInspections = 2,
            RecentAssets = 3,
            RecentInspections = 4,
        };

		private string m_sHeading;
		protected AbstractQueryRunner m_qrQueryRunner;
		/// <summary>
		/// Rows from the last run; null means not yet queried, which RunQuery(false) treats as the
		/// cue to run.
		/// </summary>
		protected List<QueryResult> m_lQueryResult;
		private string m_strLargeNumber;
		private string m_strLargeNumberTitle;

		/// <summary>
		/// Set only when the proximity runner is built from a GEO_POSITION input, so only that case
		/// counts results before each run.
		/// </summary>
		private bool m_bRunTest;

		/// <summary>
		/// Count returned by the last TestRun, read by ShowExcessDialog.
		/// </summary>
		private int m_nResults;

		protected QueryType m_QueryType;

		protected abstract DocTypeEnum GetDocTypeEnum();

		public pDocListBase()
		{
		}

		public pDocListBase (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			TraceFileHelper.Exception("Initialize pDocListBase");
			string sHeading_Lower = "";
			GetPageParam<string>(ref m_sHeading, "PAGE_HEADING");      
			PageName = m_sHeading;

			GetPageParam<string>(ref sHeading_Lower, "PAGE_HEADING_LOWER");
            
			m_pageHeader.TextLower = sHeading_Lower;
			m_QueryType = QueryType.Default;
			bool bProximityQuery = false;
			// Finding the PROXIMITY_QUERY parameter marks the list as proximity even when its
			// runner comes from QUERY_RUNNER.
			if (GetPageParam<bool>(ref bProximityQuery, "PROXIMITY_QUERY"))
			{
				bProximityQuery = true;
				m_QueryType = QueryType.Proximity;
			}

			Position posCenter = null;
			int n = 0;
			// The proximity branch is taken only when no QUERY_RUNNER is stored and a GEO_POSITION
			// input exists; the runner searches around that position at the default search
			// distance.
			if (!GetPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "QUERY_RUNNER") && GetPageInputParam<Position>(ref posCenter, "GEO_POSITION"))
			{
				m_qrQueryRunner = plQueryRunnerCreator.GenerateProximity(posCenter, plSettings.DefaultSearchProximity);
				AddPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "GEO_POSITION");

				m_strLargeNumber = (string)LoadComponent("PageBase\\Text\\txt_LargeNumberDocuments");
				m_strLargeNumberTitle = (string)LoadComponent("PageBase\\Text\\txt_LargeNumberDocumentsTitle");
				m_bRunTest = true;
				m_QueryType = QueryType.Proximity;
			}
			else if (GetPageParam<int>(ref n, "QUERY_RUNNER_RECENT_INCOMPLETE_INSPECTIONS"))
			{
				m_qrQueryRunner = plQueryRunnerCreator.GenerateRecentIncompleteInspection();
				// Reading QUERY_RUNNER after generating lets a runner stored on an earlier pass
				// replace the fresh one.
				GetPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "QUERY_RUNNER");
			}
			else if (GetPageParam<int>(ref n, "QUERY_RUNNER_RECENT_INCOMPLETE_ASSETS"))
			{
				m_qrQueryRunner = plQueryRunnerCreator.GenerateRecentIncompleteAssets();
				GetPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "QUERY_RUNNER");
			}
			else if (GetPageParam<int>(ref n, "QUERY_RUNNER_RECENT_ASSETS"))
			{
				m_qrQueryRunner = plQueryRunnerCreator.GenerateRecentAsset();
				GetPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "QUERY_RUNNER");
			}
			else if (GetPageParam<int>(ref n, "QUERY_RUNNER_RECENT_INSPECTIONS"))
			{
				// Unlike the other recent branches, this one does not reread QUERY_RUNNER, so the
				// freshly generated runner is kept.
				m_qrQueryRunner = plQueryRunnerCreator.GenerateRecentInspection();
			}
			else
			{
				GetPageParam<AbstractQueryRunner>(ref m_qrQueryRunner, "QUERY_RUNNER");
			}
            
			// A result list saved by an earlier RunQuery is restored here, which lets Loading skip
			// the query.
			GetPageParam<List<QueryResult>>(ref m_lQueryResult, "DOCUMENT_QR_LIST");

			m_listView.OnRowClick += m_listView_OnRowClick;
		}

		protected override void CreateLayout()
		{
			base.CreateLayout();
			TraceFileHelper.Exception("CreateLayout pDocListBase");
			
			m_listView.AllowLongClick = true;
			m_listView.ShowDialog = true;
            
			PageName = m_pageHeader.TextTop;
            
			// The next button is skinned as a refresh button, and NextButtonClick reruns the
			// query.
			SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pQueryList\\btn_Refresh");
			SetupBottle();
		}

		/// <summary>
		/// Hook for subclasses, called after the base layout and the refresh button are set up;
		/// empty here.
		/// </summary>
		protected virtual void SetupBottle()
		{
		}
        
		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			RefreshQuery();
		}

		protected void Map_Button_Click(object sender, EventArgs e)
		{
			// The map view gets the current result list along with the runner.
			if(m_qrQueryRunner != null)
			{
				plNavigation.NavToCustomQueryMapResults(m_qrQueryRunner, m_lQueryResult, QueryTypes.All);
			}
		}
        
		protected void m_btnMidLeft_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs as the page's loading work. RunQuery(false) reuses restored rows and queries only
		/// if there are none. Rows are populated on the UI thread only when at least one result
		/// exists, so an empty or failed query leaves the list untouched.
		/// </summary>
		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			RunQuery(false);

			if (m_lQueryResult != null && m_lQueryResult.Count > 0)
			{
				PageController.Instance.CurrentPage.RunOnUiThread(delegate
				{
					PopulateResults();
				});
			}
		}
        
		public override void PopulateResults()
		{
		}

		/// <summary>
		/// Runs the query and stores the rows. With _bRetry false the run is skipped when rows
		/// already exist; with true it always reruns. Errors are logged and reported in a dialog,
		/// and any previous rows stay in place.
		/// </summary>
		public virtual void RunQuery(bool _bRetry)
		{
			try
			{
				if (m_bRunTest)
				{
					// TestRun returns a count. The warning is posted to the UI thread because this
					// method also runs from the background worker.
					m_nResults = m_qrQueryRunner.TestRun();
					RunOnUiThread(delegate
					{
						ShowExcessDialog();
					});
				}

				// Equivalent to "_bRetry or no rows yet": Loading passes false and reuses restored
				// rows, while a refresh passes true.
				if (_bRetry || (!_bRetry && m_lQueryResult == null))
				{
					m_lQueryResult = m_qrQueryRunner.Run();

					// For the server index runner, a first row without RemoteResult means the rows
					// are local results, and a long toast says so.
					if (m_qrQueryRunner is FilterSortServerIndexQueryRunner && m_lQueryResult != null && m_lQueryResult.Count != 0 && !m_lQueryResult[0].RemoteResult)
					{
						string message = SkinManager.Instance.LoadComponentValue("Common\\Lists\\Text\\txt_LocalResults").ToString();

                        RunOnUiThread(delegate
                        {
                            Toast.MakeText(this, message, ToastLength.Long).Show();
                        });
					}

					// Saving the rows as a page parameter lets a rebuilt page restore them in
					// Initialize.
					AddPageParam<List<QueryResult>>(ref m_lQueryResult, "DOCUMENT_QR_LIST");
				}
			}
			catch (Exception e)
			{
				TraceFileHelper.Exception(e);
				BiomeMessageDialog.Show("Query resulted in an error.", "Query Error", BiomeMessageDialog.Buttons.Ok, BiomeMessageDialog.Mode.Error, this);
			}
		}
        
		private void ShowExcessDialog()
		{
			// Warns only above 1000. For example, 1500 results show the skin text, a space, then
			// 1500.
			if (m_nResults > 1000)
			{
				string par1 = m_strLargeNumber + " " + m_nResults.ToString();
				NormelorLoadingDialog.Show(par1, m_strLargeNumberTitle, this, false);
			}
		}
        
		public void RefreshQueryResetPosition()
		{
			// Records row 0 as the selection before refreshing, so the repopulated list starts at
			// its first row rather than the old selection.
			RememberSelectedRow(0);
			RefreshQuery();
		}

		public void RefreshQuery()
		{
			// The wait dialog is opened only when none is active, so a refresh during loading does
			// not stack a second one.
			if (!NormelorLoadingDialog.IsActive())
			{
				NormelorLoadingDialog.Hide();
				NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText, PageController.Instance.CurrentPage);
			}

			// The query runs on the worker. On completion the list is repopulated and the wait
			// dialog is hidden.
			PagedBiomeBackgroundWorker taskforce = new PagedBiomeBackgroundWorker(this);
			taskforce.DoWork += new DoWorkEventHandler(RefreshWorker_DoWork);
			taskforce.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RefreshWorker_RunWorkerCompleted);
			taskforce.RunWorkerAsync();
		}

		private void RefreshWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Populates even when the query failed or returned nothing, so the list shows whatever
			// rows RunQuery left.
			PopulateResults();
			NormelorLoadingDialog.Hide();
		}

		private void RefreshWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			RunQuery(true);
		}
	}
}
