/*
 * Runs a memory stress test page. CreateLayout builds read-only device and Android version rows, a
 * numeric block-size field, a bitmap checkbox and a figures label, and Initialize sets the CSV
 * path. Each Next tries to allocate one more block and keeps it in m_bitmapList or m_byteList. It
 * then calls WriteMemoryRow, which counts both lists, reads ActivityManager.MemoryInfo and appends
 * a row. Previous disposes and drops every held block before leaving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content.PM;
using Android.Graphics;

using NorreRex.Helpers;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.ControlLayer.Pages;
using Bitmap = Android.Graphics.Bitmap;


namespace DalviTor.InterfaceLayer.Pages
{
	/// <summary>
	/// The options menu's test page: each Next holds one more block of the entered size (a
	/// bitmap or a byte array) and writes the device's memory figures to a CSV row, so a tester
	/// can see where the device runs low. Previous lets the blocks go and goes back.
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
	public class pTestMemory : FourButtonPage
	{
		/// <summary>
		/// Used when the size field is empty, not a number, or zero or less; 1024 KB makes a 1 MB
		/// block.
		/// </summary>
		private const int DEFAULT_BLOCK_KB = 1024;

		private EditText m_txtDevice;
		private EditText m_txtAndroidVersion;
		private EditText m_txtSizeInput;
		private CheckBox m_cbBitmap;
		private TextView m_lblMemory;
		private List<Bitmap> m_bitmapList = new List<Bitmap>();
		private List<byte[]> m_byteList = new List<byte[]>();
		/// <summary>
		/// Set in Initialize; rows from repeated visits go to the same file, since nothing here
		/// deletes it.
		/// </summary>
		private string csvFilePath;

		public pTestMemory()
		{
		}

		public pTestMemory(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected override void CreateLayout()
		{
			base.CreateLayout();
			m_pageHeader.CurrentMode = PageHeader.Mode.UpperLower;
			m_pageHeader.TextTop = "Test Page";
			m_pageHeader.TextLower = "Memory";

			// A height of 0 with weight 0.2 splits the content's height by weight, so the five
			// rows share it equally.
			LinearLayout.LayoutParams rowParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);

			m_txtDevice = new EditText(this);
			m_txtDevice.Text = Build.Manufacturer + " " + Build.Model;
			m_txtDevice.Enabled = false;
			m_content.AddView(m_txtDevice, rowParams);

			m_txtAndroidVersion = new EditText(this);
			m_txtAndroidVersion.Text = "Android " + Build.VERSION.Release;
			m_txtAndroidVersion.Enabled = false;
			m_content.AddView(m_txtAndroidVersion, rowParams);

			m_txtSizeInput = new EditText(this);
			m_txtSizeInput.SetSingleLine(true);
			m_txtSizeInput.InputType = Android.Text.InputTypes.ClassNumber;
			m_txtSizeInput.Text = DEFAULT_BLOCK_KB.ToString();
			m_content.AddView(m_txtSizeInput, rowParams);

			m_cbBitmap = new CheckBox(this);
			m_cbBitmap.Text = "Bitmap blocks";
			m_content.AddView(m_cbBitmap, rowParams);

			m_lblMemory = new TextView(this);
			m_content.AddView(m_lblMemory, rowParams);
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			m_content.SetBackgroundColor(Color.White);
			csvFilePath = System.IO.Path.Combine(FileSystem.GetTempPath(), "MemoryTest.csv");
		}

		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			int nBlockKb;
			if (!int.TryParse(m_txtSizeInput.Text, out nBlockKb) || nBlockKb <= 0)
			{
				nBlockKb = DEFAULT_BLOCK_KB;
			}

			// A failed bitmap allocation raises Java.Lang.OutOfMemoryError and a failed byte array
			// raises OutOfMemoryException; both are traced, and the list does not grow.
			try
			{
				if (m_cbBitmap.Checked)
				{
					// ARGB_8888 takes four bytes a pixel: a square of side sqrt(kb * 256) holds the block.
					int side = (int)Math.Sqrt(nBlockKb * 256.0);
					// For 1024 KB: 1024 * 256 = 262144 pixels, side 512, and 512 * 512 * 4 =
					// 1048576 bytes; other sizes round down, so 1000 KB gives side 505, about 996
					// KB.
					m_bitmapList.Add(Bitmap.CreateBitmap(side, side, Bitmap.Config.Argb8888));
				}
				else
				{
					m_byteList.Add(new byte[nBlockKb * 1024]);
				}
			}
			catch (Java.Lang.OutOfMemoryError ex)
			{
				TraceFileHelper.Exception(ex);
			}
			catch (OutOfMemoryException ex)
			{
				TraceFileHelper.Exception(ex);
			}

			// Runs after a failed allocation too, so the last row records the figures where
			// allocation stopped.
			WriteMemoryRow(nBlockKb);
		}

		protected override void PreviousButtonClick(object _sender, EventArgs _e)
		{
			foreach (Bitmap bitmap in m_bitmapList)
			{
				// Dispose before Clear, because once the list is cleared the bitmaps can no longer
				// be reached to release the Java bitmap each one wraps.
				bitmap.Dispose();
			}
			m_bitmapList.Clear();
			m_byteList.Clear();
			// Forces a collection so the dropped byte arrays can be reclaimed now rather than at a
			// later collection.
			System.GC.Collect();

			PageController.Instance.Previous();
		}

		/// <summary>
		/// blocks held, block size, available, threshold (Kb) and the low-memory flag: one CSV row,
		/// also shown on the page.
		/// </summary>
		private void WriteMemoryRow(int _nBlockKb)
		{
			ActivityManager am = (ActivityManager)this.GetSystemService(Android.Content.Context.ActivityService);
			ActivityManager.MemoryInfo mi = new ActivityManager.MemoryInfo();
			am.GetMemoryInfo(mi);

			int nBlocks = m_bitmapList.Count + m_byteList.Count;
			// MemoryInfo reports bytes, and dividing by 1024 gives KB, so 1572864000 bytes
			// available is written as 1536000.
			string row = String.Format("{0},{1},{2},{3},{4}", nBlocks, _nBlockKb, mi.AvailMem / 1024, mi.Threshold / 1024, mi.LowMemory);
			m_lblMemory.Text = String.Format("Blocks {0}\nAvailible {1:0,0}Kb\nThreshold {2:0,0}Kb\nLow {3}", nBlocks, mi.AvailMem / 1024, mi.Threshold / 1024, mi.LowMemory);

			try
			{
				// The header goes in only when the file is absent, so every later row appends
				// under the first header.
				if (!File.Exists(csvFilePath))
				{
					File.AppendAllText(csvFilePath, "Blocks,BlockKb,AvailKb,ThresholdKb,Low" + System.Environment.NewLine);
				}
				File.AppendAllText(csvFilePath, row + System.Environment.NewLine);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
		}
	}
}
