/*
 * Wraps the WebView's own print adapter so that printing can report completion: each
 * PrintDocumentAdapter callback is forwarded unchanged to the wrapped adapter, and after OnFinish
 * the optional callback runs.
 */
using Android.Content;
using Android.OS;
using Android.Print;
using Android.Webkit;

namespace DalviTor
{
	internal class WebViewPrintDocumentAdapter : PrintDocumentAdapter
	{
		// Callback method that blocking code can call when it and the printer adapter are done
		public delegate void PrintingFinished();

		private PrintDocumentAdapter      m_adapter;
		private WebView                   m_webView;
		private PrintingFinished          m_callback;

		public WebViewPrintDocumentAdapter(WebView _webView, PrintingFinished _callback, string _documentName = "Grid")
		{
			m_webView    = _webView;

			// create the appropriate adapter based on the Android version
			m_adapter    = (int)Android.OS.Build.VERSION.SdkInt >= 21 ? m_webView.CreatePrintDocumentAdapter(_documentName) : m_webView.CreatePrintDocumentAdapter();

			m_callback   = _callback;
		}
		
		#region PrintDocumentAdapter callbacks
		public override void OnStart()
		{
			m_adapter.OnStart();
		}

		public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
		{
			m_adapter.OnLayout(oldAttributes, newAttributes, cancellationSignal, callback, extras);
		}

		public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
		{
			m_adapter.OnWrite(pages, destination, cancellationSignal, callback);
		}

		public override void OnFinish()
		{
			m_adapter.OnFinish();

			// Runs after the wrapped adapter has finished; a null callback is allowed and is
			// skipped.
			if(m_callback != null)
				m_callback();
		}
		#endregion
	}
}
