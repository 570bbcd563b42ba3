// Stands in for Android.Webkit (WebView, WebSettings, WebViewClient, WebChromeClient, CookieManager …) of Mono.Android:
// no rendering; a WebView keeps what it was given to load and runs its client's page callbacks on the main loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Android.Content;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum CacheModes { Default = -1, Normal = 0, NoCache = 2}

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool AllowFileAccess { get; set; } = true;
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public LayoutAlgorithm LayoutAlgorithmValue { get; private set; } = LayoutAlgorithm.Normal;
        public void SetLayoutAlgorithm(LayoutAlgorithm l) => LayoutAlgorithmValue = l;
        public void SetSupportZoom(bool support) => SupportZoom = support;
        public bool SupportZoom { get; private set; } = true;
        public void SetAppCacheEnabled(bool flag) { }
        public enum LayoutAlgorithm { Normal = 0, SingleColumn = 1}
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => ShouldInterceptRequest(view, request?.Url?.ToString());
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }

    public enum ClientError { Unknown = -1, Connect = -6, Timeout = -8, File = -13}

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public ClientError ErrorCode { get; set; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }
        public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> responseHeaders, Stream data) : this(mimeType, encoding, data) { StatusCode = statusCode; ReasonPhrase = reasonPhrase; }
        public string MimeType { get; set; }
        public string Encoding { get; set; }
        public Stream Data { get; set; }
        public int StatusCode { get; private set; } = 200;
        public string ReasonPhrase { get; private set; } = "OK";
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        public ConsoleMessage(string message, string sourceId, int lineNumber, MessageLevel messageLevel) { text = message; source = sourceId; line = lineNumber; level = messageLevel; }
        readonly string text, source; readonly int line; readonly MessageLevel level;
        public string Message() => text;
        public string SourceId() => source;
        public int LineNumber() => line;
        public enum MessageLevel { Log = 1, Warning = 2, Error = 3, Debug = 4 }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnReceivedTitle(WebView view, string title) { }
    }

    /// <summary>Keeps the URL or HTML it is given; loading runs the client's start/finish callbacks on the main loop.</summary>
    public class WebView : Android.Widget.AbsoluteLayout
    {
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
        readonly List<string> history = new List<string>();
        WebViewClient client = new WebViewClient();
        WebChromeClient chrome = new WebChromeClient();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static void EnableSlowWholeDocumentDraw() { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Title { get; private set; }
        /// <summary>The HTML given to LoadData/LoadDataWithBaseURL (null after LoadUrl).</summary>
        public string LoadedData { get; private set; }
        public int Progress { get; private set; }
        public float Scale => 1;
        public void SetInitialScale(int scaleInPercent) { }
        public WebViewClient WebViewClient => client;
        public WebChromeClient WebChromeClient => chrome;
        public void SetWebViewClient(WebViewClient c) => client = c ?? new WebViewClient();
        public void SetWebChromeClient(WebChromeClient c) => chrome = c ?? new WebChromeClient();
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => interfaces[interfaceName] = obj;

        public void LoadUrl(string url)
        {
            // Unlike Android, which does not call ShouldOverrideUrlLoading for loads the app
            // starts itself, this stub asks the client first and drops the load when it returns
            // true.
            if (client.ShouldOverrideUrlLoading(this, url)) return;
            Load(url, null);
        }
        /// <summary>
        /// The extra headers are dropped, whereas Android sends them with the request.
        /// </summary>
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);
        /// <summary>
        /// Mime type, encoding and history URL are ignored.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Load(baseUrl ?? "about:blank", data);

        void Load(string url, string data)
        {
            Url = url; LoadedData = data; Progress = 0;
            history.Add(url);
            Title = data == null ? url : TitleOf(data);
            // Nothing is fetched or rendered. One queued step runs the start callback, jumps
            // progress straight to 100, reports the title and finishes, with no error callbacks,
            // whereas Android reports progress as the page loads.
            Looper.MainLooper.Enqueue(() =>
            {
                client.OnPageStarted(this, url, null);
                Progress = 100;
                chrome.OnProgressChanged(this, 100);
                chrome.OnReceivedTitle(this, Title);
                client.OnPageFinished(this, url);
            }, 0);
        }
        static string TitleOf(string html)
        {
            int a = html.IndexOf("<title>", StringComparison.OrdinalIgnoreCase), b = html.IndexOf("</title>", StringComparison.OrdinalIgnoreCase);
            return a >= 0 && b > a ? WebUtility.HtmlDecode(html.Substring(a + 7, b - a - 7)) : "";
        }
        public void StopLoading() { }
        public bool CanGoBack() => history.Count > 1;
        public bool CanGoForward() => false;
        /// <summary>
        /// Going back drops the current entry and Load re-adds the earlier one, so no forward
        /// history is kept and CanGoForward stays false, unlike Android.
        /// </summary>
        public void GoBack() { if (history.Count > 1) { history.RemoveAt(history.Count - 1); var u = history[history.Count - 1]; history.RemoveAt(history.Count - 1); Load(u, null); } }
        public void Destroy() { }
        public void OnPause() { }
        public void OnResume() { }
        public void FreeMemory() { }
        public bool ZoomIn() => false;
        public bool ZoomOut() => false;

        /// <summary>Printing a web view writes the HTML it holds (or its URL) into the print job's file.</summary>
        public PrintDocumentAdapter CreatePrintDocumentAdapter() => CreatePrintDocumentAdapter(Title);
        public PrintDocumentAdapter CreatePrintDocumentAdapter(string documentName) => new HtmlPrintAdapter(this, documentName);

        sealed class HtmlPrintAdapter : PrintDocumentAdapter
        {
            readonly WebView view; readonly string name;
            public HtmlPrintAdapter(WebView view, string name) { this.view = view; this.name = name; }
            public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
                => callback.OnLayoutFinished(new PrintDocumentInfo.Builder(name ?? "document").SetContentType(PrintContentType.Document).Build(), true);
            public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
            {
                // Writes the HTML text or URL as it is and reports all pages written, whereas
                // Android's adapter writes rendered PDF pages.
                File.WriteAllText(destination.FileDescriptor.Path, view.LoadedData ?? view.Url ?? "");
                callback.OnWriteFinished(new[] { PageRange.AllPages });
            }
        }
    }

    /// <summary>Cookies kept per host in memory.</summary>
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();
        public static CookieManager Instance { get; } = new CookieManager();
        bool accept = true;
        public void SetAcceptCookie(bool accept) => this.accept = accept;
        static string HostOf(string url) { try { return new Uri(url).Host; } catch (UriFormatException) { return url; } }
        public string GetCookie(string url)
        {
            // No method here stores cookies and the accept flag is never read, so this returns
            // null for every URL, whereas Android returns cookies set by pages or by SetCookie.
            lock (cookies) return cookies.TryGetValue(HostOf(url), out var d) && d.Count > 0 ? string.Join("; ", System.Linq.Enumerable.Select(d, kv => kv.Key + "=" + kv.Value)) : null;
        }
        public void Flush() { }
    }

    public class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();
        public static CookieSyncManager CreateInstance(Context context) => Instance;
        public void Sync() { }
    }
}

namespace Android.Net.Http
{
}

namespace Android.Widget
{
    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
