/*
 * Shows the signed-in user's report render requests, narrowed by an optional filter string, as a
 * list that can be refreshed and that can lead on to requesting a new report. Initialize reads the
 * page parameters and subscribes to two events. The first load comes through the base class's
 * Loading and DoneLoading pair. After that, the refresh button, a persisted request or any
 * committed cached object each start a background worker that fetches the list again and then
 * calls PopulateResults on completion. Dispose undoes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.Views;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.EventArguments;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using DalviTor.PresentationLayer;
using NorreRex.Workers;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
	public class pReportRequestList : FourButtonListPage
	{
		private DalviTor.PresentationLayer.plReporting m_plReporting;
		/// <summary>
		/// Replaced as a whole by each fetch on the worker thread and read by PopulateResults
		/// afterwards; it holds no value until the first load or refresh has run.
		/// </summary>
		private List<ReportRenderRequest> m_requests;
		/// <summary>
		/// Stays null unless a FILTER_STRING page parameter is given; it is passed unchanged to
		/// every fetch and to the request screen.
		/// </summary>
		private string m_filterString;

		#region Setup

		/// <summary>
		/// Defaults to PDF when no MIME_TYPE page parameter overrides it, and is only handed on
		/// when navigating to the request screen.
		/// </summary>
		private MIMETypes m_mimeType = MIMETypes.PDF;

		protected override void CreateLayout()
		{
			base.CreateLayout();
			this.m_listView.ShowDialog = true;
			this.m_btn4.Skin(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\btn_RequestReport");
			// The refresh control lives in a bottle on the second button rather than on a button
			// of its own.
			this.SetupBottle();
		}

		protected override void LoadSkinComponents()
		{
			base.LoadSkinComponents();
			// The skinned title is applied only while PageName still equals the class's full type
			// name, so a name that was already set elsewhere, such as PAGE_TITLE in Initialize if
			// that ran first, is kept.
			if (this.GetType().FullName == this.PageName)
			{
				this.PageName = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\txt_Name");
			}
			this.SetTopHeaderText(this.PageName);
			this.SetHeaderColor(PageHeader.Mode.Default);
			this.SetLowerHeaderText("");
		}

		protected void SetupBottle()
		{
			this.m_btn2.Visibility = ViewStates.Visible;
			// A one-entry horizontal bottle anchored to the bottom, so index 0 is its only slot
			// and becomes the refresh button.
			this.m_btn2.UseBottle(1, BiomeButton.BottleDirection.Horizontal, this, GravityFlags.Bottom);
			this.m_btn2.Bottle[0].Skin(@"PageBase\TwoButtonPage\FourButtonPage\pQueryList\btn_Refresh");
			this.m_btn2.Bottle[0].Click += HandleOnPressRefresh;
		}

		protected override string GetLastUsedDefaultButtonName()
		{
			// Returns the same skin path used for the refresh entry in SetupBottle.
			return @"PageBase\TwoButtonPage\FourButtonPage\pQueryList\btn_Refresh";
		}

		protected void HandleOnPressRefresh(object sender, EventArgs e)
		{
			this.RefreshList();
		}

		public void RefreshList(bool _bShowLoading = true)
		{
			// Callers pass false for refreshes triggered in the background, so no modal wait
			// dialog appears.
			if (_bShowLoading)
			{
				NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText, this);
			}

			BiomeBackgroundWorker refreshQueryListWorker = new BiomeBackgroundWorker(this);
			refreshQueryListWorker.DoWork += (object sender, DoWorkEventArgs args) =>
			{
				// Runs off the UI thread and only assigns the field; the list view is touched only
				// in the completion handler.
				this.m_requests = MobileCoreController.GetInstance().PartyManager.GetUserRenderRequests(this.m_filterString);
			};
			refreshQueryListWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
			{
				this.PopulateResults();
				// The dialog is hidden only if this call showed it, keeping Show and Hide paired.
				if (_bShowLoading)
				{
					NormelorLoadingDialog.Hide();
				}
			};
			refreshQueryListWorker.RunWorkerAsync();
		}

		#endregion

		#region Page Overrides

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			if (_psState.PageParameters.ContainsKey("FILTER_STRING"))
			{
				this.m_filterString = (string)_psState.PageParameters["FILTER_STRING"];
			}
			if (_psState.PageParameters.ContainsKey("MIME_TYPE"))
			{
				this.m_mimeType = (MIMETypes)_psState.PageParameters["MIME_TYPE"];
			}
			if (_psState.PageParameters.ContainsKey("PAGE_TITLE"))
			{
				this.PageName = (string)_psState.PageParameters["PAGE_TITLE"];
			}

			this.m_plReporting = new DalviTor.PresentationLayer.plReporting();
			this.m_plReporting.OnRequestPersisted += OnRequestPersisted;
			// A static event: it holds a reference to this page until Dispose removes the handler.
			AbstractCachingWorker.AbstractObjectCommited += AbstractCachingWorkerOnAbstractObjectCommited;
		}
		#endregion
		#region Event Handlers

		private void AbstractCachingWorkerOnAbstractObjectCommited(object sender, AbstractObjectProcessedEventArgs abstractObjectProcessedEventArgs)
		{
			try
			{
				// Silent refresh on every commit; any exception is traced here instead of escaping
				// into whatever raised the commit event.
				this.RefreshList(false);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
		}

		private void OnRequestPersisted(ReportRenderRequest _request)
		{
			this.RefreshList();
		}

		#endregion

		#region Loading Methods

		/// <summary>
		/// Performs the final operation on the list.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			base.DoneLoading(sender, e);
			this.PopulateResults();
		}

		/// <summary>
		/// Populates the results.
		/// </summary>
		public override void PopulateResults()
		{
			plDRReportRequests.PopulateReportRequestList<brvReportRequest>(this.m_listView, this.m_requests, null, true);
		}

		/// <summary>
		/// Loadings the method.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			base.Loading(sender, e);
			// Called before the fetch, on the same loading pass that fills m_requests for
			// DoneLoading.
			plNavigation.HandleReportRequestNavReturn();
			this.m_requests = MobileCoreController.GetInstance().PartyManager.GetUserRenderRequests(this.m_filterString);
		}

		#endregion

		protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);
			// Handlers are removed before m_plReporting is disposed and cleared, so no event
			// reaches a disposed presenter.
			AbstractCachingWorker.AbstractObjectCommited -= AbstractCachingWorkerOnAbstractObjectCommited;
			this.m_plReporting.OnRequestPersisted -= OnRequestPersisted;
			this.m_plReporting.Dispose();
			this.m_plReporting = null;
		}

		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			base.NextButtonClick(_sender, _e);
			// Opens the request screen with the current filter and MIME type so that a new request
			// matches this list.
			this.m_plReporting.NavToRequestUI(null, this.m_filterString, this.m_mimeType);
		}
	}
}
