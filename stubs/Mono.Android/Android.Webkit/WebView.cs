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
    public enum CacheModes { Default = -1, Normal = 0, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }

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
        public bool AllowContentAccess { get; set; } = true;
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool DatabaseEnabled { get; set; }
        public bool LoadsImagesAutomatically { get; set; } = true;
        public bool BlockNetworkImage { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; } = true;
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android) AndroidHost";
        public string DefaultTextEncodingName { get; set; } = "UTF-8";
        public int TextZoom { get; set; } = 100;
        public int DefaultFontSize { get; set; } = 16;
        public LayoutAlgorithm LayoutAlgorithmValue { get; private set; } = LayoutAlgorithm.Normal;
        public void SetLayoutAlgorithm(LayoutAlgorithm l) => LayoutAlgorithmValue = l;
        public void SetSupportZoom(bool support) => SupportZoom = support;
        public bool SupportZoom { get; private set; } = true;
        public void SetAppCacheEnabled(bool flag) { }
        public void SetAppCachePath(string path) { }
        public void SetGeolocationEnabled(bool flag) { }
        public void SetSupportMultipleWindows(bool support) { }
        public void SetRenderPriority(RenderPriority priority) { }
        public MixedContentHandling MixedContentMode { get; set; }
        public enum LayoutAlgorithm { Normal = 0, SingleColumn = 1, NarrowColumns = 2, TextAutosizing = 3 }
        public enum RenderPriority { Normal = 0, High = 1, Low = 2 }
    }

    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => ShouldInterceptRequest(view, request?.Url?.ToString());
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler?.Cancel();
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
    }

    public enum ClientError { Unknown = -1, HostLookup = -2, UnsupportedAuthScheme = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        string Method { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public ClientError ErrorCode { get; set; }
        public Java.Lang.ICharSequence DescriptionFormatted { get; set; }
    }

    public class SslErrorHandler : Java.Lang.Object { public void Proceed() { } public void Cancel() { } }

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
        public MessageLevel InvokeMessageLevel() => level;
        public enum MessageLevel { Tip = 0, Log = 1, Warning = 2, Error = 3, Debug = 4 }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnReceivedTitle(WebView view, string title) { }
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual void OnCloseWindow(WebView window) { }
    }

    public class JsResult : Java.Lang.Object { public void Confirm() { } public void Cancel() { } }

    public interface IValueCallback : IJavaObject { void OnReceiveValue(Java.Lang.Object value); }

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
        public static void SetWebContentsDebuggingEnabled(bool enabled) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string OriginalUrl => history.Count > 0 ? history[0] : null;
        public string Title { get; private set; }
        /// <summary>The HTML given to LoadData/LoadDataWithBaseURL (null after LoadUrl).</summary>
        public string LoadedData { get; private set; }
        public int Progress { get; private set; }
        public int ContentHeight => 0;
        public float Scale => 1;
        public void SetInitialScale(int scaleInPercent) { }
        public WebViewClient WebViewClient => client;
        public WebChromeClient WebChromeClient => chrome;
        public void SetWebViewClient(WebViewClient c) => client = c ?? new WebViewClient();
        public void SetWebChromeClient(WebChromeClient c) => chrome = c ?? new WebChromeClient();
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => interfaces[interfaceName] = obj;
        public void RemoveJavascriptInterface(string interfaceName) => interfaces.Remove(interfaceName);
        /// <summary>The objects given to AddJavascriptInterface, by name.</summary>
        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => interfaces;

        public void LoadUrl(string url)
        {
            if (client.ShouldOverrideUrlLoading(this, url)) return;
            Load(url, null);
        }
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);
        public void LoadData(string data, string mimeType, string encoding) => Load("data:" + mimeType, data);
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Load(baseUrl ?? "about:blank", data);
        public void PostUrl(string url, byte[] postData) => LoadUrl(url);

        void Load(string url, string data)
        {
            Url = url; LoadedData = data; Progress = 0;
            history.Add(url);
            Title = data == null ? url : TitleOf(data);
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
        public void Reload() { if (Url != null) Load(Url, LoadedData); }
        public void StopLoading() { }
        public bool CanGoBack() => history.Count > 1;
        public bool CanGoForward() => false;
        public void GoBack() { if (history.Count > 1) { history.RemoveAt(history.Count - 1); var u = history[history.Count - 1]; history.RemoveAt(history.Count - 1); Load(u, null); } }
        public void GoForward() { }
        public void ClearCache(bool includeDiskFiles) { }
        public void ClearHistory() => history.Clear();
        public void ClearFormData() { }
        public void ClearView() { LoadedData = null; }
        public void Destroy() { }
        public void OnPause() { }
        public void OnResume() { }
        public void PauseTimers() { }
        public void ResumeTimers() { }
        /// <summary>No script engine: the callback gets "null" on the main loop.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            if (resultCallback != null) Looper.MainLooper.Enqueue(() => resultCallback.OnReceiveValue(new Java.Lang.String("null")), 0);
        }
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
        public bool AcceptCookie() => accept;
        bool accept = true;
        public void SetAcceptCookie(bool accept) => this.accept = accept;
        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { }
        static string HostOf(string url) { try { return new Uri(url).Host; } catch (UriFormatException) { return url; } }
        public void SetCookie(string url, string value)
        {
            if (!accept || string.IsNullOrEmpty(value)) return;
            var pair = value.Split(';')[0]; int eq = pair.IndexOf('=');
            if (eq <= 0) return;
            var host = HostOf(url);
            lock (cookies)
            {
                if (!cookies.TryGetValue(host, out var d)) cookies[host] = d = new Dictionary<string, string>();
                d[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
        }
        public string GetCookie(string url)
        {
            lock (cookies) return cookies.TryGetValue(HostOf(url), out var d) && d.Count > 0 ? string.Join("; ", System.Linq.Enumerable.Select(d, kv => kv.Key + "=" + kv.Value)) : null;
        }
        public bool HasCookies() { lock (cookies) return cookies.Count > 0; }
        public void RemoveAllCookie() { lock (cookies) cookies.Clear(); }
        public void RemoveAllCookies(IValueCallback callback) { RemoveAllCookie(); }
        public void RemoveSessionCookie() { }
        public void RemoveSessionCookies(IValueCallback callback) { }
        public void Flush() { }
    }

    public class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();
        public static CookieSyncManager CreateInstance(Context context) => Instance;
        public void Sync() { }
        public void StartSync() { }
        public void StopSync() { }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { public string Url { get; set; } }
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
