/*
 * Defines the screen entry type strings, builds ordered lists of them in one of two modes, and
 * maps each one to a display label. GetAll(bool) adds entries in a fixed order and uses its flag
 * to swap groups: true adds the four load and create saved-search entries, while false adds the
 * form-search run entry and the four report and portal entries instead. GetAll() is the same as
 * GetAll(true). Every string either list can return has a case in GetDisplayName, and any other
 * input gets the fixed text "THIS IS A BUG".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorreRex.Enums
{
    public static class ScreenEntryTypes
    {
        /// <summary>
        /// GetDisplayName's switch compares these exact values case-sensitively, so changing a
        /// value changes which input strings get a label; each of the 33 constants appears in at
        /// least one GetAll result.
        /// </summary>
        public const string SPACER = "Spacer";
        public const string CREATE_ASSET_RAPID = "RapidCreateAsset";
        public const string CREATE_ASSET = "CreateAsset";
        public const string RECENT_ASSETS = "RecentAssets";
        public const string FIND_AND_LIST_ASSETS = "FindAndListAssets";
        public const string MY_ASSETS = "MyAssets";
        public const string ALL_ASSETS = "AllAssets";
        public const string LOAD_SAVED_ASSET_QUERY = "LoadSavedAssetQuery";
        public const string BAR_CODE = "BarCode";
        public const string BAR_CODE_NUMBER = "BarCodeNumber";
        public const string LIST_ASSET_PROX_ME = "ListAssetsByProximityAroundMe";
        public const string MAP_ASSET_PROX_ME = "MapAssetsByProximityAroundMe";
        public const string LIST_ASSET_PROX_POINT = "ListAssetsByProximityAroundPoint";
        public const string MAP_ASSET_PROX_POINT = "MapAssetsByProximityAroundPoint";
        public const string CREATE_SAVED_ASSET_QUERY = "CreateSavedAssetQuery";
        public const string RECENT_INSPECTIONS = "RecentInspections";
        public const string FIND_AND_LIST_INSPECTIONS = "FindAndListInspections";
        public const string MY_INSPECTIONS = "MyInspections";
        public const string ALL_INSPECTIONS = "AllInspections";
        public const string LOAD_SAVED_INSP_QUERY = "LoadSavedInspectionQuery";
        public const string CREATE_SAVED_INSP_QUERY = "CreateSavedInspectionQuery";
        public const string RECENT_INCOMPLETE_INSPECTIONS = "RecentIncompleteInspections";
        public const string RECENT_INCOMPLETE_ASSETS = "RecentIncompleteAssets"; // adding not backwards compatible so anyone calling them will know (blank labels)
        public const string INCOMPLETE_INSPECTIONS = "IncompleteInspections";
        public const string EXECUTE_PATH = "ExecutePath";
        // Added 9/14/2104
        public const string RUN_SAVED_ASSET_QUERY = "RunSavedAssetQuery";
        public const string RUN_SAVED_INSP_QUERY = "RunSavedInspQuery";
        /// <summary>
        /// RUN_SAVED_FORM_QUERY is listed only by GetAll(false), while its asset and inspection
        /// siblings appear in both modes.
        /// </summary>
        public const string RUN_SAVED_FORM_QUERY = "RunSavedFormQuery";
        public const string CREATE_ASSET_SPECIFIC = "CreateAssetSpecific"; // added 9/29/2014
       

        /// <summary>
        /// New Constants as of 11/6/2015
        /// </summary>
        // Visible in Mobile
        public const string REPORT_REQUEST_LIST = "ReportRequestList";
        public const string REPORT_FILTERED_REQUEST_LIST = "ReportFilteredRequestList";
        // advanced config only
        public const string ACCOUNT_PORTAL = "AccountPortal";
        /// <summary>
        /// ACCOUNT_PORTAL and REQUEST_SPECIFIC_REPORT, like the two report-list entries above, are
        /// listed only by GetAll(false).
        /// </summary>
        public const string REQUEST_SPECIFIC_REPORT = "RequestSpecificReport";

        /// <summary>
        /// Get all available screen entry types
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAll()
        {
            // Passes true, so callers get the 28-entry list that has the saved-search load and
            // create entries and lacks the form-search and report entries.
            return GetAll(true);
        }

        /// <summary>
        /// Get all available screen entry types
        /// </summary>
        /// <param name="_bUseQueryEntries"></param>
        /// <returns></returns>
        public static List<string> GetAll(bool _bUseQueryEntries)
        {
            // A fresh list is built on every call, so a caller can reorder or trim the result
            // without changing what later calls return; the order of the Add calls below is the
            // order callers see.
            List<string> lETypes = new List<string>();

            // These eight asset entries, starting with SPACER, appear in both modes and always
            // come first.
            lETypes.Add(ScreenEntryTypes.SPACER);
            lETypes.Add(ScreenEntryTypes.CREATE_ASSET_RAPID);
            lETypes.Add(ScreenEntryTypes.CREATE_ASSET);
            lETypes.Add(ScreenEntryTypes.RECENT_ASSETS);
            lETypes.Add(ScreenEntryTypes.FIND_AND_LIST_ASSETS);
            lETypes.Add(ScreenEntryTypes.MY_ASSETS);
            lETypes.Add(ScreenEntryTypes.ALL_ASSETS);
            lETypes.Add(ScreenEntryTypes.RECENT_INCOMPLETE_ASSETS);

            // With true, the saved asset search loader sits right after the asset lookups and
            // before the bar code entries.
            if (_bUseQueryEntries)
            {
                lETypes.Add(ScreenEntryTypes.LOAD_SAVED_ASSET_QUERY);
            }

            lETypes.Add(ScreenEntryTypes.BAR_CODE);
            lETypes.Add(ScreenEntryTypes.BAR_CODE_NUMBER);

            // The proximity entries are added in both modes: list then map around me, then list
            // then map around a point.
            lETypes.Add(ScreenEntryTypes.LIST_ASSET_PROX_ME);
            lETypes.Add(ScreenEntryTypes.MAP_ASSET_PROX_ME);
            lETypes.Add(ScreenEntryTypes.LIST_ASSET_PROX_POINT);
            lETypes.Add(ScreenEntryTypes.MAP_ASSET_PROX_POINT);

            if (_bUseQueryEntries)
            {
                // Only with true; with false the list goes from MAP_ASSET_PROX_POINT straight to
                // RECENT_INSPECTIONS.
                lETypes.Add(ScreenEntryTypes.CREATE_SAVED_ASSET_QUERY);
            }

            lETypes.Add(ScreenEntryTypes.RECENT_INSPECTIONS);
            lETypes.Add(ScreenEntryTypes.FIND_AND_LIST_INSPECTIONS);
            lETypes.Add(ScreenEntryTypes.MY_INSPECTIONS);
            lETypes.Add(ScreenEntryTypes.ALL_INSPECTIONS);

            if (_bUseQueryEntries)
            {
                // Only with true, the load and then the create inspection search entries.
                lETypes.Add(ScreenEntryTypes.LOAD_SAVED_INSP_QUERY);
                lETypes.Add(ScreenEntryTypes.CREATE_SAVED_INSP_QUERY);
            }

            lETypes.Add(ScreenEntryTypes.RECENT_INCOMPLETE_INSPECTIONS);
            lETypes.Add(ScreenEntryTypes.INCOMPLETE_INSPECTIONS);

            lETypes.Add(ScreenEntryTypes.EXECUTE_PATH);

            //
            // Added 9/14/2014
            lETypes.Add(ScreenEntryTypes.RUN_SAVED_ASSET_QUERY);
            lETypes.Add(ScreenEntryTypes.RUN_SAVED_INSP_QUERY);
            // The flag is inverted here, so the form search run entry is in the 29-entry false
            // list and not in the 28-entry true list.
            if (!_bUseQueryEntries)
            {
                lETypes.Add(ScreenEntryTypes.RUN_SAVED_FORM_QUERY);
            }

            // Added in both modes after the run entries, so with false it lands just after
            // RUN_SAVED_FORM_QUERY.
            lETypes.Add(ScreenEntryTypes.CREATE_ASSET_SPECIFIC);

            //
            // Added 11/6/2014
            if (!_bUseQueryEntries)
            {
                // Only with false, and these four end that list. Worked counts: true gives
                // 8+1+2+4+1+4+2+2+1+2+1 = 28 entries, false gives 8+2+4+4+2+1+3+1+4 = 29, and the
                // two modes share 24.
                lETypes.Add(ScreenEntryTypes.REPORT_REQUEST_LIST);
                lETypes.Add(ScreenEntryTypes.REPORT_FILTERED_REQUEST_LIST);
                lETypes.Add(ScreenEntryTypes.ACCOUNT_PORTAL);
                lETypes.Add(ScreenEntryTypes.REQUEST_SPECIFIC_REPORT);
            }
            
            // done
            return lETypes;
        }

        /// <summary>
        /// Get the display names OF THE ENTRYTYPES PER THE DALVITOR CONFIG LOGIC
        /// 
        /// Formats for question labels are defined under the Message Label Formats per domain
        /// </summary>
        /// <param name="_type"></param>
        /// <returns></returns>
        public static string GetDisplayName(string _type)
        {
            // A null or unlisted string falls to the default branch instead of throwing.
            switch (_type)
            {
                // SPACER is the one case that returns its own value, "Spacer", rather than
                // separate label text.
                case ScreenEntryTypes.SPACER:
                    return ScreenEntryTypes.SPACER;
                case ScreenEntryTypes.CREATE_ASSET:
                    return "Add";
                case ScreenEntryTypes.CREATE_ASSET_RAPID:
                    return "Rapid Add";
                case ScreenEntryTypes.RECENT_ASSETS:
                    return "Recent Assets";
                case ScreenEntryTypes.FIND_AND_LIST_ASSETS:
                    return "Lookup Assets";
                case ScreenEntryTypes.MY_ASSETS:
                    return "Lookup My Assets";
                case ScreenEntryTypes.ALL_ASSETS:
                    return "Lookup All Assets";
                case ScreenEntryTypes.LOAD_SAVED_ASSET_QUERY:
                    return "Choose an Asset Search";
                case ScreenEntryTypes.BAR_CODE:
                    return "Lookup by Data Entry, Bar Code, or RFID";
                case ScreenEntryTypes.BAR_CODE_NUMBER:
                    return "Lookup by Numeric Data Entry or Bar Code";
                case ScreenEntryTypes.LIST_ASSET_PROX_ME:
                    return "Lookup Assets Around Me";
                case ScreenEntryTypes.MAP_ASSET_PROX_ME:
                    return "Map Assets Around Me";
                case ScreenEntryTypes.LIST_ASSET_PROX_POINT:
                    return "Lookup Assets Around a Location";
                case ScreenEntryTypes.MAP_ASSET_PROX_POINT:
                    return "Map Assets by Location";
                case ScreenEntryTypes.CREATE_SAVED_ASSET_QUERY:
                    return "Create an Asset Search";
                case ScreenEntryTypes.RECENT_INSPECTIONS:
                    return "Recent Inspections";
                case ScreenEntryTypes.FIND_AND_LIST_INSPECTIONS:
                    return "Lookup Inspections";
                case ScreenEntryTypes.MY_INSPECTIONS:
                    return "Lookup My Inspections";
                case ScreenEntryTypes.ALL_INSPECTIONS:
                    return "Lookup All Inspections";
                case ScreenEntryTypes.LOAD_SAVED_INSP_QUERY:
                    return "Choose an Inspection Search";
                case ScreenEntryTypes.CREATE_SAVED_INSP_QUERY:
                    return "Create an Inspection Search";
                case ScreenEntryTypes.RECENT_INCOMPLETE_INSPECTIONS:
                    return "Recent Incomplete Inspections";
                case ScreenEntryTypes.RECENT_INCOMPLETE_ASSETS:
                    return "Recent Incomplete Assets";
                case ScreenEntryTypes.INCOMPLETE_INSPECTIONS:
                    return "My Incomplete Inspections";
                case ScreenEntryTypes.EXECUTE_PATH:
                    return "Execute Path";
                case ScreenEntryTypes.RUN_SAVED_ASSET_QUERY:
                    return "Run Asset Search";
                case ScreenEntryTypes.RUN_SAVED_INSP_QUERY:
                    return "Run Inspection Search";
                case ScreenEntryTypes.RUN_SAVED_FORM_QUERY:
                    return "Run Form Search";
                case ScreenEntryTypes.CREATE_ASSET_SPECIFIC:
                    return "Add Asset of Specific Type";
                case ScreenEntryTypes.REPORT_REQUEST_LIST:
                    return "My Reports";
                case ScreenEntryTypes.REPORT_FILTERED_REQUEST_LIST:
                    return "Filtered Report Request";
                case ScreenEntryTypes.ACCOUNT_PORTAL:
                    return "Account Portal";
                case ScreenEntryTypes.REQUEST_SPECIFIC_REPORT:
                    return "Request Specific Report";
                // Any value not matched above, including null, an empty string or a differently
                // cased constant such as "spacer", gets this fixed text rather than the input
                // back.
                default:
                    return "THIS IS A BUG";
            }
        }
    }
}
