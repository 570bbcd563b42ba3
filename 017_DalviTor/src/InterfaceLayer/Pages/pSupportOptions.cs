/*
 * Offers support tools: exporting and importing the configuration file, skin files and party
 * folder between app storage and a user-editable path, and resetting user data. Every action first
 * shows a Yes/No dialog, and its work runs in the matching PositiveEvent handler. A successful
 * VALIDATION_INFO page parameter, re-read on initialize and on every size change, decides whether
 * skin and party transfers and the reset button are available. After an import that found files,
 * the user can stop the app: the Java runtime exits and OnDestroy kills the process. Reset runs on
 * a background worker, which reports a ResetDataResult to its completion handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using meAndroidPagedGui.ControlLayer.AsyncWorkers;
using DalviTor.PresentationLayer;


namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
	internal class pSupportOptions : FourButtonPage
	{
		/// <summary>
		/// Imported skin files are written under these temp names in the app's files directory,
		/// while the non-temp names are what import looks for at the user's path.
		/// </summary>
		private const String SKIN_FAT_TEMP_NAME = "meSkinTITemp.fat";
		private const String SKIN_DAT_TEMP_NAME = "meSkinTITemp.data";
		private const String SKIN_FAT_NAME = "meSkinTI.fat";
		private const String SKIN_DAT_NAME = "meSkinTI.data";
		/// <summary>
		/// Same file name at the source path and at the config destination.
		/// </summary>
		private const String CONFIG = "me.config";

		/// <summary>
		/// Set only by SetAllowImportExportAll; it gates the skin and party transfers, and the same
		/// test enables the reset button.
		/// </summary>
		private Boolean m_bAllowImportExportAll;
		/// <summary>
		/// Set just before the runtime exit so that OnDestroy knows to kill the process.
		/// </summary>
		private Boolean m_bStopApplication;

		private TextView m_lblPath;
		private EditText m_txtPath;

		private LinearLayout m_infoLayout;

		private BiomeButton m_btnImport;
		private BiomeButton m_btnExport;
		private BiomeButton m_btnResetData;
		/// <summary>
		/// Validation result taken from page parameters; passed to the party import and to
		/// ResetUserData.
		/// </summary>
		private ValidationInfo m_valInfo;

		private enum ResetDataResult
		{
			Success,
			Failed
		}

		public pSupportOptions()
		{
		}

		public pSupportOptions(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void CreateLayout()
		{
			base.CreateLayout();

			base.OnSizeChanged += pSupportOptions_OnSizeChanged;

			// Rows get zero height and take their share by weight: one info row at 0.16, three
			// buttons at 0.16 each and four gaps at 0.03 each, which sum to 0.76 and share space
			// in those ratios.
			LinearLayout.LayoutParams textViewReportLayoutParms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
				0, 0.16f);
			LinearLayout.LayoutParams gapLayoutParms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
				0, 0.08f);
			LinearLayout.LayoutParams buttonLayoutParms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
				0, 0.16f);
			LinearLayout.LayoutParams gapLayoutParms3 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
				0, 0.03f);

			m_infoLayout = new LinearLayout(this);
			m_infoLayout.Orientation = Orientation.Horizontal;
			m_infoLayout.SetGravity(GravityFlags.Left | GravityFlags.Center);
			m_content.AddView(m_infoLayout, textViewReportLayoutParms);

			m_lblPath = new TextView(this);
			m_lblPath.Text = "Data Path:";
			m_lblPath.SetTextColor((Color)LoadComponent(@"Common\Pages\Colors\color_DefaultTextColor"));
			// Label and path field split the row 30/70 by width weight.
			m_infoLayout.AddView(m_lblPath, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.30f));

			m_txtPath = new EditText(this);
			m_txtPath.SetSingleLine(true);
			m_txtPath.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
			m_txtPath.SetTextColor((Color)LoadComponent(@"Common\Pages\Colors\color_DefaultTextColor"));
			m_infoLayout.AddView(m_txtPath, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.7f));

			LinearLayout gapLayout = new LinearLayout(this);
			m_content.AddView(gapLayout, gapLayoutParms3);

			m_btnExport = new BiomeButton(this);
			m_btnExport.Skin(@"PageBase\pSupportOptions\Buttons\btn_ExportData");
			m_btnExport.Click += m_btnExport_Click;
			m_content.AddView(m_btnExport, buttonLayoutParms);

			gapLayout = new LinearLayout(this);
			m_content.AddView(gapLayout, gapLayoutParms3);

			m_btnImport = new BiomeButton(this);
			m_btnImport.Skin(@"PageBase\pSupportOptions\Buttons\btn_ImportData");
			m_btnImport.Click += m_btnImport_Click;
			m_content.AddView(m_btnImport, buttonLayoutParms);

			gapLayout = new LinearLayout(this);
			m_content.AddView(gapLayout, gapLayoutParms3);

			m_btnResetData = new BiomeButton(this);
			m_btnResetData.Skin(@"PageBase\pSupportOptions\Buttons\btn_ResetData");
			m_btnResetData.Click += m_btnResetData_Click;
			// Reset starts disabled; SetAllowImportExportAll turns it on only for a successful
			// validation.
			m_btnResetData.Enabled = false;
			m_btnResetData.Clickable = false;
			m_content.AddView(m_btnResetData, buttonLayoutParms);

			// Portrait uses 12 and landscape 11, the same values as in the size-change handler.
			if (m_bPortrait)
			{
				m_lblPath.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(12.0f, this));
			}
			else
			{
				m_lblPath.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(11.0f, this));
			}

			gapLayout = new LinearLayout(this);
			m_content.AddView(gapLayout, gapLayoutParms3);

			// The page has no forward step, so the next button is hidden.
			SetNextButtonVisibility(ViewStates.Invisible);
		}

		private void pSupportOptions_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, Boolean _bPortrait)
		{
			// Validation is re-read on each size change as well as in Initialize.
			m_bPortrait = _bPortrait;

			SetAllowImportExportAll();

			if (m_bPortrait)
			{
				m_lblPath.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(12.0f, this));
			}
			else
			{
				m_lblPath.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(11.0f, this));
			}
		}

		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			base.DoneLoading(sender, e);
		}


		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			// The path field is pre-filled only when an SD card is present; otherwise it stays
			// empty until the user types a path.
			if (FileSystem.IsSDPresent())
			{
				m_txtPath.Text = FileSystem.GetImportExportPath();
			}

			SetAllowImportExportAll();
		}

		private void m_btnResetData_Click(object sender, System.EventArgs e)
		{
			BiomeMessageDialog dlgConfirmDataReset =
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pLogin\Dialog\txt_MessageReset"),
				                        (String)LoadComponent(@"PageBase\pLogin\Dialog\txt_CaptionReset"),
				                        BiomeMessageDialog.Buttons.YES_NO, BiomeBaseDialog.Mode.Warning, this);

			// Nothing happens on No; the reset starts only from the positive event.
			dlgConfirmDataReset.PositiveEvent += new BiomeMessageDialog.MethodInvoker(ResetData_PositiveEvent);
		}

		private void m_btnImport_Click(System.Object sender, System.EventArgs e)
		{
			BiomeMessageDialog dlgConfirmDataImport =
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_ImportMessage"),
				                        (String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_ImportCaption"),
				                        BiomeMessageDialog.Buttons.YES_NO, BiomeBaseDialog.Mode.Warning, this);

			dlgConfirmDataImport.PositiveEvent += new BiomeMessageDialog.MethodInvoker(ImportData_PositiveEvent);
		}

		private void m_btnExport_Click(System.Object sender, System.EventArgs e)
		{
			BiomeMessageDialog dlgConfirmDataExport =
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_ExportMessage"),
				                        (String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_ExportCaption"),
				                        BiomeMessageDialog.Buttons.YES_NO, BiomeBaseDialog.Mode.Warning, this);

			dlgConfirmDataExport.PositiveEvent += new BiomeMessageDialog.MethodInvoker(ExportData_PositiveEvent);
		}

		protected override void LoadSkinComponents()
		{
			base.LoadSkinComponents();

			this.SetTopHeaderText((String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_Name"));
		}

		public override void OnBackPressed()
		{
			base.OnBackPressed();
			// After the base back handling, the page controller is also told to go back.
			PageController.Instance.Previous();
		}

		private void ImportData_PositiveEvent()
		{
			// All copying below runs synchronously between Show and Hide.
			NormelorLoadingDialog.Show("Importing...", "", this, false);

			String storagePath = this.FilesDir.AbsolutePath;
			Boolean bSkinImported = false;
			Boolean bPartyImported = false;

			// The config copy is tried whatever the validation says; it returns true only if the
			// source file existed.
			Boolean bConfigFileExists = ImportFile(System.IO.Path.Combine(m_txtPath.Text, CONFIG),
				                                   System.IO.Path.Combine(FileSystem.GetConfigPath(), CONFIG));

			// Cached configuration is cleared after the copy attempt, whether or not a config file
			// was found.
			ConfigurationManager.ClearConfiguration();

			if (m_bAllowImportExportAll)
			{
				// If all of the skin files were copied to the temp files then the skin counts as imported
				if (ImportFile(System.IO.Path.Combine(m_txtPath.Text, SKIN_FAT_NAME),
				               System.IO.Path.Combine(storagePath, SKIN_FAT_TEMP_NAME)) &&
				    ImportFile(System.IO.Path.Combine(m_txtPath.Text, SKIN_DAT_NAME),
				               System.IO.Path.Combine(storagePath, SKIN_DAT_TEMP_NAME)))
				{
					// Set only when both copies succeed; because of &&, a missing .fat file means
					// the .data copy is never tried.
					bSkinImported = true;
				}

				plSupportOptions.ImportPartyFolder(m_valInfo, m_txtPath.Text);
			}

			NormelorLoadingDialog.Hide();

			// For example, no me.config and no skin .fat at the path leads to the not-found
			// dialog, while any copied file leads to the offer to stop the app.
			if (bConfigFileExists || bSkinImported || bPartyImported)
			{
				BiomeMessageDialog dlgMessageFiles =
					BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_StopApplicationMessage"),
					                        (String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_StopApplicationCaption"),
					                        BiomeMessageDialog.Buttons.YES_NO, BiomeBaseDialog.Mode.Warning, this);

				dlgMessageFiles.PositiveEvent += new BiomeMessageDialog.MethodInvoker(StopApplication_PositiveEvent);
			}
			else
			{
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_MessageImportNoFileFound"),
				                        (String)LoadComponent(@"PageBase\pSupportOptions\Text\txt_CaptionImportNoFileFound"),
				                        BiomeMessageDialog.Buttons.CLOSE, BiomeBaseDialog.Mode.Warning, this);
			}
		}

		private void SetAllowImportExportAll()
		{
			// Re-read on every call, so m_valInfo always reflects the current page parameter.
			this.m_valInfo = this.GetPageParam("VALIDATION_INFO") as ValidationInfo;
			if (this.m_valInfo != null && this.m_valInfo.ValidationResult == ValidationResult.Success)
			{
				m_btnResetData.Enabled = true;
				m_btnResetData.Clickable = true;
				m_bAllowImportExportAll = true;
			}
			else
			{
				m_btnResetData.Enabled = false;
				m_btnResetData.Clickable = false;
				m_bAllowImportExportAll = false;
			}
		}

		/// <summary>
		/// Returns false and leaves the destination alone when the source is missing; I/O
		/// exceptions from the copy reach the caller.
		/// </summary>
		private Boolean ImportFile(String _sourceFilePath, String _destinationFilePath)
		{
			if (File.Exists(_sourceFilePath))
			{
				if (File.Exists(_destinationFilePath))
				{
					// Deleting first matters because FileMode.OpenOrCreate does not truncate, so a
					// longer old file would otherwise keep its trailing bytes.
					File.Delete(_destinationFilePath);
				}
				using (FileStream source =
                       new FileStream(_sourceFilePath, FileMode.Open, FileAccess.Read))
				{
					using (Stream dest = new FileStream(_destinationFilePath, FileMode.OpenOrCreate, FileAccess.Write))
					{
						source.CopyTo(dest);
						dest.Flush();
						dest.Close();
					}
					source.Flush();
					source.Close();
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		private void StopApplication_PositiveEvent()
		{
			m_bStopApplication = true;

			// Asks for finalizers to run and exits the runtime with status 0.
			Java.Lang.Runtime.RunFinalizersOnExit(true);
			Java.Lang.Runtime.GetRuntime().Exit(0);
			// Allows java to clean up its own mess.
			Finish();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// The process is killed only after the user chose to stop the application.
			if (m_bStopApplication)
			{
				// Uses Linux's dirty deed of killing the process of the application...
				// Because of customization with the local pages that are reused.
				Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
			}
		}

		private void ExportData_PositiveEvent()
		{
			NormelorLoadingDialog.Show("Exporting...", "", this, false);

			String storagePath = this.FilesDir.AbsolutePath;

			// The config file is exported regardless of validation; the party folder and skin
			// files follow only when allowed.
			plSupportOptions.ExportConfigFile(m_txtPath.Text, storagePath);

			if (m_bAllowImportExportAll)
			{
				plSupportOptions.ExportPartyFolder(m_txtPath.Text);
				plSupportOptions.ExportSkinFiles(m_txtPath.Text, storagePath);
			}

			NormelorLoadingDialog.Hide();
		}


		private void ResetData_PositiveEvent()
		{
			// The worker is tied to the controller's current page rather than to this instance.
			PagedBiomeBackgroundWorker resetDataLoginWorker = new PagedBiomeBackgroundWorker(PageController.Instance.CurrentPage);
			resetDataLoginWorker.DoWork += new DoWorkEventHandler(resetDataLoginWorker_DoWork);
			resetDataLoginWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(resetDataLoginWorker_RunWorkerCompleted);

			NormelorLoadingDialog.Show((String)LoadComponent(@"PageBase\pLogin\Dialog\txt_WaitReset"), this);
			resetDataLoginWorker.RunWorkerAsync();
		}

		private void resetDataLoginWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			NormelorLoadingDialog.Hide();
			// DoWork sets Result on both its success and catch paths, so this cast always finds a
			// ResetDataResult.
			if ((ResetDataResult)e.Result == ResetDataResult.Success)
			{
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pLogin\Dialog\txt_MessageDataReset"),
				                        (String)LoadComponent(@"PageBase\pLogin\Dialog\txt_CaptionDataReset"),
				                        BiomeMessageDialog.Buttons.CLOSE, BiomeBaseDialog.Mode.Message, this);
			}
			else
			{
				BiomeMessageDialog.Show((String)LoadComponent(@"PageBase\pLogin\Dialog\txt_MessageResetError"),
				                        (String)LoadComponent(@"PageBase\pLogin\Dialog\txt_CaptionResetError"),
				                        BiomeMessageDialog.Buttons.CLOSE, BiomeBaseDialog.Mode.Error, this);
			}
		}

		private void resetDataLoginWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Any exception from the reset turns into Failed and is traced, and the completion
				// handler then shows the error dialog.
				plLogin.ResetUserData(this.m_valInfo);
				e.Result = ResetDataResult.Success;
			}
			catch (Exception exception)
			{
				e.Result = ResetDataResult.Failed;
				TraceFileHelper.Exception(exception);
			}
		}
	}
}
