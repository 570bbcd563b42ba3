/*
 * Holds shared constants: numbered object type IDs, answer type and sub-type names, transfer chunk
 * sizes, and identifier names with their paired values. Every value except
 * ObjectStringConstants.GoodEnabled is a compile-time constant, either an enum member or a const
 * field. Such values are copied into each assembly that uses them, so a change reaches callers
 * only after they are rebuilt. Most values are strings compared as exact text, so spelling,
 * spacing and case all matter.
 */
using System;

namespace NorreRex.Objects.Constants
{
    /// <summary>
    /// Every member has an explicit number, so adding or reordering members leaves existing numbers
    /// unchanged. Between 0 and 94, the numbers 9, 15, 20, 23, 24 and 65 have no member. Casting
    /// one of them to this type still succeeds, but Enum.IsDefined returns false and ToString gives
    /// the digits, so 15 prints as "15".
    /// </summary>
    public enum BiomeObjectTypeID
    {
        
        /// <summary>
        /// Other is 0, so it is also default(BiomeObjectTypeID) and the value of any field of this
        /// type that was never assigned.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Other")]
        Other = 0,

        [System.ComponentModel.DescriptionAttribute("PartyRole")]
        PartyRole=1,

        [System.ComponentModel.DescriptionAttribute("PersonPropertyType")]
        PersonPropertyType=2,

        [System.ComponentModel.DescriptionAttribute("Client")]
        Client=3,

        [System.ComponentModel.DescriptionAttribute("ItemType")]
        ItemType=4,

        [System.ComponentModel.DescriptionAttribute("QuestionType")]
        QuestionType=5,

        [System.ComponentModel.DescriptionAttribute("DocumentTypeGroup")]
        DocumentTypeGroup=6,

        [System.ComponentModel.DescriptionAttribute("FormType")]
        FormType=7,

        [System.ComponentModel.DescriptionAttribute("QuestionTypeGroup")]
        QuestionTypeGroup=8,

        //9 is free

        [System.ComponentModel.DescriptionAttribute("ListTypeGroup")]
        ListTypeGroup=10,

        [System.ComponentModel.DescriptionAttribute("ListType")]
        ListType=11,

        [System.ComponentModel.DescriptionAttribute("ListValue")]
        ListValue=12,

        [System.ComponentModel.DescriptionAttribute("Person")]
        Person=13,

        [System.ComponentModel.DescriptionAttribute("PersonPropertyValue")]
        PersonPropertyValue=14,

        [System.ComponentModel.DescriptionAttribute("Item")]
        Item=16,

        [System.ComponentModel.DescriptionAttribute("Question")]
        Question=17,

        [System.ComponentModel.DescriptionAttribute("Inspection")]
        Inspection=18,

        [System.ComponentModel.DescriptionAttribute("Form")]
        Form=19,

        // 20 is free

        [System.ComponentModel.DescriptionAttribute("FormAnswer")]
        FormAnswer=21,

        [System.ComponentModel.DescriptionAttribute("Address")]
        Address=22,

        [System.ComponentModel.DescriptionAttribute("Party")]
        Party=25,

        [System.ComponentModel.DescriptionAttribute("ItemTypePushPin")]
        ItemTypePushPin=26,

        [System.ComponentModel.DescriptionAttribute("SystemUser")]
        SystemUser=27,

        [System.ComponentModel.DescriptionAttribute("SystemUserPosition")]
        SystemUserPosition=28,

        [System.ComponentModel.DescriptionAttribute("BiomeSystem")]
        BiomeSystem=29,

        [System.ComponentModel.DescriptionAttribute("BiomeApplication")]
        BiomeApplication=30,

        [System.ComponentModel.DescriptionAttribute("ObjectType")]
        ObjectType=31,

        [System.ComponentModel.DescriptionAttribute("SettingType")]
        SettingType=32,

        [System.ComponentModel.DescriptionAttribute("SystemSetting")]
        SystemSetting=33,

        [System.ComponentModel.DescriptionAttribute("PartySetting")]
        PartySetting=34,

        [System.ComponentModel.DescriptionAttribute("SystemUserSetting")]
        SystemUserSetting=35,

        [System.ComponentModel.DescriptionAttribute("ExternalEndpointBinding")]
        ExternalEndpointBinding=36,

        [System.ComponentModel.DescriptionAttribute("ExternalEndPointConnection")]
        ExternalEndpointConnection=37,

        [System.ComponentModel.DescriptionAttribute("ExternalEndpointProvider")]
        ExternalEndpointProvider=38,

        [System.ComponentModel.DescriptionAttribute("PartyPassword")]
        PartyPassword=39,

        [System.ComponentModel.DescriptionAttribute("SystemUserPassword")]
        SystemUserPassword=40,

        [System.ComponentModel.DescriptionAttribute("ExternalIdentifier")]
        ExternalIdentifier=41,

        [System.ComponentModel.DescriptionAttribute("ItemIndex")]
        ItemIndex =42,

        [System.ComponentModel.DescriptionAttribute("FormIndex")]
        FormIndex=43,

        [System.ComponentModel.DescriptionAttribute("InspectionIndex")]
        InspectionIndex=44,

        [System.ComponentModel.DescriptionAttribute("CacheFileRequest")]
        CacheFileRequest=45,

        [System.ComponentModel.DescriptionAttribute("PrebuiltCache")]
        PrebuiltCache=46,
        
        [System.ComponentModel.DescriptionAttribute("IntegrationRequest")]
        IntegrationRequest = 47,

        [System.ComponentModel.DescriptionAttribute("SystemInfo")]
        SystemInfo=48,

        /// <summary>
        /// DBBlob, InspectionType, ReportTrigger through LastCacheVer, and DOCUMENT_TYPE through
        /// SystemUserArchived carry no DescriptionAttribute. A reflection lookup of that attribute
        /// returns nothing for them, while most members that have one hold their own name as text.
        /// </summary>
        DBBlob=49,

        InspectionType = 50,

        /// <summary>
        /// Int through Bool reuse system type names such as String and DateTime; with using System
        /// in effect, BiomeObjectTypeID.String names this member while String alone names the
        /// system type.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Int")]
        Int = 51,
        [System.ComponentModel.DescriptionAttribute("Double")]
        Double=52,
        [System.ComponentModel.DescriptionAttribute("String")]
        String=53,
        [System.ComponentModel.DescriptionAttribute("DateTime")]
        DateTime=54,
        [System.ComponentModel.DescriptionAttribute("Bool")]
        Bool=55,

        [System.ComponentModel.DescriptionAttribute("Deleted")]
        Deleted=56,

        ReportTrigger = 57,
        InstantiationMap = 58,
        InstantiationGroup = 59,
        StaticQuestionType = 60,

        Workflow = 61,
        WorkflowType = 62,

        Any = 63,

        DatabaseConfig = 64,

        VersionValidation=66 ,

        LastCacheVer=67,

        [System.ComponentModel.DescriptionAttribute("ArchiveFilePointer")]
        ArchiveFilePointer = 68,

        [System.ComponentModel.DescriptionAttribute("ReportRenderRequest")]
        ReportRenderRequest = 69,

        [System.ComponentModel.DescriptionAttribute("ReportingMediaRequest")]
        ReportingMediaRequest = 70,

        [System.ComponentModel.DescriptionAttribute("QueryResult")]
        QueryResult = 71,

        [System.ComponentModel.DescriptionAttribute("ArchivedObjectData")]
        ArchivedObjectData = 72,

        [System.ComponentModel.DescriptionAttribute("BlobPointer")]
        BlobPointer = 73,

        DOCUMENT_TYPE = 74,
        Setting = 75,
        Version = 76,
        FileEntryVersion = 77,
        BiomeFont = 78,
        BiomeImage = 79,
        ApplicationType = 80,
        DataCollection = 81,
        DocumentType_GroundZero = 82,
        DocumentType_OneToOne = 83,
        DocumentType_ManyToOne = 84,
        DocumentType_ManyToMany = 85,
        Document_OneToOne = 86,
        Document_ManyToOne = 87,
        Document_ManyToMany = 88,
        Facility = 89,
        GroupType = 90,
        IpAssociection = 91,
        OverviewItemType = 92,
        ReportingQueueItem = 93,
        /// <summary>
        /// SystemUserArchived is the highest value, 94. C# lets two members share a number, so a
        /// new member given an existing value compiles, but ToString may then return either name.
        /// </summary>
        SystemUserArchived = 94

    }

    /// <summary>
    /// Answer type names held as display text. String == is ordinal and case-sensitive, so "Single
    /// Pick List" matches only that exact spelling, spacing and case.
    /// </summary>
    public static class AnswerTypes
    {
        public const String PHOTOGRAPH = "Photograph";
        public const String AUDIO = "Audio";
        public const String Video = "Video";
        /// <summary>
        /// The doubled backslash in the literal is an escape, so the stored value is Date, one
        /// backslash, then Time: nine characters in all.
        /// </summary>
        public const String DATETIME = "Date\\Time";
        public const String NUMERIC = "Numerical Value Entry";
        public const String MULTI_PICK_LIST = "Multi-Pick List";
        public const String SINGLE_PICK_LIST = "Single Pick List";
        public const String TEXT_INPUT = "Text Entry";
        public const String COLOR_WHEEL_INPUT = "Color Entry";
        public const String GPS_LOCATION = "GPS Location";
        public const String GUID = "Guid";
        public const String FREE_DRAW = "Free Draw";
        public const String SIGNATURE = "Signature";
        public const String DIAL = "Dial";
        public const String SLIDER = "Slider";
        public const String INFORMATIONAL = "Informational";
        public const String SUMMARY = "Summary";
        public const String BOOLEAN = "Boolean";
        public const String BOOLEAN_NA = "Boolean_NA";
        public const String CUSTOM = "Custom";
        public const String USER = "User";

        public const String MATH = "Math";
        public const String FILE = "File";

        public const String WORKFLOW = "Workflow";

        public const String RELATED_DOCUMENT_QUERY = "Related Document by Query";
    }

    /// <summary>
    /// Some sub-type strings resemble AnswerTypes values but differ from them; PHOTO is "Photo"
    /// while AnswerTypes.PHOTOGRAPH is "Photograph", so the two sets are not interchangeable.
    /// </summary>
    public static class AnswerSubTypes
    {
        public const String ON_GRAPHIC = "On Graphic";
        public const String NOTCHED = "Notched";
        public const String INFINITE = "Infinite";
        public const String BASIC = "Basic";
        public const String SINGLE = "Single";
        public const String DATE_ONLY = "Date only";
        public const String DATE_AND_TIME = "Date and Time";
        public const String DECIMAL = "Decimal";
        public const String INTEGER = "Integer";
        public const String LONG = "Long"; 
        public const String MULTIPLE = "Multiple";
        public const String SIMPLE = "Simple";
        public const String UNFORMATTED = "Unformatted";
        public const String FORMATTED = "Formatted";
        public const String TIME_ONLY = "Time only";
        public const String YES_NO = "Yes/No";
        public const String YES_NO_NA = "Yes/No/NA";  //This is a client only thing
        public const String TRUE_FALSE = "True/False";
        public const String TRUE_FALSE_NA = "True/False/NA"; //This is a client only thing
        /// <summary>
        /// These two values differ only in "with" against "without". Because "without" begins with
        /// "with", a prefix test for "Automatic GPS Position Assignment with" matches both, and
        /// only a whole-string comparison tells them apart.
        /// </summary>
        public const String AUTOMATIC_WITH_POSITION_REVISION = "Automatic GPS Position Assignment with position revision";
        public const String AUTOMATIC_WITHOUT_POSITION_REVISION = "Automatic GPS Position Assignment without position revision";
        public const String MANUAL_POSITION = "Manual Position Selection";
        public const String KEYBOARD_ENTRY_ALLOWED = "Keyboard Entry Allowed";

        public const String BINARY = "Binary";

        public const String HIERARCHICAL_LIST = "Hierarchical List";
        public const String VIEWED = "Viewed/Not Viewed";
        public const String TEXT = "Text";
        public const String PHOTO = "Photo";
        public const String BUCKET = "Bucket";


    }

    public static class CommunicationConstants
    {
        public const string QO_WRAPPER_KEY = "VALUE";
        /// <summary>
        /// 61440 is 60 x 1024, which sits 4096 below 65536 (64 x 1024). The server limits and the
        /// client blob and incremental sizes all use this number, so changing one alone makes a
        /// client size differ from the matching server limit.
        /// </summary>
        public const int SERVER_BLOB_DATA_CHUNK_LIMIT = 61440; //(1024*60) DONT BE LARGER THEN 64kb 
        public const int SERVER_CACHE_FILE_CHUNK_LIMIT = 61440; //(1024*60) DONT BE LARGER THEN 64kb
		public const int SERVER_INC_FILE_CHUNK_LIMIT = 61440; //(1024*60) DONT BE LARGER THEN 64kb
        public const int CLIENT_BLOB_DATA_CHUNK_SIZE = 61440; //(1024*60) DONT BE LARGER THEN 64kb
		/// <summary>
		/// 512000 is 500 x 1024, about 8.3 times the 61440 used by the other sizes here, and above
		/// the 64 KB figure noted on them.
		/// </summary>
		public const int CLIENT_CACHE_FILE_CHUNK_SIZE = 512000; //(1024*50) * 10
		public const int CLIENT_INC_FILE_CHUNK_SIZE = 61440; //(1024*60) DONT BE LARGER THEN 64kb
	    public const String BLOB_CRC_EXTENSTION = ".crc";
    }

    /// <summary>
    /// Holds identifier names, their paired values and assorted labels. Where a name has a matching
    /// _VALUE constant of the same stem, the value is text even when it holds a number or a
    /// boolean, so callers have to parse it.
    /// </summary>
    public static class ObjectStringConstants
    {
        /// <summary>
        /// A single space char rather than a string. Splitting "a b" on it gives two parts, while
        /// two adjacent spaces give an empty part between them.
        /// </summary>
        public const char PACKAGE_DELIMITER = ' ';

        public const string IDENT_USER_PIN = "Pin";
        public const string IDENT_CONCRETE_COUNT = "IndicatorCount";
        public const string IDENT_CONCRETE_COUNT_SUM = "IndicatorCountSum";
        public const string IDENT_CONCRETE_COUNT_DETAIL = "IndicatorCountDetail";

        public const string UNIT_OF_MEASURE_GROUP = "Unit of Measure Group";  
        public const string BYPASS_REASON_GROUP = "Bypass Reason Group";

        public const string PARAM_DOC_TYPE_BON_ID = "PARAM_DOC_TYPE";
        public const string BARCODE_ID_DEFAULT = "Default";
        public const string BARCODE_ID_INIGMA = "BCI";
        public const string BARCODE_ID_BELLATIX = "BELLATIX";

        public const string BELLATIX_QT_IDENTIFIER_NAME = "GROK_CONFIG";
        /// <summary>
        /// Holds semicolon-separated name=value pairs, and the Delimiter entry's value is a
        /// carriage return plus a line feed. Splitting on ';' yields "Delimiter=" followed by those
        /// two control characters, then "AutoStartScanning=true", then an empty entry after the
        /// final ';'. The + between literals is folded at compile time, which is why the field can
        /// still be const.
        /// </summary>
        public const string BELLATIX_QT_IDENTIFIER_VALUE =
            "InitialPowerLevel=10;MinPowerLevel=6;MaxPowerLevel=12;InitialQValue=4;MinQValue=2;MaxQValue=7;Session=1;Sensitivity=-85;Volume=1;Delimiter=" 
            + "\r" + "\n" 
            + ";AutoStartScanning=true;";


        public const string BPE_FILE_NAME_IDENTIFIER_NAME = "BPE_FILE_NAME";
        public const string BPE_FILE_NAME_IDENTIFIER_VALUE = "filename.jpg";

        public const string BPE_ROOT_IDENTIFIER_NAME = "BPE_ROOT";
        public const string BPE_ROOT_IDENTIFIER_VALUE = "";

        public const string BPE_FOLDER_NAME_IDENTIFIER_NAME = "BPE_FOLDER_NAME";
        /// <summary>
        /// This value is an @-prefixed dotted path rather than literal text.
        /// </summary>
        public const string BPE_FOLDER_NAME_IDENTIFIER_VALUE ="@Doc.DocumentType.Name";

        public const string BPE_SUMMARY_FILE_NAME_IDENTIFIER_NAME = "BPE_SUMMARY_FILE_NAME";
        public const string BPE_SUMMARY_FILE_NAME_IDENTIFIER_VALUE = "Summary.html";
        

        public const string BPE_PHOTO_HEADER_IDENTIFIER_NAME = "BPE_FILE_HEADER";
        public const string BPE_PHOTO_HEADER_IDENTIFIER_VALUE = "Some Header Info";

        public const string BPE_PHOTO_FOOTER_IDENTIFIER_NAME = "BPE_FILE_FOOTER";
        public const string BPE_PHOTO_FOOTER_IDENTIFIER_VALUE = "Some Footer Info";

        public const string BARCODE_FORMAT = "BARCODE_FORMAT";
        public const string BARCODE_FORMAT_VALUE = "DATA_MATRIX";

        public const string BARCODE_WIDTH = "BARCODE_WIDTH";
        public const string BARCODE_WIDTH_VALUE = "400";

        public const string BARCODE_HEIGHT = "BARCODE_HEIGHT";
        public const string BARCODE_HEIGHT_VALUE = "400";

        public const string BARCODE_INCLUDE_VALUE = "BARCODE_INCLUDE_VALUE";
        /// <summary>
        /// The boolean settings are the strings "False" and "True". bool.Parse accepts them
        /// case-insensitively, giving false for this one and true for GRID_AUTO_PRINT_VALUE.
        /// </summary>
        public const string BARCODE_INCLUDE_VALUE_VALUE = "False";

        public const string GRID_AUTO_PRINT = "GRID_AUTO_PRINT";
        public const string GRID_AUTO_PRINT_VALUE = "True";

        /// <summary>
        /// LIBRARY_ labels contain spaces and mixed case, such as "Ios App Url", and match only as
        /// exact text.
        /// </summary>
        public const string LIBRARY_PACKAGE = "Packages";
        public const string LIBRARY_VERTICALS = "Verticals";
        public const string LIBRARY_IMAGE_URL = "Image Url";
        public const string LIBRARY_INFORMATIONAL_URL = "Informational Url";
        public const string LIBRARY_HARDWARE_URL = "Hardware Url";
        public const string LIBRARY_COST = "Cost";
        public const string LIBRARY_PAYMENT_URL = "Payment Url";
        public const string LIBRARY_IOS_URL = "Ios App Url";
        public const string LIBRARY_ANDROID_URL = "Android App Url";
        public const string LIBRARY_URL_SCHEME = "Application Url Scheme";
        public const string LIBRARY_PRICING_URL = "Pricing Image Url";
        public const string LIBRARY_VERTICAL_DISPLAY_NAME = "Vertical Display Name";
        public const string LIBRARY_CONTACT_EMAIL = "Contact Email";
        public const string LIBRARY_NEXT_REMINDER = "Next Reminder";
        public const string LIBRARY_REMINDER = "Reminder";

        public const String PARTY_SKIP_PHOTOS = "SkipPhotos";
        /// <summary>
        /// The only member of this class that is not const. It is a public static field shared
        /// across the process, false until some code assigns it, and any code may change it.
        /// </summary>
        public static Boolean GoodEnabled;
        public const string CURRENT_LOGGED_IN_USER = "Logged in User";

        public const string TEAL = "Teal";
        public const string SEAFOAM = "Seafoam";

        /// <summary>
        /// The status and reason values are upper-case words, so an == check needs the exact case:
        /// "ok" does not equal AP_ACCOUNT_STATUS_OK, which is "OK".
        /// </summary>
        public const string AP_ACCOUNT_GUID = "Account Guid";
        public const string AP_ACCOUNT_STATUS_OK = "OK";
        public const string AP_ACCOUNT_STATUS_SUSPENDED = "SUSPENDED";
        public const string AP_ACCOUNT_STATUS_CLOSED = "CLOSED";
        public const string AP_ACCOUNT_STATUS_DELETED = "DELETED";

        public const string AP_ACCOUNT_SUSPEND_REASON_NONE = "NONE";
        public const string AP_ACCOUNT_SUSPEND_REASON_BILLING_DELINQUENT= "BILLING_DELINQUENT";
        public const string AP_ACCOUNT_SUSPEND_REASON_USAGE = "USAGE";
        public const string AP_ACCOUNT_SUSPEND_REASON_TRIAL_EXPIRED = "TRIAL_EXPIRED";
        public const string AP_ACCOUNT_SUSPEND_REASON_OWNER_CLOSED = "OWNER_CLOSED";


        /// <summary>
        /// Names a dataset and two of its columns; the column "Guid" is the same text as
        /// AnswerTypes.GUID.
        /// </summary>
        public const string REPORT_PULLDOWN_DATASET_NAME = "DocumentsToPullDown";
        public const string REPORT_PULLDOWN_COLUMN_GUID = "Guid";
        public const string REPORT_PULLDOWN_COLUMN_TYPE = "InternalTypeName";

        public const string CACHE_DATA_BLOB = "CacheDataBlob";

        //Skin Constants
        public const string SKIN_PHOTO_PH_PATH = "Misc\\MediaFile\\img_PhotoPlaceholder";
        /// <summary>
        /// The doubled backslashes are escapes, so the stored path is Misc, MediaFile and
        /// img_SigPlaceholder joined by single backslashes, with no file extension. The photo
        /// placeholder path above has the same form.
        /// </summary>
        public const string SKIN_SIG_PH_PATH = "Misc\\MediaFile\\img_SigPlaceholder";

        /// <summary>
        /// HandHeldGroup Android Device Constancts
        /// </summary>
        public const string HANDHELDGROUP_ANYSEND_ACTION = "com.handheldgroup.anysend.RESET_UHF_TAGLIST";

        /// <summary>
        /// Lower-case hyphenated text; under ==, a copy that differs only in case would not match
        /// it.
        /// </summary>
        public const string AMAZON_S3_CACHE_VER_PARM = "x-melvedex-cachever";


    }

}
