using System;
using System.Collections.Generic;

namespace NorreRex.Enums
{
    public static class GuidConstants
    {
        /// <summary>
        /// Identifiers here are stored and exchanged as data, so their values must never change;
        /// the braces and letter case in the strings do not affect the parsed Guid.
        /// </summary>
        public static readonly Guid SERVER_DEVICE_ID = new Guid("A4571AD1-3577-4596-B1E9-E417C9059C80");
        public static readonly Guid SERVER_USER_ID = new Guid("C13B5DC2-54CF-4dad-9A56-C42B6817DC25");

        /// <summary>
        /// The User Entity Guid used for the admin Active Directory account Impersonation.
        /// We need this to (1) hide it in the frontend, and (2) to use it as a surrogate for allowing re-logons.
        /// </summary>
        public static readonly Guid PRIVENEX_ADMIN_IMPERSONATION_USER = new Guid("8aad1cef-0fb7-414b-aab7-085193577c5f");

        /// <summary>
        /// This is the guid to use when system initiates a new device download for a user -- we will bind security to this
        /// principal user for the call -- syncronize Before UI.
        /// </summary>
        public static readonly Guid SERVER_LCI = new Guid("afc0bc35-9ec3-4d6c-ba99-bfde39fed9c5");

        /// <summary>
        /// This is the user guid based on the domain controller shake down -- uncommenting this for cache build, will make cache build act
        /// as that user.  This is used for permission checking and mixed with the other covers why we need to manually sync the today date
        /// after permission checking and definition check for building the DB (security of this user does not include adding assets, which
        /// is what we are running into).
        /// </summary>
        public static readonly Guid CACHE_BUILD_USER = new Guid("65ab5722-b608-40cf-b0d6-543326c59aca");
        /// <summary>
        /// GUID of the WF which will expand AEC archived processed files
        /// </summary>
        public static readonly Guid WF_AUTO_UNPACK_ARCHIVE_GUID = new Guid("{9C3FF465-B264-4D54-B41C-5F60CC5C2E22}");

        /// <summary>
        /// GUID for the workflow that does the blob persist auto
        /// </summary>
        public static readonly Guid WF_AUTO_PERSIST_GUID = new Guid("b759f7d8-61e8-41e3-8303-cbf6ad97b4f0");
        /// <summary>
        /// GUID of workflow that does blob persistence auto
        /// </summary>
        public static readonly Guid WF_AUTO_PERSIST_BLOB_GUID = new Guid("86f0b96a-8490-4e2e-a887-cc71409b353d");
        /// <summary>
        /// GUID of workflow that renders a report blob
        /// </summary>
        public static readonly Guid WF_AUTO_REQUEST_REPORT_BLOB_GUID = new Guid("3c10de0b-0009-4fcc-9793-2c35051000ab");
        /// <summary>
        /// GUID of workflow that renders a report blob
        /// </summary>
        public static readonly Guid WF_AUTO_REPORT_RENDER_GUID = new Guid("30cd7988-f3e0-4695-bd9a-900aa3e5dea7");
        /// <summary>
        /// Guid for the static RecentListValueGuid table
        /// </summary>
        public static readonly Guid RecentListValuesGuid = new Guid("1485933a-7124-4daa-ba3b-7ce919b0bd6d");

        /// <summary>
        /// Guid for the static RecentItemsGuid table
        /// </summary>
        public static readonly Guid RecentItemsGuid = new Guid("{FEAD7ECC-E23D-4fbb-8010-0F40B517C259}");

        /// <summary>
        /// Guid for the static RecentIncompleteItemsGuid table
        /// </summary>
        public static readonly Guid RecentIncompleteItemsGuid = new Guid("528c9f2f-c542-4759-b938-4427d3b00983");

        /// <summary>
        /// Guid for the static RecentInspectionsGuid table
        /// </summary>
        public static readonly Guid RecentInspectionsGuid = new Guid("{58CBC132-2B97-4b3a-A9F8-97B79F814280}");

        /// <summary>
        /// Guid for the static RecentIncompleteInspectionsGuid table
        /// </summary>
        public static readonly Guid RecentIncompleteInspectionsGuid = new Guid("{E33439CE-8DBD-11DE-AD07-DDAA56D89593}");
        /// <summary>
        /// Guid for the static CurrentSystemUser table
        /// </summary>
        public static readonly Guid CurrentSystemUserGuid = new Guid("{E61D5A41-DE4A-4499-9F39-90A332B91159}");

        /// <summary>
        /// Guid for the static CachedLocalSettingsGuid table
        /// </summary>
        public static readonly Guid CachedUserSettings = new Guid("7A0FAEA0-EB14-4b84-B0CC-2657FBB71688");

        /// <summary>
        /// Guid for the static CachedClient table
        /// </summary>
        public static readonly Guid CachedClient = new Guid("{FCD7D254-5892-4ad1-9193-04D2978DB628}");
        /// <summary>
        /// Guid for the static CacheInfo table
        /// </summary>
        public static readonly Guid CacheInfo = new Guid("A6DA2093-D77A-4c34-A1E8-FE01CC9392D9");

        /// <summary>
        /// Guid for the static LastCacheVer table
        /// </summary>
        public static readonly Guid LastCacheVer = new Guid("b68c91c8-1fe5-45f1-8626-394f387bb3f3");
        /// <summary>
        /// Guid for the static LastCacheVer table
        /// </summary>
        public static readonly Guid CachedLocalSettings = new Guid("A028F967-351D-459a-9765-17E6314D924E");
        /// <summary>
        /// Guid for the static Integration LastCacheVer table
        /// </summary>
        public static readonly Guid IntegrationLastCacheInfo = new Guid("{9E4DF167-8FFC-4f75-883D-1F628793FD26}");

        /// <summary>
        /// Empty Image Identifier
        /// </summary>
        public static readonly Guid EMPTY_IMAGE_IDENTIFIER = new Guid("{1A10130C-F472-4B10-9AB6-E0A8BB3F6CA8}");

        /// <summary>
        /// Namespace for faking an iBiome Guid in these DLLs
        /// </summary>
        public static readonly Guid DOC_FAKE_LOC_QUESTION_TYPE = new Guid("{CA761232-ED42-11CE-BACD-00AA0057B223}");


        /// <summary>
        /// For the iBiomePositionParent class 
        /// CS like field representation
        /// Table: Document
        /// </summary>
        public static readonly Guid PARENT_GUID = new Guid("{CC334CF6-8D76-47EB-B09D-AC1A48E8B712}");

        /// <summary>
        /// Start position for the Document table
        /// </summary>
        public static readonly Guid START_POSITION = new Guid("{46E357D0-2A80-46BC-8C79-48703ED99F07}");
        /// <summary>
        /// End position for the Document table
        /// </summary>
        public static readonly Guid END_POSITION = new Guid("{69549E1F-F794-45EE-9BF7-2B1E1642626F}");
        /// <summary>
        /// For the iBiomePositionOriginal class 
        /// CS like field representation
        /// Table: Document
        /// </summary>
        public static readonly Guid ORIGINAL_POSITION = new Guid("{C8F11375-9C7E-436B-83B1-FD35926DD843}");
        /// <summary>
        /// For the iBiomePositionVersionStart class 
        /// CS like field representation
        /// Table: Document
        /// </summary>
        public static readonly Guid VERSION_START_POSITION = new Guid("{E0FEF581-F888-44A6-BB99-F2854CB6D848}");
        /// <summary>
        /// For the iBiomePositionVersionEnd class 
        /// CS like field representation
        /// Table: Document
        /// </summary>
        public static readonly Guid VERSION_END_POSITION = new Guid("{8DA9E3CF-7426-499A-B604-BE82FF800CC1}");

        /// <summary>
        /// Photo placeholder guid
        /// </summary>
        public static readonly Guid PHOTO_PH_GUID = new Guid("{B7926863-C7C2-4F99-9C83-B779A1208D22}");
        /// <summary>
        /// Signature placeholder guid
        /// </summary>
        public static readonly Guid SIG_PH_GUID = new Guid("{EB978D47-6D5F-4510-B1A5-D1074D70C54B}");

        /// <summary>
        /// The system property guidfor the creating entityid of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_CREATED_BY = new Guid("9C23A39A-DA9E-4b6c-8D1A-4EB7DD3AB6E8");
        /// <summary>
        /// The system property guid for the created datetime of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_CREATED_DATE_TIME = new Guid("B18E969D-2B48-4f8e-97A1-EFDA86BE8EC0");
        /// <summary>
        /// The system property guid for the created deviceid of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_CREATED_BY_DEVICE_ID = new Guid("569F3666-1D8D-42CE-B219-5190F4BE90B2");
        /// <summary>
        /// The system property guidfor the modifying entityid of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_LAST_MODIFIED_BY = new Guid("5CB6F6BD-652F-42a9-806C-3C063C4F679C");
        /// <summary>
        /// The system property guid for the modified datetime of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_LAST_MODIFIED_DATE_TIME = new Guid("BF57120F-5959-4cc1-962E-9E711270E78C");
        /// <summary>
        /// The system property guid for the modified deviceid of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_LAST_MODIFIED_BY_DEVICE_ID = new Guid("B6CB545F-687C-4F9D-86CB-3173FD772030");
        /// <summary>
        /// The system property guid for the position of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_POSITION = new Guid("7CFC5FEC-43E8-11DF-82C2-707D56D89593");
        /// <summary>
        /// The system property guid for the status of document object.
        /// </summary>
        public static readonly Guid DOC_SP_STATUS = new Guid("cdeacc7b-97cd-4110-9614-2b8840662b8c");
        /// <summary>
        /// The system property guid for the type of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_TYPE = new Guid("b4e0568f-9cd6-4495-b6ee-8007d4fa2e40");
        /// <summary>
        /// The system property guid for the start date time of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_START_DATE_TIME = new Guid("517656ce-27ed-41ef-8f9e-23ab3a65188b");
        /// <summary>
        /// The system property guid for the end date time of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_END_DATE_TIME = new Guid("7225c046-fdcf-495a-9355-16c0156f76dc");
        /// <summary>
        /// The system property guid for the version of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_VERSION = new Guid("{7895C6EA-BBD3-11E1-9BD1-3A5E6188709B}");
        /// <summary>
        /// The system property guid for the active flag of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_ACTIVE = new Guid("6271365e-b798-4ab0-b9ac-b475bfe23d19");
        /// <summary>
        /// The system property guid for the date time stamp of the document object.
        /// </summary>
        public static readonly Guid DOC_SP_DATE_TIME_STAMP = new Guid("7287ab57-4e82-405b-b21c-91312ad042dc");
        /// <summary>
        /// The system property guid for the count of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_COUNT = new Guid("{c447d4e5-36f7-4781-ad19-39ee96fbdcb9}");
        /// <summary>
        /// The system property guid for the status of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_STATUS = new Guid("8f37c5f9-6de4-4c8f-a312-dbdd15cde29f");
        /// <summary>
        /// The system property guid for the deviceid of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_CREATED_BY_DEVICE_ID = new Guid("52e1c511-3ab1-4f8a-977b-92caec13d38c");
        /// <summary>
        /// The system property guid for the entityid of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_CREATED_BY = new Guid("1677c2f1-44c6-452c-b3a7-f4121b1db057");
        /// <summary>
        /// The system property guid for the created datetime of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_CREATED_DATE_TIME = new Guid("ccfb3846-b0ab-4586-ad72-eb882884ae98");
        /// <summary>
        /// The system property guid for the modified deviceid of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_LAST_MODIFIED_BY_DEVICE_ID = new Guid("54a34301-4dc3-4280-8c78-9096aa1d909a");
        /// <summary>
        /// The system property guid for the modified entityid of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_LAST_MODIFIED_BY = new Guid("54092a6d-d848-480d-a604-6c6ae7c4ab5c");
        /// <summary>
        /// The system property guid for the modified datetime of the agg of document object.
        /// </summary>
        public static readonly Guid DOC_SP_AGG_LAST_MODIFIED_DATE_TIME = new Guid("a50227a8-0127-46aa-a3dc-ddc465917c86");

        /// <summary>
        /// The document element guid
        /// </summary>
        public static readonly Guid GUID = new Guid("F6F5086D-C149-4465-996E-6F41C4F613FE");
        /// <summary>
        /// The document element name
        /// </summary>
        public static readonly Guid NAME = new Guid("{BECB44A9-48A7-462a-B83A-DBD9EFC1CAC7}");
        /// <summary>
        /// The document element description
        /// </summary>
        public static readonly Guid DESCRIPTION = new Guid("{FD10EA98-B94C-4225-A016-2CE1F85B918A}");
        /// <summary>
        /// The document element latitude
        /// </summary>
        public static readonly Guid LATITUDE = new Guid("{7CAD14E9-9A73-4569-8941-5D19382C58DC}");
        /// <summary>
        /// The document element longitude
        /// </summary>
        public static readonly Guid LONGITUDE = new Guid("{E730BCD3-1CBB-4b80-A661-12FE44BB9240}");
        /// <summary>
        /// The document element elevation
        /// </summary>
        public static readonly Guid ELEVATION = new Guid("{797C6656-3E5D-4b3e-AFB8-B0786E3B6D24}");
        /// <summary>
        /// The document element active flag
        /// </summary>
        public static readonly Guid ACTIVE = new Guid("{D61E32E0-ECBB-4b8e-8A1E-6BAAFFC28E83}");
        /// <summary>
        /// The document element colocated flag
        /// </summary>
        public static readonly Guid ISCOLOCATED = new Guid("{1C44C80D-CC56-4f9a-9E44-2837853AD137}");
        /// <summary>
        /// The document element mobility type
        /// </summary>
        public static readonly Guid MOBILITYTYPE = new Guid("{0BB881AA-ED31-4396-BBA2-67E6F70B5C19}");

        /// <summary>
        /// Shown with no summary, unlike its neighbours; its purpose is not stated here.
        /// </summary>
        public static readonly Guid DEFAULT_POS = new Guid("22974f14-507e-4e97-9b3a-98ea38d8a61f");

        //
        // there is a value that is shared among all the name value pair objects.  Not always
        // but notably among lists and list values, system info, etc.
        //
        //
        public static readonly Guid VALUE = new Guid("{9764C6B7-4548-4a82-9E77-49A23E791ADE}");
        #region SYSTEM INFORMATION elements
        /// <summary>
        /// A guid for the system info value: SYS_INFO_PRIVENEX_NAME
        /// </summary>
        public static readonly Guid SYS_INFO_PRIVENEX_NAME = new Guid("e8b8d2bb-2ae6-4828-8427-d976ce55e193");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_CLOUD_REPORTING_HOST
        /// </summary>
        public static readonly Guid SYS_INFO_CLOUD_REPORTING_HOST = new Guid("2d1255ba-889c-4bfc-beb2-ff4eca87ed19");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_CLOUD_REPORTING_DB_PATH
        /// </summary>
        public static readonly Guid SYS_INFO_CLOUD_REPORTING_DB_PATH = new Guid("{D6E651C6-C166-4551-BEB5-230E9DBDE311}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_VERSION_FILTERS
        /// </summary>
        public static readonly Guid SYS_INFO_VERSION_FILTERS = new Guid("df915d7a-01d7-4bd4-b650-efdb13361b95");
        /// <summary>
        /// A guid for the system info value SYS_INFO_CACHE_STORAGE_LOCATION
        /// </summary>
        public static readonly Guid SYS_INFO_CACHE_STORAGE_LOCATION = new Guid("AB86BB24-9905-454d-8FD2-C49BA5871864");
        /// <summary>
        /// A guid for the system info value SYS_INFO_INCREMENTAL_STORAGE_LOCATION
        /// </summary>
        public static readonly Guid SYS_INFO_INCREMENTAL_STORAGE_LOCATION = new Guid("{CFC2EB46-2F4C-4280-AA51-FECEB733387A}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_WEB_PORTAL_NAME
        /// </summary>
        public static readonly Guid SYS_INFO_WEB_PORTAL_NAME = new Guid("{CEA0BB76-A4F3-4c50-876E-0F0385DF0A6D}");
        /// <summary>
        /// A guid for the system info value SYS_INFO_CACHE_WORKERS
        /// </summary>
        public static readonly Guid SYS_INFO_CACHE_WORKERS = new Guid("{0E40DC34-87AC-40d6-A73A-2769993AB4DF}");
        /// <summary>
        /// A guid for the system info value SYS_INFO_INDEX_HOST
        /// </summary>
        public static readonly Guid SYS_INFO_INDEX_HOST = new Guid("{94fcfaf3-587e-4b69-9b87-ce28031e4cca}");
        /// <summary>
        /// A guid for the system info value SYS_INFO_UPLOAD_MEDIA_SERVER
        /// </summary>
        public static readonly Guid SYS_INFO_UPLOAD_MEDIA_SERVER = new Guid("{F6751DCB-2FAC-4B27-86D4-38B103499227}");
        /// <summary>
        /// A guid for the system info value SYS_INFO_MEDIA_SERVER_TYPE
        /// </summary>
        public static readonly Guid SYS_INFO_MEDIA_SERVER_TYPE = new Guid("{1DD1B3A4-E84D-4FEA-8E5D-62FFC6FB949A}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_REPORTING_TEMP_DATA
        /// </summary>
        public static readonly Guid SYS_INFO_REPORTING_TEMP_DATA = new Guid("{9D41DF13-CC90-4973-A57A-5A9BEB72DB50}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_QUERY_TEMP_DATA
        /// </summary>
        public static readonly Guid SYS_INFO_QUERY_TEMP_DATA = new Guid("{F4369160-6A11-431C-A217-46ACD320AC6D}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_INSTANTIATION_BLOB_PERSIST_PATH
        /// </summary>
        public static readonly Guid SYS_INFO_INSTANTIATION_BLOB_PERSIST_PATH = new Guid("{9F22EBAD-1AFC-4616-B15E-3E2CEFA6A600}");
        /// <summary>
        /// A guid for the system info value: SYS_INFO_CB_WORKING_FOLDER
        /// </summary>
        public static readonly Guid SYS_INFO_CB_WORKING_FOLDER = new Guid("{CDECCCFA-3C69-4E4B-ABB0-BA95A6101789}");
        /// <summary>
        /// A guid for the user who own system
        /// </summary>
        public static readonly Guid SYS_INFO_PRIVENEX_ADMIN_ENT = new Guid("{ef0be011-4b75-4ba6-8b12-57949cc06ee4}");
        /// <summary>
        /// A guid for the support user  user name
        /// </summary>
        public static readonly Guid SYS_INFO_SUPPORT_USER_NAME = new Guid("{91279a3f-317f-4ca6-b90e-0cb4565955e7}");
        /// <summary>
        /// A guid for the support user  password
        /// </summary>
        public static readonly Guid SYS_INFO_SUPPORT_USER_PWD = new Guid("{a4b42acb-360a-46f1-aa0b-ccb668d1011e}");
        /// <summary>
        /// A guid for the aws s3 access key
        /// </summary>
        public static readonly Guid SYS_INFO_S3_ACCESS_KEY = new Guid("{6D0F4D1C-5B5A-4494-AC4D-4EF862C8DF5C}");
        /// <summary>
        /// A guid for the aws s3 secret key
        /// </summary>
        public static readonly Guid SYS_INFO_S3_SECRET_KEY = new Guid("{CCC5EC72-6172-4771-B404-0CE68FE9B6C3}");
        /// <summary>
        /// A guid for the aws s3 region
        /// </summary>
        public static readonly Guid SYS_INFO_S3_REGION = new Guid("{D77DC5CB-F2C9-4A5E-A5C1-B7C98750740A}");
        /// <summary>
        /// A guid for the aws s3 cognito id
        /// </summary>
        public static readonly Guid SYS_INFO_COGNITO_IDENTITY_POOL_ID = new Guid("{1C1802C8-7680-4CE4-86CD-17122A923C8A}");
        /// <summary>
        /// A guid for full data load version check
        /// </summary>
        public static readonly Guid DATABASE_VERSION = new Guid("{0C408C1B-A45D-4673-8F3D-977FB234AA8C}");
        /// <summary>
        /// A guid for the media server hosting directory
        /// </summary>
        public static readonly Guid SYS_INFO_MEDIA_SERVER = new Guid("{3E25337F-C736-4E81-8645-0346B8823C34}");
        /// <summary>
        /// A guid for the media path in the media server hosting directory
        /// </summary>
        public static readonly Guid SYS_INFO_MEDIA_PATH = new Guid("{2AED2D8F-6513-4D56-A503-56268E83FC30}");
        /// <summary>
        /// A guid for the archive path in the media server hosting directory
        /// </summary>
        public static readonly Guid SYS_INFO_ARCHIVE_PATH = new Guid("{340C024A-EC1A-47E4-B7E6-DBAF8B02BEB1}");
        /// <summary>
        /// A guid for the number of blob threads for blob decompression on device
        /// </summary>
        public static readonly Guid SYS_INFO_BLOB_THREADS = new Guid("{8E9CE039-F827-4170-8506-F6B8D573477A}");
        /// <summary>
        /// The IBiomeUrl entity instance containing the system default URLs
        /// </summary>
        public static readonly Guid SYS_INFO_DEFAULT_URL = new Guid("{5a416586-d1b1-4613-8172-85fc88e0a32d}");
        /// <summary>
        /// The discoveryenvironment entity that corresponds to all users which are AUTHENTICATED and can access the default discoveryenvironment and token instances
        /// </summary>
        public static readonly Guid SYS_INFO_DEFAULT_DISCOVERY_ENVIRONMENT = new Guid("{778bbf26-309b-4771-9a0a-6f68a6083f00}");
        /// <summary>
        /// The IBiome entity that corresponds to all users which are AUTHENTICATED most specifically allocated to any valid user per cache response LCI never to allow a full DB / cache rebuild!  Access to the AP own URL and token
        /// </summary>
        public static readonly Guid SYS_INFO_AP_ENVIRONMENT = new Guid("{58d26e5d-1a0f-48f8-827d-32b46812a96d}");
        /// <summary>
        /// The google api key
        /// </summary>
        public static readonly Guid SYS_INFO_GOOGLE_API_KEY = new Guid("{2C8C6807-0F59-49A5-8C0C-109A7B0BB65F}");
        /// <summary>
        /// Google distance api url
        /// </summary>
        public static readonly Guid SYS_INFO_GOOGLE_API_DISTANCE_URL = new Guid("{15DF970F-378A-4D62-A4C3-0150681E43CD}");
        /// <summary>
        /// Google directions api url
        /// </summary>
        public static readonly Guid SYS_INFO_GOOGLE_API_DIRECTIONS_URL = new Guid("{3834687A-D2AB-4BCB-A029-3682402E3A82}");
        #endregion
        // endof elements

        #region Entity Response Value Types
        /// <summary>
        /// A guid for the list object value: LIST_VALUE
        /// </summary>
        public static readonly Guid LIST_VALUE = new Guid("{A104EEE0-5ADD-48F6-A061-77BEAC8C4BE7}");
        /// <summary>
        /// The List report type GUID which is used to flag it for returning just report information
        /// </summary>
        public static readonly Guid LIST_REPORT_INFO = new Guid("{E4F3553C-1C3A-4975-A285-7EEBF0C099C8}");
        /// <summary>
        /// List iBiomelist extended by deviceass list value type per query
        /// </summary>
        public static readonly Guid LIST_EXTENDED = new Guid("{4956C413-AA59-4DED-9D4D-DBF240DC1101}");
        /// <summary>
        /// Of type UUID this is the unique item id assigned for BLOB recording unique list item query responses
        /// </summary>
        public static readonly Guid LIST_IDENTIFIER = new Guid("{BF3E0C1E-49C6-4FC1-85D2-7D0C1A8BFF5B}");
        /// <summary>
        /// The user list type guid value found in iBiomelist list for comparison in ListIterator
        /// NOTE THAT /////////////////  generateddb!    ////////////////////
        /// </summary>
        public static readonly Guid USER_LIST_TYPE = new Guid("3bdfa2d2-ba5f-4f8b-ac9b-7ae2977748e5");
        /// <summary>
        /// The found in lists (in QL3 queries)
        /// NOTE THAT /////////////////  generateddb!    ////////////////////
        /// returned .  NEEDED TO FIND THE NEXT LVL QUERY
        /// </summary>
        public static readonly Guid MY_USER_LIST_VAL = new Guid("e131e507-cd64-4410-975d-c625f9179c04");
        /// <summary>
        /// The found in droid competition instance table as the URL send down for scanning to verfiy enterprise context
        /// NOTE THAT /////////////////  generateddb!    ////////////////////
        /// and display forthe library usecase
        /// </summary>
        public static readonly Guid LIBRARY_ENT_INDICATOR = new Guid("712b2804-e6f2-4b8a-8354-49f9d6588af6");
        /// <summary>
        /// The found in droid competition instance table as the URL send down for scanning to discover the identity provider
        /// NOTE THAT /////////////////  generateddb!    ////////////////////
        ///  THEN FIND critical thumbnails and place value display for the
        /// app store portion.
        /// </summary>
        public static readonly Guid APP_STORE_ENT_INDICATOR = new Guid("a6391f90-f712-4d30-87ea-b4f0f69e1a2f");
        #endregion
        // endof entity response types

        #region GEO LOCATION Messaging Content Related
        /// <summary>
        /// The mapview id for all self referance HW GPS events
        /// Table: mapview
        /// </summary>
        public static readonly Guid MAP_VIEW_TYPE = new Guid("{C489F680-A48C-4BF1-8D0C-1C88BE3306AB}");
        /// <summary>
        /// The mapview id for flagging the recording of a GPS location for internal USE not to be sent
        /// Table: mapview
        /// </summary>
        public static readonly Guid MAP_VIEW_POSITION_TYPE = new Guid("{B9EA9742-C79D-4A10-A20F-EF79B6354F67}");
        /// <summary>
        /// The mapview id for all native and non mapview messaged by device, entity or auth identifiers  (originally called "exercise mapview")
        /// Table: mapview
        /// </summary>
        public static readonly Guid MAP_VIEWED = new Guid("{6FBC1431-E102-4B33-9462-7A585F53A560}");
        #endregion
    }
}
