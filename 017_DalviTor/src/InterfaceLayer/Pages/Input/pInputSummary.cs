/*
 * Shows a grid summary as generated HTML in a WebView, lets the user tap cells to jump to
 * questions, prints the page, and can capture the rendered grid as an image answer. Loading builds
 * the HTML from a table and scales it to the display width. DoneLoading and SwappingOut_proc
 * restore and save scroll, scale and the selected cell through the current input's NavParams. On
 * Next, the page either prints or, if a "Snapshot" identifier is set, reloads with a JavaScript
 * bridge. The bridge calls createSnapshot, which stores the bitmap as an answer and then advances.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Input;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.GridViews;
using System;
using System.ComponentModel;
using System.IO;
using System.Timers;
using DalviTor.ControlLayer;
using DalviTor.PresentationLayer;
using Color = Android.Graphics.Color;
using Math = System.Math;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenLayout | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation
	| ConfigChanges.ScreenSize)]
	public class pInputSummary : pInputBase
	{
		#region Properties
		/// <summary>
		/// Identifier key whose value names a question; that question's answer becomes the printed
		/// PDF name in GetPDFFilename.
		/// </summary>
		protected const string IDENT_PDFFILENAME = "PDFFileName";
		/// <summary>
		/// Skin path passed to Skin for the print button added in SetupBottle.
		/// </summary>
		public const string BTN_PRINT = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_PrintGrid";

		#region Member Variables
		private WebView m_webView;
		private SummaryWebViewClient m_SummaryWebViewClient;
		private InputBank.InputNav m_inputNav;
		private BiomeTimer m_timer;
		/// <summary>
		/// Scroll offsets read from NavParams in DoneLoading and applied in HandleElapsed.
		/// </summary>
		private int m_nScrollToX;
		private int m_nScrollToY;
		/// <summary>
		/// Saved zoom as a percentage (WebView.Scale * 100); PageFinished reapplies it only when
		/// nonzero.
		/// </summary>
		private int m_scale;
		/// <summary>
		/// Initial scale that fits the summed column width to the display width, computed in
		/// LoadWebView.
		/// </summary>
		private int m_adjustedScale;
		/// <summary>
		/// First WebView width seen after a load; set only while it is still zero.
		/// </summary>
		private int m_initialWidth;
		private bool m_goNext;
		/// <summary>
		/// An empty GUID means no cell is selected, and the JavaScript highlight calls are then
		/// skipped; the type string is the argument actually passed to those calls.
		/// </summary>
		private Guid m_selectedQuestionGuid = Guid.Empty;
		private string m_selectedQuestionType = "";
		#endregion
		#endregion
		#region Constructor
		public pInputSummary()
		{
		}

		public pInputSummary(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		#endregion

		/// <summary>
		/// Stays true until a snapshot has been stored, so createSnapshot and m_btn4_Click capture
		/// at most once per page instance.
		/// </summary>
		private bool m_takeSnapshot = true;

		#region Methods

		#region Overridden

		protected override void CreateLayout()
		{
			base.CreateLayout();

			// Lets Draw render the whole document, not just the visible part, which CreateSnapshot
			// needs; Android requires this before any WebView is created, so it precedes the
			// constructor below.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
			{
				WebView.EnableSlowWholeDocumentDraw();
			}

			m_webView = new WebView(this);
			// Pinch zoom stays available while the on-screen zoom buttons are hidden.
			m_webView.Settings.BuiltInZoomControls = true;
			m_webView.Settings.DisplayZoomControls = false;

			LinearLayout.LayoutParams lpBrowser = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

			m_content.AddView(m_webView, lpBrowser);

			// This timer is required to ensure we JUST loaded our web page before continuing.
			m_timer = new BiomeTimer(500);
			m_timer.Elapsed += HandleElapsed;
		}

		/// <summary>
		/// Posts the scroll restore and selected-cell flash to the UI thread, then unhooks and
		/// disposes the timer so this runs only on the first tick.
		/// </summary>
		private void HandleElapsed(object sender)
		{
			try
			{
				RunOnUiThread(delegate
				{
					// Reset Our X/Y position.
					m_webView.ScrollTo(m_nScrollToX, m_nScrollToY);
					FlashSelectedQuestion();
				});

				m_timer.Stop();
				m_timer.Elapsed -= HandleElapsed;
				m_timer.Dispose();
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Carry out additional initialization of the page
		/// </summary>
		protected override void Initialize(PageState _psState)
		{
			// Any failure reading CurrentInput is swallowed, leaving m_inputNav null; LoadWebView,
			// SwappingOut_proc and DoneLoading test for that.
			base.Initialize(_psState);

			// Get the CURRENT input.
			if (CurrentState.InputBankMembership != null)
			{
				try
				{
					m_inputNav = CurrentState.InputBankMembership.CurrentInput;
				}
				catch
				{
					// Don't care.
				}
			}
		}

		protected override void SetupBottle()
		{
			base.SetupBottle();

			// The print button is added unless the question type carries "HidePrintButton"; idx is
			// the count before adding, so it indexes the new button.
			if (m_aqtQuestionType.Identifiers.ContainsKey("HidePrintButton") == false)
			{
				// Add Print button to the BottleLocationTwo
				int idx = m_btn2.Bottle.Count;
				m_btn2.Bottle.AddButton(this);

				m_btn2.Bottle[idx].IsAllowedInMore = true;

				m_btn2.Bottle[idx].Skin(BTN_PRINT);
				m_btn2.Bottle[idx].Click += btn_PrintClick;
			}
		}

		/// <summary>
		/// Exported to Java under this name so page script can reach it; any failure is logged and
		/// the page still advances, so a broken snapshot never blocks navigation.
		/// </summary>
		[Android.Webkit.JavascriptInterface]
		[Java.Interop.Export("createSnapshot")]
		public void createSnapshot()
		{
			try
			{
				if (m_takeSnapshot)
				{
					CreateSnapshot(m_aqtQuestionType.Identifiers["Snapshot"]);
				}
			}
			catch (Exception ex)
			{
				// Snapshot failed, we proceed to next page w/ no Grid answer for our ref id.
				TraceFileHelper.Exception("CreateSnapshot failed in " + m_aqtQuestionType.Name + ", " + ex.Message);
				TraceFileHelper.Exception(ex);
				base.m_btn4_Click(this, null);
			}
		}

		/// <summary>
		/// Measuring with Unspecified specs gives the full content size rather than the screen
		/// size, and Layout applies it before drawing into an ARGB bitmap. The target question is
		/// found by its BON identifier. If the question type or the question is missing, the method
		/// logs and advances without an answer. Otherwise it writes the bitmap to a temp file,
		/// prepares a blob, attaches it as the answer, clears the snapshot flags and advances.
		/// </summary>
		private void CreateSnapshot(string _bonId)
		{
			// Get the width and height of the view normally if, measure and layout are not called on this view
			m_webView.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified),
					View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
			m_webView.Layout(0, 0, m_webView.MeasuredWidth, m_webView.MeasuredHeight);

			// Create the bitmap
			Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(m_webView.MeasuredWidth,
					m_webView.MeasuredHeight, Android.Graphics.Bitmap.Config.Argb8888);

			// Render the view at the size we've specified above
			Canvas bigcanvas = new Canvas(bitmap);
			m_webView.Draw(bigcanvas);

			Guid documentGuid = Guid.Empty;
			Guid documentTypeGuid = Guid.Empty;
			GetPageParam<Guid>(ref documentGuid, "DOCUMENT_GUID");
			GetPageParam<Guid>(ref documentTypeGuid, "DOCUMENT_TYPE_GUID");

			QuestionType qtQuestionType = QuestionHelper.FindQuestionTypeByBONIdentifier(DocumentType.AllQuestionTypes, _bonId);

			if (qtQuestionType == null)
			{
				TraceFileHelper.Warning("Could not find QuestionType " + _bonId + " in DocumentType " + DocumentType.Name);
				base.m_btn4_Click(this, null);
				return;
			}

			Question photo = QuestionHelper.FindQuestionByBONIdentifier(Document.AllQuestions, DocumentType.AllQuestionTypes, _bonId);

			if (photo == null)
			{
				TraceFileHelper.Warning(String.Format("Could not find Question {0} in Document {1} {2}", _bonId, Document.TypeName, Document.Guid));
				base.m_btn4_Click(this, null);
				return;
			}

			// Existing answers are cleared so the question ends up holding only the new snapshot.
			if (photo.Answers != null && photo.Answers.Count > 0)
			{
				// Remove all prior answers that have been added to this response
				photo.Answers.Clear();
			}

			// A fresh GUID gives each snapshot its own temp file name.
			var filename = System.IO.Path.Combine(FileSystem.GetTempPath(), System.Guid.NewGuid().ToString() + ".jpg");

			using (System.IO.Stream os = File.Open(filename, FileMode.OpenOrCreate))
			{
				ImageFormat format = MIMETypeHelper.MIMETypeToImageFormat(MIMETypes.PNG);
				ImageHelper.SaveBitmap(bitmap, os, format, 100);
			}

			var blob = new BlobPointer(filename);
			blob.Description = m_aqtQuestionType.Name;

			var blobManager = MobileCoreController.GetInstance().BlobManager;

			blob.HasEverBeenPersisted = false;
			blob.SetConstraints(qtQuestionType, (AbstractDocument)Document, (AbstractDocumentType)DocumentType);
			blobManager.PrepBlob(blob, true, true);

			QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(photo, blob);

			// Remove our temp file.
			if (File.Exists(filename))
			{
				// The temp file is removed only after the blob has been prepared and attached from
				// its path.
				File.Delete(filename);
			}

			// Clearing both flags before advancing keeps a later Next from starting another
			// capture.
			m_inputNav.NavParams["SNAPSHOT"] = false;
			m_takeSnapshot = false;
			base.m_btn4_Click(this, null);
		}

		/// <summary>
		/// Next has three paths: auto-print when GRID_AUTO_PRINT is present, a snapshot reload when
		/// "Snapshot" is present and not yet taken, and otherwise the normal base navigation.
		/// </summary>
		protected override void m_btn4_Click(object _sender, EventArgs _e)
		{
			if (m_aqtQuestionType.Identifiers.ContainsKey("GRID_AUTO_PRINT"))
			{
				m_goNext = true;
				Print();
				return;
			}

			// The snapshot path returns without advancing; advancing happens later, from
			// CreateSnapshot. If the reload throws, control falls through to the normal advance
			// below.
			if (m_aqtQuestionType.Identifiers.ContainsKey("Snapshot") && m_takeSnapshot)
			{
				try
				{
					m_inputNav.NavParams["SNAPSHOT"] = true;
					// Overview mode is toggled off and on, and initial scale is reset to 0
					// (automatic), so the snapshot reload fits the whole page.
					m_webView.Settings.LoadWithOverviewMode = false;
					m_webView.Settings.LoadWithOverviewMode = true;
					m_webView.SetInitialScale(0);

					LoadWebView(true);
					return;
				}
				catch(Exception exc)
				{
					TraceFileHelper.Exception("Failed to create Grid " + m_aqtQuestionType.Name + " snapshot, " + exc.Message);
					TraceFileHelper.Exception(exc);
				}
			}
			m_goNext = false;
			base.m_btn4_Click(_sender, _e);
		}

		private void btn_PrintClick(object sender, EventArgs e)
		{
			Print();
		}

		private void OnFinishedPrinting()
		{
			m_webView.SetInitialScale(0);
		}

		/// <summary>
		/// The highlight is cleared first so it does not appear on paper; the job prints monochrome
		/// and single-sided, and OnFinishedPrinting resets the initial scale afterwards.
		/// </summary>
		private void Print()
		{
			RunOnUiThread(delegate { ResetSelectedQuestion(); }); // Reset background color.

			var printAttributes = new PrintAttributes
				.Builder().SetColorMode(PrintColorMode.Monochrome).SetDuplexMode(DuplexMode.None).Build();

			var printManager = (PrintManager)GetSystemService(PrintService);
			var printAdapter = new WebViewPrintDocumentAdapter(m_webView, OnFinishedPrinting, GetPDFFilename());
			printManager.Print("Print Job", printAdapter, printAttributes);
		}

		/// <summary>
		/// The default name is the document type name plus the current time formatted "MM.dd.yyyy
		/// hhmm tt". It is used when the identifier is missing or empty, or when the named answer
		/// is null or an empty string. A non-empty answer must be a string and is passed through
		/// GetSafeFilename.
		/// </summary>
		protected string GetPDFFilename()
		{
			string PDFName = DocumentType.Name + " - " + DateTime.Now.ToString("MM.dd.yyyy hhmm tt");
			if (m_aqtQuestionType.Identifiers.ContainsKey(IDENT_PDFFILENAME) == false)
				return PDFName;
			string Ident = m_aqtQuestionType.Identifiers[IDENT_PDFFILENAME];
			if (String.IsNullOrEmpty(Ident))
				return PDFName;
			object answer = QuestionHelper.GetAnswer((AbstractDocumentType)DocumentType, (AbstractDocument)Document, Ident, false);
			if (answer == null)
				return PDFName;
			return FileSystem.GetSafeFilename(string.IsNullOrEmpty((string)answer) ? PDFName : (string)answer);
		}

		#endregion

		#region Privates

		private void LoadWebView(bool _createSnapshot = false)
		{
			// Create the HTML page for the current grid and selected question.
			plSummary verNumHandler = new plSummary(1f, false);
			// Restores the selection that SwappingOut_proc stored, so the rebuilt page can
			// highlight it.
			if (m_inputNav != null && m_inputNav.NavParams.ContainsKey("SUMMARY_SELECTED_CELL"))
				m_selectedQuestionGuid = (System.Guid)m_inputNav.NavParams["SUMMARY_SELECTED_CELL"];

			if (m_inputNav != null && m_inputNav.NavParams.ContainsKey("SUMMARY_SELECTED_CELL_TYPE"))
				m_selectedQuestionType = (string)m_inputNav.NavParams["SUMMARY_SELECTED_CELL_TYPE"];

			verNumHandler.CellSelected += new plSummary.CellSelectedHandler(summary_CellSelected);

			QueuedObjectBlobHelper.LoadTable(DocumentType, (SummaryInputMethod)m_bdtType.InputMethod, out BiomeTable table);

			// The final argument is true only when a cell type is selected.
			string webpage = verNumHandler.BuildWebPageFromTable(table, DocController, _createSnapshot, m_selectedQuestionType, m_selectedQuestionType != string.Empty);

			if (table != null)  // We don't have a table, means we don't have a grid.  Can't load it now.
			{
				// The summed column width is the page's natural width. For example, a
				// 1080-pixel-wide display with columns totalling 1440 gives 1080/1440 × 100 = 75
				// as the initial scale.
				int totalWidth = 0;
				foreach (BiomeColumn column in table.Columns)
				{
					totalWidth += column.Width;
				}

				m_SummaryWebViewClient = new SummaryWebViewClient(this);
				m_SummaryWebViewClient.GoToQuestion += m_SummaryWebViewClient_GoToQuestion;
				m_SummaryWebViewClient.PageFinished += m_SummaryWebViewClient_PageFinished;

				var metrics = new Point();
				WindowManager.DefaultDisplay.GetSize(metrics);

				RunOnUiThread(delegate
				{
					m_webView.SetWebViewClient(m_SummaryWebViewClient);

					if (metrics != null && metrics.X != 0)
					{
						if (totalWidth != metrics.X)
						{
							m_adjustedScale = (int)(((double)metrics.X / totalWidth) * 100);
							m_webView.SetInitialScale(m_adjustedScale);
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
					if (_createSnapshot == true)
					{
						// The bridge is exposed as "Device" only for snapshot loads, so page
						// script can call back into createSnapshot.
						m_webView.AddJavascriptInterface(new DeviceFunctions(this, m_webView), "Device");
					}
					m_webView.Settings.CacheMode = CacheModes.NoCache;
					m_webView.Settings.AllowFileAccess = true;

					LoadWebView(webpage);

					if (m_initialWidth == 0)
						m_initialWidth = m_webView.Width;
				});
			}
			else
			{
				RunOnUiThread(GridNotDownloaded);
			}
		}

		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			base.Loading(sender, e);
			LoadWebView(false);
		}

		/// <summary>
		/// Reapplies the zoom saved before the page was swapped out, once the page has finished
		/// loading.
		/// </summary>
		private void m_SummaryWebViewClient_PageFinished(WebView view, string url)
		{
			//Android v29.0.3 has issues with our 3rd row buttons, they aren't quite off the screen but
			//we need to just bump it out of view.
			if (m_scale != 0)
				view.SetInitialScale(m_scale);
		}

		private void GridNotDownloaded()
		{
			BiomeMessageDialog.Show("Grid hasn't been downloaded yet. Please sync fully.", "Sync Required", BiomeMessageDialog.Buttons.ok, BiomeMessageDialog.Mode.Closing, this);
		}

		/// <summary>
		/// Loads the generated HTML with no base URL; if loading throws, the error is logged and
		/// the WebView's memory is freed.
		/// </summary>
		private void LoadWebView(string _webpage)
		{
			try
			{
				m_webView.LoadDataWithBaseURL(null, _webpage, "text/html", "utf-8", null);
				TraceFileHelper.Verbose("Current web page is {0}", new object[] { m_webView.Url });
			}
			catch(Exception exception)
			{
				TraceFileHelper.Exception("Load Web View: " + exception.ToString());
				m_webView.FreeMemory();
			}
		}

		/// <summary>
		/// Link taps from the web view client are ignored while PreventNext is set; otherwise the
		/// selection is recorded, so SwappingOut_proc saves it, and the app navigates to the
		/// question.
		/// </summary>
		private void m_SummaryWebViewClient_GoToQuestion(Guid _questionTypeGuid, string _type)
		{
			if (PreventNext == false)
			{
				m_selectedQuestionGuid = _questionTypeGuid;
				m_selectedQuestionType = _type;
				GoToQuestion(_questionTypeGuid, m_aqtQuestionType.Guid, false);
			}
		}

		/// <summary>
		/// Forwards only Android views to the typed overload; other objects are ignored.
		/// </summary>
		private void summary_CellSelected(object _selectedView)
		{
			if (_selectedView is Android.Views.View)
				summary_CellSelected(_selectedView as View);
		}

		/// <summary>
		/// Only enabled cells with a question type GUID and NavOnTouch set trigger navigation.
		/// </summary>
		private void summary_CellSelected(View _selectedView)
		{
			if (_selectedView is NormelorBorderTextView)
			{
				NormelorBorderTextView bbtvView = _selectedView as NormelorBorderTextView;
				if (bbtvView != null && bbtvView.Enable && bbtvView.QuestionTypeGuid != Guid.Empty && bbtvView.NavOnTouch)
				{
					// Navigate to the question for the selected grid cell
					GoToQuestion(bbtvView.QuestionTypeGuid, m_aqtQuestionType.Guid, false);
					return;	// Data Girid will automatically know to go to the next item
				}
			}
		}

		/// <summary>
		/// Tears the WebView down (stop, free memory, destroy, dispose) and nulls it, disposes the
		/// client, then forces a garbage collection.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);

			// Cleanup our web view.
			if (m_webView != null)
			{
				m_webView.StopLoading();
				m_webView.FreeMemory();
				m_webView.Destroy();
				m_webView.Dispose();
				m_webView = null;
			}

			if (m_SummaryWebViewClient != null)
			{
				m_SummaryWebViewClient.Dispose();
				m_SummaryWebViewClient = null;
			}

			System.GC.Collect();
		}

		/// <summary>
		/// The page's only output is its field name set to Tristate.False.
		/// </summary>
		protected override PageParameterDictionary FormulateOutput()
		{
			PageParameterDictionary output = new PageParameterDictionary();
			output.AddInputParameter(m_strFieldName, Tristate.False);
			return output;
		}

		/// <summary>
		/// Used to give the page a chance to reestablish itself after a Tombstone or re-entry
		/// </summary>
		protected override void SetForReentry()
		{
		}

		/// <summary>
		/// Zoom percentage, never below 100. For example, 1500/1000 gives 150, while 800/1000 is
		/// raised to 1 and gives 100.
		/// </summary>
		private int getScale(int _webWidth, int _width)
		{
			return Convert.ToInt32(Math.Max((float)_webWidth/(float) _width, 1) * 100);
		}

		/// <summary>
		/// Returns the display's scaled font density and writes it to the trace log.
		/// </summary>
		private float Scale()
		{
			var density = this.Resources.DisplayMetrics.ScaledDensity;
			TraceFileHelper.Exception("+++++++   Scale: " + density.ToString());
			return density;
		}

		/// <summary>
		/// Saves scroll offsets, zoom percentage and the selected cell into NavParams so a later
		/// visit can restore them.
		/// </summary>
		protected override void SwappingOut_proc()
		{
			base.SwappingOut_proc();

			try
			{
				if (m_webView != null && m_inputNav != null)
				{
					m_inputNav.NavParams["HSCROLL_POS"] = m_webView.ScrollX;
					m_inputNav.NavParams["VSCROLL_POS"] = m_webView.ScrollY;
					m_inputNav.NavParams["SCALE_POS"] = (int)(m_webView.Scale * 100);
					m_inputNav.NavParams["SUMMARY_SELECTED_CELL"] = m_selectedQuestionGuid;
					m_inputNav.NavParams["SUMMARY_SELECTED_CELL_TYPE"] = m_selectedQuestionType;
				}
			}
			catch (Exception exception)
			{
				TraceFileHelper.Exception(exception);
			}
		}

		/// <summary>
		/// SCALE_POS is read only when both scroll keys exist, because SwappingOut_proc writes all
		/// three together; any cast or lookup failure is logged.
		/// </summary>
		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			base.DoneLoading(sender, e);

			try
			{
				if (m_inputNav != null && m_inputNav.NavParams.ContainsKey("HSCROLL_POS") && m_inputNav.NavParams.ContainsKey("VSCROLL_POS"))
				{
					m_nScrollToX = (int)m_inputNav.NavParams["HSCROLL_POS"];
					m_nScrollToY = (int)m_inputNav.NavParams["VSCROLL_POS"];
					m_scale = (int)m_inputNav.NavParams["SCALE_POS"];
				}
			}
			catch (Exception exception)
			{
				TraceFileHelper.Exception(exception);
			}
		}

		/// <summary>
		/// Calls the page's FlashSelectedQuestion script with the selected cell type, but only when
		/// a cell is selected.
		/// </summary>
		private void FlashSelectedQuestion()
		{
			if (m_selectedQuestionGuid != Guid.Empty)
				m_webView.LoadUrl(string.Format("javascript: FlashSelectedQuestion('{0}');", m_selectedQuestionType));
		}

		/// <summary>
		/// Calls the page's ResetBGColor script to undo the highlight; it is skipped when no cell
		/// is selected.
		/// </summary>
		private void ResetSelectedQuestion()
		{
			if (m_selectedQuestionGuid != Guid.Empty)
				m_webView.LoadUrl(string.Format("javascript: ResetBGColor('{0}');", m_selectedQuestionType));
		}

		#endregion

		#endregion

	}

	/// <summary>
	/// JavaScript bridge object; the context passed in must be a pInputSummary, because CallCSharp
	/// casts it to that type to start the snapshot.
	/// </summary>
	public class DeviceFunctions : Java.Lang.Object
	{
		readonly Context _context;
		readonly WebView _view;

		public DeviceFunctions(Context context, WebView view)
		{
			_context = context;
			_view = view;
		}

		[Java.Interop.Export]
		[Android.Webkit.JavascriptInterface]
		public void CallCSharp()
		{
			((pInputSummary)_context).createSnapshot();
		}
	}
}
