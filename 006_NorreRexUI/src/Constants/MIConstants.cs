using System;
using System.Collections.Generic;

namespace NorreRex.UI.Constants
{
    public static partial class MIConstants
    {
        /// <summary>
        /// Keys for the parameter set passed between pages. Each value is the key text itself, so
        /// two constants with the same text would read and write the same entry.
        /// </summary>
        public static class PageParam
        {
            public const string VALIDATION_INFO = "VALIDATION_INFO";
            /// <summary>
            /// bool value
            /// </summary>
            public const string SKIP_AHEAD = "SKIP_AHEAD";
            /// <summary>
            /// bool value
            /// </summary>
            public const string RAPID_DOC_ADD = "RAPID_DOC_ADD";
            /// <summary>
            /// bool value
            /// </summary>
            public const string QUESTION_LOAD = "QUESTION_LOAD";
            /// <summary>
            /// The key text differs from the constant name (it adds a PAGE_ prefix), so search for
            /// the string value, not the name, when tracing where it is used.
            /// </summary>
            public const string HEADING = "PAGE_HEADING";
            public const string HEADING_LOWER = "PAGE_HEADING_LOWER";
            public const string EXIT_APP = "EXIT_APP";
            public const string SEARCH_TEXT = "SEARCH_TEXT";
            /// <summary>
            /// DocumentController inObjDoc param: default=>generic document_controller; If same datatype then GUID is ok.
            /// In mode 0 the Document object is set. In Mode 1, the GUID is used.
            /// </summary>
            public const string DOCUMENT_CONTROLLER = "DOCUMENT_CONTROLLER";
            public const string DOCUMENT_QR_LIST = "DOCUMENT_QR_LIST";


            /// <summary>
            /// bool value
            /// </summary>
            public const string DOCUMENT_TYPE_FLAG = "DOCUMENT_TYPE_FLAG";
            /// <summary>
            /// bool value
            /// </summary>
            public const string DOCUMENT_CHANGED_FLAG = "DOCUMENT_CHANGED_FLAG";
            public const string DOCUMENT_GUID = "DOCUMENT_GUID";
            public const string DOCUMENT_PATH = "DOCUMENT_PATH";
            public const string DOCUMENT_GROUP_GUID = "DOCUMENT_GROUP_GUID";
            /// <summary>
            /// Guid
            /// </summary>
            public const string DOCUMENT_TYPE_GUID = "DOCUMENT_TYPE_GUID";
            /// <summary>
            /// int (default 0:by name,1:by order)
            /// </summary>
            public const string DOCUMENT_SORTED_ORDER = "DOCUMENT_SORTED_ORDER";
            /// <summary>
            /// Guid
            /// </summary>
            public const string DOCUMENT_FLOW_GUID = "DOCUMENT_FLOW_GUID";
            public const string DOCUMENT_FLOW = "DOCUMENT_FLOW";
            /// <summary>
            /// array of Guids
            /// </summary>
            public const string DOCUMENT_TYPE_GUIDS = "DOCUMENT_TYPE_GUIDS";
            /// <summary>
            /// DocumentList
            /// </summary>
            public const string DOCUMENT_LIST = "DOCUMENT_LIST";
            public const string DOCUMENT_TYPE_NAMES = "DOCUMENT_TYPE_NAMES";
            public const string DOCUMENT_TYPE_ENUM = "DOCUMENT_TYPE_ENUM";
            public const string DOCUMENT_TYPE = "DOCUMENT_TYPE";
            public const string UNSAVED_DOCUMENT = "UNSAVED_DOCUMENT";
            public const string REPORT_PARAM_DOC = "REPORT_PARAM_DOC";
            /// <summary>
            /// Report Request object
            /// </summary>
            public const string REPORT_REQUEST = "REPORT_REQUEST";
            public const string FILTER_STRING = "FILTER_STRING";
            public const string MIME_TYPE = "MIME_TYPE";
            public const string PAGE_TITLE = "PAGE_TITLE";
            public const string GLANCE_ASSET_GUID = "GLANCE_ASSET_GUID";
            public const string GLANCE_INSPECTION_GUID = "GLANCE_INSPECTION_GUID";
            public const string GLANCE_FORM_GUID = "GLANCE_FORM_GUID";
            /// <summary>
            /// bool value
            /// </summary>
            public const string PARENT_DOCUMENT_CHANGED_FLAG = "PARENT_DOCUMENT_CHANGED_FLAG";
            public const string PARENT_DOCUMENT_GUID = "PARENT_DOCUMENT_GUID";
            public const string PARENT_DOCUMENT_TYPE_GUID = "PARENT_DOCUMENT_TYPE_GUID";
            public const string GRANDPARENT_DOCUMENT_GUID = "GRANDPARENT_DOCUMENT_GUID";
            public const string CURRENT_DOCUMENT_GROUP_GUID = "CURRENT_DOCUMENT_GROUP_GUID";
            public const string ROOT_DOCUMENT_GROUP_TYPE = "ROOT_DOCUMENT_GROUP_TYPE";
            public const string ROOT_DOCUMENT_GROUP_GUID = "ROOT_DOCUMENT_GROUP_GUID";
            public const string EDIT_DOCUMENT = "EDIT_DOCUMENT ";

            /// <summary>
            /// QUESTION_TYPE and QUESTION share their text with the Reporting column names of the
            /// same name in GUI.Lists.ColumnNames.
            /// </summary>
            public const string QUESTION_TYPE = "QUESTION_TYPE";
            public const string QUESTION = "QUESTION";
            public const string QUESTION_ANSWER = "QUESTION_ANSWER";
            public const string QUESTION_TYPE_GUID = "QUESTION_TYPE_GUID";
            public const string SKIN_NAME = "SKIN_NAME";
            public const string NUMERIC_KEYBOARD = "NUMERIC_KEYBOARD";

            /// <summary>
            /// Keys for input pages and the values they hand back. Most values carry the
            /// USER_INPUT_ prefix. SUMMARY_SELECTED_CELL, SUMMARY_SELECTED_CELL_TYPE,
            /// APPEND_NEW_VALUES and SELECTED_LIST_POSITION do not.
            /// </summary>
            public static class UserInput
            {
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string JUMP_BACK_PAGE_PARAMS = "USER_INPUT_JUMP_BACK_PAGE_PARAMS";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string JUMP_BACK_PAGE_GUID = "USER_INPUT_JUMP_BACK_PAGE_GUID";
                public const string FIELD_NAME = "USER_INPUT_FIELD_NAME";
                public const string FIELD_DESC = "USER_INPUT_FIELD_DESC";
                public const string FIELD_LONG_DESC = "USER_INPUT_FIELD_LONG_DESC";
                public const string FIELD_NOTE = "USER_INPUT_FIELD_NOTE";
                public const string REQUIRED = "USER_INPUT_REQUIRED";
                public const string CONTINUE_SEQUENCE = "USER_INPUT_CONTINUE_SEQUENCE";
                /// <summary>
                /// VALUE is also the prefix of the per-field keys built below. Changing its text
                /// changes every per-field key and the length expected by IsFieldValueName.
                /// </summary>
                public const string VALUE = "USER_INPUT_VALUE";
                public const string SUMMARY_SELECTED_CELL = "SUMMARY_SELECTED_CELL";
                public const string SUMMARY_SELECTED_CELL_TYPE = "SUMMARY_SELECTED_CELL_TYPE";
                //Page return value. string
                public const string NEW_VALUE = "USER_INPUT_NEW_VALUE";
                /// <summary>
                /// Page return value. string[]
                /// </summary>
                public const string NEW_VALUES = "USER_INPUT_NEW_VALUES";
                /// <summary>
                /// Page return value. bool
                /// </summary>
                public const string APPEND_NEW_VALUES = "APPEND_NEW_VALUES";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string BIOME_DATA_TYPE = "USER_INPUT_BIOME_DATA_TYPE";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string LIST_GUID = "USER_INPUT_LIST_GUID";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string LIST_TYPE = "USER_INPUT_LIST_TYPE";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string REF_MEDIA = "USER_INPUT_REF_MEDIA";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string PERSIST = "USER_INPUT_PERSIST";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string UNIT_OF_MEASURE = "USER_INPUT_UNIT_OF_MEASURE";
                /// <summary>
                /// Page return value. string
                /// </summary>
                public const string BYPASS_INITIAL_MESSAGES = "USER_INPUT_BYPASS_INITIAL_MESSAGES";
                public const string DOUBLE_ENTRY_REQUIRED = "USER_INPUT_DOUBLE_ENTRY_REQUIRED";
                public const string DATE_TIME = "USER_INPUT_DATE_TIME";
                public const string GEO_POS = "USER_INPUT_GEO_POS";
                public const string ACCEPT_ON_RETURN = "USER_INPUT_ACCEPT_ON_RETURN";
                public const string USE_FILE = "USER_INPUT_USE_FILE";
                /// <summary>
                /// NavStack param - value is array of guids
                /// </summary>
                public const string NAV_STACK = "USER_INPUT_NAV_STACK";
                public const string CULDESAC_GUID = "USER_INPUT_CULDESAC_GUID";
                public const string SELECTED_LIST_POSITION = "SELECTED_LIST_POSITION";

                /// <summary>
                /// Builds "USER_INPUT_VALUE_" followed by the field name. For a Guid in the default
                /// 36-character form the result is 53 characters, the form IsFieldValueName
                /// accepts. A null name yields just the prefix and underscore, because string
                /// concatenation treats null as empty.
                /// </summary>
                public static string GetFieldValueName(string _strFieldName)
                {
                    return VALUE + "_" + _strFieldName;
                }

                /// <summary>
                /// Recognises keys made by GetFieldValueName from a Guid. Only the prefix and the
                /// total length are checked, not the characters after the prefix. Throws
                /// NullReferenceException on a null argument.
                /// </summary>
                public static bool IsFieldValueName(string _field)
                {
                    if (_field.StartsWith(VALUE))
                    {
                        // 36 (Guid.Empty.ToString(), default "D" format) + 16 (VALUE) + 1
                        // (underscore) = 53. A Guid written without hyphens (32 characters) or in
                        // braces (38) fails this test.
                        if (_field.Length == (Guid.Empty.ToString().Length + VALUE.Length + 1))
                            return true;
                    }
                    return false;
                }

                /// <summary>
                /// Accepts either a per-field key or a bare Guid string. Throws FormatException
                /// when the text is not a valid Guid, and NullReferenceException on null.
                /// </summary>
                public static Guid GetFieldValueGuid(string _strFieldName)
                {
                    if (_strFieldName.StartsWith(VALUE))
                    {
                        // Skips the 17 characters of "USER_INPUT_VALUE_". A key that starts with
                        // VALUE but has no underscore after it has its first Guid character
                        // dropped and fails to parse.
                        int nValueStrLen = (VALUE + "_").Length;
                        return new Guid(_strFieldName.Substring(nValueStrLen, _strFieldName.Length - nValueStrLen));
                    }
                    // Without the prefix the whole string is parsed, so any format the Guid
                    // constructor accepts works here.
                    return new Guid(_strFieldName);
                }
            }

            /// <summary>
            /// Map parameter keys. The notes give the type stored under each one.
            /// </summary>
            public static class Geo
            {
                /// <summary>
                /// MapObject
                /// </summary>
                public const string DISTANCE = "GEO_DISTANCE";
                /// <summary>
                /// GeoPos
                /// </summary>
                public const string POSITION = "GEO_POSITION";
            }

            /// <summary>
            /// Grid view state keys for scroll, scale and offset. These are separate entries from
            /// Lists.SCROLL_POS.
            /// </summary>
            public static class Grids
            {
                public const string HSCROLL_POS = "HSCROLL_POS";
                public const string VSCROLL_POS = "VSCROLL_POS";
                public const string SCALE_POS = "SCALE_POS";
                public const string OFFSET_POS = "OFFSET_POS";
            }

            /// <summary>
            /// HLists.VALUE ("HLIST_VALUE") has different text from UserInput.VALUE, so the two
            /// never share an entry.
            /// </summary>
            public static class HLists
            {
                public const string VALUE = "HLIST_VALUE";
                public const string EXT_VALUE = "HLIST_EXT_VALUE";
                public const string EXT_ID = "HLIST_EXT_ID";
                public const string PATH = "HLIST_PATH";
            }

            public static class Lists
            {
                public const string SCROLL_POS = "SCROLL_POS";
                public const string MODE = "LIST_MODE";
            }

            public static class Media
            {
                public const string GUID = "MEDIA_GUID";
                public const string BLOB_PTR = "MEDIA_BLOB_PTR";
            }

            /// <summary>
            /// Query runner keys. Values prefixed QUERY_RUNNER_ belong to runners. CUSTOM_QUERY,
            /// CUSTOM_QUERY_LIST, QUERY_RUNNER and PROXIMITY_QUERY have no such prefix.
            /// </summary>
            public static class Queries
            {
                /// <summary>
                /// single query
                /// </summary> 
                public const string CUSTOM_QUERY = "CUSTOM_QUERY";
                /// <summary>
                /// IPersistable List
                /// </summary>  
                public const string CUSTOM_QUERY_LIST = "CUSTOM_QUERY_LIST";
                /// <summary>
                /// query runner calling the asset query
                /// </summary> 
                public const string QUERY_RUNNER = "QUERY_RUNNER";
                /// <summary>
                /// QueryRunner.QueryComponent Operator enum
                /// </summary>                
                public const string CUSTOM_QUERY_OPERATOR = "CUSTOM_QUERY_OPERATOR";
                /// <summary>
                /// QueryRunner Custom Query Type (Assets/Inspections)
                /// </summary> 
                public const string CUSTOM_QUERY_TYPE = "CUSTOM_QUERY_TYPE";

                /// <summary>
                /// Recent Asset Query Runner 
                /// </summary>
                public const string RECENT_ASSETS = "QUERY_RUNNER_RECENT_ASSETS";
                /// <summary>
                /// Recently Incomplete Asset Query Runner 
                /// </summary>
                public const string RECENT_INCOMPLETE_ASSETS = "QUERY_RUNNER_RECENT_INCOMPLETE_ASSETS";
                /// <summary>
                /// Recent Inspection Query Runner 
                /// </summary>
                public const string RECENT_INSPECTIONS = "QUERY_RUNNER_RECENT_INSPECTIONS";
                /// <summary>
                /// Recently Incomplete Inspection Query Runner 
                /// </summary>
                public const string RECENT_INCOMPLETE_INSPECTIONS = "QUERY_RUNNER_RECENT_INCOMPLETE_INSPECTIONS";

                /// <summary>
                /// Recent ListValue Query Runner 
                /// </summary>
                public const string RECENT_LIST_VALUES = "QUERY_RUNNER_RECENT_LIST_VALUES";

                /// <summary>
                /// Proximity Query Param is Query by the AssetQueryProxBuilder page
                /// </summary>
                public const string PROXIMITY_QUERY = "PROXIMITY_QUERY";

                /// <summary>
                /// Saved Query Page Index for last accessed Query Runner
                /// </summary>
                public const string SAVED_QUERY_PAGE_INDEX = "QUERY_RUNNER_SAVED_QUERY_PAGE_INDEX";
                /// <summary>
                /// Saved Query Row Index for last accessed Query Runner
                /// </summary>
                public const string SAVED_QUERY_ROW_INDEX = "QUERY_RUNNER_SAVED_QUERY_ROW_INDEX";
                /// <summary>
                /// Saved Query Row Guid for last accessed Query Runner
                /// </summary>
                public const string SAVED_QUERY_ROW_GUID = "QUERY_RUNNER_SAVED_QUERY_ROW_GUID";
            }
        }
    }
}
