/*
 * Constants shared by the REST client code: configuration keys, custom HTTP header names, URL path
 * segments, HTTP verb names, XML success and failure bodies, and composite format strings for list
 * and geobox queries. The class holds only compile-time constants and a nested class of file
 * status strings, so it has no state or call order, but each value has to match exactly what the
 * server sends or expects.
 */
namespace NorreRex.Communication.Constants
{
    using System;

    // NOTE: Any changes need to made on the Server as well!
    public static class RestConstants
    {
        //! NOTE: If updating any of the following shared constants, make similar adjustments to 'biomeshared/Constants/RestConstants.cs'

        public const String CONFIG_ENABLE_LOGGING = "EnableLogging";

        /// <summary>
        /// Like CONFIG_ENABLE_LOGGING and CONFIG_CACHE_AS_APP_POOL, this is a configuration key
        /// name, not a URL segment or header.
        /// </summary>
        public const String CONFIG_LOG_GETS = "LogGets";

        public const String CONFIG_CACHE_AS_APP_POOL = "CacheAsAppPool";

        public const String REST_PARAM = "param";

        /// <summary>
        /// Custom headers share the X-ME- prefix; HTTP header names are case-insensitive, so their
        /// casing does not matter on the wire.
        /// </summary>
        public const String HEADER_NAME = "X-ME-Name";

        public const String HEADER_GUID = "X-ME-Guid";

        public const String HEADER_CREATED_DATE_TIME = "X-ME-CreatedDateTime";

        public const String HEADER_PERSIST_SOURCE_GUID = "X-ME-PersistSourceGuid";

        public const String HEADER_PERSIST_SOURCE_TYPE_ID = "X-ME-PersistSourceTypeId";

        public const String REST_SERVERDATETIME = "serverdatetime";

        public const String REST_CACHERESETDATETIME = "cacheresetdatetime";

        public const String REST_LOGIN = "login";

        public const String REST_LOGIN_SSO = "loginsso";

        public const String REST_PERSIST = "persist";

        public const String REST_PERSIST_BLOB_START = "persistblobstart";

        public const String REST_PERSIST_BLOB_CHUNK = "persistblobchunk";

        public const String REST_PERSIST_BLOB_COMPLETE = "persistblobcomplete";

        /// <summary>
        /// Verb names are kept uppercase, the form HTTP uses for request methods.
        /// </summary>
        public const String REST_PUT = "PUT";

        public const String REST_POST = "POST";

        public const String REST_GET = "GET";

        public const String REST_DELETE = "DELETE";

        /// <summary>
        /// Empty self-closing XML elements written as verbatim strings; callers must compare the
        /// whole string, because the two differ only in the element name.
        /// </summary>
        public const string REST_SUCCESS = @"<success/>";

        public const string REST_FAILURE = @"<failure/>";

        /// <summary>
        /// Composite format string with three placeholders, for example string.Format(LIST_QUERY,
        /// "a", "b", "c") gives "a/list/b/c".
        /// </summary>
        public const String LIST_QUERY = "{0}/list/{1}/{2}";

        /// <summary>
        /// Takes five arguments: {0} comes before the geobox segment and {1} to {4} follow it in
        /// order.
        /// </summary>
        public const String GEOBOX_QUERY = "{0}/geobox/{1}/{2}/{3}/{4}";

        /// <summary>
        /// Same layout as GEOBOX_QUERY with two more segments, {5} and {6}, added at the end, so it
        /// needs seven arguments.
        /// </summary>
        public const String GEOBOX_QUERY_WITH_ROWVER_MAXROWS = "{0}/geobox/{1}/{2}/{3}/{4}/{5}/{6}";

        /// <summary>
        /// Plural segments name collections; the matching singular forms follow under the
        /// single-object section.
        /// </summary>
        public const String REST_ITEMTYPES = "itemtypes";

        public const String REST_INSPECTIONTYPES = "inspectiontypes";

        public const String REST_FORMTYPES = "formtypes";

        public const String REST_LISTTYPES = "listtypes";

        public const String REST_LISTTYPEGROUPS = "listtypegroups";

        public const String REST_PARTIES = "parties";

        public const String REST_SYSTEMUSERS = "systemusers";

        public const String REST_ITEMS = "items";

        public const String REST_INSPECTIONS = "inspections";

        public const string REST_FORMS = "forms";

        public const string REST_DYNAMIC_REPORT_PARAM = "dynamicreportparam";

        //Single Object-type RESTs -------------------------------------------------

        public const String REST_ITEMTYPE = "itemtype";

        public const String REST_INSPECTIONTYPE = "inspectiontype";

        public const String REST_FORMTYPE = "formtype";

        public const String REST_LISTTYPE = "listtype";

        public const String REST_LISTTYPEGROUP = "listtypegroup";

        public const String REST_PARTY = "party";

        public const String REST_SYSTEMUSER = "systemuser";

        public const String REST_ITEM = "item";

        public const String REST_INSPECTION = "inspection";

        public const String REST_FORM = "form";

        /// <summary>
        /// Unlike the X-ME- headers this name is lowercase and uses its own prefix, so it cannot be
        /// found by searching for X-ME-.
        /// </summary>
        public const String REST_CACHING_HEADER_CACHEVER = "x-melvedex-cachever";

        public const String REST_CACHEPASSWORD = "cachepassword";

        public const String REST_CACHEFILEFULL = "cachefilefull";

        public const String REST_LIBRARYPASSWORDS = "librarypasswords";

        /// <summary>
        /// Mixed case, unlike most of the lowercase path segments around it; string comparisons
        /// against it are case-sensitive unless the caller chooses otherwise.
        /// </summary>
        public const String REST_INC_TOO_OLD = "IncrementalTooOld";

        public const String REST_INCREMENTALFILEDATAFULL = "incrementalfiledatafull";

        public const String REST_INCREMENTALFILEINDEXFULL = "incrementalfileindexfull";

        public const String REST_PERSIST_ARCHIVE = "persistarchive";

        public const String REST_GETREPORTINGDATA = "getreportingdata";

        public const String REST_GETELASTICLIBRARYOBJECTS = "getelasticlibraryobjects";

        public const String REST_UPLOAD_STATUS = "status";

        public const String REST_UPLOAD = "upload";

        public const String REST_BLOB = "blob";

        public const String HEADER_SIZE_ON_SERVER = "X-ME-SizeOnServer";

        public const String HEADER_FILE_SIZE = "X-ME-FileSize";

        public const String HEADER_CACHE_INSTANCE_ID = "X-ME-CacheInstanceId";

        public const String REST_ARCHIVE = "archive";

        public const String HEADER_UPLOAD_STATUS = "X-ME-FileStatus";

        public const String HEADER_UNIQUE_GUID = "X-ME-Unique_Guid";

        public const String HEADER_FILE_TYPE = "X-ME-FileType";

        public const String HEADER_FILE_POSITION = "X-ME-FilePosition";

        public const String HEADER_CONTENT_LENGTH = "X-ME-ContentLength";

        /// <summary>
        /// Content-Disposition is the standard HTTP header, not a custom X-ME- one.
        /// </summary>
        public const String HEADER_AWS_CONTENT_DISPOSITION = "Content-Disposition";

        public const string HEADER_BLOB_IMAGE_STORE_FILE_TYPE = "X-ME-ImageStoreFileType";

        public const string HEADER_BLOB_EXTENSION = "X-ME-Extension";

        public const string HEADER_BLOB_MIMETYPE = "X-ME-MimeType";

        public const String REST_GETBLOBDATA = "getblobdata";

        public const String REST_CHECKVALIDVERSION = "checkvalidversion";

        public const String REST_LATESTVERSION = "latestversion";

        public const String REST_DOWNLOADURL = "downloadurl";

        public const String REST_OUTDATEDVERSION = "outdatedversion";

        public const String REST_CURRENTSYSTEMUSER = "currentsystemuser";

        public const String REST_CHANGEUSERPASSWORD = "changeuserpassword";

        public const string HEADER_USER_GUID = "X-ME-UserGuid";

        public const String REST_CHANDELIERIDENTIFIER = "chandelieridentifier";

        /// <summary>
        /// Also mixed case, unlike the other REST_ segments.
        /// </summary>
        public const String REST_GETEFFECTIVECURRENTSYSTEMUSERSETTINGSBYTES = "GetEffectiveCurrentSystemUserSettingsBytes";

        /// <summary>
        /// The class's only integer constant; every other member is a string.
        /// </summary>
        public const int REST_MAX_REQUEST_SIZE = 50000;

        public const String REST_FILTER_SORT_QUERY = "filtersortquery";

        public const String REST_TEST_FILTER_SORT_QUERY = "testfiltersortquery";

        public const String REST_TEST_FILTER_SORT_QUERY_HITS = "hits";

        /// <summary>
        /// Nested class, reached as RestConstants.FileStatus.COMPLETE or INCOMPLETE, which groups
        /// the two status strings.
        /// </summary>
        public static class FileStatus
        {
            public const String COMPLETE = "Complete";

            public const String INCOMPLETE = "Incomplete";
        }
    }
}
