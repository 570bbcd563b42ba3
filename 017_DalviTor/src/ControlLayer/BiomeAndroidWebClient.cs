/*
 * Serves pages to an Android WebView and reports what happens to them. Each request whose host
 * contains "localhost" is answered from the app's asset folder "web". Every other request goes to
 * the WebView's default handling. Load errors, finished pages and URL-override decisions are
 * passed on through the three events, each raised before the base WebViewClient behaviour runs.
 * The nested LoggingChromeClient sends the page's JavaScript console output to the trace log.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using seldaVel.Controllers;
using NorreRex.Helpers;
using NorreRex.Objects.EventArguments;

namespace DalviTor.ControlLayer
{
	public class BiomeAndroidWebClient : WebViewClient
	{
		public event EventHandler<ErrorReceivedArgs> ErrorReceived;
		public event EventHandler<StringMessageEventArgs> PageFinishedLoading;
        public event EventHandler<ShouldOverrideUrlLoadingArgs> ShouldOverrideUrlLoadingHandler;
		private AssetManager m_am;
		/// <summary>
		/// Prefix added to a request's local path to find its asset; the asset manager resolves it
		/// relative to the asset root.
		/// </summary>
		private const string curDir = "web";
		
		Context Context;
		
		public BiomeAndroidWebClient(Context _context, AssetManager _am)
		{
			Context = _context;			
		    m_am = _am;
		}

		/// <summary>
		/// Subscribers are notified first, and the base handler then runs whether or not any
		/// subscriber exists.
		/// </summary>
		public override void OnReceivedError (WebView view, ClientError errorCode, string description, string failingUrl)
		{
			if(ErrorReceived != null)
			{
				ErrorReceived(this, new ErrorReceivedArgs(view, errorCode, description, failingUrl));
			}
			
			base.OnReceivedError (view, errorCode, description, failingUrl);
		}
		
		public override WebResourceResponse ShouldInterceptRequest (WebView view, string url)
		{                           
            // When the "LogCookies" setting is on (it defaults to false), the cookies for the URL
            // are logged on every intercepted request, including requests that are later served
            // from assets.
            if (NorreRex.Helpers.Config.GetBoolean("LogCookies", false))
            {
                AndroidCookieController acController = new AndroidCookieController();
                var cookies = acController.GetCurrentCookies(url);
                TraceFileHelper.Verbose("Found {0} cookies for {1}", cookies.Count(), url);
                foreach (var cookie in cookies)
                {
                    TraceFileHelper.Verbose("Cookie {0} : {1}", cookie.Name, cookie.Value);
                }
            }
			Uri uri = new Uri(url);
			
            // Only hosts containing "localhost" are served from the APK assets; every other host
            // is loaded normally.
            if (uri.Host.Contains(@"localhost"))
            {
            			
                try
                {
                    string loadFromPath = curDir + uri.LocalPath;
                    TraceFileHelper.Verbose("Uri new {0}", uri);

                    string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(MimeTypeMap.GetFileExtensionFromUrl(loadFromPath));
                    System.IO.Stream stream = m_am.Open(loadFromPath);             
                    // Every served asset is labelled UTF-8, whatever its type. The open asset
                    // stream is handed to the response for the WebView to read.
                    return new WebResourceResponse(mimeType, "UTF-8", stream);
                }
                catch (Exception ex)
                {
                    // An asset that is missing or cannot be opened is only logged, and control
                    // falls through to the base handler below.
                    TraceFileHelper.Exception(ex);
                }

            }
			return base.ShouldInterceptRequest (view, url);
		}
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // All subscribers share one args object, so the load is consumed when Overriden is
            // true after every handler has run; otherwise the base decides.
            if (ShouldOverrideUrlLoadingHandler != null)
            {
                ShouldOverrideUrlLoadingArgs args = new ShouldOverrideUrlLoadingArgs(view, url);

                ShouldOverrideUrlLoadingHandler(this, args);

                if (args.Overriden)
                    return true;
            }
            return base.ShouldOverrideUrlLoading(view, url);
        }
		public override void OnPageFinished (WebView view, string url)
		{
            TraceFileHelper.Verbose("Finished loading {0}", url);
			if(PageFinishedLoading != null)
			{
				PageFinishedLoading(this, new StringMessageEventArgs(url));
			}
			base.OnPageFinished(view, url);
		}
		
		/// <summary>
		/// A chrome client that writes each console message with its line and source to the verbose
		/// trace, then returns the base result.
		/// </summary>
		public class LoggingChromeClient : WebChromeClient
    	{
			public override bool OnConsoleMessage (ConsoleMessage cm)
		    {
		      TraceFileHelper.Verbose("-- Console -- " + cm.Message() +  " -- From line " + cm.LineNumber() + " of " + cm.SourceId());

		      return base.OnConsoleMessage(cm);
		    }
		}

        public class ShouldOverrideUrlLoadingArgs : EventArgs
        {
            public WebView WebView { get; set; }
            public string Url { get; set; }
            public bool Overriden { get; set; }
            public ShouldOverrideUrlLoadingArgs(WebView _view, string _url)
            {
                WebView = _view;
                Url = _url;
                // Starts false, so a subscriber must set it to true to stop the WebView from
                // loading the URL.
                Overriden = false;
            }
        }

        public class ErrorReceivedArgs : EventArgs
        {
            public WebView WebView { get; set; }
            public ClientError ErrorCode { get; set; }
            public string Description { get; set; }
            public string FailingUrl { get; set; }

            public ErrorReceivedArgs(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                WebView = view;
                ErrorCode = errorCode;
                Description = description;
                FailingUrl = failingUrl;
            }
        }
		
	}
}
