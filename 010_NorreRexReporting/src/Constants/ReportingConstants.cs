/*
 * Shared reporting constants: the names of report parameter data types, string tags used to mark
 * reports, and a column limit for report views. The type names are case-sensitive strings, and
 * every one except the list entry starts with a capital letter.
 */
namespace NorreRex.Reporting.Constants
{
    public static class ReportingConstants
    {
        public const string REPORT_PARAM_TYPE_STRING = "String";
        public const string REPORT_PARAM_TYPE_INT = "Integer";
        public const string REPORT_PARAM_TYPE_FLOAT = "Float";
        public const string REPORT_PARAM_TYPE_LIST = "list";
        public const string REPORT_PARAM_TYPE_BOOL = "Boolean";
        public const string REPORT_PARAM_TYPE_DATETIME = "DateTime";
        public const string REPORT_PARAM_TYPE_DATE = "Date";
        public const string REPORT_PARAM_TYPE_TIME = "Time";
        public const string REPORT_DYNAMIC_TAG = "REPORT_DYNAMIC_TAG";
        public const string REPORT_DOC_INSTANCE_TAG = "REPORT_DOC_INSTANCE_TAG";
        public const string REPORT_TRIGGERED_TAG = "REPORT_DOC_TRIGGERED_TAG";
        public const string REPORT_DEFAULT_TAG = "REPORT_DEFAULT_TAG";
        public const string REPORT_DATA_PULLDOWN_TAG = "REPORT_DATA_PULLDOWN_TAG";
        public const int REPORT_VIEW_MAX_COLUMNS = 1024;
    }
}
