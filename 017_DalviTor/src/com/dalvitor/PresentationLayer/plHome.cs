/*
 * Builds the home-screen and find-and-list menus as lists of ScreenEntry items, and sends a tapped
 * entry to its destination page. Each Populate method builds a ScreenEntrySet from fixed entry
 * types, gated by plSettings flags, and passes it to PopulateScreenEntrySet, which filters the set
 * and fills the given BiomeListView. CreateScreenEntry labels each entry through GetDisplayName,
 * which reads skin text for the entry's type. NavTo switches on the same type strings, so a type
 * needs a matching case in GetDisplayName and in NavTo to be both labelled and usable. SendLogs
 * runs the log dump and email on a BackgroundWorker and reports the outcome in a dialog on the UI
 * thread.
 */
using Android.Content;
using Android.Net;
using Android.Webkit;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.ScreenEntries;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using System;
using System.Linq;
using System.ComponentModel;
using AndroidApp = Android.App;
using DalviTor.ControlLayer;
using Android.Content.PM;
using ZXing.Mobile;
using DalviTor.PresentationLayer;
using static Android.Views.View;
using AndroidView = Android.Views.View;
using System.Collections.Generic;
using Android.Views;
using AndroidGraphics = Android.Graphics;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;
using System.IO;
using SkinManager = NorreRex.UI.ControlLayer.Skinning.SkinManager;
using Animations = NorreRex.UI.ControlLayer.Pages.Animations;

namespace com.dalvitor.PresentationLayer
{
	/// <summary>
	/// Every member shown is static, so no method here reads or keeps per-instance state.
	/// </summary>
	public class plHome : PresentationLayerBase
	{
		/// <summary>
		/// Uses the saved custom set only when it exists, has at least one entry and
		/// ShowCustomHomeScreen is on. If any of these fails, the default menu is built instead.
		/// For example, a saved set with zero entries still gets the default list even when the
		/// setting is on.
		/// </summary>
		public static void PopulateCustomHome(BiomeListView _list)
		{

			ScreenEntrySet set = plSettings.CustomHomeScreenSet;
			if (set == null || set.ScreenEntries.Count == 0 || !plSettings.ShowCustomHomeScreen)
			{
				// The default menu has ten fixed entries, and this order is the row order on
				// screen. AccountPortal is added as an eleventh entry only for Cognito logins.
				set = new ScreenEntrySet();
				set.ScreenEntries = new List<ScreenEntry>();

				ScreenEntry entry = CreateScreenEntry("CreateAsset");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("BarCode");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("AllAssets");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("MyAssets");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("ReportRequestList");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("MapAssetsByProximityAroundMe");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("MapAssetsByProximityAroundPoint");
				set.ScreenEntries.Add(entry);

				// "Spacer" gets the literal label "Spacer" and has no case in NavTo, so tapping it
				// does nothing.
				entry = CreateScreenEntry("Spacer");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("FindAndListAssets");
				set.ScreenEntries.Add(entry);

				entry = CreateScreenEntry("RecentAssets");
				set.ScreenEntries.Add(entry);

				// The login type is read from the controller each time the home menu is populated,
				// so a change of login shows up on the next populate.
				if (MobileCoreController.GetInstance().IsCognitoLogin)
				{
					entry = CreateScreenEntry("AccountPortal");
					set.ScreenEntries.Add(entry);
				}
			}
			else
			{
				// The saved set is used as it is; this branch only writes a trace warning.
				TraceFileHelper.Warning("Generating Setting Screen Entries.");

			}
			// Both branches share the same filter and render step, so HideButtons applies to the
			// default menu and the custom menu alike.
			PopulateScreenEntrySet(set, _list);

		}

		/// <summary>
		/// Each asset search option is added only when its settings flag is on, in a fixed order.
		/// If every flag is off, the set stays empty and PopulateScreenEntrySet never touches the
		/// list.
		/// </summary>
		public static void PopulateFindAndListAsset(BiomeListView _list)
		{
			ScreenEntrySet set = new ScreenEntrySet();
			set.ScreenEntries = new List<ScreenEntry>();
			
			ScreenEntry entry;

			if (plSettings.FLAssetMy)
			{
				entry = CreateScreenEntry("MyAssets");
				set.ScreenEntries.Add(entry);
			}

			if (plSettings.FLAssetAll)
			{
				entry = CreateScreenEntry("AllAssets");
				set.ScreenEntries.Add(entry);
			}

			if (plSettings.FLAssetRFID)
			{
				// The FLAssetRFID flag adds the "BarCode" type, which NavTo opens as the asset
				// list mode "WEDGE".
				entry = CreateScreenEntry("BarCode");
				set.ScreenEntries.Add(entry);
			}

			// All four proximity options also need a geo client, so a non-geo client never sees
			// them, even with their flags set.
			if (plClient.IsGeoClient())
			{
                if (plSettings.FLAssetProximity)
                {
                    entry = CreateScreenEntry("ListAssetsByProximityAroundMe");
                    set.ScreenEntries.Add(entry);
                }

                if (plSettings.FLAssetProximityMap)
                {
                    entry = CreateScreenEntry("MapAssetsByProximityAroundMe");
                    set.ScreenEntries.Add(entry);
                }

                if (plSettings.FLAssetProximityAroundAPoint)
                {
                    entry = CreateScreenEntry("ListAssetsByProximityAroundPoint");
                    set.ScreenEntries.Add(entry);
                }

                if (plSettings.FLAssetProximitAroundAPointMap)
                {
                    entry = CreateScreenEntry("MapAssetsByProximityAroundPoint");
                    set.ScreenEntries.Add(entry);
                }
            }

            PopulateScreenEntrySet(set, _list);
		}

		/// <summary>
		/// Uses the same pattern as the asset menu with two flags. With both flags on,
		/// MyInspections is listed above AllInspections.
		/// </summary>
		public static void PopulateFindAndListInspection(BiomeListView _list)
		{

			ScreenEntrySet set = new ScreenEntrySet();
			set.ScreenEntries = new List<ScreenEntry>();
			
			ScreenEntry entry;
			
			if (plSettings.FLInspectionMy)
			{
				entry = CreateScreenEntry("MyInspections");
				set.ScreenEntries.Add(entry);
			}

			if (plSettings.FLInspectionAll)
			{
				entry = CreateScreenEntry("AllInspections");
				set.ScreenEntries.Add(entry);
			}

            PopulateScreenEntrySet(set, _list);

        }

		/// <summary>
		/// The set built here has no entries, so the guard in PopulateScreenEntrySet returns
		/// without calling into the list.
		/// </summary>
		public static void PopulateFindAndListForm(BiomeListView _list)
		{

			ScreenEntrySet set = new ScreenEntrySet();
			set.ScreenEntries = new List<ScreenEntry>();

			PopulateScreenEntrySet(set, _list);
		}

		/// <summary>
		/// A null set, a null entry list or an empty list skips both the filter and the render, so
		/// the list is not populated at all.
		/// </summary>
		private static void PopulateScreenEntrySet(ScreenEntrySet set, BiomeListView _list)
		{

			if (set != null && set.ScreenEntries != null && set.ScreenEntries.Count > 0)
			{
				// Filtering runs before any rows are built, so entries removed by the HideButtons
				// setting never reach the list.
				set.FilterOutHiddenScreenEntries(plSettings.HideButtons);

				// Rows are built as brvHomeScreen views by the shared plDRScreenEntries helper,
				// with null as the third argument.
				DalviTor.PresentationLayer.plDRScreenEntries.PopulateListValues<brvHomeScreen>(_list, set.ScreenEntries, null);
			}
		}

		/// <summary>
		/// Every entry created here is Active. Its label is set once, at creation, from
		/// GetDisplayName and is not looked up again later.
		/// </summary>
		private static ScreenEntry CreateScreenEntry(string _type)
		{
			ScreenEntry screenEntry = new ScreenEntry();
			screenEntry.Active = true;
			screenEntry.EntryType = _type;
			screenEntry.Text = GetDisplayName(_type);
			return screenEntry;
		}

		/// <summary>
		/// Maps an entry type to its label. Most types read a string under the HomeScreen Text skin
		/// path and cast it to string. An unknown type gets the literal text "THIS IS A BUG"
		/// instead of an exception, so a new type added without a case here still renders with that
		/// text.
		/// </summary>
		public static string GetDisplayName(string _type)
		{
			string textValue = "";
			switch (_type)
			{
				case "Spacer":
					textValue = "Spacer";
					break;
				case "CreateAsset":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_AddAsset"];
					break;
				case "RapidCreateAsset":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RapidAssetAddition"];
					break;
				case "RecentAssets":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RecentAssets"];
					break;
				case "FindAndListAssets":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_FindListAssets"];
					break;
				case "MyAssets":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListMyAssets"];
					break;
				case "AllAssets":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListAllAssets"];
					break;
				case "LoadSavedAssetQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ChooseRunSavedAssetSearch"];
					break;
				// BarCode and BarCodeNumber share one label, although NavTo opens them in
				// different modes, "WEDGE" and "WEDGE_NUMBER".
				case "BarCode":
				case "BarCodeNumber":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListAssetsDataEntry"];
					break;
				case "ListAssetsByProximityAroundMe":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListAssetsProximityMe"];
					break;
				case "MapAssetsByProximityAroundMe":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_MapAssetsProximityMe"];
					break;
				case "ListAssetsByProximityAroundPoint":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListAssetsProximityPoint"];
					break;

				case "MapAssetsByProximityAroundPoint":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_MapAssetsProximityPoint"];
					break;

				case "CreateSavedAssetQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_CreateSaveNewAssetSearch"];
					break;
				case "RecentInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RecentInspections"];
					break;
				case "FindAndListInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_FindListInspections"];
					break;
				case "MyInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListMyInspections"];
					break;
				case "AllInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ListAllInspections"];
					break;
				case "LoadSavedInspectionQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ChooseRunSavedInspectionSearch"];
					break;
				case "CreateSavedInspectionQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_CreateSavedInspectionSearch"];
					break;
				case "RecentIncompleteInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RecentIncompleteInspections"];
					break;
                case "RecentIncompleteAssets":
                    // This case, AccountPortal and RequestSpecificReport call LoadComponentValue
                    // with false and an English literal as extra arguments, unlike the indexer
                    // lookups in the other cases.
                    textValue = (string)SkinManager.Instance.LoadComponentValue("Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RecentIncompleteAssets", false, "Recent Incomplete Assets");
                    break;
                case "IncompleteInspections":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_MyIncompleteInspections"];
					break;
				case "ExecutePath":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ExecutePath"];
					break;
				case "RunSavedAssetQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RunSavedAssetSearch"];
					break;

                case "RunSavedFormQuery":
                    textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RunSavedFormQuery"];
                    break;

                case "RunSavedInspQuery":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RunSavedInspectionSearch"];
					break;
				case "CreateAssetSpecific":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_AddAssetSpecificType"];
					break;
				case "ReportRequestList":
					textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ReportRequestList"];
					break;
                case "ReportFilteredRequestList":
                    textValue = (string)SkinManager.Instance["Common\\Lists\\RowView\\HomeScreen\\Text\\txt_ReportFilteredRequestList"];
                    break;
                case "AccountPortal":
                    textValue = (string)SkinManager.Instance.LoadComponentValue("Common\\Lists\\RowView\\HomeScreen\\Text\\txt_AccountPortalLink", false, "Account Portal");
                    break;
                case "RequestSpecificReport":
					textValue = (string)SkinManager.Instance.LoadComponentValue("Common\\Lists\\RowView\\HomeScreen\\Text\\txt_RequestSpecificReport", false, "Request Report");
					break;
				default:
					textValue = "THIS IS A BUG";
					break;
			}
			return textValue;
		}

		/// <summary>
		/// Switches on EntryType using the same strings as GetDisplayName. Most list types call
		/// NavToAssetListOrMap or NavToInspectionListOrMap with a mode string: for example,
		/// "MyAssets" passes "MY" and "MapAssetsByProximityAroundPoint" passes "PROX_POINT_MAP".
		/// Types without a case, such as "Spacer" and "AccountPortal", fall to the default and do
		/// nothing.
		/// </summary>
		public static void NavTo(AndroidApp.Activity _activity, ScreenEntry _entry, plReporting _reporting = null)
		{
			switch (_entry.EntryType)
			{
				case "AllAssets":
					plNavigation.NavToAssetListOrMap("ALL");
					break;
				case "AllInspections":
					plNavigation.NavToInspectionListOrMap("ALL");
					break;
				case "BarCode":
					plNavigation.NavToAssetListOrMap("WEDGE");
					break;
				case "BarCodeNumber":
					plNavigation.NavToAssetListOrMap("WEDGE_NUMBER");
					break;
				case "CreateAsset":
					// CreateAsset and RapidCreateAsset differ only in the last flag, false or
					// true. Both slide in from the right and pass empty Guids.
					plNavigation.NavToCreateAsset(Animations.paSlide.Direction.Right, Guid.Empty, Guid.Empty, false);
					break;
				case "RapidCreateAsset":
					plNavigation.NavToCreateAsset(Animations.paSlide.Direction.Right, Guid.Empty, Guid.Empty, true);
					break;
				case "CreateSavedAssetQuery":
					plNavigation.NavToAssetListOrMap("PROPERTIES");
					break;
				case "CreateSavedInspectionQuery":
					plNavigation.NavToInspectionListOrMap("PROPERTIES");
					break;
				case "FindAndListAssets":
					plNavigation.NavToFindAndListAssets();
					break;
				case "FindAndListInspections":
					plNavigation.NavToFindAndListInspections();
					break;
				case "IncompleteInspections":
					plNavigation.NavToIncompleteInspections();
					break;
				case "ListAssetsByProximityAroundMe":
					plNavigation.NavToAssetListOrMap("PROX");
					break;
				case "ListAssetsByProximityAroundPoint":
					plNavigation.NavToAssetListOrMap("PROX_POINT");
					break;
				case "LoadSavedAssetQuery":
					plNavigation.NavToAssetListOrMap("PROPERTIES PREV");
					break;
				case "LoadSavedInspectionQuery":
					plNavigation.NavToInspectionListOrMap("PROPERTIES PREV");
					break;
				case "MapAssetsByProximityAroundMe":
					plNavigation.NavToAssetListOrMap("PROX_MAP");
					break;
				case "MapAssetsByProximityAroundPoint":
					plNavigation.NavToAssetListOrMap("PROX_POINT_MAP");
					break;
				case "MyAssets":
					plNavigation.NavToAssetListOrMap("MY");
					break;
				case "MyInspections":
					plNavigation.NavToInspectionListOrMap("MY");
					break;
				case "RecentAssets":
					plNavigation.NavToRecentAssets();
					break;
				case "RecentIncompleteInspections":
					plNavigation.NavToRecentIncompleteInspections();
					break;
				case "RecentIncompleteAssets":
					plNavigation.NavToRecentIncompleteAssets();
					break;
				case "RecentInspections":
					plNavigation.NavToRecentInspections();
					break;
				case "ExecutePath":
					// ExecutePath, CreateAssetSpecific and RequestSpecificReport cast the entry to
					// a subtype. An entry of any other class with one of these types throws
					// InvalidCastException at the cast.
					ExecutePath((ScreenEntryExecutable)_entry);
					break;
				case "RunSavedAssetQuery":
				case "RunSavedInspQuery":
                case "RunSavedFormQuery":
                    // All three saved-query types pass the whole entry rather than a mode string,
                    // so the page receives the entry itself.
                    plNavigation.NavToCustomQueryResults(_entry);
                    break;
				case "CreateAssetSpecific":
					ScreenEntryCreateAsset specificAsset = (ScreenEntryCreateAsset)_entry;
					// If no item type matches GuidValue, the tap does nothing. Otherwise the
					// create page opens with no slide animation and uses the entry's own Rapid
					// flag rather than a fixed value.
					var newAssetType = plClient.GetItemType(specificAsset.GuidValue);
					if (newAssetType != null)
					{
						plNavigation.NavToCreateAsset(Animations.paSlide.Direction.None, Guid.Empty, Guid.Empty, specificAsset.Rapid, false, newAssetType);
					}
					break;
				case "ReportRequestList":
				case "ReportFilteredRequestList":
					plNavigation.NavToReportRequestList(_entry);
					break;
				case "RequestSpecificReport":
					var requestItem = (ScreenEntryReportRequest)_entry;
					// Opens only the first request of the entry, and only when the entry has
					// requests and the caller passed a plReporting. Otherwise the tap does
					// nothing.
					if (requestItem.Requests.Any() && _reporting != null)
					{
						_reporting.NavToRequestUI(requestItem.Requests.First());
					}
					break;
				default:
					break;
			}
		}


        /// <summary>
        /// Resolves _entry.Path to an existing file and opens it with an ACTION_VIEW intent. Any
        /// failure, including a missing file or a failed start, is written to the trace log and
        /// shown as a skinned error dialog; nothing is thrown to NavTo.
        /// </summary>
        private static void ExecutePath(ScreenEntryExecutable _entry)
        {
            try
            {
                // When the ExecutablePath setting is present, it is tried first as a base folder.
                // With base "docs" and Path "manual.pdf", "docs/manual.pdf" wins over "manual.pdf"
                // taken as it is. A rooted Path makes Path.Combine return Path unchanged.
                string executablePath = Config.GetSettingValue("ExecutablePath", null);

                string fullLocalPath = "";
                //First check if we are pointing to the right local directory
                if (!string.IsNullOrEmpty(executablePath) && System.IO.File.Exists(Path.Combine(executablePath, _entry.Path)))
                {
                    fullLocalPath = Path.Combine(executablePath, _entry.Path);
                }
                else if (System.IO.File.Exists(_entry.Path))
                {
                    fullLocalPath = _entry.Path;
                }
                else
                {
                    // This exception is caught by the handler below, so the user sees the same
                    // failure dialog as for any other error.
                    throw new Exception("File not found " + _entry.Path);
                }

                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                var file = new Java.IO.File(fullLocalPath);
                MimeTypeMap mime = MimeTypeMap.Singleton;

                // The extension is the text after the last dot, so "manual.pdf" gives "pdf". A
                // name with no dot makes LastIndexOf return -1, so the whole name is used as the
                // extension.
                var name = file.Name.Substring(file.Name.LastIndexOf(".") + 1);
                // GetMimeTypeFromExtension returns null for an extension it has no mapping for,
                // and the intent is then built with that null type.
                var mimeType = mime.GetMimeTypeFromExtension(name);

                intent.SetDataAndType(Android.Net.Uri.FromFile(file), mimeType);
                // The viewer is started from the current page held by PageController, not from the
                // activity passed to NavTo.
                PageController.Instance.CurrentPage.StartActivity(intent);

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                string txt = (string)SkinManager.Instance["PageBase\\pHomeBase\\Dialog\\txt_MessageFailedToExecutePath"];
                string cap = (string)SkinManager.Instance["PageBase\\pHomeBase\\Dialog\\txt_CaptionFailedToExecutePath"];
                BiomeMessageDialog.Show(txt, cap, BiomeMessageDialog.Buttons.OK, BiomeMessageDialog.Mode.Error, PageController.Instance.CurrentPage);
            }
        }

        /// <summary>
        /// Starts the worker and then shows the loading dialog. RunWorkerCompleted hides the dialog
        /// when DoWork ends, and BackgroundWorker raises that event even if InternalSendLogs
        /// throws.
        /// </summary>
        public static void SendLogs(AndroidApp.Activity _activity)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (o, ea) => {
                InternalSendLogs(_activity);
            };
            worker.RunWorkerCompleted += (o, ea) => {
                NormelorLoadingDialog.Hide();
            };
            worker.RunWorkerAsync();
            NormelorLoadingDialog.Show("Sending Logs", _activity);
        }

        /// <summary>
        /// Runs on the worker thread. It maps each SendLogResult to a message, a title and a dialog
        /// mode, and any result without a case gets the generic error text.
        /// </summary>
        private static void InternalSendLogs(AndroidApp.Activity _activity)
        {
			var result = BufferTraceController.Instance.DumpToFileAndEmail(_activity);

            string message = string.Empty;
            string title = string.Empty;
            // Starts as Squirrel, but every branch of the switch assigns its own mode.
            var mode = BiomeMessageDialog.Mode.Squirrel;

            switch (result)
            {
                case SendLogResult.Success:
                    message = "Logs Successfully Sent.";
                    title = "Success!";
                    mode = BiomeMessageDialog.Mode.Squirrel;
                    break;
                case SendLogResult.FailedNoConnection:
                    message = "Unable to send logs due to no connection please try again when connected to the internet.";
                    title = "No Connection";
                    mode = BiomeMessageDialog.Mode.Warning;
                    break;
                case SendLogResult.FailedToEmail:
                    message = "Unable to send email please verify that you have an active internet connection.";
                    title = "Unable to send email";
                    mode = BiomeMessageDialog.Mode.Warning;
                    break;
                case SendLogResult.FailedToWriteLog:
                    message = "Unable to write log file to storage device.";
                    title = "Unable to write log";
                    mode = BiomeMessageDialog.Mode.Error;
                    break;
                // A log that was sent but not cleared is shown in the Squirrel mode, like Success,
                // rather than as a warning or an error.
                case SendLogResult.FailedToRemoveLog:
                    message = "Log was emailed but logs were not able to be cleared out.";
                    title = "Log sent but not cleared";
                    mode = BiomeMessageDialog.Mode.Squirrel;
                    break;
                default:
                    message = "Unexpected error sending logs please try again at another time.";
                    title = "Unexpected Error";
                    mode = BiomeMessageDialog.Mode.Error;
                    break;
            }
			// Hides the loading dialog before the result dialog is posted.
			NormelorLoadingDialog.Hide();
            // The dialog is posted through RunOnUiThread because this method runs on the worker
            // thread. The message, title and mode are captured by the lambda.
            _activity.RunOnUiThread(new Action(() =>
            {
                BiomeMessageDialog.Show(message, title, BiomeMessageDialog.Buttons.OK, mode, _activity);
            }));
        }
    }
}
