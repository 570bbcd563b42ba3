namespace NorreRex.SettingConstants
{
    /// <summary>
    /// Constants for supported user settings.
    /// </summary>
    public static class UserSettings
    {
        /// <summary>
        /// An user setting representing the default stamp for any media 
        /// captured by the user.
        /// #since 8.0.0.0
        /// </summary>
        public const string DEFAULT_IMAGE_STAMP = "DEFAULT_IMAGE_STAMP";

        /// <summary>
        /// An user setting representing the default downscale amount for any image captured
        /// by the user.
        /// #since 8.0.0.0
        /// </summary>
        public const string DEFAULT_IMAGE_DOWNSCALE = "DEFAULT_IMAGE_DOWNSCALE";

        /// <summary>
        /// An user setting representing the default compression quality for any image captured
        /// by the user.
        /// #since 8.0.0.0
        /// </summary>
        public const string DEFAULT_IMAGE_QUALITY = "DEFAULT_IMAGE_QUALITY";

        /// <summary>
        /// An user setting representing the maximum size of a retained blob.
        /// #since 8.0.0.0
        /// </summary>
        public const string MAX_RETAINED_BLOB_SIZE = "MAX_RETAINED_BLOB_SIZE";
        /// <summary>
        /// An user setting representing the maximum size of a retained blob.
        /// #since 8.0.0.0
        /// </summary>
        public const string MAX_RETAINED_BLOB_SIZE_AN = "MAX_RETAINED_BLOB_SIZE_AN";
        /// <summary>
        /// An user setting representing the maximum size of a retained blob.
        /// #since 8.0.0.0
        /// </summary>
        public const string MAX_RETAINED_BLOB_SIZE_IOS = "MAX_RETAINED_BLOB_SIZE_IOS";
        /// <summary>
        /// An user setting representing the maximum size of a retained blob.
        /// #since 8.0.0.0
        /// </summary>
        public const string MAX_RETAINED_BLOB_SIZE_AL = "MAX_RETAINED_BLOB_SIZE_AL";
        /// <summary>
        /// An tenant setting representing the default searching proximity.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_SEARCH_PROXIMITY = "GEO_DEFAULT_SEARCH_PROXIMITY";
        /// <summary>
        /// An tenant setting representing the default searching proximity.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_SEARCH_PROXIMITY_AN = "GEO_DEFAULT_SEARCH_PROXIMITY_AN";
        /// <summary>
        /// An tenant setting representing the default searching proximity.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_SEARCH_PROXIMITY_IOS = "GEO_DEFAULT_SEARCH_PROXIMITY_IOS";
        /// <summary>
        /// An tenant setting representing the default latitude for map positions.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_MAP_POSITION_LAT = "GEO_DEFAULT_MAP_POSITION_LAT";
        /// <summary>
        /// An tenant setting representing the default longitude for map positions.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_MAP_POSITION_LONG = "GEO_DEFAULT_MAP_POSITION_LONG";
        /// <summary>
        /// An tenant setting representing the default zoom for map positions.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_MAP_ZOOM = "GEO_DEFAULT_MAP_ZOOM";
        /// <summary>
        /// An tenant setting representing the default units for distance values.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_UOM = "GEO_DEFAULT_UOM";
        /// <summary>
        /// An tenant setting representing the default asset filter guids for map positions.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_DEFAULT_ASSET_FILTER_GUIDS = "GEO_DEFAULT_ASSET_FILTER_GUIDS";
        /// <summary>
        /// An tenant setting representing the per point capture time on the device (ms) for GPS.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_AUTO_POS_TIME_PER_POINT = "GEO_AUTO_POS_TIME_PER_POINT";
        /// <summary>
        /// An tenant setting representing the desired number of points captured before making a GPS reading.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_AUTO_POS_NUM_POINTS = "GEO_AUTO_POS_NUM_POINTS";
        /// <summary>
        /// An tenant setting representing the HDOP of the satellite readings must be below.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_AUTO_POS_REQ_HDOP = "GEO_AUTO_POS_REQ_HDOP";
        /// <summary>
        /// An tenant setting representing the PDOP of the satellite readings must be below.
        /// #since 8.0.0.0
        /// </summary>
        public const string GEO_AUTO_POS_REQ_PDOP = "GEO_AUTO_POS_REQ_PDOP";
        /// <summary>
        /// An user setting representing how long the user can pause the app before being kicked off the app and forced to sync.
        /// #since 8.0.0.0
        /// </summary>
        public const string MOBILE_INACTIVITY_DURATION = "MOBILE_INACTIVITY_DURATION";

        /// <summary>
        /// An tenant setting representing whether to show the barcode search
        /// button.
        /// #since 9.1.12.488
        /// </summary>
        public const string UI_SPD_FL_A_BAR_CODE = "UI_SPD_FL_A_BAR_CODE";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_CUSTOM_QUERY = "UI_SPD_FL_A_CUSTOM_QUERY";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_CUSTOM_QUERY_AN = "UI_SPD_FL_A_CUSTOM_QUERY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_CUSTOM_QUERY_IOS = "UI_SPD_FL_A_CUSTOM_QUERY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_MY = "UI_SPD_FL_A_MY";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_MY_AN = "UI_SPD_FL_A_MY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_MY_IOS = "UI_SPD_FL_A_MY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_ALL = "UI_SPD_FL_A_ALL";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_ALL_AN = "UI_SPD_FL_A_ALL_AN";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_ALL_IOS = "UI_SPD_FL_A_ALL_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_NEW_CUSTOM_QUERY = "UI_SPD_FL_A_NEW_CUSTOM_QUERY";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_NEW_CUSTOM_QUERY_AN = "UI_SPD_FL_A_NEW_CUSTOM_QUERY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_NEW_CUSTOM_QUERY_IOS = "UI_SPD_FL_A_NEW_CUSTOM_QUERY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the proximity button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX = "UI_SPD_FL_A_PROX";
        /// <summary>
        /// An tenant setting representing whether to show the proximity button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_AN = "UI_SPD_FL_A_PROX_AN";
        /// <summary>
        /// An tenant setting representing whether to show the proximity button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_IOS = "UI_SPD_FL_A_PROX_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT = "UI_SPD_FL_A_PROX_ON_POINT";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT_AN = "UI_SPD_FL_A_PROX_ON_POINT_AN";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT_IOS = "UI_SPD_FL_A_PROX_ON_POINT_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the rfid button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_RFID = "UI_SPD_FL_A_RFID";
        /// <summary>
        /// An tenant setting representing whether to show the rfid button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_RFID_AN = "UI_SPD_FL_A_RFID_AN";
        /// <summary>
        /// An tenant setting representing whether to show the rfid button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_RFID_IOS = "UI_SPD_FL_A_RFID_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_CUSTOM_QUERY = "UI_SPD_FL_I_CUSTOM_QUERY";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_CUSTOM_QUERY_AN = "UI_SPD_FL_I_CUSTOM_QUERY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the custom query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_CUSTOM_QUERY_IOS = "UI_SPD_FL_I_CUSTOM_QUERY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_MY = "UI_SPD_FL_I_MY";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_MY_AN = "UI_SPD_FL_I_MY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the my index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_MY_IOS = "UI_SPD_FL_I_MY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_ALL = "UI_SPD_FL_I_ALL";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_ALL_AN = "UI_SPD_FL_I_ALL_AN";
        /// <summary>
        /// An tenant setting representing whether to show the all index button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_ALL_IOS = "UI_SPD_FL_I_ALL_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_NEW_CUSTOM_QUERY = "UI_SPD_FL_I_NEW_CUSTOM_QUERY";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_NEW_CUSTOM_QUERY_AN = "UI_SPD_FL_I_NEW_CUSTOM_QUERY_AN";
        /// <summary>
        /// An tenant setting representing whether to show the new query button for inspections.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_I_NEW_CUSTOM_QUERY_IOS = "UI_SPD_FL_I_NEW_CUSTOM_QUERY_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the proximity map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_MAP = "UI_SPD_FL_A_PROX_MAP";
        /// <summary>
        /// An tenant setting representing whether to show the proximity map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_MAP_AN = "UI_SPD_FL_A_PROX_MAP_AN";
        /// <summary>
        /// An tenant setting representing whether to show the proximity map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_MAP_IOS = "UI_SPD_FL_A_PROX_MAP_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT_MAP = "UI_SPD_FL_A_PROX_ON_POINT_MAP";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT_MAP_AN = "UI_SPD_FL_A_PROX_ON_POINT_MAP_AN";
        /// <summary>
        /// An tenant setting representing whether to show the proximity on point map button for assets.
        /// #since 8.1.1.517
        /// </summary>
        public const string UI_SPD_FL_A_PROX_ON_POINT_MAP_IOS = "UI_SPD_FL_A_PROX_ON_POINT_MAP_IOS";
        /// <summary>
        /// An tenant setting representing side panel entries on the find landing page.
        /// #since 8.2.16.54
        /// </summary>
        public const string UI_SPD_FL =  "UI_SPD_FL";
        /// <summary>
        /// An tenant setting representing side panel entries on the beginning of the app.
        /// #since 8.2.16.54
        /// </summary>
        public const string UI_SPD_HOME_AFTER_INSPECTION = "UI_SPD_HOME_AFTER_INSPECTION";
        /// <summary>
        /// An tenant setting representing whether to show the user defined entries.
        /// #since 8.2.0.94
        /// </summary>
        public const string UI_SPD_CUSTOM_HOME =  "UI_SPD_CUSTOM_HOME"; 
        /// <summary>
        /// An tenant setting representing whether to show the user defined entries.
        /// #since 8.2.0.94
        /// </summary>
        public const string UI_SPD_CUSTOM_HOME_AN =  "UI_SPD_CUSTOM_HOME_AN"; 
        /// <summary>
        /// An tenant setting representing whether to show the user defined entries.
        /// #since 8.2.0.94
        /// </summary>
        public const string UI_SPD_CUSTOM_HOME_IOS =  "UI_SPD_CUSTOM_HOME_IOS"; 


        /// <summary>
        /// An tenant setting representing a hide button value.
        /// #since 9.5.11.85
        /// </summary>
        public const string UI_SPD_HIDE_BUTTON_AN =  "UI_SPD_HIDE_BUTTON_AN"; 
        /// <summary>
        /// An tenant setting representing a hide button value.
        /// #since 9.5.11.85
        /// </summary>
        public const string UI_SPD_HIDE_BUTTON_IOS =  "UI_SPD_HIDE_BUTTON_IOS"; 


        /// <summary>
        /// An tenant setting representing side panel entries on the home page.
        /// #since 8.1.2.566
        /// </summary>
        public const string UI_SPD_HOME_ENTRIES = "UI_SPD_HOME_ENTRIES";
        /// <summary>
        /// An tenant setting representing side panel entries on the home page.
        /// #since 8.1.2.566
        /// </summary>
        public const string UI_SPD_HOME_ENTRIES_AN = "UI_SPD_HOME_ENTRIES_AN";
        /// <summary>
        /// An tenant setting representing side panel entries on the home page.
        /// #since 8.1.2.566
        /// </summary>
        public const string UI_SPD_HOME_ENTRIES_IOS = "UI_SPD_HOME_ENTRIES_IOS";
        /// <summary>
        /// An tenant setting representing side panel entries on the record page for inspections.
        /// #since 8.1.2.586
        /// </summary>
        public const string UI_SPD_SINGLE_FORM_INSPECTION = "UI_SPD_SINGLE_FORM_INSPECTION";

        /// <summary>
        /// An tenant setting representing whether to show the asset properties skip page.
        /// #since 8.1.2.586
        /// </summary>
        public const string UI_SPD_SKIP_ASSET_PROPS = "UI_SPD_SKIP_ASSET_PROPS";

        /// <summary>
        /// An tenant setting representing whether to show the inspection questions skip page.
        /// #since 8.1.2.586
        /// </summary>
        public const string UI_SPD_SKIP_INSPECTION_QUESTIONS = "UI_SPD_SKIP_INSPECTION_QUESTIONS";
        /// <summary>
        /// An tenant setting representing whether to allow users to skip into a single
        /// instance of assets or inspections.
        /// #since 8.1.2.587
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_ROW = "UI_SPD_SKIP_SINGLE_ROW";
        /// <summary>
        /// Old swipe setting.
        /// #deprecated 9.1.10.475
        /// </summary>
        public const string UI_SPD_SWIPE = "UI_SPD_SWIPE";

        /// <summary>
        /// An tenant setting representing whether to skip all okay dialogs.
        /// #since 8.1.2.597
        /// </summary>
        public const string UI_SPD_SKIP_OK_DIALOGS = "UI_SPD_SKIP_OK_DIALOGS";
        /// <summary>
        /// An tenant setting representing whether to show the asset details 
        /// button any where possible.
        /// #since 8.1.2.597
        /// </summary>
        public const string UI_SPD_SHOW_ASSET_DETAILS_BUTTON = "UI_SPD_SHOW_ASSET_DETAILS_BUTTON";
        /// <summary>
        /// An tenant setting representing whether to show the toggle buttons using
        /// the whols SPD instead of the old show_toggle attribute on media.
        /// #since 8.1.2.597
        /// </summary>
        public const string UI_SPD_SHOW_TOGGLE = "UI_SPD_SHOW_TOGGLE";

        /// <summary>
        /// An tenant setting representing whether to skip when only a single instance of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_A_INSTANCE = "UI_SPD_SKIP_SINGLE_A_INSTANCE";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// #deprecated 9.3.13.218 it didn't make any sense anymore, now the better AN and IOS versions exist
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_A_TYPE = "UI_SPD_SKIP_SINGLE_A_TYPE";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_A_TYPE_AN = "UI_SPD_SKIP_SINGLE_A_TYPE_AN";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_A_TYPE_IOS = "UI_SPD_SKIP_SINGLE_A_TYPE_IOS";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an inspections exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_I_TYPE = "UI_SPD_SKIP_SINGLE_I_TYPE";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an inspections exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_I_TYPE_AN = "UI_SPD_SKIP_SINGLE_I_TYPE_AN";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an inspections exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_I_TYPE_IOS = "UI_SPD_SKIP_SINGLE_I_TYPE_IOS";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single instance of
        /// an inspections exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_I_INSTANCE = "UI_SPD_SKIP_SINGLE_I_INSTANCE";

        /// <summary>
        /// An tenant setting representing whether to skip when only a single instance of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_F_INSTANCE = "UI_SPD_SKIP_SINGLE_F_INSTANCE";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_F_TYPE = "UI_SPD_SKIP_SINGLE_F_TYPE";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_F_TYPE_AN = "UI_SPD_SKIP_SINGLE_F_TYPE_AN";
        /// <summary>
        /// An tenant setting representing whether to skip when only a single type of
        /// an asset exists for a given barcode.
        /// #since 8.1.2.596
        /// </summary>
        public const string UI_SPD_SKIP_SINGLE_F_TYPE_IOS = "UI_SPD_SKIP_SINGLE_F_TYPE_IOS";

        /// <summary>
        /// An tenant setting representing whether to accept barcodes from the barcode
        /// search page without prompting to show the asset details.
        /// #since 8.1.2.598
        /// </summary>
        public const string UI_SPD_AUTO_ACCEPT_BARCODE = "UI_SPD_AUTO_ACCEPT_BARCODE";

        /// <summary>
        /// An tenant setting representing whether to automatically show the
        /// "Add this Inspection?" for types in an inspection custom field.
        /// #since 8.1.2.601
        /// </summary>
        public const string UI_SPD_AUTO_NEXT_ENTRY = "UI_SPD_AUTO_NEXT_ENTRY";

        /// <summary>
        /// An tenant setting representing whether to show the barcode for an
        /// asset search as an exact (where) or like search.
        /// #since 9.0.11.458
        /// </summary>
        public const string UI_SPD_BARCODE_EXACT_SEARCH = "UI_SPD_BARCODE_EXACT_SEARCH";
        /// <summary>
        /// An tenant setting representing whether to show the barcode for an
        /// asset search as an exact (where) or like search.
        /// #since 9.0.11.458
        /// </summary>
        public const string UI_SPD_BARCODE_EXACT_SEARCH_AN = "UI_SPD_BARCODE_EXACT_SEARCH_AN";
        /// <summary>
        /// An tenant setting representing whether to show the barcode for an
        /// asset search as an exact (where) or like search.
        /// #since 9.0.11.458
        /// </summary>
        public const string UI_SPD_BARCODE_EXACT_SEARCH_IOS = "UI_SPD_BARCODE_EXACT_SEARCH_IOS";

        /// <summary>
        /// An tenant setting representing whether to show the question type
        /// numeric values in an inspection.
        /// #since 9.3.13.218 
        /// </summary>
        public const string UI_SHOW_Q_TYPE_NUM = "UI_SHOW_Q_TYPE_NUM";
        /// <summary>
        /// An tenant setting representing whether to show the question type
        /// numeric values in an inspection.
        /// #since 9.3.13.218 
        /// </summary>
        public const string UI_SHOW_Q_TYPE_NUM_AN = "UI_SHOW_Q_TYPE_NUM_AN";
        /// <summary>
        /// An tenant setting representing whether to show the question type
        /// numeric values in an inspection.
        /// #since 9.3.13.218 
        /// </summary>
        public const string UI_SHOW_Q_TYPE_NUM_IOS = "UI_SHOW_Q_TYPE_NUM_IOS";

        /// <summary>
        /// An tenant setting representing how android apps have been run in the most recent sessions
        /// #since 9.3.18.255
        /// </summary>
        public const string APP_RUN = "Run";


        /// <summary>
        /// An tenant setting representing whether to show the general barcode search button.
        /// #deprecated 9.1.9.468 use UI_SPD_FL_A_BAR_CODE
        /// </summary>
        public const string FEAT_BARCODE_SCANNER_ID_AN = "FEAT_BARCODE_SCANNER_ID_AN";
        /// <summary>
        /// An tenant setting representing whether to show the general barcode search button.
        /// #deprecated  9.1.9.468 use UI_SPD_FL_A_BAR_CODE
        /// </summary>
        public const string FEAT_BARCODE_SCANNER_ID_IOS = "FEAT_BARCODE_SCANNER_ID_IOS";
        /// <summary>
        /// An tenant setting representing whether to show the manage reporting button.
        /// #deprecated 9.2.14.414 use UI_REPORT_ALLOW_MANAGE
        /// </summary>
        public const string UI_REPORT_ALLOW_MANAGE = "UI_REPORT_ALLOW_MANAGE";
        /// <summary>
        /// An tenant setting representing whether to show the reporting on a record.
        /// #deprecated 9.2.14.414 use UI_SPD_FL
        /// </summary>
        public const string FEAT_REPORTING = "FEAT_REPORTING";
        /// <summary>
        /// An tenant setting representing whether to allow a user to click urls in the asset and inspection detail views iOS.
        /// #since 8.c.0.26
        /// </summary>
        public const string UI_ALLOW_LINKS_IN_DETAILS_IOS = "UI_ALLOW_LINKS_IN_DETAILS_IOS";
        /// <summary>
        /// An tenant setting representing whether to allow a user to click urls in the asset and inspection detail views android.
        /// #since 8.c.0.26
        /// </summary>
        public const string UI_ALLOW_LINKS_IN_DETAILS_AN = "UI_ALLOW_LINKS_IN_DETAILS_AN";
        /// <summary>
        /// An tenant setting for whether to get more details on a barcode search online or not iOS.
        /// </summary>
        public const string SI_BARCODE_CONNECTED_SEARCH_IOS = "SI_BARCODE_CONNECTED_SEARCH_IOS";
        /// <summary>
        /// An tenant setting for whether to get more details on a barcode search online or not android.
        /// </summary>
        public const string SI_BARCODE_CONNECTED_SEARCH_AN = "SI_BARCODE_CONNECTED_SEARCH_AN";
        /// <summary>
        /// An tenant setting for whether there has been a connection search. iOS
        /// @since 7.2.4.196
        /// #deprecated 9.5.11.85 no longer used.
        /// </summary>
        public const string SI_BARCODE_CONNECTED_SEARCH = "SI_BARCODE_CONNECTED_SEARCH";




        /// <summary>
        /// An tenant setting representing whether to get more details on a filter search online or not?
        /// </summary>
        public const string SI_FILTERQUERY_CONNECTED_SEARCH = "SI_FILTERQUERY_CONNECTED_SEARCH";
        /// <summary>
        /// An tenant setting representing whether to get more details on a filter search online or not? iOS
        /// </summary>
        public const string SI_FILTERQUERY_CONNECTED_SEARCH_IOS = "SI_FILTERQUERY_CONNECTED_SEARCH_IOS";
        /// <summary>
        /// An tenant setting representing whether to get more details on a filter search online or not? android
        /// </summary>
        public const string SI_FILTERQUERY_CONNECTED_SEARCH_AN = "SI_FILTERQUERY_CONNECTED_SEARCH_AN";

        /// <summary>
        /// An tenant setting representing whether to automatically get children when viewing details online or not?
        /// </summary>
        public const string SI_CHILDREN_AUTO_CONNECTED_SEARCH = "SI_CHILDREN_AUTO_CONNECTED_SEARCH";
        /// <summary>
        /// An tenant setting representing whether to automatically get children when viewing details online or not? iOS
        /// </summary>
        public const string SI_CHILDREN_AUTO_CONNECTED_SEARCH_IOS = "SI_CHILDREN_AUTO_CONNECTED_SEARCH_IOS";
        /// <summary>
        /// An tenant setting representing whether to automatically get children when viewing details online or not? android
        /// </summary>
        public const string SI_CHILDREN_AUTO_CONNECTED_SEARCH_AN = "SI_CHILDREN_AUTO_CONNECTED_SEARCH_AN";


        /// <summary>
        /// An tenant setting representing the max number of rows to return from a query.
        /// </summary>
        public const string SI_MAX_QUERY_RESULTS = "SI_MAX_QUERY_RESULTS";
        /// <summary>
        /// An tenant setting representing the max number of rows to return from a query.
        /// </summary>
        public const string SI_MAX_QUERY_RESULTS_AN = "SI_MAX_QUERY_RESULTS_AN";
        /// <summary>
        /// An tenant setting representing the max number of rows to return from a query.
        /// </summary>
        public const string SI_MAX_QUERY_RESULTS_IOS = "SI_MAX_QUERY_RESULTS_IOS";



        /// <summary>
        /// An tenant setting which dictates the number of retries a mobile device should attempt to submit a report.
        /// @version 7.0.0.0
        /// </summary>
        public const string REPORTING_NUMBER_OF_RETRIES = "REPORTING_NUMBER_OF_RETRIES";

        /// <summary>
        /// An tenant setting which dictates the path of an instance of a report that is the default report run on any
        /// selected instance in user interface.
        /// #deprecated 9.2.14.414 use DEFAULT_REPORT_PATH
        /// @version 7.0.0.0
        /// </summary>
        public const string DEFAULT_REPORT_PATH = "DEFAULT_REPORT_PATH";

        /// <summary>
        /// An tenant setting which dictates the path of an instance of a report that is the default report run on any
        /// selected instance in user interface.
        /// @since 9.2.14.414
        /// </summary>
        public const string REPORT_FOLDER = "REPORT_FOLDER";

        /// <summary>
        /// This user setting represents the maximum amount of time before considering a cache outdated and it gets refreshed.
        /// @since 8.0.7.297
        /// </summary>
        public const string CACHE_DATA_TIMEOUT = "CACHE_DATA_TIMEOUT";
        /// <summary>
        /// This user setting represents the amount of time between bread crumbs being captured.
        /// @since 8.0.7.299
        /// </summary>
        public const string BREAD_CRUMB_INTERNVAL = "BREAD_CRUMB_INTERVAL";
        /// <summary>
        /// This user setting represents the maximum time that the user can be inactive for before being kicked back onto the other.
        /// @since 8.0.8.301
        /// </summary>
        public const string INACTIVITY_TIME = "INACTIVITY_TIME";


        /// <summary>
        /// This tenant setting represents the image resize for the android phone.
        /// @since 8.c.7.50
        /// </summary>
        public const string RESIZE_CONFIG = "RESIZE_CONFIG";

        /// <summary>
        /// This tenant setting represents whether or not the tenant has turned off reporting.
        /// @since 8.c.7.50
        /// </summary>
        public const string TURN_OFF_REPORTING = "TURN_OFF_REPORTING";

        /// <summary>
        /// This tenant setting represents how frequently the device should initiate a proximity search using locations, comet or polling only.
        /// @since 8.c.13.69
        /// </summary>
        public const string PROXIMITY_SEARCH_INTERVAL = "PROXIMITY_SEARCH_INTERVAL";


        /// <summary>
        /// This tenant setting represents how strong a password should be
        /// @since 8.c.16.75
        /// </summary>
        public const string PASSWORD_CONSTRAINT = "PASSWORD_CONSTRAINT";


        /// <summary>
        /// This user setting represents where the geo position should appear in an image.
        /// @since 8.1.8.496
        /// </summary>
        public const string EXIF_INJECTION_POS = "EXIF_INJECTION_POS";



        #region Units

        /// <summary>
        /// An unit of measure for displayed distance.
        /// </summary>
        public static class UnitsOfMeasure
        {
            /// <summary>
            /// Kilometers.
            /// </summary>
            public const string KILOMETERS = "KILOMETERS";
            /// <summary>
            /// Meters.
            /// </summary>
            public const string METERS = "METERS";
            /// <summary>
            /// Feet.
            /// </summary>
            public const string FEET = "FEET";
            /// <summary>
            /// Miles.
            /// </summary>
            public const string MILES = "MILES";
        }

        #endregion

    }
}
