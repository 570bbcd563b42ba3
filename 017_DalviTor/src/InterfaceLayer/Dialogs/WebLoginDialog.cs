/*
 * Hosts a login web page inside a dialog. Show creates the dialog and builds a WebView with
 * JavaScript, app cache and cookies enabled, plus a cancel button. It then displays the dialog and
 * loads the configured base URL, with a hash route appended when one is given. The custom web
 * client reports each finished page, after which cookies are synced. It also reports navigations,
 * and one whose host is login closes the dialog.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using DalviTor.ControlLayer;
using NorreRex.Objects.EventArguments;
using LayoutParams = Android.Views.ViewGroup.LayoutParams;

namespace DalviTor.InterfaceLayer.Dialogs
{
	public class WebLoginDialog : BiomeBaseDialog
	{
		WebView m_webView;

		BiomeButton m_btnCancel;

		public WebLoginDialog(Context context) : base(context)
		{
		}
		public WebLoginDialog(Context context, int _theme) : base(context, _theme)
		{
		}

		/// <summary>
		/// Valid only after CreateViews, which creates m_webView.
		/// </summary>
		public void LoadUrl(string _url)
		{
			m_webView.LoadUrl(_url);
		}

		public void CreateViews()
		{
			m_webView = new WebView(Context);
			m_webView.Settings.JavaScriptEnabled = true;
			m_webView.Settings.SetAppCacheEnabled(true);
			CookieManager.Instance.SetAcceptCookie(true);
			BiomeAndroidWebClient client = new BiomeAndroidWebClient(Context, Context.Assets);
			client.PageFinishedLoading += client_PageFinishedLoading;
			client.ShouldOverrideUrlLoadingHandler += client_ShouldOverrideUrlLoadingHandler;
			m_webView.SetWebViewClient(client);
			m_webView.Settings.BuiltInZoomControls = true;
			var webViewParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .9f);
			m_webView.SetWebChromeClient(new BiomeAndroidWebClient.LoggingChromeClient());
			m_mainLayout.AddView(m_webView, webViewParams);

			m_btnCancel = new BiomeButton(Context);
			m_btnCancel.Click += m_btnCancel_Click;
			m_btnCancel.Skin("Dialog\\QuestionJump\\btn_Cancel");
			var butParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .1f);
			butParams.TopMargin = 10;
			m_mainLayout.AddView(m_btnCancel, butParams);
		}

		private void m_btnCancel_Click(object _sender, EventArgs _e)
		{
			Dismiss();
		}

		void client_ShouldOverrideUrlLoadingHandler(object _sender, BiomeAndroidWebClient.ShouldOverrideUrlLoadingArgs _e)
		{
			// A navigation to a URL whose host is login is flagged as overridden and ends the
			// dialog; any other URL is left unflagged.
			Uri uri = new Uri(_e.Url);

			if (uri.Host == "login")
			{
				_e.Overriden = true;
				Dismiss();
			}
		}

		void client_PageFinishedLoading(object sender, NorreRex.Objects.EventArguments.StringMessageEventArgs e)
		{
			TraceFileHelper.Verbose("Finished loading {0}", e.Message);
			// Flushes the cookies held in memory to storage after each finished page.
			CookieSyncManager.Instance.Sync();
		}

		public static WebLoginDialog Show(Context _context, string _urlPostFix = "")
		{
			WebLoginDialog customDialog = new WebLoginDialog(_context);
			customDialog.CreateViews();
			customDialog.Show(.95f, .95f);

            var url = Config.GetSettingValue("CAPBaseURL");

            // A non-empty postfix becomes a hash route, so base B with postfix p gives B/#/p; the
            // default empty postfix loads the base URL unchanged.
            if (_urlPostFix != string.Empty)
                url = string.Format("{0}/#/{1}", url, _urlPostFix);

            customDialog.LoadUrl(url);
			return customDialog;
		}
	}
}
