using System;
using System.Xml;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;

using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.LocalStorage;

using DalviTor.ControlLayer;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Panes
{
	/// <summary>
	/// Pane that renders a summary grid as HTML in a zoomable WebView and can send it to the print
	/// framework.
	/// </summary>
	public class pnDocSummary : PaneBase
	{
		#region Fields
		protected WebView                                    m_webView;
		protected Activity                                   m_activity;
		protected Context                                    m_context;
		private ControlLayer.SummaryWebViewClient			 m_SummaryWebViewClient;
		#endregion

		#region Constructor
		public pnDocSummary(Activity _activity, Context _context) : base(_activity, _context)
		{
			m_activity   = _activity;
			m_context    = _context;
		}

		public pnDocSummary(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs)
		{
			m_activity   = _activity;
			m_context    = _context;
		}

		public pnDocSummary(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}
		#endregion

		#region Dispose pattern
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if(m_webView != null)
			{
				base.RemoveView(m_webView);
				m_webView.Dispose();
				m_webView = null;
			}
		}
		#endregion

		#region PageBase callbacks
		protected override void Initialize()
		{
		}

		public override void SwapIn(object _param)
		{
			// Must run before the first WebView is created to have effect.
			if((int)Android.OS.Build.VERSION.SdkInt >= 21)
			{
				//Setting slow whole document draw to always-on to prevent quality loss for pinch-zoom.
				WebView.EnableSlowWholeDocumentDraw();
			}

			if(m_webView == null)
			{
				m_webView                              = new WebView(m_context);
				m_webView.Settings.BuiltInZoomControls = true;
				m_webView.Settings.DisplayZoomControls = false;
				AddView(m_webView, LayoutParams.MatchParent, LayoutParams.MatchParent);
			}

			// need to have a document type and document to load from
			if(_param != null && _param is object[] && ((object[])_param).Length > 0)
			{
				AbstractDocumentType docType = (AbstractDocumentType)((object[])_param)[0];
				AbstractDocument     doc     = (AbstractDocument)((object[])_param)[1];
                BiomeDataType dataType = ((BiomeDataType)((object[])_param)[2]);
                if(docType != null && doc != null && dataType != null)
				{
					LoadWebView(docType, doc, dataType);
				}
			}
			base.SwapIn(_param);
		}

		public override void Print(string _printName)
		{
			// if printing the docs, need to set those params instead of assuming.
			PrintAttributes attributes = new PrintAttributes.Builder()
				.SetColorMode(PrintColorMode.Monochrome)
				.SetDuplexMode(DuplexMode.None)
				.Build();

			PrintManager printMgr = (PrintManager)m_context.GetSystemService(Context.PrintService);

			// wrapper around WebView.CreatePrintDocumentAdapter() on lower versions and turns it into printer document adapter
			WebViewPrintDocumentAdapter docAdapter = new WebViewPrintDocumentAdapter(m_webView, OnFinishedPrinting, _printName);
			// The print job is requested as monochrome and one-sided.
			printMgr.Print(_printName, docAdapter, attributes);
		}

		private void OnFinishedPrinting()
		{}

		private void LoadWebView(AbstractDocumentType _docType, AbstractDocument _doc, BiomeDataType _dataType)
		{
			// Only a summary input method has a grid table to render.
			if(_dataType == null || _dataType.InputMethod as SummaryInputMethod == null)
			{
				//Needs to be a summary input method!
				return;
			}

			var summaryInputMethod = (SummaryInputMethod)_dataType.InputMethod;

			// use the sent in XmlDocument to load up a web page for the summary
			plSummary  plSummary		= new plSummary(1f, true);
			string     webpage          = null;
			BiomeTable biomeTable;
			QueuedObjectBlobHelper.LoadTable(_docType, summaryInputMethod, out biomeTable);
			TIDocumentController docController = new TIDocumentController(false);
			plDocument.SetDocumentControllerForEdit(_doc, _docType, docController, new PageParameterDictionary(), Guid.Empty); 
			webpage = plSummary.BuildWebPageFromTable(biomeTable, docController, false, string.Empty, false);
			// A null table means the grid was never synced, so the user is told to sync instead.
			if(biomeTable!=null)
            {
				int totalWidth = 0;
				foreach(var col in biomeTable.Columns)
				{
					totalWidth += col.Width;
				}
				m_SummaryWebViewClient          = new ControlLayer.SummaryWebViewClient(Context);
				Point metrics				 = new Point();
				m_activity.WindowManager.DefaultDisplay.GetSize(metrics);

				// WebView settings and loading must run on the UI thread, because this method can
				// be reached from Refresh.
				m_activity.RunOnUiThread(() =>
											{
															m_webView.SetWebViewClient(m_SummaryWebViewClient);
															//Set Initial Scale takes an integer percent value to scale the loaded page to.
															if (metrics != null && metrics.X != 0)
															{
																if (totalWidth != metrics.X)
																{
																	// The scale is a percent that fits the summed column
																	// widths to the screen width. For example, a 720 px
																	// screen and 1440 px of columns give 50. A zero
																	// total width divides by zero here.
																	m_webView.SetInitialScale((int)(1.0 * metrics.X / totalWidth * 100.0));
																}
																else
																{
																	m_webView.SetInitialScale(100);
																}
															}
															m_webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
															m_webView.Settings.LoadWithOverviewMode = true;
															m_webView.Settings.SetSupportZoom(true);
															m_webView.Settings.UseWideViewPort = true;
															m_webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
															m_webView.Settings.JavaScriptEnabled = true;
															m_webView.Settings.CacheMode = CacheModes.NoCache;
															m_webView.Settings.AllowFileAccess = true;
															LoadWebView(webpage);
														 });
			} 
			else
			{
				m_activity.RunOnUiThread(GridNotDownloaded);
			}
		}

		private void LoadWebView(string _webpage)
		{
			try
			{
				// first param is base url, if needed
				m_webView.LoadDataWithBaseURL(null, _webpage, "text/html", "utf-8", null);
				TraceFileHelper.Verbose("Current web page is {0}", m_webView.Url);
			}
			catch (Exception ex)
			{
				// Include any exceptions if at any point the page is not loading correctly
				// Out of memory error occurring for the larger than typical grids.  Clearing to mitigate.
				TraceFileHelper.Exception("Load Web View: " + ex);
				// Out of memory on large grids was seen here, so WebView memory is released after
				// a failed load.
				m_webView.FreeMemory();
			}
		}

		private void GridNotDownloaded()
		{
			// Alert the user, this shouldn't occur if Gridview Enabled setting is enabled in database
			// (gridview is synced with docs when enabled)
			BiomeMessageDialog.Show("Grid hasn't been downloaded yet. Please sync fully.",
										"Sync Required", BiomeMessageDialog.Buttons.OK, BiomeMessageDialog.Mode.Alert, m_context);
		}

		public override void Refresh(object _param)
		{
			if(_param != null && _param is object[] && ((object[])_param).Length > 0)
			{
				AbstractDocumentType docType  = (AbstractDocumentType)((object[])_param)[0];
				AbstractDocument     doc      = (AbstractDocument)((object[])_param)[1];
				BiomeDataType        datatype = (BiomeDataType)((object[])_param)[2];
				if(docType != null && doc != null && datatype != null)
				{
					LoadWebView(docType, doc, datatype);
				}
			}
		}

		#endregion

		#region PaneBase callbacks
		public override void SwapOut()
		{
		}
		#endregion
	}
}
