/*
 * Holds the string keys, display names and fixed numbers the UI layer shares, grouped by subject
 * in nested static classes, plus a few small enums. Apart from three helper methods in
 * PageParam.UserInput, every member is a const field or an enum value, so nothing here holds
 * state. The helpers work as a set on per-field value keys of the form USER_INPUT_VALUE_ followed
 * by a Guid string. GetFieldValueName builds such a key, IsFieldValueName recognises one by prefix
 * and length, and GetFieldValueGuid recovers the Guid. A Guid's default string therefore
 * round-trips through all three.
 */
namespace NorreRex.UI.Constants
{
    /// <summary>
    /// Every field below is const, so C# copies its value into each assembly that references it at
    /// compile time; changing a value means rebuilding those assemblies as well, or they keep the
    /// old string.
    /// </summary>
    public static class MIConstants
    {
        /// <summary>
        /// Most key values equal their constant names, but HEADING and HEADING_LOWER add a PAGE_
        /// prefix. Compare against the constant rather than retyping its name.
        /// </summary>
        public static class PageParam
        {
            public const string VALIDATION_INFO = "VALIDATION_INFO"; 
            public const string SKIP_AHEAD = "SKIP_AHEAD"; 
            public const string RAPID_DOC_ADD = "RAPID_DOC_ADD"; 
            public const string QUESTION_LOAD = "QUESTION_LOAD";
            public const string HEADING = "PAGE_HEADING";
            public const string HEADING_LOWER = "PAGE_HEADING_LOWER";

            public const string EXIT_APP = "EXIT_APP";
            public const string SEARCH_TEXT = "SEARCH_TEXT";

            public const string DOCUMENT_CONTROLLER = "DOCUMENT_CONTROLLER";
            public const string DOCUMENT_QR_LIST = "DOCUMENT_QR_LIST";
            public const string DOCUMENT_TYPE_FLAG = "DOCUMENT_TYPE_FLAG";
            public const string DOCUMENT_CHANGED_FLAG = "DOCUMENT_CHANGED_FLAG";
            public const string DOCUMENT_GUID = "DOCUMENT_GUID";
            public const string DOCUMENT_PATH = "DOCUMENT_PATH";
            public const string DOCUMENT_GROUP_GUID = "DOCUMENT_GROUP_GUID";
            public const string DOCUMENT_TYPE_GUID = "DOCUMENT_TYPE_GUID";
            public const string DOCUMENT_SORTED_ORDER = "DOCUMENT_SORTED_ORDER";
            public const string DOCUMENT_FLOW_GUID = "DOCUMENT_FLOW_GUID";
            public const string DOCUMENT_FLOW = "DOCUMENT_FLOW";
            public const string DOCUMENT_TYPE_GUIDS = "DOCUMENT_TYPE_GUIDS";
            public const string DOCUMENT_LIST = "DOCUMENT_LIST";
            public const string DOCUMENT_TYPE_NAMES = "DOCUMENT_TYPE_NAMES";
            public const string DOCUMENT_TYPE_ENUM = "DOCUMENT_TYPE_ENUM";
            public const string DOCUMENT_TYPE = "DOCUMENT_TYPE";
            public const string UNSAVED_DOCUMENT = "UNSAVED_DOCUMENT";
            public const string REPORT_PARAM_DOC = "REPORT_PARAM_DOC";
            public const string REPORT_REQUEST = "REPORT_REQUEST";
            public const string FILTER_STRING = "FILTER_STRING";
            public const string MIME_TYPE = "MIME_TYPE";
            public const string PAGE_TITLE = "PAGE_TITLE";

            public const string GLANCE_ASSET_GUID = "GLANCE_ASSET_GUID";
            public const string GLANCE_INSPECTION_GUID = "GLANCE_INSPECTION_GUID";
            public const string GLANCE_FORM_GUID = "GLANCE_FORM_GUID";

            public const string PARENT_DOCUMENT_CHANGED_FLAG = "PARENT_DOCUMENT_CHANGED_FLAG";
            public const string PARENT_DOCUMENT_GUID = "PARENT_DOCUMENT_GUID";
            public const string PARENT_DOCUMENT_TYPE_GUID = "PARENT_DOCUMENT_TYPE_GUID";
            public const string GRANDPARENT_DOCUMENT_GUID = "GRANDPARENT_DOCUMENT_GUID";
            public const string CURRENT_DOCUMENT_GROUP_GUID = "CURRENT_DOCUMENT_GROUP_GUID";
            public const string ROOT_DOCUMENT_GROUP_TYPE = "ROOT_DOCUMENT_GROUP_TYPE";
            public const string ROOT_DOCUMENT_GROUP_GUID = "ROOT_DOCUMENT_GROUP_GUID";

            public const string EDIT_DOCUMENT = "EDIT_DOCUMENT ";

            public const string QUESTION_TYPE = "QUESTION_TYPE";
            public const string QUESTION = "QUESTION";
            public const string QUESTION_ANSWER = "QUESTION_ANSWER";
            public const string QUESTION_TYPE_GUID = "QUESTION_TYPE_GUID";

            public const string SKIN_NAME = "SKIN_NAME";

            public const string NUMERIC_KEYBOARD = "NUMERIC_KEYBOARD";

            /// <summary>
            /// Most values carry a USER_INPUT_ prefix; SUMMARY_SELECTED_CELL,
            /// SUMMARY_SELECTED_CELL_TYPE, APPEND_NEW_VALUES and SELECTED_LIST_POSITION do not.
            /// </summary>
            public static class UserInput
            {
                public const string JUMP_BACK_PAGE_PARAMS = "USER_INPUT_JUMP_BACK_PAGE_PARAMS";
                public const string JUMP_BACK_PAGE_GUID = "USER_INPUT_JUMP_BACK_PAGE_GUID";
                public const string FIELD_NAME = "USER_INPUT_FIELD_NAME";
                public const string FIELD_DESC = "USER_INPUT_FIELD_DESC";
                public const string FIELD_LONG_DESC = "USER_INPUT_FIELD_LONG_DESC";
                public const string FIELD_NOTE = "USER_INPUT_FIELD_NOTE";
                public const string REQUIRED = "USER_INPUT_REQUIRED";
                public const string CONTINUE_SEQUENCE = "USER_INPUT_CONTINUE_SEQUENCE";
                /// <summary>
                /// Prefix for the per-field keys handled below. Inside UserInput, VALUE binds to
                /// this field, not to HLists.VALUE or GUI.Lists.ColumnNames.VALUE. No other key
                /// here begins with this text; NEW_VALUE is USER_INPUT_NEW_VALUE.
                /// </summary>
                public const string VALUE = "USER_INPUT_VALUE";
                public const string SUMMARY_SELECTED_CELL = "SUMMARY_SELECTED_CELL";
                public const string SUMMARY_SELECTED_CELL_TYPE = "SUMMARY_SELECTED_CELL_TYPE";
                public const string NEW_VALUE = "USER_INPUT_NEW_VALUE";
                public const string NEW_VALUES = "USER_INPUT_NEW_VALUES";
                public const string APPEND_NEW_VALUES = "APPEND_NEW_VALUES";
                public const string NORMELOR_DATA_TYPE = "USER_INPUT_NORMELOR_DATA_TYPE";
                public const string LIST_GUID = "USER_INPUT_LIST_GUID";
                public const string LIST_TYPE = "USER_INPUT_LIST_TYPE";
                public const string REF_MEDIA = "USER_INPUT_REF_MEDIA";
                public const string PERSIST = "USER_INPUT_PERSIST";
                public const string UNIT_OF_MEASURE = "USER_INPUT_UNIT_OF_MEASURE";
                public const string BYPASS_INITIAL_MESSAGES = "USER_INPUT_BYPASS_INITIAL_MESSAGES";
                public const string DOUBLE_ENTRY_REQUIRED = "USER_INPUT_DOUBLE_ENTRY_REQUIRED";
                public const string DATE_TIME = "USER_INPUT_DATE_TIME";
                public const string GEO_POS = "USER_INPUT_GEO_POS";
                public const string ACCEPT_ON_RETURN = "USER_INPUT_ACCEPT_ON_RETURN";
                public const string USE_FILE = "USER_INPUT_USE_FILE";
                public const string NAV_STACK = "USER_INPUT_NAV_STACK";
                public const string CULDESAC_GUID = "USER_INPUT_CULDESAC_GUID";
                public const string SELECTED_LIST_POSITION = "SELECTED_LIST_POSITION";

                /// <summary>
                /// Appends an underscore and the field name to VALUE. Passing a Guid's 36-character
                /// string gives a 53-character key, "USER_INPUT_VALUE_" plus the Guid. The name is
                /// not checked, and C# concatenation treats a null name as empty, so null yields
                /// "USER_INPUT_VALUE_".
                /// </summary>
                public static string GetFieldValueName(string _strFieldName)
                {
                    string fieldName = VALUE + "_" + _strFieldName;
                    return fieldName;
                }

                /// <summary>
                /// Decides by prefix and total length only. It does not check the underscore or
                /// parse the tail, so any 53-character string starting with USER_INPUT_VALUE
                /// returns true. A null argument throws NullReferenceException at StartsWith.
                /// </summary>
                public static bool IsFieldValueName(string _field)
                {
                    if (_field.StartsWith(VALUE))
                    {
                        int valueFieldLength = _field.Length;
                        // Guid.Empty.ToString() gives the 36-character hyphenated form and VALUE
                        // is 16 characters, so the expected length is 36 + 16 + 1 = 53, matching
                        // what GetFieldValueName produces from a Guid string.
                        if (valueFieldLength == System.Guid.Empty.ToString().Length + VALUE.Length + 1)
                        {
                            return true;
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Accepts either a key made by GetFieldValueName or a bare Guid string. new
                /// Guid(string) throws FormatException when the remaining text is not a Guid.
                /// </summary>
                public static System.Guid GetFieldValueGuid(string _strFieldName)
                {
                    string fieldKeyName = VALUE + "_";
                    if (_strFieldName.StartsWith(VALUE))
                    {
                        // fieldKeyLength is 17. The prefix test above checks only the 16
                        // characters of VALUE, but this always removes 17, so for a 53-character
                        // key the Substring keeps the last 36 characters.
                        int fieldKeyLength = fieldKeyName.Length; 
                        return new System.Guid(_strFieldName.Substring(fieldKeyLength, _strFieldName.Length - fieldKeyLength));
                    }
                    else
                    {
                        // Strings without the prefix are parsed whole, so callers holding a plain
                        // Guid string can use the same method.
                        return new System.Guid(_strFieldName);
                    }
                }
            }

            public static class Geo
            {
                public const string DISTANCE = "GEO_DISTANCE";
                public const string POSITION = "GEO_POSITION";
            }

            public static class Grids
            {
                public const string HSCROLL_POS = "HSCROLL_POS";
                public const string VSCROLL_POS = "VSCROLL_POS";
                public const string SCALE_POS = "SCALE_POS";
                public const string OFFSET_POS = "OFFSET_POS";
                public const string SNAPSHOT = "SNAPSHOT";
            }

            /// <summary>
            /// The values carry an HLIST_ prefix, so HLists.VALUE ("HLIST_VALUE") is a different
            /// key from UserInput.VALUE.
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
            /// Every RECENT_* and SAVED_QUERY_* value adds a QUERY_RUNNER_ prefix that its constant
            /// name lacks. PROXIMITY_QUERY and the CUSTOM_QUERY keys have no prefix.
            /// </summary>
            public static class Queries
            {
                public const string CUSTOM_QUERY = "CUSTOM_QUERY";
                public const string CUSTOM_QUERY_LIST = "CUSTOM_QUERY_LIST";
                public const string QUERY_RUNNER = "QUERY_RUNNER";
                public const string CUSTOM_QUERY_OPERATOR = "CUSTOM_QUERY_OPERATOR";
                public const string CUSTOM_QUERY_TYPE = "CUSTOM_QUERY_TYPE";
                public const string RECENT_ASSETS = "QUERY_RUNNER_RECENT_ASSETS";
                public const string RECENT_INCOMPLETE_ASSETS = "QUERY_RUNNER_RECENT_INCOMPLETE_ASSETS";
                public const string RECENT_INSPECTIONS = "QUERY_RUNNER_RECENT_INSPECTIONS";
                public const string RECENT_INCOMPLETE_INSPECTIONS = "QUERY_RUNNER_RECENT_INCOMPLETE_INSPECTIONS";
                public const string RECENT_LIST_VALUES = "QUERY_RUNNER_RECENT_LIST_VALUES";
                public const string PROXIMITY_QUERY = "PROXIMITY_QUERY";
                public const string SAVED_QUERY_PAGE_INDEX = "QUERY_RUNNER_SAVED_QUERY_PAGE_INDEX";
                public const string SAVED_QUERY_ROW_INDEX = "QUERY_RUNNER_SAVED_QUERY_ROW_INDEX";
                public const string SAVED_QUERY_ROW_GUID = "QUERY_RUNNER_SAVED_QUERY_ROW_GUID";
            }
        }

        public static class App
        {
            public const float DESIGNED_DPI = 192f;
            public const int DESIGNED_WIDTH = 480;
            public const int DESIGNED_HEIGHT = 640;
            public const string END_POINT_NAME = "AISData";
            public const string TEMP_PHOTO_NAME = "temp.jpg";
            public const string TEMP_DRAWING_NAME = "temp_drawing.jpg";
            public const string TEMP_THUMB_NAME = "temp_thumb.jpg";
            public const int PAGE_ICON_HEIGHT = 170;
            public const int PAGE_ICON_WIDTH = 127;
            public const string NAME = "TIClient";
            /// <summary>
            /// Holds the same string as Launcher.WINDOW_STATE and DalviTor.WINDOW_STATE. As values,
            /// the three are interchangeable.
            /// </summary>
            public const string WINDOW_STATE = "WindowState";
            public const string WINDOW = "WINDOW";
            public const string SEARCH = "SEARCH";

            /// <summary>
            /// Each of these nested classes carries a NAME display string. Launcher and DalviTor
            /// also hold keys of their own.
            /// </summary>
            public static class BusinessProcessDesigner
            {
                public const string NAME = "Business Process Designer";
            }

            public static class DataExplorer
            {
                public const string NAME = "Data Manager";
            }

            public static class DataImportTool
            {
                public const string NAME = "Data Import Tool";
            }

            public static class Launcher
            {
                public const string NAME = "AppLauncher";
                public const string WINDOW_STATE = "WindowState";
            }

            public static class MapBuilder
            {
                public const string NAME = "Map Builder";
            }

            public static class QATool
            {
                public const string NAME = "QA Tool";
            }

            public static class Reporting
            {
                public const string NAME = "Reporting";
            }

            public static class SHPIntegrator
            {
                public const string NAME = "SHP Integrator";
            }

            public static class SercurityManager
            {
                public const string NAME = "Security Manager";
            }

            /// <summary>
            /// Setting names here are PascalCase, unlike the upper-case keys elsewhere, so lookups
            /// must match this exact casing.
            /// </summary>
            public static class Settings
            {
                public const string CACHED_DATA_TIMEOUT = "CachedDataTimeout";
                public const string ENVIRONMENT = "Environment";
                public const string INACTIVITY_TIME = "InactivityTime";
                public const string DISPLAY_KEYBOARD = "DisplayKeyboard";
            }

            public static class TestCaseBuilder
            {
                public const string NAME = "Test Case Builder";
            }

            public static class DalviTor
            {
                public const string NAME = "DalviTor";
                public const string WINDOW_STATE = "WindowState";
                /// <summary>
                /// Same value as PageParam.SKIN_NAME.
                /// </summary>
                public const string SKIN_NAME = "SKIN_NAME";
            }

            public static class WorkFlowManager
            {
                public const string NAME = "Work Flow Manager";
            }
        }

        /// <summary>
        /// MY, ALL, PROPERTIES and PROPERTIES_PREV hold the same strings as in InspectionQueries,
        /// so a bare value cannot tell which class it came from.
        /// </summary>
        public static class AssetQueries
        {
            public const string MY = "MY";
            public const string ALL = "ALL";
            public const string PROXIMITY = "PROX";
            public const string PROXIMITY_POINT = "PROX_POINT";
            public const string PROXIMITY_MAP = "PROX_MAP";
            public const string PROXIMITY_POINT_MAP = "PROX_POINT_MAP";
            public const string PROPERTIES = "PROPERTIES";
            /// <summary>
            /// The value contains a space rather than an underscore; use the constant instead of
            /// retyping it.
            /// </summary>
            public const string PROPERTIES_PREV = "PROPERTIES PREV";
            public const string WEDGE = "WEDGE";
            public const string WEDGE_NUMBER = "WEDGE_NUMBER";
        }

        public static class Enums
        {
            /// <summary>
            /// No values are given, so LEFT, RIGHT and CLOSING are 0, 1 and 2. Reordering them
            /// changes any stored or cast integer.
            /// </summary>
            public enum GlanceDirection
            {
                LEFT,
                RIGHT,
                CLOSING
            }
        }

        public static class Features
        {
            public const string FEAT_TI_OPTIONS = "FEAT_TI_OPTIONS";
        }

        public static class GUI
        {
            public static class Grids
            {
                /// <summary>
                /// Style name strings, all starting with "style".
                /// </summary>
                public static class StyleNames
                {
                    public const string BOOKEND = "styleBookend";
                    public const string GROUP = "styleGroup";
                    public const string REQUIRED = "styleRequiredIndicator";
                    public const string IMAGE_BUTTON = "styleImageButton";
                }
            }

            public static class Lists
            {
                public const string PREVIOUS_PAGE_NAME = "PreviousPage";
                public const string NEXT_PAGE_NAME = "NextPage";
                public const string BOOKEND_NAME = "BOOKEND";

                /// <summary>
                /// TYPE and TYPE_GUID both hold "TYPE_GUID", so they name one column. PROP1 to
                /// PROP7 hold the same strings as Trees.CellNames.
                /// </summary>
                public static class ColumnNames
                {
                    public const string NAME = "PROPERTY_NAME";
                    public const string TITLE = "PROPERTY_TITLE";
                    public const string VALUE = "VALUE";
                    public const string VALUE_EXTENDED = "VALUE_EXTENDED";
                    public const string VALUE_REQUIRED = "VALUE_REQUIRED";
                    public const string GUID = "PROPERTY_GUID";
                    public const string LIST_GUID = "LIST_GUID";
                    public const string IMAGE = "IMAGE";
                    public const string IMAGE2 = "IMAGE2";
                    public const string IMAGE3 = "IMAGE3";
                    public const string PUSH_PIN = "PUSH_PIN";
                    public const string PUSH_PIN2 = "PUSH_PIN2";
                    public const string IMAGE_TAG = "IMAGE_TAG";
                    public const string TAG = "TAG";
                    public const string TYPE = "TYPE_GUID";
                    public const string TYPE_GUID = "TYPE_GUID";
                    public const string RANGE = "RANGE";
                    public const string RANGE2 = "RANGE2";
                    public const string NUMBER = "NUMBER";
                    public const string DISPLAYED_NUMBER = "DISPLAYED_NUMBER";
                    public const string ANSWERED_TEXT = "ANSWERED_TEXT";
                    public const string DOC_TYPE_IMG = "DOC_TYPE_IMG";
                    public const string REPORT_TAG = "REPORT_TAG";
                    public const string SHAPE_IMAGE = "SHAPE_IMAGE";
                    public const string SHAPE_COLOR = "SHAPE_COLOR";
                    public const string CHECK_BOX_IMAGE = "CHECK_BOX_IMAGE";
                    public const string LARGE_SHAPE = "LARGE_SHAPE";
                    public const string SMALL_SHAPE = "SMALL_SHAPE";
                    public const string CELL_COLOR = "CELL_COLOR";
                    public const string DESCRIPTION_PRE_POP = "DESCRIPTION_PRE_POP";
                    public const string DESCRIPTION_POST_POP = "DESCRIPTION_POST_POP";
                    public const string VERSION = "VERSION";
                    public const string USER_NAME_FULL = "USER_NAME_FULL";
                    public const string START_DATE = "START_DATE";
                    public const string END_DATE = "END_DATE";
                    public const string BUTTON = "BUTTON";
                    public const string BUTTON2 = "BUTTON2";
                    public const string BUTTON3 = "BUTTON3";
                    public const string BUTTON4 = "BUTTON4";
                    public const string COUNT = "COUNT";
                    public const string SORTED_ORDER = "SORTED_ORDER";
                    public const string PROP1 = "PROP1";
                    public const string PROP2 = "PROP2";
                    public const string PROP3 = "PROP3";
                    public const string PROP4 = "PROP4";
                    public const string PROP5 = "PROP5";
                    public const string PROP6 = "PROP6";
                    public const string PROP7 = "PROP7";
                    public const string PARAM = "PARAM";
                    public const string REQUIRED = "REQUIRED";
                    public const string QUESTION_TYPE = "QUESTION_TYPE";
                    public const string QUESTION = "QUESTION";
                    public const string ANSWERED = "ANSWERED";
                    public const string EXT_ID = "EXT_ID";
                    public const string BLOB_PTR = "BLOB_PTR";
                    public const string ALLOW_FILE_DOWNLOAD = "ALLOW_FILE_DOWNLOAD";
                }
            }

            public static class Trees
            {
                public static class CellNames
                {
                    /// <summary>
                    /// PascalCase, unlike the other upper-case cell names.
                    /// </summary>
                    public const string PLUS_MINUS = "PlusMinus";
                    public const string CHECK = "CHECK";
                    public const string NAME = "NAME";
                    public const string PROP1 = "PROP1";
                    public const string PROP2 = "PROP2";
                    public const string PROP3 = "PROP3";
                    public const string PROP4 = "PROP4";
                    public const string PROP5 = "PROP5";
                    public const string PROP6 = "PROP6";
                    public const string PROP7 = "PROP7";
                    public const string TAG = "TAG";
                    public const string CHILDREN_LOADED = "CHILDREN_LOADED";
                }
            }
        }

        /// <summary>
        /// Covers only the four values it shares with AssetQueries and has none of the proximity or
        /// wedge members.
        /// </summary>
        public static class InspectionQueries
        {
            public const string MY = "MY";
            public const string ALL = "ALL";
            public const string PROPERTIES = "PROPERTIES";
            public const string PROPERTIES_PREV = "PROPERTIES PREV";
        }
    }

    /// <summary>
    /// With no explicit values, Move is 0 and is the default of a new field of this type.
    /// </summary>
    public enum ImageEditViewMode
    {
        Move,
        Crop,
        Draw
    }

    public enum MBButtons
    {
        Ok,
        OkCancel,
        YesNo
    }

    /// <summary>
    /// Default is 0, the value an uninitialised field of this type holds.
    /// </summary>
    public enum MBMode
    {
        Default,
        Warning,
        Error
    }
}
