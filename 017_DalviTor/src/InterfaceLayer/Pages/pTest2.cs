/*
 * An Android page for a memory-leak test that sets its two-line header and white background.
 * Pressing next shows a loading dialog over the current page. Pressing previous, or the base
 * page's background work completing, returns through PageController to the previous page.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Plugin.SimpleAudioPlayer;

using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using Bitmap = Android.Graphics.Bitmap;


namespace DalviTor.InterfaceLayer.Pages
{
	/// <summary>
	/// With NoHistory the activity is not kept on the back stack. The listed configuration changes,
	/// such as rotation or keyboard changes, are handled without Android recreating the activity.
	/// </summary>
	[Activity(Label = "Touch Mobile",
	MainLauncher = false,
	ClearTaskOnLaunch = true,
	NoHistory = true,
	ConfigurationChanges = ConfigChanges.KeyboardHidden
	| ConfigChanges.Keyboard
	| ConfigChanges.Orientation
	| ConfigChanges.ScreenSize
	| ConfigChanges.ScreenLayout)]
	public class pTest2 : FourButtonPage
	{
		private EditText m_txtDevice;
		private EditText m_txtAndroidVersion;
		private EditText m_txtSizeInput;
		private CheckBox m_cbBitmap;
		private int m_nBitmapSize;
		private List<Bitmap> m_bitmapList;
		private List<byte[]> m_byteList;
		private string csvFilePath;		
		public pTest2()
		{

		}

		/// <summary>
		/// Constructor to use when creating managed representations of existing Android objects created by Java Interop
		/// </summary>
		/// <param name="javaReference"></param>
		/// <param name="transfer"></param>
		public pTest2(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{

		}


		/// <summary>
		/// Handles a BackgroundWorker RunWorkerCompleted event. When loading ends, it leaves this
		/// page by going back one page.
		/// </summary>
		protected override void DoneLoading(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			PageController.Instance.Previous();
		}


		protected override void CreateLayout()
		{
			// The base layout is built before the inherited m_pageHeader is configured.
			base.CreateLayout();
			m_pageHeader.CurrentMode = PageHeader.Mode.UpperLower;
			m_pageHeader.TextTop = "Test Page 2";
			m_pageHeader.TextLower = "Memory Leak Issue";
		}


		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			m_content.SetBackgroundColor(Color.White);
		}


		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			Activity a = PageController.Instance.CurrentPage;
			// The dialog caption is looked up in the skin by its component path and cast to
			// string. The dialog is shown on whichever page PageController reports as current.
			NormelorLoadingDialog.Show((string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_Saving"), a);
		}

		protected override void PreviousButtonClick(object _sender, EventArgs _e)
		{
			PageController.Instance.Previous();
		}


	}
}
