/*
 * Groups the fixed string names the UI uses for grid styles, list paging rows, list columns, tree
 * cells and inspection query kinds, as nested static classes inside the partial MIConstants.
 * Nothing here runs. The values are compile-time constants, so callers in other assemblies keep
 * the old text until they are rebuilt. Several names in different classes share the same text, so
 * code that compares strings cannot tell them apart by value alone.
 */
namespace NorreRex.UI.Constants
{
    public static partial class MIConstants
    {
        public static class GUI
        {
            public static class Grids
            {
                /// <summary>
                /// Style names for grid cells. BOOKEND here is "styleBookend", which is a different
                /// text from Lists.BOOKEND_NAME, so the two cannot be swapped.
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
                /// <summary>
                /// The paging row names are mixed case while BOOKEND_NAME is upper case, so any
                /// case-sensitive comparison needs these exact texts.
                /// </summary>
                public const string PREVIOUS_PAGE_NAME = "PreviousPage";
                public const string NEXT_PAGE_NAME = "NextPage";
                public const string BOOKEND_NAME = "BOOKEND";

                /// <summary>
                /// Most column values equal their constant name, but NAME, TITLE and GUID map to
                /// texts with a PROPERTY_ prefix: NAME gives "PROPERTY_NAME", not "NAME".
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
                    /// <summary>
                    /// TYPE and TYPE_GUID hold the same text, so both name one column, and the two
                    /// cannot appear as separate case labels in one switch statement.
                    /// </summary>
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

                    //defaults for expand column
                    public const string COUNT = "COUNT";
                    public const string SORTED_ORDER = "SORTED_ORDER";

                    //BPD values
                    public const string PROP1 = "PROP1";
                    public const string PROP2 = "PROP2";
                    public const string PROP3 = "PROP3";
                    public const string PROP4 = "PROP4";
                    public const string PROP5 = "PROP5";
                    public const string PROP6 = "PROP6";
                    public const string PROP7 = "PROP7";

                    public const string PARAM = "PARAM";

                    /// <summary>
                    /// REQUIRED is plain "REQUIRED". It differs from VALUE_REQUIRED and from
                    /// StyleNames.REQUIRED, which is "styleRequiredIndicator".
                    /// </summary>
                    public const string REQUIRED = "REQUIRED";

                    //Reporting
                    public const string QUESTION_TYPE = "QUESTION_TYPE";
                    /// <summary>
                    /// QUESTION_TYPE and QUESTION have the same texts as PageParam.QUESTION_TYPE
                    /// and PageParam.QUESTION.
                    /// </summary>
                    public const string QUESTION = "QUESTION";

                    public const string ANSWERED = "ANSWERED";

                    public const string EXT_ID = "EXT_ID";
                    /// <summary>
                    /// BLOB_PTR here is "BLOB_PTR", while the page parameter Media.BLOB_PTR is
                    /// "MEDIA_BLOB_PTR", so the two are not interchangeable.
                    /// </summary>
                    public const string BLOB_PTR = "BLOB_PTR";
                    public const string ALLOW_FILE_DOWNLOAD = "ALLOW_FILE_DOWNLOAD";
                    
                }
            }
            /// <summary>
            /// Cell names for tree rows. PLUS_MINUS is the only mixed-case value among them.
            /// </summary>
            public static class Trees
            {
                public static class CellNames
                {
                    public const string PLUS_MINUS = "PlusMinus";
                    public const string CHECK = "CHECK";
                    /// <summary>
                    /// The tree NAME is plain "NAME", unlike the list ColumnNames.NAME, which is
                    /// "PROPERTY_NAME".
                    /// </summary>
                    public const string NAME = "NAME";

                    /// <summary>
                    /// PROP1 to PROP7 and TAG have the same texts as the list columns with the same
                    /// names, so a list column and a tree cell can share a name.
                    /// </summary>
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
        /// MY, ALL, PROPERTIES and PROPERTIES_PREV have the same texts as the matching AssetQueries
        /// members, so the value alone does not say whether a query is for inspections or assets.
        /// </summary>
        public static class InspectionQueries
        {
            public const string MY = "MY";
            public const string ALL = "ALL";
            public const string PROPERTIES = "PROPERTIES";
            /// <summary>
            /// The value has a space ("PROPERTIES PREV") where the constant name has an underscore.
            /// </summary>
            public const string PROPERTIES_PREV = "PROPERTIES PREV";
        }
    }
}
