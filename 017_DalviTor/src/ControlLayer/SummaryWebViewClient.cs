/*
 * Handles navigation inside a summary WebView by splitting each requested URL at its colons and
 * acting on the first part. "gotoquestion" links raise the GoToQuestion event with a parsed Guid.
 * "mailto", "tel" and "http" links start Android send, dial or view intents. Any other URL, or a
 * gotoquestion link that cannot be handled, returns false so the WebView loads it itself. Load
 * errors are logged and shown as a long toast. PageFinished is raised after the base handler has
 * run.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using NorreRex.Helpers;

namespace DalviTor.ControlLayer
{
    public class SummaryWebViewClient : WebViewClient
    {
        Context m_Context;

        public delegate void GoToQuestionHandler(Guid _questionTypeGuid, string _type);
        public event GoToQuestionHandler GoToQuestion;

        public delegate void PageFinishedHandler(WebView view, string url);
        public event PageFinishedHandler PageFinished;

        public SummaryWebViewClient(Context _c)
        {
            m_Context = _c;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, String url)
        {
            TraceFileHelper.Info(url);

            return ParseUrl( url );
        }

        private bool ParseUrl(String url)
        {
            var elements = url.Split(new[] { ':' }, StringSplitOptions.None);

            if (elements.Length > 0)
            {
                string action = elements[0];

                TraceFileHelper.Verbose(action);

                switch (action)
                {
                    case "gotoquestion":
                        // Both a subscriber and a Guid part are required. If the Guid parses as
                        // null or empty, control falls to break and returns false, so the WebView
                        // loads the URL.
                        if (GoToQuestion != null && elements.Length > 1)
                        {
                            var guid = GuidHelper.Parse(elements[1]);

                            if (!GuidHelper.IsNullOrEmpty(guid))
                            {
                                GoToQuestion(guid.Value, elements.Length > 2 ? elements[2] : null);
                                return true;
                            }
                        }
                        break;

                    case "mailto":
                        var email = new Intent(Intent.ActionSend);
                        email.SetType("text/plain");
                        // The address is the text between the first and second colons, for example
                        // "a@b" from "mailto:a@b".
                        email.PutExtra(Intent.ExtraEmail, new string[] { elements[1] });
                        m_Context.StartActivity(email);
                        return true;

                    case "tel":
                        // The whole original URL is passed on, not the split parts, so the dial
                        // intent receives the "tel:" URI intact.
                        LaunchIntent(Intent.ActionDial, url);
                        return true;

                    case "http":
                        LaunchIntent(Intent.ActionView, url);
                        return true;
                        
                }
            }

            return false;
        }

        /// <summary>
        /// Any exception from parsing the URI or starting the activity is logged rather than
        /// thrown, so callers still report the URL as handled.
        /// </summary>
        public void LaunchIntent(string _intent, string _url)
        {
            try
            {
                var safeUri = Android.Net.Uri.Parse(_url);
                var uriIntent = new Intent(_intent, safeUri);
                m_Context.StartActivity(uriIntent);
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
            }
        }

        /// <summary>
        /// The base handler is not called here; the error is only traced and toasted.
        /// </summary>
        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        { 
            TraceFileHelper.Info(description);
            Toast.MakeText(m_Context, description, ToastLength.Long).Show();
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            if (PageFinished != null)
            {
                PageFinished(view, url);
            }

        }
    }
}
